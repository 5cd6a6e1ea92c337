using UnityEngine;

// A sprite drawn from the atlas by name.
public class SXSprite : MonoBehaviour
{
    public string spriteName;
    public Color color = Color.white;

    public void setSpriteName(string name)
    {
        spriteName = name;
    }
}

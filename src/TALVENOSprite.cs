using UnityEngine;

// An atlas sprite that plays a named frame animation.
public class TALVENOSprite : MonoBehaviour
{
    public string animName;

    public void PlayAnim(string name)
    {
        animName = name;
    }
}

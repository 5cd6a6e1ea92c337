using UnityEngine;

// An atlas sprite that plays a named frame animation.
public class TALVENOSprite : MonoBehaviour
{
    // the frame animation only changes what is drawn
    public void PlayAnim(string name)
    {
    }
}

using UnityEngine;

// a panel of the excess screen and the notice boards
public class UIExcessBase : MonoBehaviour
{
    public virtual void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }
}

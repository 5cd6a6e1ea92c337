using UnityEngine;

// The object the iOS side sends its store callbacks to; the shop sets itself as the purchase delegate.
public class IOSInterface : MonoBehaviour
{
    public static IOSInterface self;

    public IAPDelegate _iapDelegate;

    public static void CreateIOSInterfaceObject()
    {
        if (self == null)
        {
            self = new GameObject("IOSInterface").AddComponent<IOSInterface>();
        }
    }
}

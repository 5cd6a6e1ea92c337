using UnityEngine;

// The object the iOS side sends its store callbacks to; the shop sets itself as the purchase delegate.
public class IOSInterface : MonoBehaviour
{
    public static IOSInterface self;

    public IAPDelegate _iapDelegate;

    private static readonly string[] separator = { "[SPLIT]" };

    public static void CreateIOSInterfaceObject()
    {
        if (self == null)
        {
            self = new GameObject("IOSInterface").AddComponent<IOSInterface>();
        }
    }

    // Each callback is handed to the open shop (a closed one is destroyed).
    // receipt[SPLIT]product id: the open shop checks it, else the next shop replays it.
    void didCompleteWithRecepit(string message)
    {
        string[] parts = message.Split(separator, System.StringSplitOptions.None);
        if ((_iapDelegate as Object) != null)
        {
            _iapDelegate.didCompleteWithRecepit(parts[0], parts[1]);
        }
        else
        {
            TALVENODataManager.getInstance().lstRecepit.Add(parts[0]);
            TALVENODataManager.getInstance().lstProductID.Add(parts[1]);
        }
    }

    void didFailedBuyProduct(string message)
    {
        if ((_iapDelegate as Object) != null)
        {
            _iapDelegate.didFailedBuyProduct();
        }
    }

    void didReceivedProducts(string message)
    {
        if ((_iapDelegate as Object) != null)
        {
            _iapDelegate.didReceivedProducts();
        }
    }
}

/// <summary>
/// Receives store purchase results: a receipt with its product id, a failure, or loaded products.
/// </summary>
public interface IAPDelegate
{
    void didCompleteWithRecepit(string recepit, string productID);
    void didFailedBuyProduct();
    void didReceivedProducts();
}

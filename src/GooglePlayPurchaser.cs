public class GooglePlayPurchaser
{
    // the store's licence key of the app, set for a release build
    public static string base64EncodedPublicKey = "";
}

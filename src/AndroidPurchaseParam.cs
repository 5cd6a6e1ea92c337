/*
 * Holds a purchase's order id, purchase data, signature and public key along with the player id
 * and platform id, all set once by the constructor.
 */
namespace messages
{
	public class AndroidPurchaseParam
	{
		public int ur_id;
		public string orderId;
		public int platformId;
		public string publicKey;
		public string signature;
		public string purchaseData;

		public AndroidPurchaseParam(int ur_id, string orderId, int platformId, string publicKey, string signature, string purchaseData)
		{
			this.ur_id = ur_id;
			this.orderId = orderId;
			this.platformId = platformId;
			this.publicKey = publicKey;
			this.signature = signature;
			this.purchaseData = purchaseData;
		}
	}
}

/*
 * Holds the player id, order id and platform id sent for a purchase request.
 */
namespace messages
{
	public class PurchaseParam
	{
		public int ur_id;
		public string orderId;
		public int platformId;

		public PurchaseParam(int ur_id, string orderId, int platformId)
		{
			this.ur_id = ur_id;
			this.orderId = orderId;
			this.platformId = platformId;
		}
	}
}

/// <summary>
/// Holds the player id, store receipt and product id sent for a receipt check.
/// </summary>
public class ReceiptParam
{
	public int ur_id;
	public string receipt;
	public string productId;

	public ReceiptParam(int ur_id, string receipt, string productId)
	{
		this.ur_id = ur_id;
		this.receipt = receipt;
		this.productId = productId;
	}
}

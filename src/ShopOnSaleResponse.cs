/// <summary>
/// A Response whose data is an array of items on sale.
/// </summary>
public class ShopOnSaleResponse : Response
{
	public ItemOnSale[] data;
}

/// <summary>
/// Store data for one product. InAppAndroid copies the store price into both price and
/// formattedPrice. ToString leaves out both formatted prices.
/// </summary>
public class InAppProduct
{
	public string productId;
	public string title;
	public string price;
	public string formattedPrice;
	public string formattedPriceIOS;
	public string description;
	public string currencyCode;

	public InAppProduct()
	{
	}

	public override string ToString()
	{
		return this.GetType() + " productId:" + productId + " title:" + title + " price:" + price + " description:" + description + " currencyCode:" + currencyCode;
	}
}

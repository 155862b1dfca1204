/*
 * Holds one purchasable product read from LitJson data; SDKConnector builds one instance for each
 * entry of the details array it receives.
 */
using LitJson;

public class StarSkuDetail
{
	/// <summary>
	/// fpid
	/// </summary>
	public string fpid;
	/// <summary>
	/// 价格描述
	/// </summary>
	public string price_info;
	/// <summary>
	/// price
	/// </summary>
	public string price;
    public string productName;
    public string productInfo;
    public StarSkuDetail ()
	{
	}
	
	/// <summary>
	/// Returning this lets SDKConnector create and fill an entry in one expression; all five keys
	/// are read, so each detail must carry them.
	/// </summary>
	public StarSkuDetail setData (JsonData data)
	{
		fpid = data["fpid"].ToString();
		price_info = data["price_info"].ToString();
		price = data["price"].ToString();
        productName = data["productName"].ToString();
        productInfo = data["productInfo"].ToString();
		return this;
	}
}

// Stand-in for Prime31's GoogleSkuInfo (a billing product's store listing): only its product id.
public class GoogleSkuInfo
{
	public string productId;

	public GoogleSkuInfo(string productId)
	{
		this.productId = productId;
	}

	public override string ToString()
	{
		return "GoogleSkuInfo: " + productId;
	}
}

// Stand-in for Prime31's GooglePurchase (an owned billing product): only its product id.
public class GooglePurchase
{
	public string productId;

	public GooglePurchase(string productId)
	{
		this.productId = productId;
	}

	public override string ToString()
	{
		return "GooglePurchase: " + productId;
	}
}

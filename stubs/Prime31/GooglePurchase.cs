// Stands in for Prime31's GooglePurchase: a purchase held by the Google Play billing stand-in. Only the product id is kept.
namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;

		public GooglePurchase ()
		{
		}

		public GooglePurchase (string productId)
		{
			this.productId = productId;
		}

		public override string ToString ()
		{
			return "<GooglePurchase> productId: " + productId;
		}
	}
}

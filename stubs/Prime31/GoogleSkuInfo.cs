// Stands in for Prime31's GoogleSkuInfo: a product's store details. The billing stand-in has no store, so it never makes one.
namespace Prime31
{
	public class GoogleSkuInfo
	{
		public string productId;

		public override string ToString ()
		{
			return "<GoogleSkuInfo> productId: " + productId;
		}
	}
}

namespace DVR.Basics
{
	/// <summary>
	/// The product as the vendor's web services know it
	/// </summary>
	public static class Product
	{
		/// <summary>
		/// Product numbers
		/// </summary>
		public enum PRODUCT_ID
		{
			CurrentProduct = 1
		}
	}
}

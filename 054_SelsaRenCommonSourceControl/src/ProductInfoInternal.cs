namespace SelsaRen.Common.SourceControl
{
	/// <summary>
	/// Provides product name to the shared source control project
	/// </summary>
	public static class ProductInfoInternal
	{
		/// <summary>
		/// Gets or sets the product name
		/// </summary>
		public static string ProductName
		{ get; set; }
	}
}

namespace SelsaRen.Discover.UI.Enums
{
	/// <summary>
	///  Specifies the format to be used to export report
	/// </summary>
	public enum ExportFormat
	{
		/// <summary>
		/// Adobe Acrobat Portable Document Format
		/// </summary>
		Pdf,
		/// <summary>
		/// Tagged Image File
		/// </summary>
		Image,
		/// <summary>
		/// Hypertext markup language
		/// </summary>
		Html,
		/// <summary>
		/// Comma delimeted
		/// </summary>
		Csv,
		/// <summary>
		/// Microsoft excel
		/// </summary>
		Xls
	}
}

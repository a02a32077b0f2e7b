namespace SelsaRen.Common.Extensibility.Enums
{
	/// <summary>
	/// Enumeration of supported products
	/// </summary>
	public enum IDE : uint
    {
		/// <summary>
		/// SQL Server Management Studio
		/// </summary>
		SSMS = 0,
		/// <summary>
		/// Visual Studio
		/// </summary>
		VS = 1,
		/// <summary>
		/// SQL Server Management Studio 14.0
		/// </summary>
		SSMS140 = 2
	}	
}

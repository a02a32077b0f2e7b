namespace SelsaRen.Common.Extensibility.Enums
{
	/// <summary>
	/// Object explorers available in Visual Studio
	/// </summary>
	public enum VsObjectExplorer : uint
	{
		/// <summary>
		/// Server Explorer
		/// </summary>
		ServerExplorer = 0,
		/// <summary>
		/// SQL Server Object Explorer
		/// </summary>
		SQLServerObjectExplorer = 1
	}
}

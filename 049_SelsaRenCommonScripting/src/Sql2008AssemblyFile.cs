namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 assembly file.
	/// </summary>
	public class Sql2008AssemblyFile : Sql2005AssemblyFile
	{
		#region construction: internal constructor
		internal Sql2008AssemblyFile() {}
		#endregion
	}
}

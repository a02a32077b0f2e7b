namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Class, that encapsulates Order Column in Microsoft SQL Server database
	/// </summary>
	public class Sql2012OrderColumn : Sql2008OrderColumn
	{
	}
}

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Class, that encapsulates Index Column in Microsoft SQL Server database
	/// </summary>
	public class Sql2012IndexColumn : Sql2008IndexColumn
	{
	}
}

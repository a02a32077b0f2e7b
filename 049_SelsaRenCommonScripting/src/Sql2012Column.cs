namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Class, that encapsulates column in Microsoft SQL Server database
	/// </summary>
	public class Sql2012Column : Sql2008Column
	{
	}
}

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Class, that encapsulates parameter (input or ouput) in Microsoft SQL Server database
	/// </summary>
	public class Sql2012Parameter : Sql2008Parameter
	{
	}
}

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Class, that encapsulates stop word in Microsoft SQL Server database
	/// </summary>
    public class Sql2012StopWord : Sql2008StopWord
	{
	}
}

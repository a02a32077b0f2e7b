/*
 * Choice between Windows and SQL Server authentication for a server connection.
 */
namespace SelsaRen.Defrag.UI
{
	public enum ServerAuthentication
	{
		Windows,
		SqlServer
	}
}

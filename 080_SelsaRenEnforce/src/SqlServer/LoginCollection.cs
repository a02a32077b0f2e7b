/*
 * Builds one Login per SMO login of the server at construction, keeping SMO's enumeration order.
 */
namespace SelsaRen.Enforce.SqlServer
{
	public sealed class LoginCollection : SqlObjectsBase<Login>
	{
		internal LoginCollection(Server aServer)
		{
			Parent = aServer;
			foreach (Microsoft.SqlServer.Management.Smo.Login lg in aServer.SmoServer.Logins )
			{
				Login l = new Login(lg, aServer);
				Add(l);
			}
		}

		public Server Parent
		{
			get;
		}
	}

}

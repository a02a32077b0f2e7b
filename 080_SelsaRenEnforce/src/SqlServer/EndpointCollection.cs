/*
 * The collection is filled from the server's SMO endpoints only on SQL 2005 or later; older
 * servers get an empty collection that still has Parent set.
 */
namespace SelsaRen.Enforce.SqlServer
{
	public sealed class EndpointCollection : SqlObjectsBase<Endpoint>
	{
		internal EndpointCollection(Server s)
		{
			Parent = s;
			if (!s.IsSql2005OrGreater)
			{
				return;
			}
			foreach (Microsoft.SqlServer.Management.Smo.Endpoint item in s.SmoServer.Endpoints)
			{
				Add(new Endpoint(item, s));
			}
		}

		public Server Parent { get; }
	}
}

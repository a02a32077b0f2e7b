/*
 * Pairs a live database data source with its server data source behind the shared database-context
 * interface, reporting the type as Online.
 */
namespace SelsaRen.Common.Documenter.Contexts
{
	using Internal.DataSources;

	internal class OnlineDatabaseContext : IDatabaseContext<OnlineDatabaseDataSource>
	{
		internal OnlineDatabaseContext(ServerDataSource server, OnlineDatabaseDataSource dataSource)
		{
			Server = server;
			Database = dataSource;
		}

		public ServerDataSource Server { get; }

		public OnlineDatabaseDataSource Database { get; }
		public DatabaseSourceType DatabaseType => DatabaseSourceType.Online;
	}
}

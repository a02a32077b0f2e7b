/*
 * Holds an Analysis Services server data source together with one of its databases for generators
 * to read.
 */
namespace SelsaRen.Common.Documenter.Contexts
{
	using Internal.DataSources;

	internal class SsasDatabaseContext
	{
		internal SsasDatabaseContext(SsasServerDatasource server, SsasDatabaseDatasource database)
		{
			Server = server;
			Database = database;
		}

		public SsasDatabaseDatasource Database { get; }
		public SsasServerDatasource Server { get; }
	}
}

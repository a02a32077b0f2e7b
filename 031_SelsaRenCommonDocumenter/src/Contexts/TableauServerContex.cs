/*
 * Pairs a Tableau server data source with one site on it, giving generators both through read-only
 * properties.
 */
namespace SelsaRen.Common.Documenter.Contexts
{
	using Internal.DataSources;

	internal class TableauServerContex
	{
		internal TableauServerContex(TableauServerDatasource server, TableauSiteDatasource site)
		{
			Server = server;
			Site = site;
		}

		public TableauServerDatasource Server { get; }
		public TableauSiteDatasource Site { get; }
	}
}

/*
 * Wraps one Analysis Services server data source as a generator context.
 */
namespace SelsaRen.Common.Documenter.Contexts
{
	using Internal.DataSources;

	internal class SsasServerContext
	{
		internal SsasServerContext(SsasServerDatasource server)
		{
			Server = server;
		}

		public SsasServerDatasource Server { get; }
	}
}

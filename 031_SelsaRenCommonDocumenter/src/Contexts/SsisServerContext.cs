/*
 * Wraps one Integration Services data source as a context for server-level generators.
 */
namespace SelsaRen.Common.Documenter.Contexts
{
	using Internal.DataSources;

	internal class SsisServerContext
	{
		internal SsisServerContext(SsisDataSource server)
		{
			Server = server;
		}

		public SsisDataSource Server { get; }
	}
}

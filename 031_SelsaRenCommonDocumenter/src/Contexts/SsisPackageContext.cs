/*
 * Pairs an Integration Services data source with one package from it, for generators documenting
 * that package.
 */
namespace SelsaRen.Common.Documenter.Contexts
{
	using Internal.DataSources;
	using Internal.Ssis;

	internal class SsisPackageContext
	{
		internal SsisPackageContext(SsisDataSource server, SsisPackage package)
		{
			Server = server;
			Package = package;
		}

		public SsisPackage Package { get; }
		public SsisDataSource Server { get; }
	}
}

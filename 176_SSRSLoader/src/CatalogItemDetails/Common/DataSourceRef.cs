/*
 * Wraps a data source entry from any of three SOAP service generations in one read-only name and
 * path pair. Each constructor copies the name and takes the path only when the entry's item is a
 * reference.
 */
using SSRSLoader.Interfaces.CatalogItemDetails.Common;
using SvcAPI2010 = SSRSLoader.SoapSvc2010;
using SvcAPI2006 = SSRSLoader.SoapSvc2006;
using SvcAPI2005 = SSRSLoader.SoapSvc2005;

namespace SSRSLoader.CatalogItemDetails.Common
{
	public class DataSourceRef : IDataSourceRef
	{
		// Constructors

		public DataSourceRef(SvcAPI2010.DataSource kernel)
		{
			Name = kernel.Name;
			// When Item is not a DataSourceReference, or is null, the cast yields null and Path
			// stays null.
			Path = (kernel.Item as SvcAPI2010.DataSourceReference)?.Reference;
		}

		public DataSourceRef(SvcAPI2006.DataSource kernel)
		{
			Name = kernel.Name;
			Path = (kernel.Item as SvcAPI2006.DataSourceReference)?.Reference;
		}

		public DataSourceRef(SvcAPI2005.DataSource kernel)
		{
			Name = kernel.Name;
			Path = (kernel.Item as SvcAPI2005.DataSourceReference)?.Reference;
		}

		// Publics

		public string Name { get; }

		public string Path { get; }
	}
}

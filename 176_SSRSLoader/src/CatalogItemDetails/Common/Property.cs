/*
 * Copies the name and value of a property from any of three SOAP service generations into one
 * read-only pair. There is no conversion, and null values pass through unchanged.
 */
using SSRSLoader.Interfaces.CatalogItemDetails.Common;
using SvcAPI2010 = SSRSLoader.SoapSvc2010;
using SvcAPI2006 = SSRSLoader.SoapSvc2006;
using SvcAPI2005 = SSRSLoader.SoapSvc2005;

namespace SSRSLoader.CatalogItemDetails.Common
{
	public class Property : IProperty
	{
		// Constructors

		public Property(SvcAPI2010.Property kernel)
		{
			Name = kernel.Name;
			Value = kernel.Value;
		}

		public Property(SvcAPI2006.Property kernel)
		{
			Name = kernel.Name;
			Value = kernel.Value;
		}

		public Property(SvcAPI2005.Property kernel)
		{
			Name = kernel.Name;
			Value = kernel.Value;
		}

		// Publics

		public string Name { get; }

		public string Value { get; }
	}
}

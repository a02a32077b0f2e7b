/*
 * Wraps an XML element in an XmlDefinitionBase subtype that adds no members of its own, so callers
 * get only what the base class provides.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class StringWithDataTypeAttribute : XmlDefinitionBase
	{
		public StringWithDataTypeAttribute(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
		}
	}
}

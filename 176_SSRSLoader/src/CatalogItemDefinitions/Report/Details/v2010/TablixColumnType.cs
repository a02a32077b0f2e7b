/*
 * Exposes a column's Width as the raw text of its Width child, read afresh from the element on
 * every access.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TablixColumnType : XmlDefinitionBase
	{
		public TablixColumnType(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
		}

		public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");
	}
}

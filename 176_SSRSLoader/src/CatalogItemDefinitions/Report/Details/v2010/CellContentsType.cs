/*
 * Reads a cell's span counts as integers by parsing the text of its ColSpan and RowSpan child
 * elements.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class CellContentsType : XmlDefinitionBase
    {

        public CellContentsType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        /// <summary>
        /// Passes int.Parse and 0 to ElementValueSafe; int.Parse turns text such as "2" into 2.
        /// </summary>
        public int ColSpan => Definition.ElementValueSafe(DefinitionNamespace + "ColSpan",int.Parse,0);

        public int RowSpan => Definition.ElementValueSafe(DefinitionNamespace + "RowSpan", int.Parse, 0);

    }
}

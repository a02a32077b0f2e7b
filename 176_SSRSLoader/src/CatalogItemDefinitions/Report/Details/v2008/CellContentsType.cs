/*
 * Reads the column and row span of a cell-contents element and converts both to int, unlike the
 * sibling wrappers that return raw text.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class CellContentsType : XmlDefinitionBase
    {
        public CellContentsType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        /// <summary>
        /// int.Parse is passed as the converter, so the element text "2" yields 2. int.Parse itself
        /// rejects text such as "2.5" with a FormatException.
        /// </summary>
        public int ColSpan => Definition.ElementValueSafe(DefinitionNamespace + "ColSpan", int.Parse, 0);

        public int RowSpan => Definition.ElementValueSafe(DefinitionNamespace + "RowSpan", int.Parse, 0);
    }
}

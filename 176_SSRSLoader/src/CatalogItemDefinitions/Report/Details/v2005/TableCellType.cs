/*
 * Exposes one table cell's ColSpan as an int, parsed again on each read.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class TableCellType : XmlDefinitionBase
    {
        public TableCellType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        /// <summary>
        /// The ColSpan text goes through int.Parse with 0 as the default argument; for example, the
        /// text "2" yields 2.
        /// </summary>
        public int ColSpan => 
            Definition.ElementValueSafe($"{DefinitionNamespace}{nameof(ColSpan)}", int.Parse, 0);
    }
}

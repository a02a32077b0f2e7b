/*
 * Wraps one XML element and exposes a lazily built CellContentsType next to a raw Size string. The
 * nested object receives this instance's Context and Host and is created only when CellContents is
 * first read. Size is queried again on each access.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TablixHeaderType : XmlDefinitionBase
    {
        public TablixHeaderType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_cellContents = new Lazy<CellContentsType>(GetCellContents);
        }

        private readonly Lazy<CellContentsType> m_cellContents;

        private CellContentsType GetCellContents()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "CellContents");
            return new CellContentsType(Context, Host, x);
        }

        public CellContentsType CellContents {
            get { return m_cellContents.Value; }
        }

        /// <summary>
        /// Returned exactly as written, such as "2.5cm", with null as the fallback argument.
        /// Nothing here parses the unit or the number.
        /// </summary>
        public string Size
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Size", default(string));
            }
        }
    }
}

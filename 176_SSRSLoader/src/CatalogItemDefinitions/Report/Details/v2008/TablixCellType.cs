/*
 * Wraps one XML element and exposes its CellContents child as a lazily built CellContentsType,
 * alongside two raw string values. The nested object receives this instance's Context and Host and
 * is cached after the first read, whereas the strings are read again on each access.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TablixCellType : XmlDefinitionBase
    {
        public TablixCellType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_cellContents = new Lazy<CellContentsType>(GetCellContents);
        }

        private readonly Lazy<CellContentsType> m_cellContents;

        /// <summary>
        /// Runs at most once per instance. If it throws, Lazy&lt;T&gt; caches the exception and
        /// rethrows it on later CellContents reads.
        /// </summary>
        private CellContentsType GetCellContents()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "CellContents");
            return new CellContentsType(Context, Host, x);
        }

        public CellContentsType CellContents {
            get { return m_cellContents.Value; }
        }

        public string DataElementName
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName", default(string));
            }
        }

        public string DataElementOutput
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput", default(string));
            }
        }
    }
}

/*
 * Models a column grouping element with a lazily built dynamic part, a lazily built list of static
 * columns, and two settings read directly from the XML. The dynamic part is wrapped in
 * DynamicColumnsRowsType and each static item in StaticColumnType. Both are created on first
 * access and cached, while FixedHeader and Height are read again on every access.
 */
#region

using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class ColumnGroupingType : XmlDefinitionBase
    {
        private readonly Lazy<DynamicColumnsRowsType> m_dynamicColumns;
        private readonly Lazy<IEnumerable<StaticColumnType>> m_staticColumns;
        public ColumnGroupingType(Context context, ICatalogItem host, XElement definition) : base(context,
            host, definition)
        {
            m_dynamicColumns = new Lazy<DynamicColumnsRowsType>(GetDynamicColumns);
            m_staticColumns = new Lazy<IEnumerable<StaticColumnType>>(GetStaticColumns);
        }

        public DynamicColumnsRowsType DynamicColumns => m_dynamicColumns.Value;

        /// <summary>
        /// FixedHeader goes through bool.Parse, so forms such as "True" or " false " are the ones
        /// it accepts; Height, below, stays an unparsed string.
        /// </summary>
        public bool FixedHeader => Definition.ElementValueSafe(DefinitionNamespace + "FixedHeader", bool.Parse);

        public string Height => Definition.ElementValueRawSafe(DefinitionNamespace + "Height");

        public IEnumerable<StaticColumnType> StaticColumns => m_staticColumns.Value;


        /// <summary>
        /// The child read is DynamicColumns, so renaming this string
        /// changes which element is found.
        /// </summary>
        private DynamicColumnsRowsType GetDynamicColumns()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "DynamicColumns");

            return new DynamicColumnsRowsType(Context, Host, element);
        }

        private IEnumerable<StaticColumnType> GetStaticColumns()
        {
            // Each item found becomes its own StaticColumnType, sharing this grouping's Context
            // and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "StaticColumns",
                DefinitionNamespace + "StaticColumn", x => new StaticColumnType(Context, Host, x));
        }
    }
}

/*
 * Wraps a RowGrouping-style XML element from a version 2005 report definition and exposes its
 * children as typed objects. The nested DynamicRows and StaticRows wrappers are built lazily on
 * first access and then cached, while FixedHeader and Width read the element again on every call.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class RowGroupingType : XmlDefinitionBase
    {
        private readonly Lazy<DynamicColumnsRowsType> m_dynamicRows;
        private readonly Lazy<IEnumerable<StaticRowType>> m_staticRows;

        public RowGroupingType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_dynamicRows = new Lazy<DynamicColumnsRowsType>(GetDynamicRows);
            m_staticRows = new Lazy<IEnumerable<StaticRowType>>(GetStaticRows);
        }

        public DynamicColumnsRowsType DynamicRows => m_dynamicRows.Value;

        /// <summary>
        /// Reads the FixedHeader child through bool.Parse, so only text bool.Parse accepts, such as
        /// "true" or "False", yields a value; false is the default argument handed to
        /// ElementValueSafe.
        /// </summary>
        public bool FixedHeader => 
            Definition.ElementValueSafe($"{DefinitionNamespace}{nameof(FixedHeader)}", bool.Parse, false);

        public IEnumerable<StaticRowType> StaticRows => m_staticRows.Value;

        public string Width =>
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Width)}");

        private DynamicColumnsRowsType GetDynamicRows()
        {
            var dynamicRows = Definition.ElementSafe(DefinitionNamespace + nameof(DynamicRows));
            return new DynamicColumnsRowsType(Context, Host, dynamicRows);
        }
        private IEnumerable<StaticRowType> GetStaticRows()
        {
            // StaticRows is the container element, and each StaticRow child becomes one
            // StaticRowType that shares this item's Context and Host.
            return Definition.ElementModelsSafe($"{DefinitionNamespace}StaticRows", $"{DefinitionNamespace}StaticRow", 
                x => new StaticRowType(Context, Host, x));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// Holds the typed strings found under one FilterValue element.
    /// </summary>
    public class FilterValuesType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<StringWithDataTypeAttribute>> m_filterValue;

        public FilterValuesType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_filterValue = new Lazy<IEnumerable<StringWithDataTypeAttribute>>(GetFilterValue);
        }

        public IEnumerable<StringWithDataTypeAttribute> FilterValue
        {
            get { return m_filterValue.Value; }
        }

        /// <summary>
        /// Looks for StringWithDataTypeAttribute children inside a FilterValue element; the element
        /// names passed here decide what is found.
        /// </summary>
        private IEnumerable<StringWithDataTypeAttribute> GetFilterValue()
        {
            return Definition
                .ElementModelsSafe<StringWithDataTypeAttribute>(
                    DefinitionNamespace + "FilterValue",
                    DefinitionNamespace + "StringWithDataTypeAttribute",
                    x => new StringWithDataTypeAttribute(Context, Host, x));
        }
    }
}

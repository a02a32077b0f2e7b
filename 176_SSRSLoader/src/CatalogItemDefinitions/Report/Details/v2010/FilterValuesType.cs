using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// Holds one FilterValue element as a typed string.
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
        /// The FilterValue element this instance wraps is itself the typed string.
        /// </summary>
        private IEnumerable<StringWithDataTypeAttribute> GetFilterValue()
        {
            return new List<StringWithDataTypeAttribute> { new StringWithDataTypeAttribute(Context, Host, Definition) };
        }
    }
}

/*
 * Wraps a single FilterValue element and exposes it as a StringWithDataTypeAttribute through a
 * list that always holds exactly one item.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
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
        /// The list is created once by the Lazy, so repeated reads of FilterValue return the same
        /// wrapper instance, built over this same element with the same Context and Host.
        /// </summary>
        private IEnumerable<StringWithDataTypeAttribute> GetFilterValue()
        {
            // The FilterValue element this instance was built from is itself the typed string.
            return new List<StringWithDataTypeAttribute> { new StringWithDataTypeAttribute(Context, Host, Definition) };
        }
    }
}

using System;
using System.Collections.Generic;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    /// <summary>
    /// Wraps one FilterValue element and exposes the typed strings inside it.
    /// </summary>
    public class FilterValuesType : XmlDefinitionBase
    {
        #region Constructors

        public FilterValuesType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        {
            m_filterValue = new Lazy<IEnumerable<StringWithDataTypeAttribute>>(GetFilterValue);
        }

        #endregion

        #region Properties

        public IEnumerable<StringWithDataTypeAttribute> FilterValue => m_filterValue.Value;

        #endregion

        #region Instance Members

        private readonly Lazy<IEnumerable<StringWithDataTypeAttribute>> m_filterValue;

        private IEnumerable<StringWithDataTypeAttribute> GetFilterValue()
        {
            // Reads StringWithDataTypeAttribute children of a FilterValue child element, not of
            // this element itself.
            return Definition.ElementModelsSafe(DefinitionNamespace + "FilterValue", DefinitionNamespace + "StringWithDataTypeAttribute", x => new StringWithDataTypeAttribute(Context, Host, x));
        }

        #endregion

    }
}

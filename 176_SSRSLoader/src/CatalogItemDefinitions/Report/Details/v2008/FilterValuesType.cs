using System;
using System.Collections.Generic;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    /// <summary>
    /// Wraps one FilterValue element and exposes it as a typed string.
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
            // The FilterValue element this instance wraps is itself the typed string.
            return new List<StringWithDataTypeAttribute> { new StringWithDataTypeAttribute(Context, Host, Definition) };
        }

        #endregion

    }
}

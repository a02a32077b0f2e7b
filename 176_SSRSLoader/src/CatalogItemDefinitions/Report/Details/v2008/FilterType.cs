/*
 * Wraps a filter definition. The expression and the operator come back as raw child text. Each
 * FilterValue item is wrapped in a FilterValuesType once, on the first read of FilterValues.
 */
using System;
using System.Collections.Generic;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class FilterType : XmlDefinitionBase
    {
        #region Constructors

        public FilterType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        {
            m_filterValues = new Lazy<IEnumerable<FilterValuesType>>(GetFilterValues);
        }

        #endregion

        #region Properties

        /// <summary>
        /// nameof yields the property name, so renaming FilterExpression or Operator would change
        /// which element is read.
        /// </summary>
        public string FilterExpression => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(FilterExpression));

        public IEnumerable<FilterValuesType> FilterValues => m_filterValues.Value;

        public string Operator => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Operator));

        #endregion

        #region Instance Members

        private readonly Lazy<IEnumerable<FilterValuesType>> m_filterValues;

        private IEnumerable<FilterValuesType> GetFilterValues()
        {
            // Each FilterValue element becomes its own FilterValuesType, so a filter with three
            // values yields three wrappers.
            return Definition.ElementModelsSafe(DefinitionNamespace + "FilterValues", DefinitionNamespace + "FilterValue", x => new FilterValuesType(Context, Host, x));
        }

        #endregion

    }
}

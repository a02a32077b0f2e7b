/*
 * Wraps one filter. FilterExpression and Operator are returned as raw element text on each read,
 * and each FilterValue element under FilterValues becomes a FilterValuesType that is built once on
 * first access.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class FilterType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<FilterValuesType>> m_filterValues;

        public FilterType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_filterValues = new Lazy<IEnumerable<FilterValuesType>>(GetFilterValues);
        }

        public string FilterExpression
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(FilterExpression)); }
        }

        public IEnumerable<FilterValuesType> FilterValues
        {
            get { return m_filterValues.Value; }
        }

        public string Operator
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Operator)); }
        }

        private IEnumerable<FilterValuesType> GetFilterValues()
        {
            // One FilterValuesType is created per FilterValue element, not per FilterValues
            // container, so each resulting wrapper's own FilterValue list holds exactly one typed
            // string.
            return Definition.ElementModelsSafe(DefinitionNamespace + "FilterValues",
                DefinitionNamespace + "FilterValue",
                x => new FilterValuesType(Context, Host, x));
        }
    }
}

/*
 * Models a filter element as an expression, an operator and a list of filter values.
 * FilterExpression and Operator are plain strings that are read from the XML again on each access.
 * FilterValues is computed once, on its first read, and the same list is then returned.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class FilterType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<FilterValuesType>> m_filterValues;

        public FilterType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Only the factory is stored here, so the FilterValues wrapper is not touched until
            // FilterValues is read.
            m_filterValues = new Lazy<IEnumerable<FilterValuesType>>(GetFilterValues);
        }

        public string FilterExpression
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "FilterExpression");
            }
        }

        public IEnumerable<FilterValuesType> FilterValues
        {
            get { return m_filterValues.Value; }
        }

        public string Operator
        {
            get
            {
                // The operator is returned exactly as written in the XML and is not checked here
                // against any set of known operators.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Operator");
            }
        }

        /// <summary>
        /// Each FilterValue element becomes a FilterValuesType, which holds that element as its typed
        /// string.
        /// </summary>
        private IEnumerable<FilterValuesType> GetFilterValues()
        {
            return Definition
                .ElementModelsSafe<FilterValuesType>(
                    DefinitionNamespace + "FilterValues",
                    DefinitionNamespace + "FilterValue",
                    x => new FilterValuesType(Context, Host, x));
        }
    }
}

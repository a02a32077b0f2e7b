/*
 * Wraps a dataset element and its parts as separate wrappers that each share the same Context and
 * Host. Fields, filters, the query, the shared dataset and the query parameters are built on first
 * access and then cached in Lazy fields. The other properties re-read the XML on every call. Every
 * wrapper looks up child elements in the namespace resolved by XmlDefinitionBase. A few
 * designer-only values are looked up in the DefinitionHelper report designer namespace instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Common;

namespace SSRSLoader.CatalogItemDefinitions.Common
{
    public class DataSet : XmlDefinitionBase, IDataSet
    {
        public DataSet(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Lazy defers the work and caches the result. The factories read Definition and
            // DefinitionNamespace, which the base constructor has already set.
            m_query = new System.Lazy<DataSetQuery>(GetQuery);
            m_sharedDataSet = new System.Lazy<DataSetShared>(GetSharedDataSet);
            m_fields = new System.Lazy<List<DataSetField>>(GetFields);
            m_filters = new System.Lazy<List<DataSetFilter>>(GetFilters);
        }

        public IEnumerable<IDataSetField> Fields => m_fields.Value;

        public IEnumerable<IDataSetFilter> Filters => m_filters.Value;

        /// <summary>
        /// Requires a Name attribute. Attribute returns null when it is absent, and reading Value
        /// on that throws.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public IDataSetQuery Query => m_query.Value;

        public IDataSetShared SharedDataSet => m_sharedDataSet.Value;

        /// <summary>
        /// Returns an empty list, never null, when there is no Fields child. Only direct Field
        /// children of Fields are wrapped.
        /// </summary>
        private List<DataSetField> GetFields()
        {
            // Fields are optional
            var fields = Definition.Element(DefinitionNamespace + "Fields");

            var result = new List<DataSetField>();
            if (fields is not null)
            {
                var fieldItems = fields.Elements(DefinitionNamespace + "Field")
                    .Select(fd => new DataSetField(Context, Host, fd));

                result.AddRange(fieldItems);
            }

            return result;
        }

        /// <summary>
        /// Same pattern as GetFields: an empty list when Filters is missing, otherwise one wrapper
        /// per direct Filter child.
        /// </summary>
        private List<DataSetFilter> GetFilters()
        {
            // Filters are optional
            var filters = Definition.Element(DefinitionNamespace + "Filters");

            var result = new List<DataSetFilter>();
            if (filters is not null)
            {
                var filterItems = filters.Elements(DefinitionNamespace + "Filter")
                    .Select(fd => new DataSetFilter(Context, Host, fd));

                result.AddRange(filterItems);
            }

            return result;
        }

        /// <summary>
        /// Returns null when the dataset has no Query child, so callers of Query must handle null.
        /// </summary>
        private DataSetQuery GetQuery()
        {
            var query = Definition.Element(DefinitionNamespace + "Query");

            return query is null
                ? null
                : new DataSetQuery(Context, Host, query);
        }

        /// <summary>
        /// Checked independently of Query. Either property can be null, depending on which child
        /// the dataset element holds.
        /// </summary>
        private DataSetShared GetSharedDataSet()
        {
            var query = Definition.Element(DefinitionNamespace + "SharedDataSet");

            return query is null
                ? null
                : new DataSetShared(Context, Host, query);
        }

        private readonly System.Lazy<List<DataSetField>> m_fields;
        private readonly System.Lazy<List<DataSetFilter>> m_filters;
        private readonly System.Lazy<DataSetQuery> m_query;
        private readonly System.Lazy<DataSetShared> m_sharedDataSet;
    }

    public class DataSetField : XmlDefinitionBase, IDataSetField
    {
        public DataSetField(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public string DataField => Definition.ElementValueRawSafe(DefinitionNamespace + "DataField");

        public string Name => Definition.Attribute("Name").Value;

        /// <summary>
        /// Looked up in the report designer namespace rather than DefinitionNamespace. A TypeName
        /// in the definition's own namespace is not found here.
        /// </summary>
        public string TypeName =>
            Definition.ElementValueRawSafe(DefinitionHelper.Namespace.ReportDesigner.Default + "TypeName");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }

    public class DataSetFilter : XmlDefinitionBase, IDataSetFilter
    {
        public DataSetFilter(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public string Expression => Definition.ElementValueRawSafe(DefinitionNamespace + "FilterExpression");

        public string Operator => Definition.ElementValueRawSafe(DefinitionNamespace + "Operator");

        /// <summary>
        /// Returns an empty array when FilterValues is missing or holds no FilterValue children.
        /// Otherwise it returns a deferred query over the elements, which is re-run on each
        /// enumeration and yields each element's text.
        /// </summary>
        public IEnumerable<string> Values
        {
            get
            {
                var container = Definition.Element(DefinitionNamespace + "FilterValues");
                if (container is null)
                {
                    return new string[0];
                }

                var valueElements = container.Elements(DefinitionNamespace + "FilterValue");
                if (valueElements.AnySafe() is false)
                {
                    return new string[0];
                }

                return valueElements.Select(i => i.Value);
            }
        }
    }

    public class DataSetQuery : XmlDefinitionBase, IDataSetQuery
    {
        public DataSetQuery(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_parameters = new System.Lazy<List<DataSetQueryParameter>>(GetParameters);
        }

        public string CommandText => Definition.ElementValueRawSafe(DefinitionNamespace + "CommandText");

        /// <summary>
        /// Defaults to "Query" only when the element is absent. An empty CommandType element yields
        /// an empty string.
        /// </summary>
        public string CommandType
        {
            get
            {
                var element = Definition.Element(DefinitionNamespace + "CommandType");

                return element is null
                    ? "Query"
                    : element.Value;
            }
        }

        /// <summary>
        /// DataSourceReference takes precedence over DataSourceName. The result is null when
        /// neither child exists.
        /// </summary>
        public string DataSourceName
        {
            get
            {
                var element = Definition.Element(DefinitionNamespace + "DataSourceReference")
                    ?? Definition.Element(DefinitionNamespace + "DataSourceName");

                return element?.Value;
            }
        }

        public IEnumerable<IDataSetQueryParameter> Parameters => m_parameters.Value;

        /// <summary>
        /// Null when Timeout is absent. "30" gives 30, and text that is not an integer makes
        /// int.Parse throw FormatException.
        /// </summary>
        public int? Timeout
        {
            get
            {
                var element = Definition.Element(DefinitionNamespace + "Timeout");

                return element is null
                    ? null
                    : new int?(int.Parse(element.Value));
            }
        }

        /// <summary>
        /// Read from the report designer namespace. bool.Parse accepts "true" or "false" in any
        /// case and throws on any other text.
        /// </summary>
        public bool? UseGenericDesigner
        {
            get
            {
                var element = Definition.Element(DefinitionHelper.Namespace.ReportDesigner.Default
                    + "UseGenericDesigner");

                return element is null
                    ? null
                    : new bool?(bool.Parse(element.Value));
            }
        }

        /// <summary>
        /// Builds candidates from the DataSetParameters/DataSetParameter pair and the
        /// QueryParameters/QueryParameter pair. Union keeps DataSetParameters entries first and
        /// drops later items that are equal under DataSetQueryParameter's equality. ToList
        /// materializes the result once, and the Lazy field caches it.
        /// </summary>
        private List<DataSetQueryParameter> GetParameters() =>
            Definition.ElementModelsSafe(DefinitionNamespace + "DataSetParameters",
                DefinitionNamespace + "DataSetParameter", x => new DataSetQueryParameter(Context, Host, x)).Union(
                    Definition.ElementModelsSafe(DefinitionNamespace + "QueryParameters",
                        DefinitionNamespace + "QueryParameter", x => new DataSetQueryParameter(Context, Host, x)))
                .ToList();

        private readonly System.Lazy<List<DataSetQueryParameter>> m_parameters;
    }

    public class DataSetShared : XmlDefinitionBase, IDataSetShared
    {
        public DataSetShared(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_parameters = new System.Lazy<List<DataSetQueryParameter>>(GetParameters);
        }

        public IEnumerable<IDataSetQueryParameter> Parameters => m_parameters.Value;

        public string SharedDataSetReference => Definition.ElementValueRawSafe(DefinitionNamespace + "SharedDataSetReference");

        /// <summary>
        /// Same combination of the two parameter containers as DataSetQuery, applied to the
        /// SharedDataSet element.
        /// </summary>
        private List<DataSetQueryParameter> GetParameters() =>
            Definition.ElementModelsSafe(DefinitionNamespace + "DataSetParameters",
                DefinitionNamespace + "DataSetParameter", x => new DataSetQueryParameter(Context, Host, x)).Union(
                    Definition.ElementModelsSafe(DefinitionNamespace + "QueryParameters",
                        DefinitionNamespace + "QueryParameter", x => new DataSetQueryParameter(Context, Host, x)))
                .ToList();

        private readonly System.Lazy<List<DataSetQueryParameter>> m_parameters;
    }

    public class DataSetQueryParameter : XmlDefinitionBase, IDataSetQueryParameter
    {
        public DataSetQueryParameter(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        /// <summary>
        /// DbType lives in the report designer namespace, not DefinitionNamespace.
        /// </summary>
        public string DbType => Definition.ElementValueRawSafe(DefinitionHelper.Namespace.ReportDesigner.Default + "DbType");

        public string DefaultValue => Definition.ElementValueRawSafe(DefinitionNamespace + "DefaultValue");

        /// <summary>
        /// False when the designer IsMultiValued element is absent. Any text other than true or
        /// false makes bool.Parse throw.
        /// </summary>
        public bool IsMultiValued
        {
            get
            {
                var element = Definition.Element(DefinitionHelper.Namespace.ReportDesigner.Default + "IsMultiValued");

                return element is null
                    ? false
                    : bool.Parse(element.Value);
            }
        }

        public string Name => Definition.Attribute("Name").Value;

        /// <summary>
        /// Nullable, OmitFromQuery and ReadOnly each pass bool.Parse as the parser and false as the
        /// fallback argument.
        /// </summary>
        public bool Nullable => Definition.ElementValueSafe(DefinitionNamespace + "Nullable", bool.Parse, false);

        public bool OmitFromQuery => Definition.ElementValueSafe(DefinitionNamespace + "OmitFromQuery", bool.Parse, false);

        public bool ReadOnly => Definition.ElementValueSafe(DefinitionNamespace + "ReadOnly", bool.Parse, false);
    }
}

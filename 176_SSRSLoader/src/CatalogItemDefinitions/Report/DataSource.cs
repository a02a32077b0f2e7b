/*
 * Exposes a report's data source element through IDataSource. Each property re-reads the XML on
 * every access. Most missing values come back as null, but Id returns an empty string and
 * UseSingleTransaction returns false.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;

namespace SSRSLoader.CatalogItemDefinitions.Report
{
    public class DataSource : XmlDefinitionBase, IDataSource
    {
        public DataSource(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }
        
        public string Id
        {
            get
            {
                // DataSourceID is read from the report designer namespace. It gives an empty
                // string, not null, when absent.
                var elm = Definition.Element(DefinitionHelper.Namespace.ReportDesigner.Default + "DataSourceID");
                if (elm is null)
                {
                    return string.Empty;
                }
                return elm.Value;
            }
        }

        /// <summary>
        /// Checks for the attribute before reading it, so a missing Name yields null instead of
        /// throwing.
        /// </summary>
        public string Name => Definition.Attribute("Name") is null ? default : Definition.Attribute("Name").Value;

        public string ReferencedDataSource
        {
            get
            {
                var elm = Definition.Element(DefinitionNamespace + "DataSourceReference");

                return elm is null
                    ? default
                    : elm.Value;
            }
        }

        /// <summary>
        /// Looked up in the designer namespace. The element is looked up twice, once for the null
        /// check and once for the value.
        /// </summary>
        public string SecurityType =>
            Definition.Element(DefinitionHelper.Namespace.ReportDesigner.Default + "SecurityType") is null
                ? default
                : Definition.Element(DefinitionHelper.Namespace.ReportDesigner.Default + "SecurityType").Value;

        public bool UseSingleTransaction
        {
            get
            {
                // The Transaction element drives this flag, and it is false when absent.
                var elm = Definition.Element(DefinitionNamespace + "Transaction");

                return elm is null
                    ? false
                    : bool.Parse(elm.Value);
            }
        }
    }
}

/*
 * Constants for recognising catalog definitions: file extensions, XML namespaces for each schema
 * generation, and the names of the three definition kinds. Each namespace group has a Default
 * field alongside its versioned fields. Casting a string to XNamespace goes through
 * XNamespace.Get, so equal URIs yield the same instance and compare equal.
 */
using System.Xml.Linq;

namespace SSRSLoader.Helpers
{
    internal static class DefinitionHelper
    {
        public static class FileExtension
        {
            public const string DATA_SOURCE = ".rds";
            public const string REPORT = ".rdl";
            public const string SHARED_DATA_SET = ".rsd";

            /// <summary>
            /// The order differs from the declarations above: data source, then shared data set,
            /// then report. Anything that walks ALL sees them in this order.
            /// </summary>
            public static readonly string[] ALL = {
                DATA_SOURCE,
                SHARED_DATA_SET,
                REPORT
            };
        }

        public static class Namespace
        {
            public static class ComponentDefinition
            {
                /// <summary>
                /// Only one version exists here, so Default and V201001 hold the same URI.
                /// </summary>
                public static XNamespace 
                    Default = (XNamespace)"http://schemas.microsoft.com/sqlserver/reporting/2010/01/componentdefinition", 
                    V201001 = (XNamespace)"http://schemas.microsoft.com/sqlserver/reporting/2010/01/componentdefinition";
            }

            public static class ReportDefinition
            {
                /// <summary>
                /// Default is the 2010 URI even though a 2016 one is listed, so 2005, 2008 and 2016
                /// report XML match only their own versioned field.
                /// </summary>
                public static XNamespace 
                    Default = (XNamespace)"http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition",
                    V200501 = (XNamespace)"http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition",
                    V200801 = (XNamespace)"http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition",
                    V201001 = (XNamespace)"http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition",
                    V201601 = (XNamespace)"http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition";
            }

            public static class ReportDesigner
            {
                /// <summary>
                /// This namespace has no year in it, so one value serves every report generation.
                /// </summary>
                public static XNamespace Default = (XNamespace)"http://schemas.microsoft.com/SQLServer/reporting/reportdesigner";
            }

            public static class SharedDataSetDefinition
            {
                /// <summary>
                /// As with the component namespace, Default and V201001 are the same 2010 URI.
                /// </summary>
                public static XNamespace 
                    Default = (XNamespace)"http://schemas.microsoft.com/sqlserver/reporting/2010/01/shareddatasetdefinition",
                    V201001 = (XNamespace)"http://schemas.microsoft.com/sqlserver/reporting/2010/01/shareddatasetdefinition";
            }
        }

        /// <summary>
        /// Names for data source, report and shared data set, in the same three kinds as the
        /// extensions above.
        /// </summary>
        public static class Name
        {
            public const string DATA_SOURCE = "RptDataSource";
            public const string REPORT = "Report";
            public const string SHARED_DATA_SET = "SharedDataSet";
        }
    }
}

/*
 * Builds an autocomplete data source of system function hints from an XML resource embedded in the
 * executing assembly. LoadSystemAggregates streams the resource and parses each function element
 * into a SysFunction record. GetFunctionDataSource then classifies each record by name as an
 * aggregate, table-valued or scalar function and adds a SystemFunctionHint that refers back to the
 * same data source.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Shared;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    internal static class SystemFunctionHintHelper
    {
        #region Private Helper Classes

        /// <summary>
        /// Represents an SQL system function such as SUM or MAX.
        /// </summary>
        private class SysFunction
        {
            /// <summary>
            /// Function description.
            /// </summary>
            public string Description { get; set; }

            /// <summary>
            /// Determines if the function has parameters.
            /// </summary>
            public bool HasParameters { get; set; }

            /// <summary>
            /// Name of the function.
            /// </summary>
            public string Name { get; set; }

            public override string ToString()
            {
                return Name;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns null only when the resource is missing; malformed or unexpected content yields a
        /// data source with fewer hints or none.
        /// </summary>
        internal static HintDataSource LoadSystemAggregates()
        {
            CustomHintDataSource systemFunctions = new CustomHintDataSource();
            systemFunctions.Hints.Clear();

            // The resource name is fixed; GetManifestResourceStream returns null if no resource by
            // that name is embedded.
            System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream($"SelsaRen.Common.Formatting.Autocomplete.Sysobjects.SystemFunctions.xml");
            if (stream == null)
            {
                return null;
            }
            // Ignoring whitespace lets the single Read calls after a function element land on its
            // child elements. A null XmlResolver stops the reader from resolving external
            // resources.
            XmlTextReader reader = new XmlTextReader(stream) {WhitespaceHandling = WhitespaceHandling.None, XmlResolver = null};
            List<SysFunction> sysFunctions = new List<SysFunction>();
            // Only the first node read is checked. If it is not a functions element, the list
            // stays empty and an empty data source is returned.
            if (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "functions")
                {
                    while (reader.Read())
                    {
                        // End tags and any element not named function are skipped, which also
                        // moves past the text of the previous function's children.
                        if (reader.NodeType != XmlNodeType.Element || reader.Name != "function")
                        {
                            continue;
                        }
                        SysFunction function = new SysFunction();
                        string hasParameters = reader.GetAttribute("HasParameters");
                        // A missing attribute reads as null and therefore counts as having
                        // parameters; only "false", in any case, turns it off.
                        function.HasParameters = !string.Equals(hasParameters, "false",
                            StringComparison.OrdinalIgnoreCase);
                        // The name element must come directly after the function start tag;
                        // otherwise Name stays null.
                        if (reader.Read() && reader.Name == "name")
                        {
                            function.Name = reader.ReadString().Trim();
                        }
                        // The description must directly follow the name, since ReadString leaves
                        // the reader on the name's end tag and Read moves to the next element.
                        if (reader.Read() && reader.Name == "description")
                        {
                            function.Description = reader.ReadString();
                        }
                        // Records are added even when the name or description could not be read.
                        sysFunctions.Add(function);
                    }
                }
            }

            GetFunctionDataSource(sysFunctions, systemFunctions);
            return systemFunctions;
        }

        /// <summary>
        /// Names are matched case-sensitively, so only the listed upper-case spellings become
        /// aggregates or table-valued functions; every other name, including a null one, becomes a
        /// scalar function.
        /// </summary>
        private static void GetFunctionDataSource(IEnumerable<SysFunction> sysFunctions,
            CustomHintDataSource systemFunctions)
        {
            foreach (SysFunction systemFunction in sysFunctions)
            {
                HintType hintType;
                string functionName = systemFunction.Name;
                string description = systemFunction.Description;
                switch (functionName)
                {
                    case "AVG":
                    case "MIN":
                    case "CHECKSUM_AGG":
                    case "SUM":
                    case "COUNT":
                    case "STDEV":
                    case "COUNT_BIG":
                    case "ROWCOUNT_BIG":
                    case "STDEVP":
                    case "GROUPING":
                    case "VAR":
                    case "MAX":
                    case "VARP":
                        hintType = HintType.SystemAggregate;
                        break;
                    case "CONTAINSTABLE":
                    case "OPENQUERY":
                    case "FREETEXTTABLE":
                    case "OPENROWSET":
                    case "OPENDATASOURCE":
                    case "OPENXML":
                    case "OPENJSON":
                    case "STRING_SPLIT":
                        hintType = HintType.TableValuedFunction;
                        break;
                    default:
                        hintType = HintType.ScalarFunction;
                        break;
                }
                systemFunctions.Hints.Add(new SystemFunctionHint(functionName, description, systemFunction.HasParameters, hintType,
                    systemFunctions, false));
            }
        }

        #endregion
    }
}

using SelsaRen.Monitor.Reporting.Expressions;
using SelsaRen.Monitor.Reporting.Helper;
using SelsaRen.Monitor.Reporting.Model;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Model.XmlNodes;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Shared.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
     
    /// <summary>
    /// Generator for full reports
    /// </summary>
    public static class ReportGenerator
    {
       

        /// <summary>
        /// Callback function to fetch data by name and custom parameters
        /// </summary>
        public static FetchDataAsDictionariesDelegate FetchDataAsDictionariesCallback;

        /// <summary>
        /// Callback function to fetch data by name and custom parameters.  Dictionary param contains anotation for
        /// all resutls
        /// </summary>
        public static FetchDataDelegate FetchDataCallback;

        /// <summary>
        /// Callback function to fetch server details
        /// </summary>
        public static FetchServerDetailDeleagte FetchServerDetailCallback;

        /// <summary>
        /// Callback function to map metric name to metric id
        /// </summary>
        public static ResolveMetricNameDelegate ResolveMetricNameCallback;

        /// <summary>
        /// Callback function to map metric id to metric name
        /// </summary>
        public static ResolveMetricIdDelegate ResolveMetricIdCallback;

        /// <summary>
        /// Messenger used to send messages to reporting UI
        /// </summary>
        public static IReportingMessenger Messenger { get; set; }

        #region Init
        /// <summary>
        /// Initialize report generator callbacks
        /// </summary>
        /// <param name="fetchDataCall">Callback function to fetch data by name and custom parameters</param>
        /// <param name="fetchDataAsDictionariesCall">Callback function to fetch data by name and custom parameters.  Dictionary param contains anotation for all resutls</param>
        /// <param name="fetchServerDetailCall">Callback function to fetch server details</param>
        /// <param name="resolveMetricNameCall">Callback function to map metric name to metric id</param>
        /// <param name="resolveMetricIdCall">Callback function to map metric id to metric name</param>
        public static void Init(
            FetchDataDelegate fetchDataCall,
            FetchDataAsDictionariesDelegate fetchDataAsDictionariesCall,
            FetchServerDetailDeleagte fetchServerDetailCall,
            ResolveMetricNameDelegate resolveMetricNameCall,
            ResolveMetricIdDelegate resolveMetricIdCall)
        {
            // The callbacks are static, so a second Init replaces them for every report built
            // after it.
            FetchDataCallback = fetchDataCall;
            FetchDataAsDictionariesCallback = fetchDataAsDictionariesCall;
            FetchServerDetailCallback = fetchServerDetailCall;
            ResolveMetricNameCallback = resolveMetricNameCall;
            ResolveMetricIdCallback = resolveMetricIdCall;
        }
        #endregion

        #region Report inspection and export
        /// <summary>
        /// Get report export name
        /// </summary>
        /// <param name="reportXml">Report definition</param>
        /// <param name="reportParams">Report params</param>
        /// <returns>Exported report PDF path</returns>
        public static string GetReportExportName(string reportXml, ReportParameters reportParams)
        {
            // Create report export
            ReportExporter.ExportReportToPdf(reportXml, reportParams);

            // Get parameters for report exported nmae
            ReportExporter.GetReportNames(reportXml, reportParams, out _, out var exportName);

            // Return exported report name
            return Path.Combine(FileSystem.MonitorHtmlReportsTempFolder, exportName + ".pdf");
        }

        #endregion

        #region Computing report methods
        /// <summary>
        /// Replace report parameters
        /// </summary>
        /// <param name="reportXml">Report definition</param>
        /// <param name="reportParams">Report params</param>
        /// <returns>Returns report with replaced reportParams</returns>
        public static string ReplaceReportParams(string reportXml, ReportParameters reportParams) 
        {
            // Attributes left empty are removed completely, so an empty Resources or Sources value
            // acts as if the attribute were never written.
            return reportXml.Replace("{Metrics}", reportParams.SelectedMetricsIds)
                .Replace("Resources=\"\"", string.Empty)
                .Replace("Sources=\"\"", string.Empty);
        }

        /// <summary>
        /// Generate server report
        /// </summary>
        /// <param name="reportXml">Report definition</param>
        /// <param name="reportParams">Report params</param>
        /// <param name="forExport">Set if reporting is for export</param>
        /// <returns>Server HTML</returns>
        public static string GenerateReport(string reportXml, ReportParameters reportParams, bool forExport = false)
        {
            // Use default theme only when exporting
            ThemeHelper.Instance.UseDefaultTheme = forExport;
            
            // Replace local reportParams
            reportXml = ReplaceReportParams(reportXml, reportParams);

            // HTML from XML
            return GenerateHtml(reportXml, reportParams);
        }
        #endregion

        #region Generate HTML operation

        /// <summary>
        /// Generate HTML for server report
        /// </summary>
        /// <param name="reportXml">Report definition</param>
        /// <param name="reportParams">Report params</param>
        /// <returns>Server HTML</returns>
        private static string GenerateHtml(string reportXml, ReportParameters reportParams)
        {
            // Take XML and transform it to report node
            var report = Read(reportXml);
            
            // Create context
            var context = new HtmlContext();
            // Children are computed in document order, so a var must come before any node that
            // uses it.
            BuildSections(report, context, reportParams);
            
            // HTML is produced only after every node has written into the context.
            return context.GenerateHtml();
        }

        /// <summary>
        /// Build server HTML
        /// </summary>
        /// <param name="reportNode">Report definition</param>
        /// <param name="context">Report context</param>
        /// <param name="reportParams">Report params</param>
        private static void BuildSections(ReportNode reportNode, HtmlContext context, ReportParameters reportParams)
        {
            foreach (var child in reportNode.Children)
            {
                child.Compute(context, reportParams);
            }
        }

        /// <summary>
        /// Computes the var node.
        /// </summary>
        /// <param name="varNode">The var node.</param>
        /// <param name="reportParams">The report params.</param>
        /// <exception cref="System.ApplicationException">Scalar variable requires one field and one row</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public static void ComputeVarNode(VarNode varNode, ReportParameters reportParams)
        {
            // Declarations are the shared parameter dictionary, so a var stays visible to all
            // later siblings and overwrites any earlier value with the same name.
            var declarations = reportParams.Parameters;
            var fromStorageProcedure = new Dictionary<string, object>();
            var query = string.Empty;
            switch (varNode.Type)
            {
                case VarType.SqlScalar:
                    // Scalar fetch is called with false and general fetch with true; the two calls
                    // use different flags.
                    DataSourceHelper.PrepareQuery(varNode.DataSourceQuery, declarations, out fromStorageProcedure, out query);
                    var objects = DataSourceHelper.FetchData(query, fromStorageProcedure, false);
                    // A scalar must be exactly one row with one column; zero rows or several rows
                    // are both rejected.
                    if (objects.Count != 1) throw new ApplicationException("Scalar variable requires one field and one row");
                    if (objects[0].Length != 1) throw new ApplicationException("Scalar variable requires one field and one row");
                    declarations[varNode.Name] = objects[0][0];
                    break;
                case VarType.SqlGeneral:
                    DataSourceHelper.PrepareQuery(varNode.DataSourceQuery, declarations, out fromStorageProcedure, out query);
                    var data = DataSourceHelper.FetchDataAsDictionaries(query, fromStorageProcedure, true);
                    declarations[varNode.Name] = data;
                    break;
                case VarType.Expression:
                    declarations[varNode.Name] = PlainTextParameterHandler.EvalValue(varNode.DataSourceQuery, declarations);
                    break;
                case VarType.StringExpression:
                    declarations[varNode.Name] = PlainTextParameterHandler.EvalString(varNode.DataSourceQuery, declarations);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Computes the for node.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="forNode">For node.</param>
        /// <param name="reportParams">The report params.</param>
        /// <exception cref="System.ApplicationException">Duplicate identifier</exception>
        /// <exception cref="System.ApplicationException">In='...' parameter expression should evaluate to an IEnumerable</exception>
        public static void ComputeForNode(HtmlContext context, ForNode forNode, ReportParameters reportParams)
        {
            var declarations = reportParams.Parameters;
            var forVar = forNode.Var;
            // A loop variable may not hide an existing name; this also rejects nested loops that
            // reuse the same variable name.
            if (declarations.ContainsKey(forVar)) throw new ApplicationException("Duplicate identifier");
            // A string is IEnumerable too, so a string result would loop over its characters.
            if (!(PlainTextParameterHandler.EvalValue(forNode.In, declarations) is IEnumerable input)) throw new ApplicationException("In='...' parameter expression should evaluate to an IEnumerable");
            foreach (var item in input)
            {
                // Each pass gets a copy of the parameters, so the loop variable and any vars set
                // inside the body do not leak into later passes or past the loop.
                var newReportParams = reportParams.Clone();
                newReportParams.Parameters[forVar] = item;
                foreach (var child in forNode.Children)
                {
                    child.Compute(context, newReportParams);
                }
            }
        }

        /// <summary>
        /// Computes the if node.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="ifNode">If node.</param>
        /// <param name="reportParams">The report params.</param>
        /// <exception cref="System.ApplicationException">
        /// Expression should evaluate to an <see cref="T:System.IComparable" />
        /// or
        /// If: cannot cast right hand side to the left hand side's type
        /// or
        /// If: cannot cast right hand side to the left hand side's type
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public static void ComputeIfNode(HtmlContext context, IfNode ifNode, ReportParameters reportParams)
        {
            var declarations =reportParams.Parameters;
            // The left side sets the type: the right side is converted to that type before the two
            // are compared.
            if (!(PlainTextParameterHandler.EvalValue(ifNode.Expr, declarations) is IComparable lhs)) throw new ApplicationException("Expression should evaluate to an IComparable");
            var test = ifNode.GetComparison(out var rhsString);
            var rhsObject=PlainTextParameterHandler.EvalValue(rhsString, declarations);
            object rhs;
            try
            {
                // ChangeType fails for a null right side when the left is a value type, and it
                // throws FormatException for text it cannot parse, which is not caught here.
                rhs = Convert.ChangeType(rhsObject, lhs.GetType());
            }
            catch (InvalidCastException ice)
            {
                throw new ApplicationException("If: cannot cast right hand side to the left hand side's type", ice);
            }
            catch (OverflowException oe)
            {
                throw new ApplicationException("If: cannot cast right hand side to the left hand side's type", oe);
            }
            // This holds the result of the condition; when it is true, the children run once.
            var doLoop = false;
            switch (test)
            {
                case ComparisonType.LessThan:
                    doLoop = lhs.CompareTo(rhs) < 0;
                    break;
                case ComparisonType.EqualTo:
                    doLoop = lhs.CompareTo(rhs) == 0;
                    break;
                case ComparisonType.NotEqualTo:
                    doLoop = lhs.CompareTo(rhs) != 0;
                    break;
                case ComparisonType.GreaterThan:
                    doLoop = lhs.CompareTo(rhs) > 0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            if (!doLoop) return;
            foreach (var child in ifNode.Children)
            {
                // Unlike in a loop, the children share the caller's parameters, so vars set inside
                // the if stay visible afterwards.
                child.Compute(context, reportParams);
            }
        }

        /// <summary>
        /// Reads the specified definition.
        /// </summary>
        /// <param name="definition">The definition.</param>
        /// <returns>System.Xml.XmlReader.</returns>
        /// <exception cref="System.ApplicationException">XML error in report definition</exception>
        public static ReportNode Read(string definition)
        {
            // An empty definition is reported with the same message as invalid XML.
            if (string.IsNullOrWhiteSpace(definition))
                throw new ApplicationException("XML error in report definition");
            ReportNode ret;
            try
            {
                // The serializer wraps XML errors, and exceptions thrown by the handlers below, in
                // InvalidOperationException, which is caught next.
                ret = SerializerRead(definition);
            }
            catch (InvalidOperationException ioe)
            {
                throw new ApplicationException("XML error in report definition", ioe);
            }
            // The structure is checked only after deserializing, so Validate always works on a
            // complete tree.
            ret.Validate();
            return ret;
        }

        /// <summary>
        /// Serializers the read.
        /// </summary>
        /// <param name="definition">The definition.</param>
        /// <returns>XmlReader.</returns>
        /// <exception cref="ApplicationException"></exception>
        public static ReportNode SerializerRead(string definition)
        {
            using (var stringReader = new StringReader(definition))
            {
                var serializer = new XmlSerializer(typeof(ReportNode));
                // Unknown attributes or elements make reading fail instead of being silently
                // ignored.
                serializer.UnknownAttribute += SerializerOnUnknownAttribute;
                serializer.UnknownElement += SerializerOnUnknownElement;
                try
                {
                    using (var reader = XmlReader.Create(stringReader))
                    {
                        return (ReportNode)serializer.Deserialize(reader);
                    }
                }
                finally
                {
                    // Handlers are removed in finally so they are detached even when reading
                    // fails.
                    serializer.UnknownAttribute -= SerializerOnUnknownAttribute;
                    serializer.UnknownElement -= SerializerOnUnknownElement;
                }
            }
        }

        /// <summary>
        /// Serializers the on unknown element.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="XmlElementEventArgs"/> instance containing the event data.</param>
        /// <exception cref="ApplicationException"></exception>
        private static void SerializerOnUnknownElement(object sender, XmlElementEventArgs args)
        {
            // The message holds only the name of the unknown element.
            throw new ApplicationException((args.Element.LocalName));
        }

        /// <summary>
        /// Serializers the on unknown attribute.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="XmlAttributeEventArgs"/> instance containing the event data.</param>
        /// <exception cref="ApplicationException"></exception>
        private static void SerializerOnUnknownAttribute(object sender, XmlAttributeEventArgs args)
        {
            throw new ApplicationException((args.Attr.LocalName));
        }
        #endregion
    }
}

/*
 * Turns an XML report definition into a Telerik report and can write a rendered report to a file.
 * Read deserializes the definition through Serializer and validates it. Generate builds a fresh
 * ReportTemplate, fills its header parameters and walks the definition's children in order. Each
 * computed item is stacked below the previous one in the template's "detail" section, with
 * context.NextY as the running vertical position. The Var, For and If methods read and write the
 * one parameter dictionary held by the GeneratingContext, so a value set by an earlier node is
 * visible to every later node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Security.Principal;
using SelsaRen.Monitor.Reporting.Expressions;
using SelsaRen.Monitor.Reporting.Model;
using SelsaRen.Monitor.Shared;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Processing;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    /// <summary>
    /// Generate PDF reports from XML code
    /// </summary>
    public static class Generator
    {
        public delegate List<Dictionary<string, object>> FetchDataAsDictionariesDelegate(string ardlSqlQuery, Dictionary<string, object> reportParameters, bool addRowNumber);
        public delegate List<object[]> FetchDataDelegate(string ardlSqlQuery, Dictionary<string, object> reportParameters, bool addHeaderRow);
        public delegate object FetchServerDetailDeleagte(MonitorServer server, Guid measurementId);

        /// <summary>
        /// Static hooks shared by every caller of this class; each takes a query, the current
        /// report parameters and a flag for an extra header row or row number.
        /// </summary>
        public static FetchDataAsDictionariesDelegate FetchDataAsDictionariesCallback;
        public static FetchDataDelegate FetchDataCallback;
        public static FetchServerDetailDeleagte FetchServerDetailCallback;


        /// <summary>
        /// Only ApplicationException is caught here, so any other exception from Read reaches the
        /// caller. On failure errMessage is built from the caught exception with AllNestedMessages.
        /// </summary>
        public static bool TryRead(string definition, out ReportNode node, out string errMessage)
        {
            try
            {
                node = Read(definition);
                errMessage = null;
                return true;
            }
            catch (ApplicationException e)
            {
                node = null;
                errMessage = e.AllNestedMessages();
            }
            return false;
        }

        public static ReportNode Read(string definition)
        {
            // A null, empty or whitespace definition gets the same message as malformed XML.
            if (String.IsNullOrWhiteSpace(definition))
                throw new ApplicationException("XML error in report definition");

            ReportNode node;
            // XmlSerializer reports malformed XML as InvalidOperationException, and Serializer's
            // unknown-element handlers throw ApplicationException, so either way the caller sees
            // an ApplicationException.
            try
            {
                node = Serializer.Read(definition);
            }
            catch (InvalidOperationException e)
            {
                throw new ApplicationException("XML error in report definition", e);
            }

            // Deserialization alone does not check content rules, so the tree is validated before
            // any caller uses it.
            node.Validate();
            
            return node;
        }

        #region SectionComputeMethods
        public static ReportNode TestEntry(string definitionFileName, ReportParameters parameters)
        {
            // Definitions are loaded from a TestReports folder under the application's base
            // directory.
            var definition = Read(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestReports", definitionFileName)));

            // isDate is true, so the footer shows both the user and the generation time.
            var report = Generate(definition, parameters, "pdf", true);

            // The PDF keeps the definition's base name, so "Cpu.xml" is written as "Cpu.pdf" in
            // the user's Personal folder, replacing any earlier file.
            var pdfPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),Path.ChangeExtension(definitionFileName, "pdf"));
            var instanceReportSource = new InstanceReportSource { ReportDocument = report };
            ExportReport(instanceReportSource, "PDF", pdfPath);

            // The file is opened through the shell, which uses whatever application is registered
            // for PDF.
            System.Diagnostics.Process.Start(pdfPath);
           
            return definition;
        }

        public static ReportNode TestEntry(string definitionFileName, bool multipleServerInstances, bool multipleMachines, bool multipleDatabases)
        {
            var parameters = TestReportParameterSelector.Select(multipleServerInstances, multipleMachines, multipleDatabases);

            return TestEntry(definitionFileName, parameters);
        }

        /// <summary>
        /// isDate only decides whether the footer shows the generation time; format is passed
        /// unchanged to every node's Compute.
        /// </summary>
        public static Telerik.Reporting.Report Generate(ReportNode node, ReportParameters parameters, string format, bool isDate)
        {
            var template = new ReportTemplate(isDate);

            // Usable width is the paper width minus both side margins; for the template's A4 page
            // with one-inch margins that is about 210 − 2 × 25.4 = 159.2 mm.
            var totalWidth = template.PageSettings.PaperSize.Width - (template.PageSettings.Margins.Left + template.PageSettings.Margins.Right);
            // The search is not recursive and depends on the template naming its detail section
            // "detail".
            var detailSection = template.Items.Find("detail", false).FirstOrDefault() as Telerik.Reporting.DetailSection;
            if (detailSection == null)
                throw new ApplicationException("Cannot find the required section called 'detail' in the report template");

            var context = new GeneratingContext(parameters, totalWidth, detailSection);

            ((System.ComponentModel.ISupportInitialize)(template)).BeginInit();

            // Items are added between BeginInit and EndInit, so the report is completed in one
            // initialization pass.
            BuildSections(template, node, context, format);

            ((System.ComponentModel.ISupportInitialize)(template)).EndInit();

            return template;
        }

        private static void SetTelerikReportParameters(ReportTemplate template, ReportNode definition)
        {
            // These indexers need the template to define parameters with exactly these names; the
            // template's placeholder values are replaced here.
            template.ReportParameters["ReportName"].Value = definition.Name;
            WindowsIdentity windowsIdentity = System.Security.Principal.WindowsIdentity.GetCurrent();
            // Falls back to the environment user name when no Windows identity is returned.
            template.ReportParameters["MachineUser"].Value = windowsIdentity != null ? windowsIdentity.Name : Environment.UserName;
            // Local time, formatted with the current culture.
            template.ReportParameters["GeneratedOn"].Value = DateTime.Now.ToString();
        }

        private static void BuildSections(ReportTemplate template, ReportNode definition, GeneratingContext context, string format)
        {
            SetTelerikReportParameters(template, definition);

            // Any item keyed "designTimePanel" is removed before generated items are stacked in
            // the detail section.
            context.Detail.Items.RemoveByKey("designTimePanel");

            foreach (var child in definition.Children)
                ComputeNode(context, child, format);
        }
        private static void ComputeNode(GeneratingContext context, NodeBase node, string format)
        {
            // A null result places nothing and leaves NextY unchanged.
            var reportItem = node.Compute(context, format);
            if (reportItem == null)
                return;

            // Example: with NextY at 0 and an item 30 mm high, the item sits at 0 and the next one
            // starts at 30 mm plus the default spacing.
            reportItem.Top = context.NextY;
            context.NextY += reportItem.Height + Style.DefaultVerticalReportItemSpacing;
            
            context.Detail.Items.Add(reportItem);
        }

        #endregion

        #region NodeCompute

        public static void ComputeVarNode(GeneratingContext context, VarNode variable)
        {
            // Values are written into the shared dictionary, and the indexer overwrites any
            // earlier value with the same name.
            var parameters = context.Parameters.Parameters;
            switch (variable.Type)
            {
                case VarType.SqlScalar:
                    // Use the first column of the first row of the data set
                    var scalarData = DataSourceHelper.FetchData(variable.DataSourceQuery, parameters, false);
                    if (scalarData.Count != 1)
                        throw new ApplicationException("Scalar variable requires one field and one row");
                    if (scalarData[0].Length != 1)
                        throw new ApplicationException("Scalar variable requires one field and one row");
                    parameters[variable.Name] = scalarData[0][0];
                    break;

                case VarType.SqlGeneral:
                    // Column0 is a row number, Column1...n are retrieved data
                    var arrayData = DataSourceHelper.FetchDataAsDictionaries(variable.DataSourceQuery, parameters, true);
                    parameters[variable.Name] = arrayData;
                    break;

                case VarType.Expression:
                    // Expression in C#
                    parameters[variable.Name] = PlainTextParameterHandler.EvalValue(variable.DataSourceQuery, context.Parameters.Parameters);
                    break;

                case VarType.StringExpression:
                    // Expression in C#
                    parameters[variable.Name] = PlainTextParameterHandler.EvalString(variable.DataSourceQuery, context.Parameters.Parameters);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static void ComputeForNode(GeneratingContext context, ForNode node, string format)
        {
            var parameters = context.Parameters.Parameters;
            var key = node.Var;
            // The loop variable may not reuse an existing name, so nested loops need distinct
            // names.
            if (parameters.ContainsKey(key))
                throw new ApplicationException("Duplicate identifier");

            var evaluatedValue = PlainTextParameterHandler.EvalValue(node.In, parameters);
            var collection = evaluatedValue as IEnumerable;

            if (collection == null)
                throw new ApplicationException("In='...' parameter expression should evaluate to an IEnumerable");

            // Each item is bound to the same key before the children run, and their items are
            // stacked one after another per pass; an empty collection adds nothing.
            foreach (var item in collection)
            {
                parameters[key] = item;
                foreach (var child in node.Children)
                    ComputeNode(context, child, format);
            }
            // Removing the key hides the loop variable from later nodes and lets a later loop use
            // the same name again.
            parameters.Remove(key);
        }

        public static void ComputeIfNode(GeneratingContext context, IfNode node, string format)
        {
            var parameters = context.Parameters.Parameters;
            // A null result also fails here, because as-casting null yields null.
            var left = PlainTextParameterHandler.EvalValue(node.Expr, parameters) as IComparable;
            if (left == null)
                throw new ApplicationException("Expression should evaluate to an IComparable");

            string rightExpr;
            var comparisonType = node.GetComparison(out rightExpr);
            var rightValue = PlainTextParameterHandler.EvalValue(rightExpr, parameters);
            object right;
            try
            {
                // Try casting right hand side to the expression's type
                right = Convert.ChangeType(rightValue, left.GetType());
            }
            catch (InvalidCastException e)
            {
                throw new ApplicationException("If: cannot cast right hand side to the left hand side's type", e);
            }
            catch (OverflowException e)
            {
                throw new ApplicationException("If: cannot cast right hand side to the left hand side's type", e);
            }

            bool go;
            switch (comparisonType)
            {
                case ComparisonType.LessThan:
                    go = left.CompareTo(right) < 0;
                    break;
                case ComparisonType.EqualTo:
                    go = left.CompareTo(right) == 0;
                    break;
                case ComparisonType.NotEqualTo:
                    go = left.CompareTo(right) != 0;
                    break;
                case ComparisonType.GreaterThan:
                    go = left.CompareTo(right) > 0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // When the condition is false the children are skipped and take no vertical space.
            if (go)
            {
                foreach (NodeBase child in node.Children)
                    ComputeNode(context, child, format);
            }
        }

        #endregion

        #region dataFunc
        public static void ExportReport(ReportSource reportSource, string format, string pathName)
        {
            var reportProcessor = new ReportProcessor();
            var deviceInfo = new System.Collections.Hashtable();
            // The whole document is rendered into memory, with an empty device-info table, before
            // the file is opened; errors from rendering are not wrapped.
            RenderingResult renderingResult = reportProcessor.RenderReport(format, reportSource, deviceInfo);

            FileStream fileStream = null;
            try
            {
                // FileMode.Create replaces an existing file.
                fileStream = new FileStream(pathName, FileMode.Create);
                fileStream.Write(renderingResult.DocumentBytes, 0, renderingResult.DocumentBytes.Length);
            }
            catch (DirectoryNotFoundException e)
            {
                // These four failure types all become an ApplicationException, the type TryRead
                // and Read also use.
                throw new ApplicationException("Cannot write to file", e);
            }
            catch (ArgumentException e)
            {
                throw new ApplicationException("Cannot write to file", e);
            }
            catch (System.Security.SecurityException e)
            {
                throw new ApplicationException("Cannot write to file", e);
            }
            catch (IOException e)
            {
                throw new ApplicationException("Cannot write to file", e);
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Dispose();
            }
        }
        #endregion

    }
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Trigger.Core;
using Xunit;

namespace Trigger.Tests
{
    // The standard template's architecture sections (run by TriggerSQLArch.AddScripts), read through AATemplate as their
    // callers read them. No SQL Server runs here: each section is parsed as the server would take it, and checked to
    // create what its callers name over the log tables the template's DDL section creates.
    public class ArchitectureSectionsTests
    {
        private static TSqlScript Parse(string text)
        {
            IList<ParseError> errors;
            var script = (TSqlScript)new TSql130Parser(true).Parse(new StringReader(text), out errors);
            Assert.True(errors.Count == 0, string.Join("; ", errors.Select(e => e.Line + ": " + e.Message)));
            return script;
        }

        private static Dictionary<string, CreateProcedureStatement> Procedures(string text)
        {
            return Parse(text).Batches.SelectMany(b => b.Statements).OfType<CreateProcedureStatement>()
                .ToDictionary(p => p.ProcedureReference.Name.BaseIdentifier.Value);
        }

        private static string[] ParameterNames(CreateProcedureStatement procedure)
        {
            return procedure.Parameters.Select(p => p.VariableName.Value + (p.Modifier == ParameterModifier.Output ? " OUTPUT" : "")).ToArray();
        }

        // The tables a section reads or writes that it does not create itself are the DDL section's log tables (the DDL log
        // too), the views and the reports' session filter table.
        private static void AssertUsesOnlyTemplateTables(AATemplate template, string text)
        {
            var created = new TableVisitor();
            Parse(template.ScriptDDLText + "\nGO\n" + template.ScriptViewsText + "\nGO\n" + template.ScriptReportingStandardText + "\nGO\n" + template.ScriptDDLAuditingText)
                .Accept(created);
            var sectionCreates = new TableVisitor();
            Parse(text).Accept(sectionCreates);
            Assert.All(sectionCreates.Named.Where(t => t.StartsWith("AUDIT_")),
                t => Assert.Contains(t, created.Created.Concat(sectionCreates.Created)));
        }

        private static int ArgumentCount(string call)
        {
            return Parse(call).Batches.SelectMany(b => b.Statements).OfType<ExecuteStatement>().Single()
                .ExecuteSpecification.ExecutableEntity.Parameters.Count;
        }

        // TRG-10: the purge section (DeleteDataSP) creates the procedure ScriptHelper.PurgeData and the purge job
        // (CoreCol.GeneratePurgeJobCode) EXEC, taking the four values they pass in their order, and deletes from the log
        // tables only.
        [Fact]
        public void PurgeSection_CreatesThePurgeProcedure_WithItsCallersParameters()
        {
            var template = new AATemplate();
            var procedures = Procedures(template.DeleteDataProceduresText);

            Assert.Equal(new[] { "AUDIT_prc_Purge_AUDIT_LOG" }, procedures.Keys.ToArray());
            Assert.Equal(new[] { "@DELETE_ALL", "@OLDER_THAN", "@OLDER_THAN_TYPE", "@MAX_ROWS" }, ParameterNames(procedures["AUDIT_prc_Purge_AUDIT_LOG"]));
            Assert.Equal(4, ArgumentCount("Exec [dbo].[AUDIT_prc_Purge_AUDIT_LOG] 1, NULL, NULL, NULL"));
            Assert.Equal(4, ArgumentCount("EXEC [Sales].[dbo].[AUDIT_prc_Purge_AUDIT_LOG] 0, 30, 2, NULL"));

            var tables = new TableVisitor();
            procedures["AUDIT_prc_Purge_AUDIT_LOG"].Accept(tables);
            Assert.Equal(new[] { "AUDIT_LOG_DATA", "AUDIT_LOG_TRANSACTIONS" }, tables.Deleted.ToArray());
            AssertUsesOnlyTemplateTables(template, template.DeleteDataProceduresText);
        }

        // TRG-11: the analyze section (Analyze) creates the procedure TriggerSQLArch.RunAnalyze EXECs with ten NULLs and
        // ExecuteAuditProcessAnalyze calls with ten bit outputs, sets each output it reads, and returns no result set (the
        // outputs are read with the reader open; RunAnalyze shows the server's messages); the procedures it looks for are
        // those the template's sections create.
        [Fact]
        public void AnalyzeSection_CreatesTheAnalyzeProcedure_WithTheOutputsItsCallersRead()
        {
            var template = new AATemplate();
            var procedures = Procedures(template.ScriptAnalyzeText);

            Assert.Equal(new[] { "AUDIT_prc_Analyze" }, procedures.Keys.ToArray());
            var analyze = procedures["AUDIT_prc_Analyze"];
            Assert.Equal(new[] { "@DDL", "@Identity", "@View", "@standard", "@aggregate", "@ddl_report", "@purge", "@undo", "@Delete", "@Analyze" }
                .Select(p => p + " OUTPUT"), ParameterNames(analyze));
            Assert.All(analyze.Parameters, p => Assert.Equal("bit", p.DataType.Name.BaseIdentifier.Value));
            Assert.Equal(10, ArgumentCount("EXEC [dbo].[AUDIT_prc_Analyze] NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL "));

            var statements = ((BeginEndBlockStatement)analyze.StatementList.Statements.Single()).StatementList.Statements;
            Assert.Empty(statements.OfType<SelectStatement>());
            var set = statements.OfType<SetVariableStatement>().ToDictionary(s => s.Variable.Name);
            Assert.All(new[] { "@DDL", "@aggregate", "@Analyze", "@Delete", "@purge", "@standard", "@ddl_report", "@View" },
                p => Assert.IsType<SearchedCaseExpression>(set[p].Expression));
            Assert.All(set.Values, s => Assert.Equal("0", ((IntegerLiteral)((SearchedCaseExpression)s.Expression).ElseExpression).Value));
            Assert.Equal(10, statements.OfType<PrintStatement>().Count());

            var sought = new Dictionary<string, string>
            {
                { "@purge", template.DeleteDataProceduresText }, { "@undo", template.UndoSPsText }, { "@DDL", template.ScriptDDLText },
                { "@standard", template.ScriptReportingStandardText }, { "@View", template.ScriptViewsText },
                { "@aggregate", template.ScriptReportingAggregateText },
                { "@ddl_report", template.ScriptDDLReportText.Replace("{%AUDIT_LOG_DDL%}", "AUDIT_LOG_DDL") }
            };
            foreach (var part in sought)
            {
                var created = new TableVisitor();
                Parse(part.Value).Accept(created);
                var names = new ObjectIdVisitor();
                set[part.Key].Accept(names);
                Assert.Equal((created.Procedures.Count > 0 ? created.Procedures : created.Created).OrderBy(n => n), names.Names.OrderBy(n => n));
            }
        }

        // TRG-12: the views (Views) and the standard report's procedures (ReportingSPStandard) and filter queries
        // (StdFilter*): Reporting.GetStandardReportData's calls (start, a value per filter it fills, the report with its
        // six values, end) reach procedures taking them, the report reading every filter name it fills and returning the
        // date column the report definition sizes; each filter query, joined to its filters as ReportFilterManager joins
        // them, parses and reads the view's columns.
        [Fact]
        public void StandardReportSections_CreateTheViewProceduresAndFilterQueries_TheReportReads()
        {
            var template = new AATemplate();
            var view = Parse(template.ScriptViewsText).Batches.SelectMany(b => b.Statements).OfType<CreateViewStatement>().Single();
            Assert.Equal("AUDIT_VIEW", view.SchemaObjectName.BaseIdentifier.Value);
            var viewColumns = ViewColumns(template);
            AssertUsesOnlyTemplateTables(template, template.ScriptViewsText);

            var procedures = Procedures(template.ScriptReportingStandardText);
            Assert.Equal(new[] { "AUDIT_prc_ReportingAddFilterValue", "AUDIT_prc_ReportingEnd", "AUDIT_prc_ReportingStart", "AUDIT_prc_StandardReport" },
                procedures.Keys.OrderBy(k => k).ToArray());
            Assert.Equal(new[] { "@filterName", "@filterValue" }, ParameterNames(procedures["AUDIT_prc_ReportingAddFilterValue"]));
            Assert.Empty(procedures["AUDIT_prc_ReportingStart"].Parameters);
            Assert.Empty(procedures["AUDIT_prc_ReportingEnd"].Parameters);
            var report = procedures["AUDIT_prc_StandardReport"];
            Assert.Equal(new[] { "@START_DATE", "@END_DATE", "@OLD_VALUE", "@NEW_VALUE", "@WHERE_CLAUSE", "@ROWS" }, ParameterNames(report));
            Assert.Equal(6, ArgumentCount("exec [dbo].[AUDIT_prc_StandardReport] '20261201', '20261216', NULL, 'x%', NULL, 10000"));
            AssertUsesOnlyTemplateTables(template, template.ScriptReportingStandardText);

            var literals = new LiteralVisitor();
            report.Accept(literals);
            Assert.Subset(new HashSet<string>(literals.Values),
                new HashSet<string> { "DATABASE", "TABLE_NAME", "TABLE_OWNER", "FIELD_NAME", "USER_NAME", "ACTION_ID", "HOST_NAME", "APP_NAME" });
            var columns = new ColumnVisitor();
            report.Accept(columns);
            Assert.Subset(new HashSet<string>(viewColumns.Concat(new[] { "REPORT_ROW", "SPID", "FILTER_NAME", "FILTER_VALUE" })),
                new HashSet<string>(columns.Names));
            var output = report.StatementList.Statements.OfType<BeginEndBlockStatement>().Single().StatementList.Statements.OfType<SelectStatement>().Last();
            Assert.Contains("MODIFIED DATE", ((QuerySpecification)output.QueryExpression).SelectElements.Cast<SelectScalarExpression>()
                .Where(e => e.ColumnName != null).Select(e => e.ColumnName.Value));

            TriggerInfo.Audit.NewTemplate();
            AssertFilterQueries(new SelsaRen.Trigger.TriggerReports.StandardReportFilterConfiguration().ToList(), 7, viewColumns);
        }

        // TRG-13: the aggregate report (ReportingSPAggregate, AggFilter*): Reporting.GetAggregateReportData's call reaches a
        // procedure taking its ten values in order, reading every filter name it fills, naming the date columns the view
        // model's column check knows (Hour, Date, Month, Year), and running its grouping through sp_executesql with the row
        // count as a parameter; its filter queries, joined by ReportFilterManager, read the view's columns.
        [Fact]
        public void AggregateReportSection_CreatesTheProcedureAndFilterQueries_TheReportReads()
        {
            var template = new AATemplate();
            var viewColumns = ViewColumns(template);
            var report = Procedures(template.ScriptReportingAggregateText).Values.Single();
            Assert.Equal("AUDIT_prc_AggregateReport", report.ProcedureReference.Name.BaseIdentifier.Value);
            Assert.Equal(new[] { "@START_DATE", "@END_DATE", "@WHERE_CLAUSE", "@ROWS", "@GROUP_BY_DATE", "@GROUP_BY_TABLE", "@GROUP_BY_MODIFIED_BY",
                "@GROUP_BY_ACTION", "@GROUP_BY_APPLICATION", "@GROUP_BY_COMPUTER" }, ParameterNames(report));
            Assert.Equal(10, ArgumentCount("exec [dbo].[AUDIT_prc_AggregateReport] NULL, '20261216', NULL, 10000, 1, 1, 1, 1, 1, 1"));
            AssertUsesOnlyTemplateTables(template, template.ScriptReportingAggregateText);

            var literals = new LiteralVisitor();
            report.Accept(literals);
            Assert.Subset(new HashSet<string>(literals.Values),
                new HashSet<string> { "DATABASE", "TABLE_NAME", "USER_NAME", "ACTION_ID", "HOST_NAME", "APP_NAME" });
            foreach (var column in new[] { "Hour", "Date", "Month", "Year" })
                Assert.Contains(literals.Values, v => v.Contains("AS [" + column + "]"));
            var calls = new ExecuteVisitor();
            report.Accept(calls);
            Assert.Empty(calls.Strings);
            Assert.All(calls.Procedures, c => Assert.Equal("sp_executesql", ((ProcedureReferenceName)c.ProcedureReference).ProcedureReference.Name.BaseIdentifier.Value));
            Assert.Equal("@ROWS int", ((StringLiteral)calls.Procedures.Last().Parameters[1].ParameterValue).Value);

            TriggerInfo.Audit.NewTemplate();
            AssertFilterQueries(new SelsaRen.Trigger.TriggerReports.AggregateReportFilterConfiguration().ToList(), 5, viewColumns);
        }

        // TRG-14: the DDL report: DDL auditing (DDLAuditing) creates the DDL log table and a database trigger carrying the
        // generated-trigger tag; the DDL report section (DDLReport), with the log's name put in as TriggerSQLArch puts it
        // (local or the repository's), creates the procedure Reporting.GetDDLReportData calls with its six values, reading
        // every filter name it fills and the log's columns; its filter queries, joined by ReportFilterManager, read the log.
        [Fact]
        public void DdlReportSections_CreateTheLogProcedureAndFilterQueries_TheReportReads()
        {
            var template = new AATemplate();
            var auditing = Parse(template.ScriptDDLAuditingText).Batches.SelectMany(b => b.Statements).ToList();
            var log = auditing.OfType<IfStatement>().Select(i => i.ThenStatement).OfType<CreateTableStatement>().Single();
            Assert.Equal("AUDIT_LOG_DDL", log.SchemaObjectName.BaseIdentifier.Value);
            var logColumns = log.Definition.ColumnDefinitions.Select(c => c.ColumnIdentifier.Value).ToList();
            var trigger = auditing.OfType<CreateTriggerStatement>().Single();
            Assert.Equal(TriggerScope.Database, trigger.TriggerObject.TriggerScope);
            Assert.Contains("-- <TAG>SQLAUDIT GENERATED - DO NOT REMOVE</TAG>", template.ScriptDDLAuditingText);

            foreach (var name in new[] { "AUDIT_LOG_DDL", "AuditRepo.dbo.AUDIT_LOG_DDL" })
            {
                var report = Procedures(template.ScriptDDLReportText.Replace("{%AUDIT_LOG_DDL%}", name)).Values.Single();
                Assert.Equal("AUDIT_prc_DDLReport", report.ProcedureReference.Name.BaseIdentifier.Value);
                Assert.Equal(new[] { "@START_DATE", "@END_DATE", "@OLD_VALUE", "@NEW_VALUE", "@WHERE_CLAUSE", "@ROWS" }, ParameterNames(report));
                var literals = new LiteralVisitor();
                report.Accept(literals);
                Assert.Subset(new HashSet<string>(literals.Values),
                    new HashSet<string> { "DATABASE", "SCHEMA", "USER_NAME", "ACTION_ID", "HOST_NAME", "APP_NAME" });
                var columns = new ColumnVisitor();
                report.Accept(columns);
                Assert.Subset(new HashSet<string>(logColumns.Concat(new[] { "REPORT_ROW", "ACTION_ID", "SPID", "FILTER_NAME", "FILTER_VALUE" })),
                    new HashSet<string>(columns.Names));
                var output = report.StatementList.Statements.OfType<BeginEndBlockStatement>().Single().StatementList.Statements.OfType<SelectStatement>().Last();
                Assert.Contains("MODIFIED DATE", ((QuerySpecification)output.QueryExpression).SelectElements.Cast<SelectScalarExpression>()
                    .Where(e => e.ColumnName != null).Select(e => e.ColumnName.Value));
            }
            Assert.Equal(6, ArgumentCount("exec [dbo].[AUDIT_prc_DDLReport] NULL, NULL, NULL, 'CREATE TABLE%', NULL, 10000"));
            AssertUsesOnlyTemplateTables(template, template.ScriptDDLReportText.Replace("{%AUDIT_LOG_DDL%}", "AUDIT_LOG_DDL"));

            TriggerInfo.Audit.NewTemplate();
            AssertFilterQueries(new SelsaRen.Trigger.TriggerReports.DdlReportFilterConfiguration().ToList(), 5, logColumns, "AUDIT_LOG_DDL");
        }

        private static List<string> ViewColumns(AATemplate template)
        {
            var view = Parse(template.ScriptViewsText).Batches.SelectMany(b => b.Statements).OfType<CreateViewStatement>().Single();
            return ((QuerySpecification)view.SelectStatement.QueryExpression).SelectElements.Cast<SelectScalarExpression>()
                .Select(e => e.ColumnName != null ? e.ColumnName.Value : ((ColumnReferenceExpression)e.Expression).MultiPartIdentifier.Identifiers.Last().Value)
                .ToList();
        }

        // Each filter's query as ReportFilterManager builds it (its own code, joined to the filters it depends on) parses and
        // reads the view's (or the log's) columns.
        private static void AssertFilterQueries(List<SelsaRen.Trigger.TriggerReports.ReportFilter> filters, int count, List<string> viewColumns,
            string table = "AUDIT_VIEW")
        {
            Assert.Equal(count, filters.Count);
            var manager = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(SelsaRen.Trigger.TriggerReports.ReportFilterManager));
            var buildSql = typeof(SelsaRen.Trigger.TriggerReports.ReportFilterManager).GetMethod("UpdateFilterSqlString",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            foreach (var filter in filters)
            {
                buildSql.Invoke(manager, new object[] { filter, false });
                var select = (SelectStatement)Parse(filter.Sql).Batches.Single().Statements.Single();
                Assert.Equal(filter.Dependencies.Count, Enumerable.Range(0, 10).Count(i => filter.Sql.Contains("#Filter f" + i + " ")));
                var read = new ColumnVisitor();
                select.Accept(read);
                Assert.Subset(new HashSet<string>(viewColumns.Concat(new[] { "index", "value" })), new HashSet<string>(read.Names));
                var from = new TableVisitor();
                select.Accept(from);
                Assert.Equal(table, from.Named.First());
            }
        }

        private class ExecuteVisitor : TSqlFragmentVisitor
        {
            public List<ExecutableStringList> Strings = new List<ExecutableStringList>();
            public List<ExecutableProcedureReference> Procedures = new List<ExecutableProcedureReference>();

            public override void Visit(ExecutableStringList node) { Strings.Add(node); }

            public override void Visit(ExecutableProcedureReference node) { Procedures.Add(node); }
        }

        private class LiteralVisitor : TSqlFragmentVisitor
        {
            public List<string> Values = new List<string>();

            public override void Visit(StringLiteral node) { Values.Add(node.Value); }
        }

        private class ColumnVisitor : TSqlFragmentVisitor
        {
            public List<string> Names = new List<string>();

            public override void Visit(ColumnReferenceExpression node)
            {
                if (node.ColumnType != ColumnType.Wildcard && node.MultiPartIdentifier != null)
                    Names.Add(node.MultiPartIdentifier.Identifiers.Last().Value);
            }
        }

        private class ObjectIdVisitor : TSqlFragmentVisitor
        {
            public List<string> Names = new List<string>();

            public override void Visit(FunctionCall node)
            {
                if (node.FunctionName.Value == "OBJECT_ID" && node.Parameters.Count == 2)
                    Names.Add(((StringLiteral)node.Parameters[0]).Value.Replace("[dbo].[", "").TrimEnd(']'));
            }
        }

        private class TableVisitor : TSqlFragmentVisitor
        {
            public List<string> Created = new List<string>();
            public List<string> Named = new List<string>();
            public List<string> Deleted = new List<string>();
            public List<string> Procedures = new List<string>();

            public override void Visit(CreateTableStatement node) { Created.Add(node.SchemaObjectName.BaseIdentifier.Value); }

            public override void Visit(CreateViewStatement node) { Created.Add(node.SchemaObjectName.BaseIdentifier.Value); }

            public override void Visit(CreateProcedureStatement node) { Procedures.Add(node.ProcedureReference.Name.BaseIdentifier.Value); }

            public override void Visit(NamedTableReference node) { Named.Add(node.SchemaObject.BaseIdentifier.Value); }

            public override void Visit(DeleteSpecification node)
            {
                // DELETE alias FROM table alias: the table the alias names
                string target = ((NamedTableReference)node.Target).SchemaObject.BaseIdentifier.Value;
                var aliased = new AliasVisitor();
                if (node.FromClause != null)
                    node.FromClause.Accept(aliased);
                string table;
                Deleted.Add(aliased.Tables.TryGetValue(target, out table) ? table : target);
            }
        }

        private class AliasVisitor : TSqlFragmentVisitor
        {
            public Dictionary<string, string> Tables = new Dictionary<string, string>();

            public override void Visit(NamedTableReference node)
            {
                if (node.Alias != null)
                    Tables[node.Alias.Value] = node.SchemaObject.BaseIdentifier.Value;
            }
        }
    }
}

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

        // The tables a section reads or writes that it does not create itself are the DDL section's log tables and the views.
        private static void AssertUsesOnlyTemplateTables(AATemplate template, string text)
        {
            var created = new TableVisitor();
            Parse(template.ScriptDDLText + "\nGO\n" + template.ScriptViewsText).Accept(created);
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
                { "@purge", template.DeleteDataProceduresText }, { "@undo", template.UndoSPsText }, { "@DDL", template.ScriptDDLText }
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

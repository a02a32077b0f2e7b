using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Trigger.Core;
using Xunit;

namespace Trigger.Tests
{
    // The standard template's undo procedures (its UndoSPs section, run by TriggerSQLArch.AddScripts with undo), as
    // Transactions calls them. No SQL Server runs here: the section is parsed as the server would take it.
    public class UndoProceduresTests
    {
        private static List<CreateProcedureStatement> ParseUndoProcedures()
        {
            string text = new AATemplate().UndoSPsText;
            IList<ParseError> errors;
            var script = (TSqlScript)new TSql130Parser(true).Parse(new StringReader(text), out errors);
            Assert.True(errors.Count == 0, string.Join("; ", errors.Select(e => e.Line + ": " + e.Message)));
            return script.Batches.SelectMany(b => b.Statements).OfType<CreateProcedureStatement>().ToList();
        }

        // TRG-9: each procedure Transactions calls is created, taking what its caller passes: AddAuditUndoItem the
        // transaction and data ids (each left out when null), the others nothing; CheckAuditUndo returns the two columns
        // the caller reads.
        [Fact]
        public void UndoSection_CreatesEachProcedureTransactionsCalls_WithItsCallersParameters()
        {
            var procedures = ParseUndoProcedures().ToDictionary(p => p.ProcedureReference.Name.BaseIdentifier.Value,
                p => p.Parameters.Select(a => a.VariableName.Value + (a.Value != null ? " = default" : "")).ToArray());

            Assert.Equal(new[] { "AUDIT_prc_AddAuditUndoItem", "AUDIT_prc_CheckAuditUndo", "AUDIT_prc_CommitUndo",
                "AUDIT_prc_CreateAuditUndoReport", "AUDIT_prc_GetAuditUndoReport", "AUDIT_prc_RollbackUndo" },
                procedures.Keys.OrderBy(k => k).ToArray());
            Assert.Equal(new[] { "@AUDIT_LOG_TRANSACTION_ID = default", "@AUDIT_LOG_DATA_ID = default" },
                procedures["AUDIT_prc_AddAuditUndoItem"]);
            Assert.All(procedures.Where(p => p.Key != "AUDIT_prc_AddAuditUndoItem"), p => Assert.Empty(p.Value));

            var check = ParseUndoProcedures().Single(p => p.ProcedureReference.Name.BaseIdentifier.Value == "AUDIT_prc_CheckAuditUndo");
            var select = (QuerySpecification)((SelectStatement)((BeginEndBlockStatement)check.StatementList.Statements[0])
                .StatementList.Statements[1]).QueryExpression;
            Assert.Equal(new[] { "user_name", "backup_finish_date" }, select.SelectElements.Cast<SelectScalarExpression>()
                .Select(e => e.ColumnName != null ? e.ColumnName.Value : ((ColumnReferenceExpression)e.Expression).MultiPartIdentifier.Identifiers.Last().Value));
        }

        // The undo's reverse statements run only through sp_executesql, the logged values passed as its parameters;
        // no EXEC of a string.
        [Fact]
        public void UndoSection_RunsItsDynamicSqlOnlyThroughSpExecutesqlWithParameters()
        {
            var visitor = new ExecuteVisitor();
            foreach (var procedure in ParseUndoProcedures())
                procedure.Accept(visitor);

            Assert.Empty(visitor.Strings);
            var call = Assert.Single(visitor.Procedures);
            Assert.Equal("sp_executesql", ((ProcedureReferenceName)call.ProcedureReference).ProcedureReference.Name.BaseIdentifier.Value);
            Assert.Equal(7, call.Parameters.Count);
            Assert.Equal("@key xml, @vals xml, @old nvarchar(4000), @new nvarchar(4000), @rows int OUTPUT",
                ((StringLiteral)call.Parameters[1].ParameterValue).Value);
            Assert.True(call.Parameters[6].IsOutput);
        }

        private class ExecuteVisitor : TSqlFragmentVisitor
        {
            public List<ExecutableStringList> Strings = new List<ExecutableStringList>();
            public List<ExecutableProcedureReference> Procedures = new List<ExecutableProcedureReference>();

            public override void Visit(ExecutableStringList node) { Strings.Add(node); }

            public override void Visit(ExecutableProcedureReference node) { Procedures.Add(node); }
        }
    }
}

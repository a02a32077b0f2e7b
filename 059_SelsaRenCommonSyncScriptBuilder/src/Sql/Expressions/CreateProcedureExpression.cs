/*
 * Represents a stored procedure parsed by ScriptDom and turns it into ALTER or DROP statements for
 * a sync script. A full ALTER PROCEDURE is built from the new CREATE statement alone. When an
 * older version is given, the static helpers first reject a change of replication flag or of body
 * kind (T-SQL body versus external method). They then compare parameters, method, body and
 * options, and produce the ALTER only when something differs.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
  internal class CreateProcedureExpression : BaseExpression
  {
    /// <summary>
    /// The parsed CREATE statement. Its reference, body and method specifier are put into the ALTER
    /// and DROP statements by reference, not copied.
    /// </summary>
    private readonly CreateProcedureStatement m_statement;

    public override bool CanAlterViaCreateReplacementFromOriginalScript
    {
      get
      {
        return true;
      }
    }

    public CreateProcedureExpression(CreateProcedureStatement statement, SchemaLevelName qualifiedName) :
      base(statement, qualifiedName, ObjectType.StoredProcedure)
    {
      m_statement = statement;

      SubType = EvalSubType(statement);
    }

    /// <summary>
    /// A procedure with no method specifier has a T-SQL body and gets "Select"; one with a method
    /// specifier (an EXTERNAL NAME clause) gets "External".
    /// </summary>
    private static string EvalSubType(CreateProcedureStatement statement)
    {
      return statement.MethodSpecifier == null ? "Select" : "External";
    }
    
    /// <summary>
    /// Copies every part the CREATE statement has into a fresh ALTER PROCEDURE. The body and method
    /// specifier are assigned as shared objects, while parameters and options are added through
    /// AddToList.
    /// </summary>
    protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
    {
      var alterStatement = new AlterProcedureStatement
      {
        ProcedureReference = m_statement.ProcedureReference,
        IsForReplication = m_statement.IsForReplication
      };

      bool hasBody = false;
      if (m_statement.Parameters.Count > 0)
      {
        AddToList(alterStatement.Parameters, m_statement.Parameters);
        hasBody = true;
      }
      if (m_statement.StatementList != null)
      {
        alterStatement.StatementList = m_statement.StatementList;
        hasBody = true;
      }
      if (m_statement.MethodSpecifier != null)
      {
        alterStatement.MethodSpecifier = m_statement.MethodSpecifier;
        hasBody = true;
      }
      if (m_statement.Options.Count > 0)
      {
        AddToList(alterStatement.Options, m_statement.Options);
        hasBody = true;
      }

      // With no parameters, body, method or options there is nothing to alter, so null is returned
      // instead of an ALTER with an empty body.
      if (!hasBody)
        return null;

      return new[] { alterStatement };
    }
    
    protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
    {
      // The old expression must wrap a CreateProcedureStatement; any other statement type makes
      // this cast throw InvalidCastException.
      var oldStatement = (CreateProcedureStatement)oldExpression.OriginalStatement;

      // A changed replication flag or body kind yields null here, so no ALTER is built for it.
      if (StatementTypeChanged(oldStatement, m_statement))
        return null;

      if (ValuesEqual(sqlGenerator, oldStatement, m_statement))
        return null;

      // Reached only when something differs; the ALTER is rebuilt from the new statement as a
      // whole, not as a diff against the old one.
      return CreateAlterStatements(options);
    }

    protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
    {
      var statement = new DropProcedureStatement();
      // The DROP names a single object, taken from the name part of the procedure reference.
      statement.Objects.Add(m_statement.ProcedureReference.Name);

      return new[] { statement };
    }

    internal static bool StatementTypeChanged(ProcedureStatementBody oldStatement, ProcedureStatementBody statement)
    {
      if (oldStatement.IsForReplication != statement.IsForReplication)
        return true;
      // True unless both have a method specifier or both have a statement list. Example: an old
      // T-SQL body (MethodSpecifier null) and a new external method (StatementList null) make both
      // halves true, so the type counts as changed. Two T-SQL bodies make the second half false.
      if ((oldStatement.MethodSpecifier == null || statement.MethodSpecifier == null) &&
          (oldStatement.StatementList == null || statement.StatementList == null))
        return true;
      return false;
    }

    /// <summary>
    /// Compares parameters, method specifier, body and options in that order and stops at the first
    /// difference.
    /// </summary>
    internal static bool ValuesEqual(ISqlGenerator sqlGenerator, ProcedureStatementBody statement1, ProcedureStatementBody statement2)
    {
      if (!ValuesEqual(sqlGenerator, statement1.Parameters, statement2.Parameters))
        return false;
      if (!ValuesEqual(statement1.MethodSpecifier, statement2.MethodSpecifier))
        return false;
      if (!ValuesEqual(sqlGenerator, statement1.StatementList, statement2.StatementList))
        return false;
      if (!ValuesEqual(sqlGenerator, statement1.Options, statement2.Options))
        return false;

      return true;
    }

    private static bool ValuesEqual(ISqlGenerator sqlGenerator, IList<ProcedureOption> list1, IList<ProcedureOption> list2)
    {
      // Two null lists are equal; exactly one null is unequal.
      if (list1 == null || list2 == null)
        return list1 == list2;

      // Lists of different length can never match, so the per-option matching is skipped.
      if (list1.Count != list2.Count)
        return false;

      var updateList = new List<ProcedureOption>();
      // The matcher pairs options by OptionKind. A kind missing from the other list fails the
      // match, and any kind other than EXECUTE AS matches without further checks. EXECUTE AS also
      // compares its clause through ValuesEqual.
      AddChangedOrNewToList(list1, list2, updateList, (int i, ProcedureOption v) => v.OptionKind,
        (IList<ValueEntry<ProcedureOption>> vals, ValueEntry<ProcedureOption> searchedValue) =>
        {
          var val = vals.Where(v => v.Entry.OptionKind == searchedValue.Entry.OptionKind).FirstOrDefault();

          if (val == null)
            return false;
          if (val.Entry.OptionKind != ProcedureOptionKind.ExecuteAs)
            return true;
          return ValuesEqual(sqlGenerator, ((ExecuteAsProcedureOption)val.Entry).ExecuteAs,
            ((ExecuteAsProcedureOption)searchedValue.Entry).ExecuteAs);
        }, null);

      // The lists count as equal only when AddChangedOrNewToList put no option into updateList.
      return updateList.Count == 0;
    }
  }
}

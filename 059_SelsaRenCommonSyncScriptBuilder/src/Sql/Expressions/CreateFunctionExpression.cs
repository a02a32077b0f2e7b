/*
 * Wraps a parsed CREATE FUNCTION statement and turns it into ALTER FUNCTION or DROP FUNCTION
 * fragments. When an older version of the function exists, the two bodies are compared piece by
 * piece (parameters, return type, method specifier, statement list, options), mostly by rendering
 * fragments through the SQL generator. Only a difference leads to an ALTER, which is built
 * entirely from the new statement. The sub type splits functions with an EXTERNAL NAME clause from
 * those with a T-SQL body.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SelsaRen.Common.SyncScriptBuilder.Sql.Dependencies;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class CreateFunctionExpression : BaseExpression
    {
        private readonly CreateFunctionStatement m_statement;

        public override bool CanAlterViaCreateReplacementFromOriginalScript
        {
            get { return true; }
        }

        public CreateFunctionExpression(CreateFunctionStatement statement, SchemaLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.Function)
        {
            m_statement = statement;
            // Computed once here, because the sub type depends only on the statement passed in.
            SubType = EvalSubType(statement);
        }

        /// <summary>
        /// Copies the parts of the new CREATE statement onto an ALTER FUNCTION with the same name
        /// and return type.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            AlterFunctionStatement statement = new AlterFunctionStatement()
            {
                Name = m_statement.Name,
                ReturnType = m_statement.ReturnType,
            };

            // Only parameters, a body or a method specifier count as content. A statement with
            // none of them gives null, meaning no ALTER is emitted.
            var hasChanges = false;

            if (m_statement.Parameters.Count > 0)
            {
                AddToList(statement.Parameters, m_statement.Parameters);
                hasChanges = true;
            }

            if (m_statement.StatementList != null)
            {
                statement.StatementList = m_statement.StatementList;
                hasChanges = true;
            }

            if (m_statement.MethodSpecifier != null)
            {
                statement.MethodSpecifier = m_statement.MethodSpecifier;
                hasChanges = true;
            }

            // Options are copied but leave hasChanges untouched. Options alone therefore never
            // produce an ALTER.
            if (m_statement.Options.Count > 0)
            {
                AddToList(statement.Options, m_statement.Options); // alter function statement should contain also unsupported alter options (SCHEMABINDING)
            }

            if (!hasChanges)
                return null;

            return new[] { statement };
        }

        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            // The cast assumes the paired old expression also wraps a CREATE FUNCTION. Any other
            // statement type throws InvalidCastException.
            CreateFunctionStatement oldStatement = (CreateFunctionStatement)oldExpression.OriginalStatement;
            if (ValuesEqual(sqlGenerator, oldStatement, m_statement))
                return null;

            // Once any part differs, the ALTER is rebuilt wholly from the new statement rather
            // than from the differences.
            return CreateAlterStatements(options);
        }


		private static string EvalSubType(CreateFunctionStatement statement)
        {
            // MethodSpecifier holds the EXTERNAL NAME clause. Its absence means a T-SQL body,
            // which is labelled "Select".
            if (statement.MethodSpecifier == null)
                return "Select";
            else
                return "External";
        }

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            DropFunctionStatement statement = new DropFunctionStatement();
            statement.Objects.Add(m_statement.Name);
            return new[] { statement };
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first difference. Both statements must be
        /// non-null, since their members are read directly.
        /// </summary>
        internal static bool ValuesEqual(ISqlGenerator sqlGenerator, FunctionStatementBody statement1, FunctionStatementBody statement2)
        {
            if (!ValuesEqual(sqlGenerator, statement1.Parameters, statement2.Parameters))
                return false;

            if (!ValuesEqual(sqlGenerator, statement1.ReturnType, statement2.ReturnType))
                return false;

            if (!ValuesEqual(statement1.MethodSpecifier, statement2.MethodSpecifier))
                return false;

            if (!ValuesEqual(sqlGenerator, statement1.StatementList, statement2.StatementList))
                return false;

            if (!ValuesEqual(sqlGenerator, statement1.Options, statement2.Options))
                return false;

            return true;
        }

        private static bool ValuesEqual(ISqlGenerator sqlGenerator, FunctionReturnType type1, FunctionReturnType type2)
        {
            // Two missing return types count as equal, while one missing and one present count as
            // different.
            if (type1 == null || type2 == null)
                return type1 == type2;

            string str1 = BuildSqlFragmentString(sqlGenerator, type1);
            string str2 = BuildSqlFragmentString(sqlGenerator, type2);
            return StringsEqual(str1, str2, false);
        }

        private static bool ValuesEqual(ISqlGenerator sqlGenerator, IList<FunctionOption> list1, IList<FunctionOption> list2)
        {
            if (list1 == null || list2 == null)
                return list1 == list2;

            // Lists of different length differ outright, so the matching below only has to pair up
            // lists of the same size.
            if (list1.Count != list2.Count)
                return false;

            // Options are keyed and matched by kind. A same-kind partner counts as a match, except
            // EXECUTE AS, whose principal clauses must also be equal. The lists are equal only if
            // nothing lands in changedOrNew. For example, {SCHEMABINDING} against {ENCRYPTION} has
            // equal counts, but the kinds do not pair, so the lists differ.
            List<FunctionOption> changedOrNew = new List<FunctionOption>();
            AddChangedOrNewToList(list1, list2, changedOrNew, 
                (int i, FunctionOption v) => v.OptionKind,
                (vals, searchedValue) => 
                {
                    ValueEntry<FunctionOption> val = vals.Where(v => v.Entry.OptionKind == searchedValue.Entry.OptionKind).FirstOrDefault();
                    if (val == null)
                        return false;

                    if (val.Entry.OptionKind != FunctionOptionKind.ExecuteAs)
                        return true;

                    return ValuesEqual(sqlGenerator, ((ExecuteAsFunctionOption)val.Entry).ExecuteAs, ((ExecuteAsFunctionOption)searchedValue.Entry).ExecuteAs);
                },
                null);

            return changedOrNew.Count == 0;
        }
    }
}

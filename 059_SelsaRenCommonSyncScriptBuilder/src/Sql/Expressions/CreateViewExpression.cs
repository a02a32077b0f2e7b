/*
 * Wraps a parsed CREATE VIEW statement and turns it into ALTER VIEW or DROP VIEW statements. An
 * alter against an earlier version is skipped when the two view bodies compare equal. Equality is
 * decided on SQL text produced by the supplied generator, not on object identity. Options are
 * compared as an unordered set, columns in order, then the select body and the check option.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class CreateViewExpression : BaseExpression
    {
        private readonly CreateViewStatement m_statement;

        public override bool CanAlterViaCreateReplacementFromOriginalScript
        { get { return true; } }

        public CreateViewExpression(CreateViewStatement statement, SchemaLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.View)
        {
            m_statement = statement;
        }
        
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            // Without an earlier version, the view is always rewritten in full from the new CREATE
            // statement.
            AlterViewStatement statement = AlterViewExpression.CreateAlterStatement(m_statement);

            return new [] { statement };
        }
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            var existingStatement = (CreateViewStatement)oldExpression.OriginalStatement;

            // If the old and new views compare equal, the method returns null and no ALTER is
            // emitted. Any difference rebuilds the whole view through the overload above.
            if (ValuesEqual(sqlGenerator, existingStatement, m_statement))
                return null;

            return CreateAlterStatements(options);
        }
        
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var statement1 = new DropViewStatement();
            // The drop names only this view's schema-qualified name.
            statement1.Objects.Add(m_statement.SchemaObjectName);
            DropViewStatement statement = statement1;
            return new [] { statement };
        }

        internal static bool ValuesEqual(ISqlGenerator sqlGenerator, ViewStatementBody statement1, ViewStatementBody statement2)
        {
            if (!ValuesEqual(sqlGenerator, statement1.ViewOptions, statement2.ViewOptions))
                return false;
            // Column lists must match in both text and order, so reordering view columns counts as
            // a change.
            if (!statement1.Columns.Select(c => BuildSqlFragmentString(sqlGenerator, c))
                    .SequenceEqual(statement2.Columns.Select(c => BuildSqlFragmentString(sqlGenerator, c))))
                return false;

            // The select body is compared with the ValuesEqual overload that takes single
            // fragments.
            if (!ValuesEqual(sqlGenerator, statement1.SelectStatement, statement2.SelectStatement))
                return false;
            // WITH CHECK OPTION must also match; a view that differs only in this flag still gets
            // an ALTER.
            return statement1.WithCheckOption == statement2.WithCheckOption;
        }
        private static bool ValuesEqual<T>(ISqlGenerator sqlGenerator, IList<T> list1, IList<T> list2)
            where T : TSqlFragment
        {
            // A count mismatch ends the comparison early and avoids building the dictionaries.
            if (list1.Count != list2.Count)
                return false;
            // Keys each fragment by its generated text. Each list is expected to render to
            // distinct texts, because ToDictionary throws on a repeated key.
            var dict1 = list1.ToDictionary(arg => BuildSqlFragmentString(sqlGenerator, arg), v => v);
            var list2Dict = list2.ToDictionary(arg => BuildSqlFragmentString(sqlGenerator, arg), v => v);
            // Renders every fragment of the first list again and looks it up among the second
            // list's texts. With equal counts and distinct keys, this is a set comparison, so
            // [SCHEMABINDING, VIEW_METADATA] equals [VIEW_METADATA, SCHEMABINDING].
            return dict1.Values.Select(s => BuildSqlFragmentString(sqlGenerator, s)).All(key => list2Dict.ContainsKey(key));
        }
    }
}

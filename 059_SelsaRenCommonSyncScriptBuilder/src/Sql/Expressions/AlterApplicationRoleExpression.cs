/*
 * Produces the ALTER APPLICATION ROLE change from an old definition of a role to the new one.
 * CreateAlterStatements starts a statement that holds only the new name and hands the old, new and
 * result option lists to CreateApplicationRoleExpression.AddChanges. It emits the statement only
 * if the result list then holds options.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class AlterApplicationRoleExpression : BaseAlterExpression
    {
        private readonly AlterApplicationRoleStatement m_statement;

        public AlterApplicationRoleExpression(AlterApplicationRoleStatement statement, DatabaseLevelName name) : base(statement, name, ObjectType.ApplicationRole)
        {
            m_statement = statement;
        }

        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            // The old expression must wrap an ALTER APPLICATION ROLE statement, or this cast
            // throws.
            var oldStatement = (AlterApplicationRoleStatement)oldExpression.OriginalStatement;
            var resultStatement = CreateStatement(m_statement.Name);

            CreateApplicationRoleExpression.AddChanges(oldStatement.ApplicationRoleOptions, m_statement.ApplicationRoleOptions, resultStatement.ApplicationRoleOptions);

            if (resultStatement.ApplicationRoleOptions.Count > 0)
                return new[] { resultStatement };

            // Null, rather than an empty array, means there is no change.
            return null;
        }

        internal static AlterApplicationRoleStatement CreateStatement(Identifier name)
        {
            var statement = new AlterApplicationRoleStatement();
            statement.Name = name;

            return statement;
        }
    }
}

/*
 * Wraps a parsed CREATE RULE statement and produces the DROP RULE statement that removes the rule
 * by its name.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class CreateRuleExpression : BaseExpression
    {
        private readonly CreateRuleStatement m_statement;

        public CreateRuleExpression(CreateRuleStatement statement, IObjectName qualifiedName)
            : base(statement, qualifiedName, ObjectType.Rule)
        {
            m_statement = statement;
        }

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            DropRuleStatement statement = new DropRuleStatement();
            // DROP RULE takes a list of objects, so the single rule name goes into that list.
            statement.Objects.Add(m_statement.Name);
            return new[] { statement };
        }
    }
}

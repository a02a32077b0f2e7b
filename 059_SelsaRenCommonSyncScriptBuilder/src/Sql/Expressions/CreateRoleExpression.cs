/*
 * Holds a parsed CREATE ROLE statement as an expression of object type Role. Its only override
 * builds the drop script, a DROP ROLE that reuses the statement's name identifier.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    using Microsoft.SqlServer.TransactSql.ScriptDom;

    internal class CreateRoleExpression : BaseExpression
    {
        private readonly CreateRoleStatement m_statement;

        public CreateRoleExpression(CreateRoleStatement statement, IObjectName qualifiedName)
            : base(statement, qualifiedName, ObjectType.Role)
        {
            m_statement = statement;
        }

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var dropStatement = new DropRoleStatement { Name = m_statement.Name };

            return new[] { dropStatement };
        }
    }
} // End namespace

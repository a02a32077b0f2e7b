/*
 * Maps a CREATE SCHEMA statement to an ALTER AUTHORIZATION for its owner and to a DROP SCHEMA.
 * Without an old definition, the owner named in the CREATE is restated. With one, an ownership
 * statement appears only when one is produced for the old and new owners. Both alter overloads
 * return null when there is nothing to emit.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Handles all CREATE SCHEMA scripts.
    /// </summary>
    internal class CreateSchemaExpression : BaseExpression
    {
        private readonly CreateSchemaStatement m_statement;

        /// <summary>
        /// Creates a new instance of the CreateSchemaExpression class.
        /// </summary>
        /// <param name="statement">The statement of the expression.</param>
        /// <param name="qualifiedName">The name of the schema.</param>
        public CreateSchemaExpression(CreateSchemaStatement statement, IObjectName qualifiedName)
            : base(statement, qualifiedName, ObjectType.Schema)
        {
            m_statement = statement;
        }

        /// <inheritdoc />
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            // A CREATE without an AUTHORIZATION clause has no owner to transfer, so nothing is
            // emitted.
            if (m_statement.Owner != null)
            {
                return new[]
                           {
                               CreateAlterAuthorizationStatement(m_statement.Owner, SecurityObjectKind.Schema, m_statement.Name)
                           };
            }

            return null;
        }

        /// <inheritdoc />
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            var oldStatement = (CreateSchemaStatement)oldExpression.OriginalStatement;

            // A null result means no ownership statement is needed between the old and new owners.
            var ownerStatement = TryCreateAlterAuthorizationStatement(SecurityObjectKind.Schema, m_statement.Name, oldStatement.Owner, m_statement.Owner);
            if (ownerStatement != null)
            {
                return new[] { ownerStatement };
            }

            return null;
        }

        /// <inheritdoc />
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            // DROP SCHEMA takes a schema object name, so the text of the schema identifier is
            // wrapped into one.
            var dropStatement = new DropSchemaStatement()
            {
                Schema = CreateSchemaObjectName(m_statement.Name.Value),
            };
            
            return new DropSchemaStatement[] { dropStatement };
        }
    }
}

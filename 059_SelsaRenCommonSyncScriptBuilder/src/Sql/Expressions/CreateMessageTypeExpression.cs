/*
 * Turns a parsed CREATE MESSAGE TYPE statement into follow-up ALTER MESSAGE TYPE and ALTER
 * AUTHORIZATION statements, and into a DROP MESSAGE TYPE. Without an old definition, statements
 * come from whatever settings the CREATE names. With one, only differences in validation, schema
 * collection or owner produce statements. Both alter overloads return null rather than an empty
 * array when nothing is needed.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections.Generic;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Handles all CREATE MESSAGE TYPE scripts.
    /// </summary>
    internal class CreateMessageTypeExpression : BaseExpression
    {
        /// <summary>
        /// The parsed statement this expression was built from, kept with its concrete type so its
        /// validation method, schema collection and owner can be read.
        /// </summary>
        private readonly CreateMessageTypeStatement m_statement;

        /// <summary>
        /// Creates a new instance of the CreateMessageTypeExpression class.
        /// </summary>
        /// <param name="statement">The statement of the expression.</param>
        /// <param name="qualifiedName">The qualified name of the message type.</param>
        public CreateMessageTypeExpression(CreateMessageTypeStatement statement, DatabaseLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.MessageType)
        {
            m_statement = statement;
        }

        /// <inheritdoc />
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            var statements = new List<TSqlFragment>();
            // NotSpecified means the CREATE had no VALIDATION clause, so there is nothing to
            // restate.
            if (m_statement.ValidationMethod != MessageValidationMethod.NotSpecified)
            {
                statements.Add(AlterMessageTypeExpression.CreateAlterStatement(m_statement.Name, m_statement.ValidationMethod, m_statement.XmlSchemaCollectionName));
            }

            if (m_statement.Owner != null)
            {
                statements.Add(CreateAlterAuthorizationStatement(m_statement.Owner, SecurityObjectKind.MessageType, m_statement.Name));
            }

            return statements.Count == 0 ? null : statements.ToArray();
        }

        /// <inheritdoc />
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            var oldStatement = (CreateMessageTypeStatement)oldExpression.OriginalStatement;
            var statements = new List<TSqlFragment>();

            // Omitting VALIDATION is treated as NONE on both sides. A script that drops the clause
            // and one that writes VALIDATION = NONE therefore compare equal and emit nothing.
            var oldValidationMethod = oldStatement.ValidationMethod == MessageValidationMethod.NotSpecified ? MessageValidationMethod.None : oldStatement.ValidationMethod;
            var newValidationMethod = m_statement.ValidationMethod == MessageValidationMethod.NotSpecified ? MessageValidationMethod.None : m_statement.ValidationMethod;
            // A change in the XML schema collection alone also forces the ALTER, since the
            // collection is sent together with the validation method.
            if (oldValidationMethod != newValidationMethod || !ValuesEqual(oldStatement.XmlSchemaCollectionName, m_statement.XmlSchemaCollectionName))
            {
                statements.Add(AlterMessageTypeExpression.CreateAlterStatement(m_statement.Name, newValidationMethod, m_statement.XmlSchemaCollectionName));
            }

            // A null result means no ownership statement is needed, so only a produced statement
            // is added.
            var ownerStatement = TryCreateAlterAuthorizationStatement(SecurityObjectKind.MessageType, m_statement.Name, oldStatement.Owner, m_statement.Owner);
            if (ownerStatement != null)
            {
                statements.Add(ownerStatement);
            }

            return statements.Count == 0 ? null : statements.ToArray();
        }

        /// <inheritdoc />
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var dropStatement = new DropMessageTypeStatement { Name = m_statement.Name };
            return new DropMessageTypeStatement[] { dropStatement };
        }
    }
}

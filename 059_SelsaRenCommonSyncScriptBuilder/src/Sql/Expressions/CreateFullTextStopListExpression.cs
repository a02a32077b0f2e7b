/*
 * Wraps a parsed CREATE FULLTEXT STOPLIST statement and derives from it an owner change and a DROP
 * FULLTEXT STOPLIST; only the AUTHORIZATION owner is compared, not the stop list's words. Drops
 * are marked as not allowed in a transaction, and statements get a trailing semicolon.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    class CreateFullTextStopListExpression : BaseExpression
    {
        private readonly CreateFullTextStopListStatement m_statement = null;

        public override bool DropAllowsTransaction { get { return false; } }

        public override bool AppendSemicolon { get { return true; } }

        #region Init

        public CreateFullTextStopListExpression(
            CreateFullTextStopListStatement statement, DatabaseLevelName qualifiedName) : base(statement, qualifiedName, ObjectType.FullTextStopList)
        {
            m_statement = statement;
        }

        #endregion

        #region Implementation of BaseExpression

        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            // With no AUTHORIZATION owner there is nothing to set, and the method returns null
            // rather than an empty array.
            AlterAuthorizationStatement alterOwner = m_statement.Owner == null ? null :
                CreateAlterAuthorizationStatement(m_statement.Owner, SecurityObjectKind.FullTextStopList, m_statement.Name);

            return alterOwner == null ? null : new[] { alterOwner };
        }

        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator,
            BaseExpression oldExpression, BuildOptions options)
        {
            var oldStatement = (CreateFullTextStopListStatement)oldExpression.OriginalStatement;

            // Compares the old and new owner for the stop list's name; when the helper returns
            // null, null is returned instead of an array.
            var alterOwner = TryCreateAlterAuthorizationStatement(SecurityObjectKind.FullTextStopList, m_statement.Name,
                oldStatement.Owner, m_statement.Owner);

            return alterOwner == null ? null : new[] { alterOwner };
        }

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            // The stop list is dropped by the name taken from its CREATE statement.
            var dropEx = new DropFullTextStopListStatement()
            {
                Name = m_statement.Name
            };

            return new[] { dropEx };
        }

        #endregion 
    }
}

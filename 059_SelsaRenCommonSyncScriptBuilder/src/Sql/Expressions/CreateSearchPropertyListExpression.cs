/*
 * Produces the T-SQL fragments that sync a full-text search property list with a parsed CREATE
 * SEARCH PROPERTY LIST statement. Besides DROP, the only change either alter path scripts is
 * ownership, through ALTER AUTHORIZATION. Any difference other than the owner therefore yields no
 * statements here.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class CreateSearchPropertyListExpression : BaseExpression
    {
        private readonly CreateSearchPropertyListStatement m_statement;

        public CreateSearchPropertyListExpression(CreateSearchPropertyListStatement statement,
                                                   DatabaseLevelName qualifiedName) : base (statement, qualifiedName,
                                                                                            ObjectType.SearchPropertyList)
        {
            m_statement = statement;
        }

        /// <summary>
        /// Reports false, flagging the drop of this object as one that is not to run inside a
        /// transaction.
        /// </summary>
        public override bool DropAllowsTransaction
        {
            get { return false; }
        }

        /// <summary>
        /// Reports true, asking for a semicolon to be appended after the generated statements.
        /// </summary>
        public override bool AppendSemicolon
        {
            get { return true; }
        }

        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            // With no declared owner there is nothing to alter, and null means no statements.
            if (m_statement.Owner == null)
            {
                return null;
            }

            return new[]
                       {
                           CreateAlterAuthorizationStatement(m_statement.Owner, SecurityObjectKind.SearchPropertyList,
                                                             m_statement.Name)
                       };
        }

        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression,
                                                                BuildOptions options)
        {
            var oldStatement = (CreateSearchPropertyListStatement)oldExpression.OriginalStatement;

            // Compares the old and new owners; a null result means no authorization statement is
            // needed, and the method then returns null.
            var statement = TryCreateAlterAuthorizationStatement(SecurityObjectKind.SearchPropertyList,
                                                                 m_statement.Name, oldStatement.Owner, m_statement.Owner);

            if (statement == null)
            {
                return null;
            }

            return new[] {statement};
        }

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var statement = new DropSearchPropertyListStatement { Name = m_statement.Name };

            return new[]
                       {
                           statement
                       };
        }
    }
}

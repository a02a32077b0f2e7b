/*
 * Compares credential identity and secret between the old and new definitions, and emits a single
 * ALTER CREDENTIAL only when either one differs. EvalAlterStatements is internal static and takes
 * the base CredentialStatement type, so other credential expressions can reuse the comparison.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class AlterCredentialExpression : BaseAlterExpression
    {
        private readonly AlterCredentialStatement m_statement;

        public AlterCredentialExpression(AlterCredentialStatement statement, ObjectName.ServerLevelName name) :
            base(statement, name, ObjectName.ObjectType.Credential)
        {
            m_statement = statement;
        }

        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            AlterCredentialStatement oldStatement = (AlterCredentialStatement)oldExpression.OriginalStatement;

	        return EvalAlterStatements(sqlGenerator, oldStatement, m_statement);
        }

	    /// <summary>
	    /// Values are compared through ValuesEqual on their generated form. For example, if only
	    /// the secret changed, the result is one ALTER carrying the new identity and the new
	    /// secret.
	    /// </summary>
	    internal static TSqlFragment[] EvalAlterStatements(ISqlGenerator sqlGenerator, CredentialStatement oldStatement, CredentialStatement newStatement)
	    {
			//Identity and password are 'writeonly'
			//We need to recreate them if they changed

			Literal identity = null;

			if (!ValuesEqual(sqlGenerator, oldStatement.Identity, newStatement.Identity))
				identity = newStatement.Identity;

			Literal secret = null;

			if (!ValuesEqual(sqlGenerator, oldStatement.Secret, newStatement.Secret))
				secret = newStatement.Secret;

			// Returns null when both values are equal, meaning nothing needs to be altered.
			if (identity == null && secret == null)
				return null;

		    // A fresh statement is built so that only the name, identity and secret appear in the
		    // output.
		    AlterCredentialStatement alterStatement = CreateAlterStatement(newStatement.Name);

			//mandatory identity parameter/alter statement
		    alterStatement.Identity = identity ?? newStatement.Identity;
		    // The current secret is always included, since leaving it out clears the stored
		    // secret.
		    alterStatement.Secret = secret ?? newStatement.Secret;

			return new[] { alterStatement };
	    }

		/// <summary>
		/// Returns a statement with only Name set; callers fill in the clauses they need.
		/// </summary>
		internal static AlterCredentialStatement CreateAlterStatement(Identifier name)
		{
			AlterCredentialStatement alterStatement = new AlterCredentialStatement();
			alterStatement.Name = name;
			return alterStatement;
		}
	}
}

/*
 * Produces an ALTER USER for a user whose statement changed. CreateUserExpression works out which
 * options differ between the old and new statements, and the result is emitted only when at least
 * one option remains.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterUserExpression : BaseAlterExpression
	{
		private readonly AlterUserStatement m_statement;

		public AlterUserExpression(AlterUserStatement statement, DatabaseLevelName name)
			: base(statement, name, ObjectType.User)
		{
			m_statement = statement;
		}
		#region BaseAlterExpression Members

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			var oldStatement = (AlterUserStatement) oldExpression.OriginalStatement;
			AlterUserStatement alterStatement = CreateUserExpression.EvalAlterStatement(sqlGenerator, oldStatement, m_statement, false);
			// An empty option list means no option differs, so null is returned instead of an
			// empty ALTER.
			if (alterStatement.UserOptions.Count > 0)
			{
				return new[]{alterStatement};
			}
			return null;
		}
		#endregion
	}
}

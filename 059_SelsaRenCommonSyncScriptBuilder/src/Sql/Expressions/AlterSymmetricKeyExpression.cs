/*
 * Compares two ALTER SYMMETRIC KEY statements. A switch between adding and dropping re-emits the
 * new statement as is; otherwise CreateSymmetricKeyExpression.BuildAlterStatements produces the
 * result.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterSymmetricKeyExpression: BaseAlterExpression
	{
		private readonly AlterSymmetricKeyStatement m_statement;

		public AlterSymmetricKeyExpression(AlterSymmetricKeyStatement statement, DatabaseLevelName name)
			: base(statement, name, ObjectType.SymmetricKey)
		{
			m_statement = statement;	
		}
		
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			AlterSymmetricKeyStatement oldStatement = (AlterSymmetricKeyStatement)oldExpression.OriginalStatement;
			
			if (oldStatement.IsAdd != m_statement.IsAdd)
				return new AlterSymmetricKeyStatement[] { m_statement };
			
			
			// The returned array, null or not, comes straight from the helper; IsAdd is passed
			// because both sides agree on it at this point.
			return CreateSymmetricKeyExpression.BuildAlterStatements(sqlGenerator, oldStatement, m_statement, false, m_statement.IsAdd);
		}
	}
}

/*
 * Re-emits a stored procedure's ALTER statement whenever it differs from the older one, delegating
 * both checks to CreateProcedureExpression helpers. It returns null when neither check finds a
 * difference.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterProcedureExpression: BaseAlterExpression
	{
		private readonly AlterProcedureStatement m_statement;

		public AlterProcedureExpression(AlterProcedureStatement statement, SchemaLevelName name)
			: base(statement, name, ObjectType.StoredProcedure)
		{
			m_statement = statement;	
		}
		
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			AlterProcedureStatement oldStatement = (AlterProcedureStatement)oldExpression.OriginalStatement;
			
			// The statement-type check runs first, so ValuesEqual only sees pairs that passed it;
			// either failing check returns the whole new statement.
			if (CreateProcedureExpression.StatementTypeChanged(oldStatement, m_statement))
				return new AlterProcedureStatement[] { m_statement };
			
			if (!CreateProcedureExpression.ValuesEqual(sqlGenerator, oldStatement, m_statement))
				return new AlterProcedureStatement[] { m_statement };
				
			return null;
		}
	}
}

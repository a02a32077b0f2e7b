/*
 * Returns the current ALTER FUNCTION statement unless CreateFunctionExpression.ValuesEqual finds
 * it equal to the earlier parsed version.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterFunctionExpression : BaseAlterExpression
	{
		private readonly AlterFunctionStatement m_statement;

		public AlterFunctionExpression(AlterFunctionStatement statement, SchemaLevelName name)
			: base(statement, name, ObjectType.Function)
		{
			m_statement = statement;
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator,
			BaseExpression oldExpression, BuildOptions options)
		{
			AlterFunctionStatement oldStatement = (AlterFunctionStatement)oldExpression.OriginalStatement;
			// Equal statements give null, so no statement is returned for this change.
			if (CreateFunctionExpression.ValuesEqual(sqlGenerator, oldStatement, m_statement))
			{
				return null;
			}

			return new TSqlFragment[] { m_statement };
		}
	}
}

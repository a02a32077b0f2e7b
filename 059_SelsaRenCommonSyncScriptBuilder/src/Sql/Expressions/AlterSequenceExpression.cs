/*
 * Produces an ALTER SEQUENCE containing the options CreateSequenceExpression.BuildAlterStatement
 * returns for the older and newer sequence statements. It returns null when that statement has no
 * options.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterSequenceExpression: BaseAlterExpression
	{
		private readonly AlterSequenceStatement m_statement;

		public AlterSequenceExpression(AlterSequenceStatement statement, SchemaLevelName name)
			: base(statement, name, ObjectType.Sequence)
		{
			m_statement = statement;
		}
		
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			AlterSequenceStatement oldStatement = (AlterSequenceStatement)oldExpression.OriginalStatement;
			
			//handle by sequence options
			AlterSequenceStatement sequenceStatement = CreateSequenceExpression.BuildAlterStatement(sqlGenerator, oldStatement, m_statement, false);

			// Emptiness of SequenceOptions is the sole test, so any difference not expressed as an
			// option yields null.
			if (sequenceStatement.SequenceOptions.Count == 0)
			{
				return null;
			}
			else
			{
				return new AlterSequenceStatement[] { sequenceStatement };
			}
		}
	}
}

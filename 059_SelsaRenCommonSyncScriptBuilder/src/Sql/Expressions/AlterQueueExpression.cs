/*
 * Builds an ALTER QUEUE statement from the difference between the older and newer queue statements
 * via CreateQueueExpression.EvalAlterQueueStatement. It returns that statement only when it holds
 * at least one queue option.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterQueueExpression: BaseAlterExpression
	{
		private readonly AlterQueueStatement m_statement;

		public AlterQueueExpression(AlterQueueStatement statement, SchemaLevelName qualifiedName)
			: base(statement, qualifiedName, ObjectType.Queue)
		{
			m_statement = statement;
		}
		
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			AlterQueueStatement oldStatement = (AlterQueueStatement)oldExpression.OriginalStatement;
			
			//handle by queue options
			AlterQueueStatement queueStatement = CreateQueueExpression.EvalAlterQueueStatement(sqlGenerator, oldStatement, m_statement, false);

			// The option count is the only signal used: zero options means the queues are treated
			// as equal and null is returned.
			if (queueStatement.QueueOptions.Count == 0)
			{
				return null;
			}
			else
			{
				return new AlterQueueStatement[] { queueStatement };
			}
		}
	}
}

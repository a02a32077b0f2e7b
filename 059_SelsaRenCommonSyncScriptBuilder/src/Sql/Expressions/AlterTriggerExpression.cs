/*
 * Decides whether a changed ALTER TRIGGER must be emitted. The new statement is returned whole
 * when the trigger type changed or its compared values differ; otherwise nothing is produced.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterTriggerExpression : BaseAlterExpression
	{
		private readonly AlterTriggerStatement m_statement;

		public AlterTriggerExpression(AlterTriggerStatement statement, SchemaLevelName name)
			: base(statement, name, ObjectType.Trigger)
		{
			m_statement = statement;
		}

		#region BaseAlterExpression Members
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			var oldTrigger = (AlterTriggerStatement)oldExpression.OriginalStatement;
			if (CreateTriggerExpression.TriggerTypeChanged(oldTrigger, m_statement))
			{
				return new[]{m_statement};
			}

			if (!CreateTriggerExpression.ValuesEqual(sqlGenerator, oldTrigger, m_statement))
			{
				return new[]{m_statement};
			}
			// Null means the old and new triggers match, so no statement is needed for this
			// trigger.
			return null;
		}
		#endregion
	}
}

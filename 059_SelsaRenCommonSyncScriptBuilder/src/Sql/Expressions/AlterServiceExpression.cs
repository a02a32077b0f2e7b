/*
 * Builds an ALTER SERVICE describing how a service differs from its older definition through
 * CreateServiceExpression.BuildAlterStatement, and returns it unless it is empty.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterServiceExpression: BaseAlterExpression
	{
		private readonly AlterServiceStatement m_statement;
	
		public AlterServiceExpression(AlterServiceStatement statement, DatabaseLevelName name)
			: base(statement, name, ObjectType.Service)
		{
			m_statement = statement;
		}
		
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			AlterServiceStatement oldStatement = (AlterServiceStatement)oldExpression.OriginalStatement;
			
			AlterServiceStatement serviceStatement = CreateServiceExpression.BuildAlterStatement(sqlGenerator, oldStatement, m_statement, false);

			// Empty means both no queue name and no contract entries; either one alone, such as a
			// changed queue with no contract changes, makes the statement worth returning.
			if (serviceStatement.QueueName == null && serviceStatement.ServiceContracts.Count == 0)
			{
				return null;
			}
			else
			{
				return new AlterServiceStatement[] { serviceStatement };
			}
		}
	}
}

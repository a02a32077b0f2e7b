/*
 * Decides whether a partition function's ALTER statement differs from the older one. It returns
 * the new statement unchanged when it does, and null when both the split flag and the boundary
 * match.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterPartitionFunctionExpression: BaseAlterExpression
	{
		private readonly AlterPartitionFunctionStatement m_statement;

		public AlterPartitionFunctionExpression(AlterPartitionFunctionStatement statement, DatabaseLevelName name)
			: base(statement, name, ObjectType.PartitionFunction)
		{
			m_statement = statement;	
		}
		
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			AlterPartitionFunctionStatement oldStatement = (AlterPartitionFunctionStatement)oldExpression.OriginalStatement;
			
			// The boundary is compared through the generator-based ValuesEqual overload, and
			// either a differing split flag or a differing boundary re-emits the statement.
			if (oldStatement.IsSplit != m_statement.IsSplit || 
			    !ValuesEqual(sqlGenerator, oldStatement.Boundary, m_statement.Boundary))
			{					
				return new AlterPartitionFunctionStatement[] { m_statement };
			}
			
			return null;
		}
	}
}

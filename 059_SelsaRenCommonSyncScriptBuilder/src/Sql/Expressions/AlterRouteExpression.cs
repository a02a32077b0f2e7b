/*
 * Diffs two ALTER ROUTE statements by asking CreateRouteExpression.BuildAlterStatement for a
 * statement holding the changed route options. It returns that statement only when the list is
 * non-empty, otherwise null.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterRouteExpression: BaseExpression
	{
		private readonly AlterRouteStatement m_statement;

		public AlterRouteExpression(AlterRouteStatement statement, DatabaseLevelName qualifiedName)
			: base(statement, qualifiedName, ObjectType.Route)
		{
			m_statement = statement;
		}
		
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			AlterRouteStatement oldStatement = (AlterRouteStatement)oldExpression.OriginalStatement;
			
			AlterRouteStatement routeStatement = CreateRouteExpression.BuildAlterStatement(sqlGenerator, oldStatement, m_statement);

			// An empty RouteOptions list is read as no change between the two routes.
			if (routeStatement.RouteOptions.Count > 0)
			{
				return new AlterRouteStatement[] { routeStatement };
			}
			else
				return null;
		}
	}
}

/*
 * Strips ScriptDom syntax nodes of their source tokens so they no longer point into the parsed
 * script. Both Clean overloads pass the statement to the shared ApplicationRoleStatement routine
 * with typeTest false, which cleans the base statement, the role name and each option.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    public partial class TokensRefererencesCleaner
    {
		private static void CleanType(TSqlFragment statement, bool typeTest) {
			if (statement == null) 
			{
				return;
			}

			statement.ScriptTokenStream = null;
			// -1 marks the node as having no token range, matching the nulled stream.
			statement.FirstTokenIndex = -1;
			statement.LastTokenIndex = -1;
		}

		public static void Clean(AlterApplicationRoleStatement statement, bool typeTest) {
			if (statement == null) 
			{
				return;
			}
			CleanType(((ApplicationRoleStatement)(statement)), false);
		}

		private static void CleanType(ApplicationRoleStatement statement, bool typeTest) {
			if (statement == null) 
			{
				return;
			}
			
			// With typeTest true, the runtime type picks the concrete Clean overload, which calls
			// back here with false, so the shared fields are cleaned once without looping.
			if (typeTest) 
			{
				if (((statement.GetType() == typeof(CreateApplicationRoleStatement)) 
							|| statement.GetType().IsSubclassOf(typeof(CreateApplicationRoleStatement)))) 
				{
					Clean(((CreateApplicationRoleStatement)(statement)), true);
					return;
				}
				else if (((statement.GetType() == typeof(AlterApplicationRoleStatement)) 
								|| statement.GetType().IsSubclassOf(typeof(AlterApplicationRoleStatement))))
				{
					Clean(((AlterApplicationRoleStatement)(statement)), true);
					return;
				}
			}
			CleanType(((TSqlStatement)(statement)), false);
			CleanType((statement.Name), true);
			CleanEnumerable(statement.ApplicationRoleOptions, true);
		}

		public static void Clean(CreateApplicationRoleStatement statement, bool typeTest) {
			if (statement == null) 
			{
				return;
			}
			CleanType(((ApplicationRoleStatement)(statement)), false);
		}
    }
}

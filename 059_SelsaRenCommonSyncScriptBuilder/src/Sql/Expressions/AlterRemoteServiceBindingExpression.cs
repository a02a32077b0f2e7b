/*
 * Computes option changes for a remote service binding. An empty ALTER REMOTE SERVICE BINDING
 * statement is created with the new name, and
 * CreateRemoteServiceBindingExpression.AddOptionsChanges fills it from the old and new option
 * lists. The statement is returned only if it received options.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterRemoteServiceBindingExpression: BaseAlterExpression
	{
		private readonly AlterRemoteServiceBindingStatement m_statement;

		public AlterRemoteServiceBindingExpression(AlterRemoteServiceBindingStatement statement, DatabaseLevelName name)
			: base(statement, name, ObjectType.RemoteServiceBinding)
		{
			m_statement = statement;
		}
		
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			AlterRemoteServiceBindingStatement oldStatement = (AlterRemoteServiceBindingStatement)oldExpression.OriginalStatement;
			
			// Built before the diff so AddOptionsChanges has a target statement to write the
			// differing options into.
			AlterRemoteServiceBindingStatement bindingStatement = CreateAlterStatement(m_statement.Name);
			
			CreateRemoteServiceBindingExpression.AddOptionsChanges(oldStatement.Options, 
			                                                       m_statement.Options, bindingStatement, false);
				
			// Zero options means nothing was added, so null is returned instead of an empty
			// statement.
			if (bindingStatement.Options.Count > 0)
			{
				return new AlterRemoteServiceBindingStatement[] { bindingStatement };
			}
			
			return null;
		}
		
		/// <summary>
		/// Creates the statement with only its name set; its Options start empty.
		/// </summary>
		internal static AlterRemoteServiceBindingStatement CreateAlterStatement(Identifier name)
		{
			var bindingStatement = new AlterRemoteServiceBindingStatement();
			bindingStatement.Name = name;
			
			return bindingStatement;
		}
	}
}

/*
 * Compares two ALTER SEARCH PROPERTY LIST statements by their action. It returns the new statement
 * unchanged when the action kind or its values differ, otherwise null. The expression also reports
 * that it needs a trailing semicolon and does not allow a transaction.
 */
using System;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterSearchPropertyListExpression: BaseAlterExpression
	{
		private readonly AlterSearchPropertyListStatement m_statement;

		public override bool AppendSemicolon
		{
			get
			{
				return true;
			}
		}
		
		public override bool AllowsTransaction
		{
			get
			{
				return false;
			}
		}
		
		public AlterSearchPropertyListExpression(AlterSearchPropertyListStatement statement, DatabaseLevelName name)
			: base(statement, name, ObjectType.SearchPropertyList)
		{
			m_statement = statement;	
		}
		
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			AlterSearchPropertyListStatement oldStatement = (AlterSearchPropertyListStatement)oldExpression.OriginalStatement;
			
			// A mismatch of action subclass, for example ADD in the old and DROP in the new,
			// re-emits the new statement; this also keeps the casts in ValuesEqual below valid.
			if (oldStatement.Action.GetType() != m_statement.Action.GetType())
				return new AlterSearchPropertyListStatement[] { m_statement };
			
			if (!ValuesEqual(sqlGenerator, oldStatement, m_statement))
			{
				return new AlterSearchPropertyListStatement[] { m_statement };
			}
			else
			{
				//ignore
				return null;
			}
		}
		
		/// <summary>
		/// Relies on both actions having the same type, as the caller checks first. A DROP compares
		/// only the property name, while an ADD compares name, GUID, id and description. Any other
		/// action type is reported equal, so no statement is emitted for it.
		/// </summary>
		private static bool ValuesEqual(ISqlGenerator sqlGenerator, AlterSearchPropertyListStatement oldStatement, AlterSearchPropertyListStatement newStatement)
		{
			if (newStatement.Action is DropSearchPropertyListAction)
			{
				DropSearchPropertyListAction oldAction = (DropSearchPropertyListAction)(oldStatement.Action);
				DropSearchPropertyListAction newAction = (DropSearchPropertyListAction)(newStatement.Action);
				
				return ValuesEqual(sqlGenerator, oldAction.PropertyName, newAction.PropertyName);
			}
			else if (newStatement.Action is AddSearchPropertyListAction)
			{
				AddSearchPropertyListAction oldAction = (AddSearchPropertyListAction)(oldStatement.Action);
				AddSearchPropertyListAction newAction = (AddSearchPropertyListAction)(newStatement.Action);
				
				// The chain stops at the first differing field; all four must match for the ADD
				// actions to count as equal.
				return ValuesEqual(sqlGenerator, oldAction.PropertyName, newAction.PropertyName) && 
				       ValuesEqual(sqlGenerator, oldAction.Guid, newAction.Guid) &&
				       ValuesEqual(sqlGenerator, oldAction.Id, newAction.Id) &&
				       ValuesEqual(sqlGenerator, oldAction.Description, newAction.Description);
			}
			
			//unknown
			return true;
		}
	}
}

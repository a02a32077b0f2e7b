/*
 * Compares a message type's validation method and XML schema collection with those of the older
 * ALTER MESSAGE TYPE statement. If either differs, it returns a freshly built statement carrying
 * both values from the new one; otherwise it returns null.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterMessageTypeExpression: BaseAlterExpression
	{
		private readonly AlterMessageTypeStatement m_statement;
		
		public AlterMessageTypeExpression(AlterMessageTypeStatement statement, DatabaseLevelName name)
			: base(statement, name, ObjectType.MessageType)
		{
			m_statement = statement;	
		}
		
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			AlterMessageTypeStatement oldStatement = (AlterMessageTypeStatement)oldExpression.OriginalStatement;
			
			// Both fields are always sent together, so a change in only the schema collection
			// still repeats the validation method.
			if (oldStatement.ValidationMethod != m_statement.ValidationMethod ||
			   !ValuesEqual(oldStatement.XmlSchemaCollectionName, m_statement.XmlSchemaCollectionName))
			{				
				var messageType = CreateAlterStatement(m_statement.Name, m_statement.ValidationMethod, m_statement.XmlSchemaCollectionName);
				
				return new AlterMessageTypeStatement[] { messageType };
			}
			else
				return null;
		}
		
		/// <summary>
		/// Assembles a statement from the three given parts and sets each as passed, including a
		/// null schema collection name.
		/// </summary>
		internal static AlterMessageTypeStatement CreateAlterStatement(Identifier name, MessageValidationMethod validationMethod, SchemaObjectName xmlSchemaCollectionName)
		{
			var messageType = new AlterMessageTypeStatement();
			messageType.Name = name;
			messageType.ValidationMethod = validationMethod;
			messageType.XmlSchemaCollectionName = xmlSchemaCollectionName;
			
			return messageType;
		}
	}
}

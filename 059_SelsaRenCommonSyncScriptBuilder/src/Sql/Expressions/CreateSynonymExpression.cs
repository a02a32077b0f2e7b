/*
 * Represents a parsed CREATE SYNONYM statement as a synonym expression whose only custom step is
 * building its drop statement from the synonym's name.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class CreateSynonymExpression : BaseExpression
	{
		readonly CreateSynonymStatement m_statement;

		public CreateSynonymExpression(CreateSynonymStatement statement, IObjectName qualifiedName) : base(statement, qualifiedName, ObjectType.Synonym)
		{
			m_statement = statement;
		}

		protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
		{
			// The drop targets only the synonym name taken from the original CREATE statement.
			DropSynonymStatement dropStatement = new DropSynonymStatement();
			dropStatement.Objects.Add(m_statement.Name);
			return new DropSynonymStatement[] { dropStatement };
		}
	}
}

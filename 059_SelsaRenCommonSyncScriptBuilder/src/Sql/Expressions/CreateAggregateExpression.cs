/*
 * Wraps a parsed CREATE AGGREGATE statement as an aggregate expression and, when a drop is
 * requested, builds one DROP AGGREGATE statement that names the same aggregate.
 */
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	class CreateAggregateExpression : BaseExpression
	{
		private readonly CreateAggregateStatement m_statement;

		public CreateAggregateExpression(CreateAggregateStatement statement, SchemaLevelName qualifiedName)
			: base(statement, qualifiedName, ObjectType.Aggregate)
		{
			m_statement = statement;
		}

		/// <summary>
		/// Only the drop is overridden here, so every other step keeps the base class behaviour.
		/// </summary>
		protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
		{
			var dropStatement = new DropAggregateStatement();
			dropStatement.Objects.Add(m_statement.Name);
			return new DropAggregateStatement[] { dropStatement };
		}
	}
}

/*
 * Compares the old and new ALTER VIEW statements and, when CreateViewExpression reports them
 * different, emits a freshly built AlterViewStatement. CreateAlterStatement copies the name,
 * select body, check option, view options and column list from the given view.
 */
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterViewExpression : BaseAlterExpression
	{
		private readonly AlterViewStatement m_statement;

		public AlterViewExpression(AlterViewStatement statement, SchemaLevelName name)
			: base(statement, name, ObjectType.View)
		{
			m_statement = statement;
		}

		#region BaseAlterExpression Members
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			var old = (AlterViewStatement)oldExpression.OriginalStatement;
			// Equal views need no statement, which the caller sees as null rather than an empty
			// array.
			if (CreateViewExpression.ValuesEqual(sqlGenerator, old, m_statement))
			{
				return null;
			}

			AlterViewStatement alterStatement = CreateAlterStatement(m_statement);
			return new TSqlFragment[]{alterStatement};

		}

		/// <summary>
		/// Accepts any ViewStatementBody, not only an alter, and shares the source's fragments
		/// rather than cloning them.
		/// </summary>
		internal static AlterViewStatement CreateAlterStatement(ViewStatementBody statement)
		{
			var alterStatement = new AlterViewStatement
			                     	{
			                     		SchemaObjectName = statement.SchemaObjectName,
			                     		SelectStatement = statement.SelectStatement,
			                     		WithCheckOption = statement.WithCheckOption
			                     	};
			// Options and columns are added item by item through AddToList because the new
			// statement's list properties are filled in place, not assigned.
			AddToList(alterStatement.ViewOptions, statement.ViewOptions.ToArray());
			AddToList(alterStatement.Columns, statement.Columns.ToArray());
			return alterStatement;
		}
		#endregion
	}
}

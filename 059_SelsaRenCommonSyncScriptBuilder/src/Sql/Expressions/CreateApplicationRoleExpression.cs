/*
 * Wraps a parsed CREATE APPLICATION ROLE statement and turns it into ALTER or DROP statements. One
 * alter path copies every option of the new statement into an ALTER APPLICATION ROLE. The other
 * compares with an older expression's CREATE statement, keeps only changed or new options, and
 * returns null when nothing differs. AddChanges holds that comparison and is static, so it can be
 * used without an instance.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	class CreateApplicationRoleExpression : BaseExpression
	{
		private readonly CreateApplicationRoleStatement m_statement;

		public CreateApplicationRoleExpression(CreateApplicationRoleStatement statement, DatabaseLevelName qualifiedName)
			: base(statement, qualifiedName, ObjectType.ApplicationRole)
		{
			m_statement = statement;
		}

		protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
		{
			var alterStatement = new AlterApplicationRoleStatement
			{
				Name = m_statement.Name,
			};
			AddToList(alterStatement.ApplicationRoleOptions, m_statement.ApplicationRoleOptions);
			return new AlterApplicationRoleStatement[] { alterStatement };
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression,
			BuildOptions options)
		{
			// The cast assumes the old expression was built from a CREATE APPLICATION ROLE
			// statement; any other statement type throws InvalidCastException.
			var oldCreateStatement = (CreateApplicationRoleStatement) oldExpression.OriginalStatement;
			var alterStatement = AlterApplicationRoleExpression.CreateStatement(m_statement.Name);

			AddChanges(oldCreateStatement.ApplicationRoleOptions,
				m_statement.ApplicationRoleOptions, alterStatement.ApplicationRoleOptions);

			// An empty option list means the role is unchanged, so null signals that no alter is
			// needed.
			return alterStatement.ApplicationRoleOptions.Count != 0
					? new AlterApplicationRoleStatement[] { alterStatement }
					: null;
		}

		protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
		{
			var dropStatement = new DropApplicationRoleStatement
			{
				Name = m_statement.Name,
			};
			return new DropApplicationRoleStatement[] { dropStatement };
		}

		internal static void AddChanges(IList<ApplicationRoleOption> list1, IList<ApplicationRoleOption> list2,
			IList<ApplicationRoleOption> destList)
		{
			// Options are matched by kind, and a new option counts as unchanged when any old
			// option of that kind has an equal entry value.
			AddChangedOrNewToList(list1, list2, destList,
				(i, v) => v.OptionKind,
				(oldValues, newValue) =>
						oldValues.Any(oldV => ValuesEqual(oldV.Entry.Value, newValue.Entry.Value)), 
				null);
		}
	}
}

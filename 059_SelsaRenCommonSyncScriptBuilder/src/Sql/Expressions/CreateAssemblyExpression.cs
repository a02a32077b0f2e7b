/*
 * Wraps a parsed CREATE ASSEMBLY statement and produces ALTER ASSEMBLY, ALTER AUTHORIZATION and
 * DROP ASSEMBLY statements for it. The full alter copies every parameter and option, and pairs the
 * alter with an authorization change through CreateBatchIfRequired when an owner is set. The diff
 * alter compares against an older CREATE ASSEMBLY: parameters are matched by their generated SQL
 * text, options by kind and value, and the owner on its own. It returns null when none of these
 * differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	class CreateAssemblyExpression : BaseExpression
	{
		private readonly CreateAssemblyStatement m_statement;

		public CreateAssemblyExpression(CreateAssemblyStatement statement, DatabaseLevelName qualifiedName)
			: base(statement, qualifiedName, ObjectType.Assembly)
		{
			m_statement = statement;
		}

		protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
		{
			var alterStatement = new AlterAssemblyStatement
			{
				Name = m_statement.Name,
			};
			AddToList(alterStatement.Parameters, m_statement.Parameters);
			AddToList(alterStatement.Options, m_statement.Options);

			AlterAuthorizationStatement alterAuthorizationStatement = null;
			if (m_statement.Owner != null)
				alterAuthorizationStatement = CreateAlterAuthorizationStatement(m_statement.Owner, SecurityObjectKind.Assembly, m_statement.Name);

			if (alterAuthorizationStatement != null)
				return new TSqlFragment[] { CreateBatchIfRequired(alterStatement, alterAuthorizationStatement) };

			return new TSqlFragment[] { alterStatement };
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			var oldCreateStatement = (CreateAssemblyStatement) oldExpression.OriginalStatement;
			var alterStatement = AlterAssemblyExpression.CreateAlterStatement(m_statement.Name);

			AddChanges(sqlGenerator,
				oldCreateStatement.Parameters,
				m_statement.Parameters,
				alterStatement.Parameters);

			// Options are keyed by kind; the last lambda flags PermissionSet options, and
			// AddChangedOrNewToList decides how flagged options are treated.
			AddChangedOrNewToList(oldCreateStatement.Options, m_statement.Options, alterStatement.Options,
				(i, v) => v.OptionKind,
				(oldV, newV) => oldV.Any(oldValue => ValuesEqual(oldValue.Entry, newV.Entry)), 
				v => v.OptionKind == AssemblyOptionKind.PermissionSet);

			var alterAuthorizationStatement = TryCreateAlterAuthorizationStatement(SecurityObjectKind.Assembly, m_statement.Name, oldCreateStatement.Owner, m_statement.Owner);
			var hasChanges = alterStatement.Options.Count != 0 || alterStatement.Parameters.Count != 0;
			if (!hasChanges && alterAuthorizationStatement == null)
				return null;

			if (hasChanges && alterAuthorizationStatement != null)
				return new TSqlFragment[] { CreateBatchIfRequired(alterStatement, alterAuthorizationStatement) };

			// Exactly one of the two is present here, so a single statement is returned: the alter
			// when options or parameters changed, otherwise the authorization change.
			return new TSqlStatement[] { hasChanges ? alterStatement : (TSqlStatement)alterAuthorizationStatement };
		}

		protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
		{
			var dropStatement = new DropAssemblyStatement();
			// The assembly identifier's text is wrapped in a new schema object name, which is the
			// form the drop statement's object list holds.
			var name = CreateSchemaObjectName(m_statement.Name.Value);
			dropStatement.Objects.Add(name);
			return new DropAssemblyStatement[] { dropStatement };
		}

		internal static void AddChanges(ISqlGenerator sqlGenerator,
			IList<ScalarExpression> list1, IList<ScalarExpression> list2, IList<ScalarExpression> destList)
		{
			// Old parameters are indexed by their generated SQL text; ToDictionary throws
			// ArgumentException if two old parameters produce the same text.
			var oldParamsDict = list1.ToDictionary(expression => BuildSqlFragmentString(sqlGenerator, expression), v => v);

			AddChangedOrNewToList(list1, list2, destList,
				(i, v) => BuildSqlFragmentString(sqlGenerator, v),
				(oldV, newV) =>
				{
					// A new parameter is unchanged when its SQL text equals any old parameter's,
					// whatever its position in the list.
					var newString = BuildSqlFragmentString(sqlGenerator, newV.Entry);
					return oldParamsDict.ContainsKey(newString);
				},
				null
			);
		}

		internal static bool ValuesEqual(AssemblyOption value1, AssemblyOption value2)
		{
			// Two nulls are equal, and a null never equals a non-null option.
			if (value1 == null || value2 == null)
				return value1 == value2;

			if (value1.OptionKind != value2.OptionKind)
				return false;

			// UncheckedData carries no value, so a matching kind is enough.
			if (value1.OptionKind == AssemblyOptionKind.UncheckedData)
				return true;

			if (value1.OptionKind == AssemblyOptionKind.PermissionSet)
				return ((PermissionSetAssemblyOption) value1).PermissionSetOption ==
					((PermissionSetAssemblyOption) value2).PermissionSetOption;

			if (value1.OptionKind == AssemblyOptionKind.Visibility)
				return ((OnOffAssemblyOption) value1).OptionState == ((OnOffAssemblyOption) value2).OptionState;

			// Any other option kind is rejected, so new kinds need a case above.
			throw new NotSupportedException();
		}
	}
}

/*
 * Works out which ALTER FULLTEXT CATALOG statement, if any, turns an earlier parsed version of the
 * statement into the current one. The old statement comes from the other expression's
 * OriginalStatement and is compared action by action.
 */
using System;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterFullTextCatalogExpression : BaseAlterExpression
	{
		private readonly AlterFullTextCatalogStatement m_statement;

		public override bool AllowsTransaction
		{
			get
			{
				// Alter is not allowed in a transaction
				return false;
			}
		}

		public AlterFullTextCatalogExpression(AlterFullTextCatalogStatement statement, DatabaseLevelName name)
			: base(statement, name, ObjectType.FullTextCatalog)
		{
			m_statement = statement;
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator,
			BaseExpression oldExpression, BuildOptions options)
		{
			AlterFullTextCatalogStatement oldStatement = (AlterFullTextCatalogStatement)oldExpression.OriginalStatement;
			// When the action kind differs, the current statement is returned whole.
			if (oldStatement.Action != m_statement.Action)
			{
				return new[] { m_statement };
			}
			// AsDefault and Reorganize with the same action carry nothing further to compare, so
			// null is returned.
			if (m_statement.Action == AlterFullTextCatalogAction.AsDefault ||
				m_statement.Action == AlterFullTextCatalogAction.Reorganize)
			{
				return null;
			}
			// A Rebuild on both sides is passed to TryAlterAccentSensitivity, and a null result
			// from it gives null here.
			if (m_statement.Action == AlterFullTextCatalogAction.Rebuild)
			{
				AlterFullTextCatalogStatement alterStatement =
					CreateFullTextCatalogExpression.TryAlterAccentSensitivity(oldStatement, m_statement);
				return alterStatement != null ? new[] { alterStatement } : null;
			}

			// Any other shared action kind throws NotSupportedException.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Only Name is set, so the caller must fill in Action before the statement is usable.
		/// </summary>
		internal static AlterFullTextCatalogStatement CreateAlterStatement(Identifier name)
		{
			AlterFullTextCatalogStatement alterStatement = new AlterFullTextCatalogStatement();
			alterStatement.Name = name;
			return alterStatement;
		}
	}
}

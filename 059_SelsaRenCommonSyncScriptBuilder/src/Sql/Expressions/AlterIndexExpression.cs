/*
 * Compares an earlier and a current ALTER INDEX statement and builds the needed ALTER INDEX, if
 * any. A changed AlterIndexType returns the current statement whole. Disable returns null. For
 * Rebuild, Reorganize and Set, option differences are built by
 * CreateIndexExpression.CreateAlterStatement, and the current All and Partition settings are
 * copied onto the result.
 */
using System;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterIndexExpression : BaseAlterExpression
	{
		public const string ALL_NAME = "ALL";

		private readonly AlterIndexStatement m_statement;

		public AlterIndexExpression(AlterIndexStatement statement, TableLevelName name)
			: base(statement, name, ObjectType.Index)
		{
			m_statement = statement;
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator,
			BaseExpression oldExpression, BuildOptions options)
		{
			AlterIndexStatement oldStatement = (AlterIndexStatement)oldExpression.OriginalStatement;
			// A different AlterIndexType, such as Disable becoming Rebuild, returns the current
			// statement unchanged.
			if (oldStatement.AlterIndexType != m_statement.AlterIndexType)
			{
				return new[] { m_statement };
			}
			if (m_statement.AlterIndexType == AlterIndexType.Disable)
			{
				return null;
			}
			if (m_statement.AlterIndexType == AlterIndexType.Rebuild ||
				m_statement.AlterIndexType == AlterIndexType.Reorganize ||
				m_statement.AlterIndexType == AlterIndexType.Set)
			{
				// The old type, name and table are passed along with both option lists; a null
				// result means no option differs.
				AlterIndexStatement alterStatement = CreateIndexExpression.CreateAlterStatement(sqlGenerator,
					oldStatement.AlterIndexType,
					oldStatement.Name,
					oldStatement.OnName,
					oldStatement.IndexOptions, m_statement.IndexOptions);
				if (alterStatement == null)
				{
					return null;
				}
				// The type is set to the current one and All is copied, because the helper's
				// result is built from the old statement's values.
				alterStatement.AlterIndexType = m_statement.AlterIndexType;
				alterStatement.All = m_statement.All;
				if (m_statement.All)
				{
					// The object name is removed from the ALTER INDEX
					alterStatement.Name = null;
				}
				// Partition is taken from the current statement, so its partition target is kept.
				alterStatement.Partition = m_statement.Partition;
				return new [] { alterStatement };
			}
			// Any other shared AlterIndexType returns null.
			return null;
		}
	}
}

/*
 * Decides which ALTER CERTIFICATE, if any, brings the old certificate definition up to the new
 * one. When the kinds differ, the new statement is replayed unchanged. When both remove the
 * private key, nothing is emitted. A private-key change is replayed only if a password differs,
 * and an ACTIVE FOR BEGIN_DIALOG change only if the flag differs. Any other kind throws
 * NotSupportedException.
 */
using System;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterCertificateExpression : BaseAlterExpression
	{
		private readonly AlterCertificateStatement m_statement;

		public AlterCertificateExpression(AlterCertificateStatement statement, ObjectName.DatabaseLevelName name) : 
			base(statement, name, ObjectName.ObjectType.Certificate)
		{
			m_statement = statement;
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, 
			BaseExpression oldExpression, BuildOptions options)
		{
			AlterCertificateStatement oldStatement = (AlterCertificateStatement)oldExpression.OriginalStatement;

			if (oldStatement.Kind != m_statement.Kind)
				return new[] { m_statement };

			if (m_statement.Kind == AlterCertificateStatementKind.RemovePrivateKey)
				return null;

			if (m_statement.Kind == AlterCertificateStatementKind.WithPrivateKey)
			{
				if (!ValuesEqual(sqlGenerator, oldStatement.DecryptionPassword, m_statement.DecryptionPassword) ||
					!ValuesEqual(sqlGenerator, oldStatement.EncryptionPassword, m_statement.EncryptionPassword))
					return new[] { m_statement };

				return null;
			}

			if (m_statement.Kind == AlterCertificateStatementKind.WithActiveForBeginDialog)
			{
				// The flag is compared as a plain value, so switching it in either direction
				// replays the statement.
				if (oldStatement.ActiveForBeginDialog != m_statement.ActiveForBeginDialog)
					return new[] { m_statement };

				return null;
			}
		   
			throw new NotSupportedException();
		}
	}
}

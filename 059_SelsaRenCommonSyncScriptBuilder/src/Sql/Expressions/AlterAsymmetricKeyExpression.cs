/*
 * Decides which ALTER ASYMMETRIC KEY, if any, brings the old key definition up to the new one.
 * When the statement kinds differ, the new statement is replayed whole. When both remove the
 * private key, nothing is emitted. For a private-key change, the new statement is replayed only if
 * the decryption or encryption password differs, and any other matching kind throws
 * NotSupportedException.
 */
using System;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterAsymmetricKeyExpression : BaseAlterExpression
	{
		private readonly AlterAsymmetricKeyStatement m_statement;

		public AlterAsymmetricKeyExpression(AlterAsymmetricKeyStatement statement, ObjectName.DatabaseLevelName name) : 
			base(statement, name, ObjectName.ObjectType.AsymmetricKey)
		{
			m_statement = statement;
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, 
			BaseExpression oldExpression, BuildOptions options)
		{
			AlterAsymmetricKeyStatement oldStatement = (AlterAsymmetricKeyStatement)oldExpression.OriginalStatement;

			if (oldStatement.Kind != m_statement.Kind)
				return new[] { m_statement };

			// A null result means no statement is needed for this object.
			if (m_statement.Kind == AlterCertificateStatementKind.RemovePrivateKey)
				return null;

			if (m_statement.Kind == AlterCertificateStatementKind.WithPrivateKey)
			{
				if (!ValuesEqual(sqlGenerator, oldStatement.DecryptionPassword, m_statement.DecryptionPassword) ||
					!ValuesEqual(sqlGenerator, oldStatement.EncryptionPassword, m_statement.EncryptionPassword))
					return new[] { m_statement };

				return null;
			}

			throw new NotSupportedException();
		}
	}
}

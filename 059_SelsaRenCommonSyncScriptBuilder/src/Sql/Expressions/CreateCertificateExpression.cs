/*
 * Turns a parsed CREATE CERTIFICATE statement into ALTER and DROP statements. The one-argument
 * CreateAlterStatements reapplies ACTIVE FOR BEGIN_DIALOG and the owner from the create statement
 * alone. The two-argument overload compares against an old statement and emits private key,
 * begin-dialog and owner changes, in that order, returning null when none apply. A differing
 * certificate source is refused with an exception instead of being altered, and DROP uses only the
 * certificate name.
 */
namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    using System.Collections.Generic;

    using SelsaRen.Common.SyncScriptBuilder.Exceptions;
    using SelsaRen.Common.SyncScriptBuilder.Properties;
    using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

    using Microsoft.SqlServer.TransactSql.ScriptDom;

    /// <summary>
    /// Represents an expression related to the create statement of the certificate statement for the given object in a database
    /// </summary>
    internal class CreateCertificateExpression : BaseExpression
    {
        /// <summary>
        /// The create certificate statement which represents this expression
        /// </summary>
        private readonly CreateCertificateStatement m_statement;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateCertificateExpression"/> class.
        /// </summary>
        /// <param name="statement">The create certificate statement which represents this expression</param>
        /// <param name="qualifiedName">The qualified name of the object</param>
        public CreateCertificateExpression(CreateCertificateStatement statement, IObjectName qualifiedName)
            : base(statement, qualifiedName, ObjectType.Certificate)
        {
            m_statement = statement;
        }

        /// <summary>
        /// Begin-dialog is scripted only when the create statement sets it explicitly. Unlike the
        /// comparing overload, an empty result here is an empty array, not null.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            var alterStatemetns = new List<TSqlFragment>();

            if (m_statement.ActiveForBeginDialog != OptionState.NotSet)
            {
                alterStatemetns.Add(CreateAlterCertificateBeginDialog(m_statement.Name, m_statement.ActiveForBeginDialog));
            }

            if (m_statement.Owner != null)
            {
                alterStatemetns.Add(CreateAlterAuthorizationStatement(m_statement.Owner, SecurityObjectKind.Certificate, m_statement.Name));
            }

            return alterStatemetns.ToArray();
        }

        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            var oldStatement = (CreateCertificateStatement)oldExpression.OriginalStatement;

            // A changed certificate source has no ALTER form, so this throws
            // SyncScriptBuilderException instead of returning null or a debug comment.
            if (!ValuesEqual(sqlGenerator, oldStatement.CertificateSource, m_statement.CertificateSource))
            {
                throw new SyncScriptBuilderException(string.Format(Resources.Can_not_create_ALTER_script_for_the_certificates_with_different_source__Object___0_, Name));
            }

            var alterStatemetns = new List<TSqlFragment>();

            var privateKeyAlter = TryCreateAlterCertificatePrivateKey(sqlGenerator, oldStatement, m_statement);
            if (privateKeyAlter != null)
            {
                alterStatemetns.Add(privateKeyAlter);
            }

            // Both sides pass through GetNormalizedOnOffOption before comparison, and the
            // normalized new value, not the raw one, is what gets scripted.
            var oldOptionValue = GetNormalizedOnOffOption(oldStatement.ActiveForBeginDialog);
            var newOptionValue = GetNormalizedOnOffOption(m_statement.ActiveForBeginDialog);
            if (oldOptionValue != newOptionValue)
            {
                var alterBeginDialog = CreateAlterCertificateBeginDialog(m_statement.Name, newOptionValue);
                alterStatemetns.Add(alterBeginDialog);
            }

            var alterOwner = TryCreateAlterAuthorizationStatement(SecurityObjectKind.Certificate, m_statement.Name, oldStatement.Owner, m_statement.Owner);
            if (alterOwner != null)
            {
                alterStatemetns.Add(alterOwner);
            }

            return alterStatemetns.Count == 0 ? null : alterStatemetns.ToArray();
        }

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var dropStatement = new DropCertificateStatement { Name = m_statement.Name };

            return new[] { dropStatement };
        }

        /// <summary>
        /// Keeps only the private key path, encryption password and decryption password that differ
        /// between the old and new statements; unchanged ones stay null in the ALTER. Returns null
        /// when all three match.
        /// </summary>
        private static TSqlFragment TryCreateAlterCertificatePrivateKey(ISqlGenerator sqlGenerator, CreateCertificateStatement oldStatement, CreateCertificateStatement newStatement)
        {
            Literal privateKeyPath = null;
            if (!ValuesEqual(sqlGenerator, oldStatement.PrivateKeyPath, newStatement.PrivateKeyPath))
            {
                privateKeyPath = newStatement.PrivateKeyPath;
            }

            Literal encryptionPassword = null;
            if (!ValuesEqual(sqlGenerator, oldStatement.EncryptionPassword, newStatement.EncryptionPassword))
            {
                encryptionPassword = newStatement.EncryptionPassword;
            }

            Literal decryptionPassword = null;
            if (!ValuesEqual(sqlGenerator, oldStatement.DecryptionPassword, newStatement.DecryptionPassword))
            {
                decryptionPassword = newStatement.DecryptionPassword;
            }

            if (privateKeyPath == null && encryptionPassword == null && decryptionPassword == null)
            {
                return null;
            }


            var alter = new AlterCertificateStatement();

            alter.Name = newStatement.Name;
            alter.Kind = AlterCertificateStatementKind.WithPrivateKey;
            alter.PrivateKeyPath = privateKeyPath;
            alter.EncryptionPassword = encryptionPassword;
            // An unchanged decryption password falls back to the old statement's encryption
            // password. For example, old ENCRYPTION 'a' and new ENCRYPTION 'b' with equal
            // decryption passwords yield ENCRYPTION 'b', DECRYPTION 'a'.
            alter.DecryptionPassword = decryptionPassword ?? oldStatement.EncryptionPassword;

            return alter;
        }

        /// <summary>
        /// Callers pass either the create statement's explicit value or an already normalized one;
        /// the value is copied as given.
        /// </summary>
        private static AlterCertificateStatement CreateAlterCertificateBeginDialog(Identifier name, OptionState normalizedActiveForBeginDialog)
        {
            var alterCert = new AlterCertificateStatement();

            alterCert.ActiveForBeginDialog = normalizedActiveForBeginDialog;
            alterCert.Name = name;
            alterCert.Kind = AlterCertificateStatementKind.WithActiveForBeginDialog;

            return alterCert;
        }
    }
} // End namespace

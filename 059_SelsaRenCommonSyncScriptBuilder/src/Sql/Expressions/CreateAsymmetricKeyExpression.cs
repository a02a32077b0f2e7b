/*
 * Turns a parsed CREATE ASYMMETRIC KEY statement into the ALTER and DROP statements used in sync
 * scripts. The one-argument CreateAlterStatements works from the create statement alone and
 * reapplies its password and owner. The two-argument overload compares against an old expression's
 * statement and emits only password and owner differences, but only after StructureEquals confirms
 * the algorithm and key source match. Both alter paths return null rather than an empty array when
 * nothing needs changing, and DROP uses only the key name.
 */
namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    using System.Collections.Generic;

    using SelsaRen.Common.SyncScriptBuilder.Properties;
    using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

    using Microsoft.SqlServer.TransactSql.ScriptDom;

    /// <summary>
    /// Represents an expression related to the create statement of the asymmetric key for a given object in a database
    /// </summary>
    internal class CreateAsymmetricKeyExpression : BaseExpression
    {
        /// <summary>
        /// The statement which represents this expression
        /// </summary>
        private readonly CreateAsymmetricKeyStatement m_statement;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateAsymmetricKeyExpression"/> class.
        /// </summary>
        /// <param name="statement">The statement which represents this expression</param>
        /// <param name="qualifiedName">The qualified name of the object</param>
        public CreateAsymmetricKeyExpression(CreateAsymmetricKeyStatement statement, DatabaseLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.AsymmetricKey)
        {
            m_statement = statement;
        }

        /// <summary>
        /// An existing password becomes an ALTER ASYMMETRIC KEY and an existing owner becomes an
        /// ALTER AUTHORIZATION. With neither, the result is null.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            var alterStatemetns = new List<TSqlStatement>();

            if (m_statement.Password != null)
            {
                // The same literal fills both the decryption and the encryption slot.
                alterStatemetns.Add(CreateAlterAsymmetricKeyStatement(m_statement.Name, m_statement.Password, m_statement.Password));
            }

            if (m_statement.Owner != null)
            {
                alterStatemetns.Add(CreateAlterAuthorizationStatement(m_statement.Owner, SecurityObjectKind.AsymmetricKey, m_statement.Name));
            }

            return alterStatemetns.Count == 0 ? null : alterStatemetns.ToArray();
        }

        /// <summary>
        /// The cast assumes oldExpression was built from a CreateAsymmetricKeyStatement.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            var alterStatemetns = new List<TSqlStatement>();

            var oldStatement = (CreateAsymmetricKeyStatement)oldExpression.OriginalStatement;

            string errorMessage;

            // An algorithm or key source difference cannot be expressed as ALTER here. With debug
            // comments off the result is null; with them on, the result is a single comment line
            // naming the object and the reason.
            if (!StructureEquals(sqlGenerator, oldStatement, m_statement, out errorMessage))
            {
                if (!options.GenerateDebugComments)
                {
                    return null;
                }

                return new[]
                           {
                               CreateCommentLineFragment(
                                   string.Format("{0} : {1}. {2} : {3}", 
                                        Resources.Can_not_create_alter_script_for_object, 
                                        Name, Resources.Error, 
                                        errorMessage))
                           };
            }

            if (!ValuesEqual(sqlGenerator, oldStatement.Password, m_statement.Password))
            {
                // The old password decrypts the private key and the new one re-encrypts it. For
                // example, 'a' to 'b' yields DECRYPTION 'a', ENCRYPTION 'b'.
                alterStatemetns.Add(CreateAlterAsymmetricKeyStatement(m_statement.Name, oldStatement.Password, m_statement.Password));
            }

            // A null result adds nothing, so only an owner change that was produced is scripted.
            var alterOwner = TryCreateAlterAuthorizationStatement(SecurityObjectKind.AsymmetricKey, m_statement.Name, oldStatement.Owner, m_statement.Owner);
            if (alterOwner != null)
            {
                alterStatemetns.Add(alterOwner);
            }

            // This overload passes the statements through CreateBatchIfRequired as one fragment,
            // whereas the one-argument overload returns them unwrapped.
            return alterStatemetns.Count == 0 ? null : new TSqlFragment[] { CreateBatchIfRequired(alterStatemetns.ToArray()) };
        }

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var dropStatement = new DropAsymmetricKeyStatement { Name = m_statement.Name };

            return new[] { dropStatement };
        }

        private static TSqlStatement CreateAlterAsymmetricKeyStatement(Identifier name, Literal decryptionPassowrd, Literal encryptionPassword)
        {
            return new AlterAsymmetricKeyStatement { Name = name, Kind = AlterCertificateStatementKind.WithPrivateKey, DecryptionPassword = decryptionPassowrd, EncryptionPassword = encryptionPassword };
        }

        /// <summary>
        /// The algorithm is compared as an enum value and the key source through ValuesEqual with
        /// the generator. On the first mismatch, error gets that mismatch's resource message; on
        /// success, error is null.
        /// </summary>
        private static bool StructureEquals(ISqlGenerator sqlGenerator, CreateAsymmetricKeyStatement oldStatement, CreateAsymmetricKeyStatement newStatement, out string error)
        {
            if (oldStatement.EncryptionAlgorithm != newStatement.EncryptionAlgorithm)
            {
                error = Resources.ALGORITHM_values_must_be_equal;

                return false;
            }

            if (!ValuesEqual(sqlGenerator, oldStatement.KeySource, newStatement.KeySource))
            {
                error = Resources.Key_sources_must_have_equal_values;

                return false;
            }

            error = null;

            return true;
        }
    } // End class CreateAsymmetricKeyExpression
} // End namespace

/*
 * Turns a parsed CREATE SYMMETRIC KEY statement into ALTER SYMMETRIC KEY, ALTER AUTHORIZATION and
 * DROP SYMMETRIC KEY statements. Encryption mechanisms are compared through
 * SymmetricKeyOptionsHandler, which SelectChanges receives. The handler puts new mechanisms into
 * an ADD statement and replaced or removed ones into a DROP statement. BuildAlterStatements emits
 * each of the two only when it holds a mechanism, so a comparison yields zero to two key
 * statements plus an optional owner change.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Linq;
using System.Collections.Generic;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class CreateSymmetricKeyExpression : BaseExpression
    {
        private readonly CreateSymmetricKeyStatement m_statement;

        public CreateSymmetricKeyExpression(CreateSymmetricKeyStatement statement, DatabaseLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.SymmetricKey)
        {
            m_statement = statement;
        }

        /// <summary>
        /// Used without an old key: every encrypting mechanism goes into one ALTER SYMMETRIC KEY
        /// ADD statement, followed by an owner change when AUTHORIZATION was given. With neither,
        /// the array is empty.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            List<TSqlFragment> statements = new List<TSqlFragment>();
            if (m_statement.EncryptingMechanisms.Count > 0)
            {
                AlterSymmetricKeyStatement alterStatement = new AlterSymmetricKeyStatement { Name = m_statement.Name, IsAdd = true };
                AddToList(alterStatement.EncryptingMechanisms, m_statement.EncryptingMechanisms);
                statements.Add(alterStatement);
            }
            if (m_statement.Owner != null)
            {
                statements.Add(CreateAlterAuthorizationStatement(m_statement.Owner, SecurityObjectKind.SymmetricKey, m_statement.Name));
            }

            return statements.ToArray();
        }

        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            // The old expression must wrap a CREATE SYMMETRIC KEY statement, or this cast throws
            // an InvalidCastException.
            CreateSymmetricKeyStatement oldStatement = (CreateSymmetricKeyStatement)oldExpression.OriginalStatement;

            var statements = new List<TSqlFragment>();

            // Passing createMode true means old and new mechanisms are paired by type alone.
            // Differences in identifier or password are then left to IsValueChanged.
            var addStatements = BuildAlterStatements(sqlGenerator, oldStatement, m_statement, true, true);
            statements.AddRange(addStatements);

            var alterAuthorizationStatement = TryCreateAlterAuthorizationStatement(SecurityObjectKind.SymmetricKey, m_statement.Name, oldStatement.Owner, m_statement.Owner);
            if (alterAuthorizationStatement != null)
            {
                statements.Add(alterAuthorizationStatement);
            }

            return statements.ToArray();
        }

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            DropSymmetricKeyStatement statement = new DropSymmetricKeyStatement { Name = m_statement.Name };
            return new[] { statement };
        }

        /// <summary>
        /// createMode loosens matching to the mechanism type only. isAddStatement decides whether
        /// removed mechanisms are dropped, and together with createMode it sets the IsAdd flag of
        /// the add statement.
        /// </summary>
        internal static TSqlFragment[] BuildAlterStatements(ISqlGenerator sqlGenerator, SymmetricKeyStatement oldStatement, SymmetricKeyStatement statement, bool createMode, bool isAddStatement = true)
        {
            List<TSqlFragment> statements = new List<TSqlFragment>();

            var handler = new SymmetricKeyOptionsHandler(sqlGenerator, statement.Name, createMode, isAddStatement);
            SelectChanges(oldStatement.EncryptingMechanisms, statement.EncryptingMechanisms, handler);

            if (handler.AddStatement.EncryptingMechanisms.Count > 0)
            {
                // The add statement starts with IsAdd true but becomes false when both flags are
                // false. For example, createMode false and isAddStatement false gives false |
                // false = false, while either flag true keeps it true.
                handler.AddStatement.IsAdd = createMode | isAddStatement;
                statements.Add(handler.AddStatement);
            }
            // The drop statement is placed after the add statement in the returned array.
            if (handler.DropStatement.EncryptingMechanisms.Count > 0)
            {
                statements.Add(handler.DropStatement);
            }

            return statements.ToArray();
        }

        /// <summary>
        /// Holds two statements for the same key name, one with IsAdd true and one with IsAdd
        /// false. It fills them as it is told about new, changed and removed mechanisms.
        /// </summary>
        private class SymmetricKeyOptionsHandler : IValuesHandler<CryptoMechanismType, CryptoMechanism>
        {
            private readonly bool m_createMode;
            private readonly bool m_isAddStatement;
            private ISqlGenerator m_sqlGenerator;
            public AlterSymmetricKeyStatement AddStatement { get; private set; }
            public AlterSymmetricKeyStatement DropStatement { get; private set; }

            public SymmetricKeyOptionsHandler(ISqlGenerator sqlGenerator, Identifier name, bool createMode, bool isAddStatement)
            {
                AddStatement = new AlterSymmetricKeyStatement { Name = name, IsAdd = true };
                DropStatement = new AlterSymmetricKeyStatement { Name = name, IsAdd = false };
                m_createMode = createMode;
                m_isAddStatement = isAddStatement;
                m_sqlGenerator = sqlGenerator;
            }

            public CryptoMechanismType GetKey(ValueEntry<CryptoMechanism> value)
            {
                return value.Entry.CryptoMechanismType;
            }

            public CryptoMechanism GetMatchingValue(IList<ValueEntry<CryptoMechanism>> values, ValueEntry<CryptoMechanism> searchedValue)
            {
                // In create mode only the mechanism type must agree. Otherwise the identifier,
                // compared without regard to case, and the password or signature must agree as
                // well, because && binds tighter than ||. For example, two certificate entries
                // naming different certificates match in create mode but not outside it.
                return
                    (from v in values
                     where (v.Entry.CryptoMechanismType == searchedValue.Entry.CryptoMechanismType &&
                            (m_createMode ||
                              ValuesEqual(v.Entry.Identifier, searchedValue.Entry.Identifier, ignoreCase: true) &&
                              ValuesEqual(m_sqlGenerator, v.Entry.PasswordOrSignature, searchedValue.Entry.PasswordOrSignature)
                            )
                           )
                     select v.Entry).FirstOrDefault();
            }

            /// <summary>
            /// Identifier comparison ignores case, so CertA and certa count as equal. The password
            /// or signature is compared through the SQL generator.
            /// </summary>
            public bool IsValueChanged(CryptoMechanism oldValue, CryptoMechanism newValue)
            {
                if (!ValuesEqual(oldValue.Identifier, newValue.Identifier, ignoreCase: true))
                {
                    return true;
                }
                if (!ValuesEqual(m_sqlGenerator, oldValue.PasswordOrSignature, newValue.PasswordOrSignature))
                {
                    return true;
                }
                return false;
            }

            public void AddNewValue(CryptoMechanism newValue)
            {
                AddStatement.EncryptingMechanisms.Add(newValue);
            }

            /// <summary>
            /// A T-SQL ALTER SYMMETRIC KEY either adds or drops encryption, so a change is
            /// expressed as adding the new entry to one statement and dropping the old entry in the
            /// other.
            /// </summary>
            public void AddValueChange(CryptoMechanism oldValue, CryptoMechanism newValue)
            {
                AddStatement.EncryptingMechanisms.Add(newValue);
                DropStatement.EncryptingMechanisms.Add(oldValue);
            }

            public void AddDropValues(CryptoMechanism oldValue)
            {
                // With isAddStatement false, removed mechanisms are left out of the drop
                // statement.
                if (!m_isAddStatement)
                {
                    return;
                }
                DropStatement.EncryptingMechanisms.Add(oldValue);
            }
        }
    }
}

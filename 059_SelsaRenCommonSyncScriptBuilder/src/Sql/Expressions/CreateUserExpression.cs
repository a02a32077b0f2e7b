/*
 * Produces the T-SQL fragments that sync a database user with a parsed CREATE USER statement: an
 * ALTER USER from the definition alone, an ALTER USER from a diff against an older definition, and
 * a DROP USER. The diff is done by EvalAlterStatement, which hands a shared ALTER USER statement
 * to SelectChanges inside the nested OptionsHandler. The handler's callbacks compare options by
 * kind and append new or changed options to it, plus resets for dropped options in create mode.
 * The login binding lives outside UserOptions, so it is compared separately and becomes a LOGIN
 * option only for FOR LOGIN users.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class CreateUserExpression : BaseExpression
    {
        private readonly CreateUserStatement m_statement;

        public CreateUserExpression(CreateUserStatement statement, DatabaseLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.User)
        {
            m_statement = statement;
        }

        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            // Every user option of the CREATE statement is restated; the login binding is handled
            // separately because it is not part of UserOptions.
            var alterStatement = new AlterUserStatement {Name = m_statement.Name};
            AddToList(alterStatement.UserOptions, m_statement.UserOptions);
            if (m_statement.UserLoginOption != null)
            {
                // Only a FOR LOGIN binding becomes an option; any other binding type yields null
                // and is skipped.
                var option = CreateAlterLoginOption(m_statement);
                if (option != null)
                {
                    alterStatement.UserOptions.Add(option);
                }
            }

            // Null means no ALTER is needed, for example a CREATE USER with no options and a login
            // binding other than FOR LOGIN.
            if (alterStatement.UserOptions.Count == 0)
            {
                return null;
            }

            return new[]
                       {
                           alterStatement
                       };
        }

        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            var oldStatement = (CreateUserStatement)oldExpression.OriginalStatement;

            // Passing true selects create mode in the handler, which changes how password options
            // and options missing from the new definition are handled.
            var alterStatement = EvalAlterStatement(sqlGenerator, oldStatement, m_statement, true);

            // The login option is scripted only when the binding differs and both sides actually
            // have a login. Example: old FOR LOGIN a and new FOR LOGIN b gives LOGIN = b. Old
            // WITHOUT LOGIN and new FOR LOGIN b gives nothing, because one side has no login.
            if (!ValuesEqual(oldStatement.UserLoginOption, m_statement.UserLoginOption) &&
                !WithoutLogin(oldStatement.UserLoginOption) && !WithoutLogin(m_statement.UserLoginOption))
            {
                var option = CreateAlterLoginOption(m_statement);
                if (option != null)
                {
                    alterStatement.UserOptions.Add(option);
                }

            }

            if (alterStatement.UserOptions.Count == 0)
            {
                return null;
            }
            return new[]
                       {
                           alterStatement
                       };
        }

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var dropStatement = new DropUserStatement { Name = m_statement.Name };

            return new[] { dropStatement };
        }

        #region EvalAlterStatement

        /// <summary>
        /// Builds an ALTER USER named after the new statement and fills it with the option
        /// differences. It works on any UserStatement pair and never returns null, even when
        /// nothing changed, so callers must check UserOptions.Count.
        /// </summary>
        internal static AlterUserStatement EvalAlterStatement(ISqlGenerator sqlGenerator, UserStatement oldStatement,
            UserStatement statement, bool createMode)
        {
            var alterStatement = new AlterUserStatement {Name = statement.Name};

            SelectChanges(oldStatement.UserOptions, statement.UserOptions,
                new OptionsHandler(sqlGenerator, alterStatement, createMode));

            return alterStatement;
        }
        #endregion

        /// <summary>
        /// A missing binding and an explicit WITHOUT LOGIN are treated alike, as having no login to
        /// compare.
        /// </summary>
        private static bool WithoutLogin(UserLoginOption userLoginOption)
        {
            return userLoginOption == null || userLoginOption.UserLoginOptionType == UserLoginOptionType.WithoutLogin;
        }

        private static IdentifierPrincipalOption CreateIdentifierPrincipalOption(PrincipalOptionKind kind, Identifier identifier)
        {
            return new IdentifierPrincipalOption
            {
                OptionKind = kind,
                Identifier = identifier
            };
        }

        /// <summary>
        /// Maps FOR LOGIN x to a LOGIN = x principal option; other binding types give null.
        /// Requires UserLoginOption to be non-null, which both callers check or imply.
        /// </summary>
        private static PrincipalOption CreateAlterLoginOption(CreateUserStatement statement)
        {
            if (statement.UserLoginOption.UserLoginOptionType == UserLoginOptionType.Login)
            {
                return CreateIdentifierPrincipalOption(PrincipalOptionKind.Login, statement.UserLoginOption.Identifier);
            }
            return null;
        }

        /// <summary>
        /// Two null bindings are equal and a single null is not. Otherwise the binding types must
        /// match, and then the identifiers are compared.
        /// </summary>
        private static bool ValuesEqual(UserLoginOption value1, UserLoginOption value2)
        {
            if (value1 == null || value2 == null)
            {
                return value1 == value2;
            }

            if (value1.UserLoginOptionType != value2.UserLoginOptionType)
            {
                return false;
            }

            return ValuesEqual(value1.Identifier, value2.Identifier, false);
        }

        #region OptionsHandler

        /// <summary>
        /// Holds the shared ALTER statement, the create-mode flag, and the SQL generator used to
        /// compare literal and password values.
        /// </summary>
        private class OptionsHandler : IValuesHandler<PrincipalOptionKind, PrincipalOption>
        {
            private readonly AlterUserStatement m_alterStatement;
            private readonly bool m_createMode;
            private ISqlGenerator m_sqlGenerator;

            public OptionsHandler(ISqlGenerator sqlGenerator, AlterUserStatement alterStatement, bool createMode)
            {
                m_alterStatement = alterStatement;
                m_createMode = createMode;
                m_sqlGenerator = sqlGenerator;
            }

            public PrincipalOptionKind GetKey(ValueEntry<PrincipalOption> value)
            {
                return value.Entry.OptionKind;
            }

            public PrincipalOption GetMatchingValue(IList<ValueEntry<PrincipalOption>> values, ValueEntry<PrincipalOption> searchedValue)
            {
                // Returns the first option with the same kind as the searched one, or null when
                // none matches.
                return values.Where(v => v.Entry.OptionKind == searchedValue.Entry.OptionKind).Select(v => v.Entry).FirstOrDefault();
            }

            public bool IsValueChanged(PrincipalOption oldValue, PrincipalOption newValue)
            {
                // Each pair is compared according to its concrete option type, checked in the
                // order identifier, literal, on/off, password.
                var oldOption = oldValue as IdentifierPrincipalOption;
                var newOption = newValue as IdentifierPrincipalOption;
                if (oldOption != null && newOption != null)
                {
                    return !ValuesEqual(oldOption.Identifier, newOption.Identifier, false);
                }

                var oldLiteralOption = oldValue as LiteralPrincipalOption;
                var newLiteralOption = newValue as LiteralPrincipalOption;
                if (oldLiteralOption != null && newLiteralOption != null)
                {
                    return !ValuesEqual(m_sqlGenerator, oldLiteralOption.Value, newLiteralOption.Value);
                }

                var oldOnOffOption = oldValue as OnOffPrincipalOption;
                var newOnOffOption = newValue as OnOffPrincipalOption;
                if (oldOnOffOption != null && newOnOffOption != null)
                {
                    // On/off options are compared with NotSet passed to ValuesEqual as the default
                    // state.
                    return !ValuesEqual(oldOnOffOption, newOnOffOption, OptionState.NotSet);
                }

                var oldPasswordOption = oldValue as PasswordAlterPrincipalOption;
                var newPasswordOption = newValue as PasswordAlterPrincipalOption;
                if (oldPasswordOption != null && newPasswordOption != null)
                {
                    return !ValuesEqual(m_sqlGenerator, oldPasswordOption.Password, newPasswordOption.Password);
                }

                // Pairs of different types, or of types not listed above, are reported as
                // unchanged.
                return false;
            }

            public void AddNewValue(PrincipalOption newValue)
            {
                // Outside create mode, a new password option is added like any other option.
                if (newValue.OptionKind == PrincipalOptionKind.Password && m_createMode)
                {
                    // CREATE USER statement doesn't support the ALTER USER ... WITH PASSWORD ... OLD_PASSWORD option
                    // (e.g. CREATE USER [user] FOR LOGIN [user] WITH DEFAULT_SCHEMA=[dbo]
                    // generates statement with option WITH PASSWORD)
                    return;
                }

                m_alterStatement.UserOptions.Add(newValue);
            }

            public void AddValueChange(PrincipalOption oldValue, PrincipalOption newValue)
            {
                // Non-password options, and every option outside create mode, are written with the
                // new value as is.
                if (newValue.OptionKind != PrincipalOptionKind.Password || !m_createMode)
                {
                    m_alterStatement.UserOptions.Add(newValue);
                    return;
                }
                // CREATE USER statement doesn't support the ALTER USER ... WITH PASSWORD ... OLD_PASSWORD option
                // (e.g. CREATE USER [user] FOR LOGIN [user] WITH DEFAULT_SCHEMA=[dbo], PASSWORD='old'
                // generates statement CREATE USER [user] FOR LOGIN [user] WITH DEFAULT_SCHEMA=[dbo], PASSWORD='new' OLD_PASSWORD='old')

                var oldLiteralOption = (LiteralPrincipalOption)oldValue;
                // These casts require both password options to be literal options; any other type
                // throws InvalidCastException.
                var newLiteralOption = (LiteralPrincipalOption)newValue;

                // Example: PASSWORD = 'old' changed to PASSWORD = 'new' yields PASSWORD = 'new'
                // OLD_PASSWORD = 'old'.
                var alterLoginOption = new PasswordAlterPrincipalOption
                                        {
                                            OldPassword = oldLiteralOption.Value,
                                            Password = newLiteralOption.Value
                                        };

                m_alterStatement.UserOptions.Add(alterLoginOption);
            }

            public void AddDropValues(PrincipalOption oldValue)
            {
                // Outside create mode, options missing from the new definition are left untouched.
                if (!m_createMode)
                {
                    return;
                }

                // Option is not in new statement
                // Add options to default

                PrincipalOption option = null;
                // A dropped DEFAULT_SCHEMA is reset by setting it to a NULL literal.
                if (oldValue.OptionKind == PrincipalOptionKind.DefaultSchema)
                {
                    option = new LiteralPrincipalOption
                    {
                        OptionKind = PrincipalOptionKind.DefaultSchema,
                        Value = new NullLiteral()
                    };
                }
                // A dropped DEFAULT_LANGUAGE is reset to the identifier NONE; any other dropped
                // kind adds nothing.
                if (oldValue.OptionKind == PrincipalOptionKind.DefaultLanguage)
                {
                    option = new IdentifierPrincipalOption
                    {
                        OptionKind = PrincipalOptionKind.DefaultLanguage,
                        Identifier = new Identifier
                                   {
                                       Value = "NONE"
                                   }
                    };
                }
                if (option != null)
                {
                    m_alterStatement.UserOptions.Add(option);
                }
            }
        }
        #endregion
    }
}

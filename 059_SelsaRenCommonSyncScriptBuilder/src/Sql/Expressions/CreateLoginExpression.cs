/*
 * Turns a parsed CREATE LOGIN statement into the ALTER LOGIN and DROP LOGIN fragments that bring a
 * server login in line with it. The first CreateLoginExpression overload re-applies every option
 * the statement sets. The second compares the statement with an older expression's statement and
 * emits only the options that differ. Both pull CHECK_EXPIRATION, CHECK_POLICY, credential,
 * default database and default language through shared static getters. Those getters read the
 * option list of a password or Windows source, or the credential of a key or certificate source.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	class CreateLoginExpression : BaseExpression
	{
		/// <summary>
		/// Holds the CREATE LOGIN this expression describes; every statement builder reads the
		/// login name and options from it.
		/// </summary>
		readonly CreateLoginStatement m_statement;

		public CreateLoginExpression(CreateLoginStatement statement, ServerLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.SqlServerLogin)
		{
			m_statement = statement;
		}

		/// <summary>
		/// Passes a null original statement to the base and leaves m_statement unset.
		/// </summary>
		internal CreateLoginExpression(ServerLevelName qualifiedName)
            : base(null, qualifiedName, ObjectType.SqlServerLogin)
		{
		}

        /// <summary>
        /// Builds one ALTER LOGIN holding every option the CREATE statement sets explicitly;
        /// options the statement omits are not added.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
		{
			var loginAlter = new AlterLoginOptionsStatement { Name = m_statement.Name };

            var expiration = GetExpiration(m_statement);
			TryAddOnOffOption(loginAlter, PrincipalOptionKind.CheckExpiration, expiration);

            var policy = GetPolicy(m_statement);
			TryAddOnOffOption(loginAlter, PrincipalOptionKind.CheckPolicy, policy);

            var credential = GetCredential(m_statement);
			TryAddIdentifierOption(loginAlter, PrincipalOptionKind.Credential, credential);

            var database = GetDefaultDatabase(m_statement);
			TryAddIdentifierOption(loginAlter, PrincipalOptionKind.DefaultDatabase, database);

            var language = GetDefaultLanguage(m_statement);
			TryAddIdentifierOption(loginAlter, PrincipalOptionKind.DefaultLanguage, language);

			var newPassword = m_statement.Source as PasswordCreateLoginSource;
			if (newPassword != null)
			{
				// A password source always contributes its password, hashed flag and MUST_CHANGE
				// flag here, even with no other options.
				loginAlter.Options.Add(new PasswordAlterPrincipalOption { OptionKind = PrincipalOptionKind.Password, Password = newPassword.Password, Hashed = newPassword.Hashed, MustChange = newPassword.MustChange });
			}

			// Null tells the caller there is nothing to alter.
			if (loginAlter.Options.Count == 0)
			{
				return null;
			}

			return new TSqlFragment[] { loginAlter };
		}

        /// <summary>
        /// Diffs the old CREATE LOGIN against this one and emits only options whose effective value
        /// changed.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
            var oldStatement = (CreateLoginStatement)oldExpression.OriginalStatement;

            //Drop and create login to change from Password to Windows/Certificate/Key
			if (oldStatement.Source.GetType() != m_statement.Source.GetType())
			{
				// Because both sources must have the same type past this check, a password source
				// on the new side implies one on the old side, so oldPassword below is not null.
				return null;
			}

			var loginAlter = AlterLoginExpression.CreateAlterOptionStatement(m_statement.Name);

            var oldExpiration = GetExpiration(oldStatement);
            var newExpiration = GetExpiration(m_statement);
			// An absent CHECK_EXPIRATION counts as OFF and an absent CHECK_POLICY as ON. For
			// example, CHECK_POLICY missing on the old side and ON on the new compares equal, so
			// nothing is emitted.
			TryAddOnOffOption(loginAlter, PrincipalOptionKind.CheckExpiration, oldExpiration, newExpiration, OptionState.Off);

            var oldPolicy = GetPolicy(oldStatement);
            var newPolicy = GetPolicy(m_statement);
			TryAddOnOffOption(loginAlter, PrincipalOptionKind.CheckPolicy, oldPolicy, newPolicy, OptionState.On);

            var credential = GetCredential(oldStatement);
            var newCredential = GetCredential(m_statement);
			TryAddIdentifierOption(loginAlter, PrincipalOptionKind.Credential, credential, newCredential);

            var database = GetDefaultDatabase(oldStatement);
            var newDatabase = GetDefaultDatabase(m_statement);
			TryAddIdentifierOption(loginAlter, PrincipalOptionKind.DefaultDatabase, database, newDatabase);

            var language = GetDefaultLanguage(oldStatement);
            var newLanguage = GetDefaultLanguage(m_statement);
			TryAddIdentifierOption(loginAlter, PrincipalOptionKind.DefaultLanguage, language, newLanguage);

			var oldPassword = oldStatement.Source as PasswordCreateLoginSource;
			var newPassword = m_statement.Source as PasswordCreateLoginSource;

			if (newPassword != null)
			{
				if (!ValuesEqual(sqlGenerator, oldPassword, newPassword))
				{
                    // The flag is true when the passwords differ. In that case an unhashed old
                    // password is passed as OLD_PASSWORD; a hashed old password is not.
                    bool primaryPasswordSame = !ValuesEqual(sqlGenerator, oldPassword.Password, newPassword.Password);
                    
                    loginAlter.Options.Add(new PasswordAlterPrincipalOption { OptionKind = PrincipalOptionKind.Password, Password = newPassword.Password, Hashed = newPassword.Hashed, OldPassword = (primaryPasswordSame && !oldPassword.Hashed) ? oldPassword.Password : null, MustChange = newPassword.MustChange});
				}
			}

			if (loginAlter.Options.Count == 0)
			{
				return null;
			}

			return new TSqlFragment[] { loginAlter };
		}

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
		{
			// Drops by login name only; no options are needed.
			var drop = new DropLoginStatement {Name = m_statement.Name};
			return new TSqlFragment[] { drop };
		}

		/// <summary>
		/// Copies only the on/off state into a new option of the given kind; a null option means
		/// the statement did not set it, so nothing is added.
		/// </summary>
		private static void TryAddOnOffOption(AlterLoginOptionsStatement alterStatement, PrincipalOptionKind principalOptionKind, OnOffPrincipalOption option)
		{
			if (option == null)
			{
				return;
			}

			alterStatement.Options.Add(new OnOffPrincipalOption { OptionKind = principalOptionKind, OptionState = option.OptionState });
		}

		private static void TryAddIdentifierOption(AlterLoginOptionsStatement alterStatement, PrincipalOptionKind principalOptionKind, Identifier identifier)
		{
			if (identifier == null)
			{
				return;
			}

			alterStatement.Options.Add(new IdentifierPrincipalOption { OptionKind = principalOptionKind, Identifier = identifier });
		}

		/// <summary>
		/// When the new side omits the option, its default is written. For example, old
		/// CHECK_POLICY OFF with new absent emits CHECK_POLICY ON.
		/// </summary>
		private static void TryAddOnOffOption(AlterLoginOptionsStatement alterStatement, PrincipalOptionKind principalOptionKind, OnOffPrincipalOption oldValue, OnOffPrincipalOption newValue, OptionState defaultValue)
		{
			if (ValuesEqual(oldValue, newValue, defaultValue))
			{
				return;
			}

			alterStatement.Options.Add(new OnOffPrincipalOption { OptionKind = principalOptionKind, OptionState = newValue == null ? defaultValue : newValue.OptionState });
		}

		private static void TryAddIdentifierOption(AlterLoginOptionsStatement alterStatement, PrincipalOptionKind principalOptionKind, Identifier oldValue, Identifier newValue)
		{
			if (ValuesEqual(oldValue, newValue, false))
			{
				return;
			}

			// A removed credential becomes NO CREDENTIAL. A removed default database or language
			// emits nothing, because ALTER LOGIN has no matching clause here.
			if (newValue == null)
			{
				if (principalOptionKind == PrincipalOptionKind.Credential)
				{
					alterStatement.Options.Add(new PrincipalOption { OptionKind = PrincipalOptionKind.NoCredential});
				}

				return;
			}

			alterStatement.Options.Add(new IdentifierPrincipalOption { OptionKind = principalOptionKind, Identifier = newValue });
		}

		/// <summary>
		/// Only password and Windows sources carry an option list. Other sources return null, so
		/// expiration, policy, default database and default language read as unset for them.
		/// </summary>
		private static T GetWindowsOrPasswordOption<T>(CreateLoginStatement statement, PrincipalOptionKind kind) where T : PrincipalOption
		{
			var passwordSource = statement.Source as PasswordCreateLoginSource;
			if (passwordSource != null)
			{
				// The as-cast yields null if the found option is not of type T.
				return GetOptionKind(passwordSource.Options, kind) as T;
			}

			var windowsSource = statement.Source as WindowsCreateLoginSource;
			if (windowsSource != null)
			{
				return GetOptionKind(windowsSource.Options, kind) as T;
			}

			return null;
		}

		private static PrincipalOption GetOptionKind(IList<PrincipalOption> options, PrincipalOptionKind kind)
		{
			// Takes the first option of the kind; later duplicates are ignored.
			return options.Where(o => o.OptionKind == kind).FirstOrDefault();
		}

		private static OnOffPrincipalOption GetExpiration(CreateLoginStatement statement)
		{
			return GetWindowsOrPasswordOption<OnOffPrincipalOption>(statement, PrincipalOptionKind.CheckExpiration);
		}

		private static OnOffPrincipalOption GetPolicy(CreateLoginStatement statement)
		{
			return GetWindowsOrPasswordOption<OnOffPrincipalOption>(statement, PrincipalOptionKind.CheckPolicy);
		}

		/// <summary>
		/// Asymmetric-key and certificate sources hold the credential on the source itself rather
		/// than in an option list, so they are checked first.
		/// </summary>
		private static Identifier GetCredential(CreateLoginStatement statement)
		{
			var asymmetricKeySource = statement.Source as AsymmetricKeyCreateLoginSource;
			if (asymmetricKeySource != null)
			{
				return asymmetricKeySource.Credential;
			}

			var certificateSource = statement.Source as CertificateCreateLoginSource;
			if (certificateSource != null)
			{
				return certificateSource.Credential;
			}

			var identifier = GetWindowsOrPasswordOption<IdentifierPrincipalOption>(statement, PrincipalOptionKind.Credential);
			return identifier != null ? identifier.Identifier : null;
		}

		private static Identifier GetDefaultDatabase(CreateLoginStatement statement)
		{
			var identifier = GetWindowsOrPasswordOption<IdentifierPrincipalOption>(statement, PrincipalOptionKind.DefaultDatabase);
			return identifier != null ? identifier.Identifier : null;
		}

		private static Identifier GetDefaultLanguage(CreateLoginStatement statement)
		{
			var identifier = GetWindowsOrPasswordOption<IdentifierPrincipalOption>(statement, PrincipalOptionKind.DefaultLanguage);
			return identifier != null ? identifier.Identifier : null;
		}

		/// <summary>
		/// Sources differ when the hashed flag or MUST_CHANGE flag differs. Otherwise the password
		/// literals are compared through the SQL generator.
		/// </summary>
		private static bool ValuesEqual(ISqlGenerator sqlGenerator, PasswordCreateLoginSource pass1, PasswordCreateLoginSource pass2)
		{
			if (pass1.Hashed != pass2.Hashed)
			{
				return false;
			}

			if (pass1.MustChange != pass2.MustChange)
			{
				return false;
			}

			return ValuesEqual(sqlGenerator, pass1.Password, pass2.Password);
		}
	}
}

/*
 * Produces the ALTER LOGIN statements needed to turn an older parsed login statement into a newer
 * one, and returns null when nothing it compares differs. CreateAlterStatements first checks that
 * both statements are the same concrete kind. It then branches on the kind of the new statement.
 * Option lists are diffed through SelectChanges, with an OptionsHandler collecting the options to
 * emit. Enable/disable and credential statements are compared field by field. OptionsHandler keys
 * options by PrincipalOptionKind, decides per kind whether a value changed, and gathers new and
 * changed options; options missing from the new statement are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterLoginExpression: BaseAlterExpression
	{
		/// <summary>
		/// The newer statement; its concrete subtype selects which comparison branch runs.
		/// </summary>
		private readonly AlterLoginStatement m_statement;

		public AlterLoginExpression(AlterLoginStatement statement, ServerLevelName name)
			: base(statement, name, ObjectType.SqlServerLogin)
		{
			m_statement = statement;	
		}
		
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			// Throws InvalidCastException if the older expression does not wrap an ALTER LOGIN
			// statement.
			AlterLoginStatement oldStatement = (AlterLoginStatement)oldExpression.OriginalStatement;
			
			// Statements of different subtypes, such as options versus enable/disable, cannot be
			// compared field by field, so the new statement is emitted whole; this check also
			// keeps the casts below valid.
			if (oldStatement.GetType() != m_statement.GetType())
				return new AlterLoginStatement[] { m_statement };
			
			// Subtypes other than the three handled here fall through to NotSupportedException.
			if (m_statement is AlterLoginOptionsStatement)
			{
				AlterLoginOptionsStatement oldOptionsStatement = (AlterLoginOptionsStatement)(oldStatement);
				AlterLoginOptionsStatement newOptionsStatement = (AlterLoginOptionsStatement)(m_statement);
				
				// A fresh handler per call, so its Options list only holds results of this one
				// comparison.
				OptionsHandler optionsHandler = new OptionsHandler(sqlGenerator);
				
				SelectChanges(oldOptionsStatement.Options, newOptionsStatement.Options, optionsHandler);
				
				// An empty list means no option was added or changed, so null is returned instead
				// of an ALTER with no options.
				if (optionsHandler.Options.Count > 0)
				{
					// A new statement holding only the name, so options that did not change are
					// not repeated.
					AlterLoginOptionsStatement loginOptionsStatement = CreateAlterOptionStatement(m_statement.Name);
					AddToList(loginOptionsStatement.Options, optionsHandler.Options);
				
					return new AlterLoginOptionsStatement[] { loginOptionsStatement };
				}
				else
					return null;
			}
			else if (m_statement is AlterLoginEnableDisableStatement)
			{
				AlterLoginEnableDisableStatement oldEnableDisableStatement = (AlterLoginEnableDisableStatement)(oldStatement);
				AlterLoginEnableDisableStatement newEnableDisableStatement = (AlterLoginEnableDisableStatement)(m_statement);
				
				// Only the ENABLE/DISABLE flag is compared; equal flags produce nothing.
				if (oldEnableDisableStatement.IsEnable != newEnableDisableStatement.IsEnable)
					return new AlterLoginStatement[] { m_statement };
				else
					return null;
			}
			else if (m_statement is AlterLoginAddDropCredentialStatement)
			{
				AlterLoginAddDropCredentialStatement oldAddDropStatement = (AlterLoginAddDropCredentialStatement)(oldStatement);
				AlterLoginAddDropCredentialStatement newAddDropStatement = (AlterLoginAddDropCredentialStatement)(m_statement);
				
				// A switch between ADD and DROP, or a different credential name, re-emits the
				// whole new statement.
				if (oldAddDropStatement.IsAdd != newAddDropStatement.IsAdd || 
				    !ValuesEqual(oldAddDropStatement.CredentialName, newAddDropStatement.CredentialName, false))
					return new AlterLoginStatement[] { m_statement };
				else
					return null;
			}
			else
				throw new NotSupportedException();
		}
		
		/// <summary>
		/// Returns a statement with only the name set; its Options list starts empty for the caller
		/// to fill.
		/// </summary>
		internal static AlterLoginOptionsStatement CreateAlterOptionStatement(Identifier name)
		{
			var loginStatement = new AlterLoginOptionsStatement();
			loginStatement.Name = name;
			
			return loginStatement;
		}
		
		/// <summary>
		/// Supplies the keying, matching, comparison and collection callbacks for SelectChanges
		/// over principal options.
		/// </summary>
		private class OptionsHandler: IValuesHandler<PrincipalOptionKind, PrincipalOption>
		{
			/// <summary>
			/// Options to emit, in the order the add methods are called.
			/// </summary>
			public List<PrincipalOption> Options { get; private set; }
			private ISqlGenerator m_sqlGenerator;
			
			public OptionsHandler(ISqlGenerator sqlGenerator)
			{
				Options = new List<PrincipalOption>();
				m_sqlGenerator = sqlGenerator;
			}
			
			public PrincipalOptionKind GetKey(ValueEntry<PrincipalOption> value)
			{
				return value.Entry.OptionKind;
			}
			
			public PrincipalOption GetMatchingValue(IList<ValueEntry<PrincipalOption>> values, ValueEntry<PrincipalOption> searchedValue)
			{
				// Returns the first entry of the same kind, or null when the other list has no
				// option of that kind.
				return values.Where(v => v.Entry.OptionKind == searchedValue.Entry.OptionKind).Select(v => v.Entry).FirstOrDefault();
			}

			/// <summary>
			/// Only check-expiration, check-policy, password and identifier-valued kinds are
			/// compared; for example, old CheckPolicy and new CheckPolicy are cast to
			/// OnOffPrincipalOption, and the result is the negation of ValuesEqual on them. Every
			/// other kind is reported as unchanged.
			/// </summary>
			public bool IsValueChanged(PrincipalOption oldValue, PrincipalOption newValue)
			{
				if (newValue.OptionKind == PrincipalOptionKind.CheckExpiration ||
				    newValue.OptionKind == PrincipalOptionKind.CheckPolicy)
				{
					return !BaseExpression.ValuesEqual((OnOffPrincipalOption)oldValue, (OnOffPrincipalOption)newValue);
				}
				else if (newValue.OptionKind == PrincipalOptionKind.Password)
				{
					return !ValuesEqual(m_sqlGenerator, (PasswordAlterPrincipalOption)oldValue, (PasswordAlterPrincipalOption)newValue);
				}
				else if (newValue.OptionKind == PrincipalOptionKind.DefaultDatabase ||
			         newValue.OptionKind == PrincipalOptionKind.DefaultLanguage ||
			         newValue.OptionKind == PrincipalOptionKind.DefaultSchema ||
			         newValue.OptionKind == PrincipalOptionKind.Login)
				{
					return !BaseExpression.ValuesEqual(((IdentifierPrincipalOption)oldValue).Identifier, ((IdentifierPrincipalOption)newValue).Identifier);

				}
				else
				{
					//var unknown ignore
					return false;
				}
			}
			
			/// <summary>
			/// Checks MustChange, Unlock, the old password and the new password in that order, and
			/// returns false at the first difference.
			/// </summary>
			private static bool ValuesEqual(ISqlGenerator sqlGenerator, PasswordAlterPrincipalOption value1, PasswordAlterPrincipalOption value2)
			{
				if (value1.MustChange != value2.MustChange)
					return false;
				
				if (value1.Unlock != value2.Unlock)
					return false;
				
				if (!BaseExpression.ValuesEqual(sqlGenerator, value1.OldPassword, value2.OldPassword))
					return false;
				
				if (!BaseExpression.ValuesEqual(sqlGenerator, value1.Password, value2.Password))
					return false;
	
				return true;
			}
				
			#region IValuesHandler[PrincipalOption] implementation
			/// <summary>
			/// A new option is always added.
			/// </summary>
			public void AddNewValue(PrincipalOption newValue)
			{
				//always add new
				Options.Add(newValue);
			}
			
			/// <summary>
			/// Only the new value is kept; the old value is not used.
			/// </summary>
			public void AddValueChange(PrincipalOption oldValue, PrincipalOption newValue)
			{
				Options.Add(newValue);
			}
			
			/// <summary>
			/// Removed options are not reset, so a removal alone yields no ALTER LOGIN.
			/// </summary>
			public void AddDropValues(PrincipalOption oldValue)
			{
				//ignore
			}
			#endregion
		}
	}
}

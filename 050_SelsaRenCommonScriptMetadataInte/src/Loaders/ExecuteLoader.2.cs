/*
 * Turns T-SQL EXEC statements that call certain system stored procedures into changes on the
 * metadata store held by a MetadataSource. LoadObject first hands any EXECSQLSTATEMENT child to
 * whatever loader the source returns for it. It then reads the called procedure's name and its
 * argument tokens and passes them to ParseSpecificFunction, which matches the name against the sp_
 * constants and calls one Parse method. Every Parse method fetches its arguments through
 * GetParameterByNameOrIndex, so a named argument wins over position, and converts them with the
 * expression helpers before adding, changing or removing data objects or saving an error. The
 * extended property methods report errors against the root that LoadObject keeps in m_currentRoot,
 * so LoadObject must run before any Parse method.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	using System;
	using System.Globalization;
	using System.Collections.Generic;
	using SelsaRen.Common.ScriptMetadata.Helpers;
	using SelsaRen.Common.ScriptMetadata.Internal.Objects;
	using SelsaRen.Common.ScriptMetadata.Internal.Enums;
	using SelsaRen.Common.ScriptMetadata.Properties;
	using SelsaRen.Common.GrammarParser.Tokens;

	/// <summary>
	/// Class ExecuteLoader: The loader class for loading sp_executesql statement and some special sp statements.
	/// </summary>
	internal class ExecuteLoader : ILoader
	{
		/// <summary>
		/// Provides sp_bindefault statement.
		/// </summary>
		private const string BIND_DEFAULT = "sp_bindefault";

		/// <summary>
		/// Provides sp_bindrule statement.
		/// </summary>
		private const string BIND_RULE = "sp_bindrule";

		/// <summary>
		/// Provides sp_unbindefault statement.
		/// </summary>
		private const string UNBIND_DEFAULT = "sp_unbindefault";

		/// <summary>
		/// Provides sp_unbindrule statement.
		/// </summary>
		private const string UNBIND_RULE = "sp_unbindrule";

		/// <summary>
		/// Provides sp_addtype statement.
		/// </summary>
		private const string ADD_TYPE = "sp_addtype";

		/// <summary>
		/// Provides sp_addrole statement.
		/// </summary>
		private const string ADD_ROLE = "sp_addrole";

		/// <summary>
		/// Provides sp_addrolemember statement.
		/// </summary>
		private const string ADD_ROLE_MEMBER = "sp_addrolemember";

		/// <summary>
		/// Provides sp_fulltext_column statement.
		/// </summary>
		private const string FULTEXT_COLUMN = "sp_fulltext_column";

		/// <summary>
		/// Provides sp_fulltext_catalog statement.
		/// </summary>
		private const string FULLTEXT_CATALOG = "sp_fulltext_catalog";

		/// <summary>
		/// Provides sp_fulltext_table statement.
		/// </summary>
		private const string FULLTEXT_TABLE = "sp_fulltext_table";

		/// <summary>
		/// Provides sp_adduser statement.
		/// </summary>
		private const string ADD_USER = "sp_adduser";

		/// <summary>
		/// Provides sp_addapprole statement.
		/// </summary>
		private const string ADD_APPLICATION_ROLE = "sp_addapprole";

		/// <summary>
		/// Provides sp_grantdbaccess statement.
		/// </summary>
		private const string GRANT_DB_ACCESS = "sp_grantdbaccess";

		/// <summary>
		/// Provides sp_rename statement.
		/// </summary>
		private const string RENAME = "sp_rename";

		/// <summary>
		/// Provides sp_addextendedproperty statement.
		/// </summary>
		private const string ADD_EXTENDED_PROPERTY = "sp_addextendedproperty";

		/// <summary>
		/// Provides sp_updateextendedproperty statement.
		/// </summary>
		private const string UPDATE_EXTENDED_PROPERTY = "sp_updateextendedproperty";

		/// <summary>
		/// Provides sp_dropextendedproperty statement.
		/// </summary>
		private const string DROP_EXTENDED_PROPERTY = "sp_dropextendedproperty";

		/// <summary>
		/// Provides sp_settriggerorder statement.
		/// </summary>
		private const string SET_TRIGGER_ORDER = "sp_settriggerorder";

		/// <summary>
		/// Provides sp_executesql statement.
		/// </summary>
		private const string EXECUTE_SQL = "sp_executesql";

		/// <summary>
		/// Provides sp_cdc_enable_db statement.
		/// </summary>
		private const string CDC_ENABLE_DB = "sp_cdc_enable_db";

		/// <summary>
		/// Provides sp_cdc_disable_db statement.
		/// </summary>
		private const string CDC_DISABLE_DB = "sp_cdc_disable_db";

		/// <summary>
		/// Provides sp_cdc_enable_table statement.
		/// </summary>
		private const string CDC_ENABLE_TABLE = "sp_cdc_enable_table";

		/// <summary>
		/// Provides sp_cdc_disable_table statement.
		/// </summary>
		private const string CDC_DISABLE_TABLE = "sp_cdc_disable_table";

		/// <summary>
		/// Full text action type drop.
		/// </summary>
		private const string FULLTEXT_ACTION_DROP = "DROP";

		/// <summary>
		/// Full text action type activate.
		/// </summary>
		private const string FULLTEXT_ACTION_ACTIVATE = "ACTIVATE";

		/// <summary>
		/// Full text action type deactivate.
		/// </summary>
		private const string FULLTEXT_ACTION_DEACTIVATE = "DEACTIVATE";

		/// <summary>
		/// Full text action type start change tracking.
		/// </summary>
		private const string FULLTEXT_ACTION_START_CHANGE_TRACKING = "START_CHANGE_TRACKING";

		/// <summary>
		/// Full text action type stop change tracking.
		/// </summary>
		private const string FULLTEXT_ACTION_STOP_CHANGE_TRACKING = "STOP_CHANGE_TRACKING";

		/// <summary>
		/// Full text action type update index.
		/// </summary>
		private const string FULLTEXT_ACTION_UPDATE_INDEX = "UPDATE_INDEX";

		/// <summary>
		/// Full text action type start background update index.
		/// </summary>
		private const string FULLTEXT_ACTION_BACKGROUND_UPDATE_INDEX = "START_BACKGROUND_UPDATEINDEX";

		/// <summary>
		/// Metadata source.
		/// </summary>
		private readonly MetadataSource m_source = null;

		/// <summary>
		/// Current parsed token.
		/// </summary>
		private NonterminalToken m_currentRoot = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="SelsaRen.Common.ScriptMetadata.Internal.Loaders.ExecuteLoader"/> class.
		/// </summary>
		/// <param name="source">The metadata source.</param>
		public ExecuteLoader(MetadataSource source)
		{
			// The source gives this loader its data object store, case setting, current user and
			// loader lookup, and it is kept for the life of the instance.
			m_source = source;
		}

		/// <summary>
		/// Loads the object.
		/// </summary>
		/// <param name="root">The parsed token.</param>
		public void LoadObject(NonterminalToken root)
		{
			// Stored first because the extended property methods use this root's text and leftmost
			// terminal location when they save an error. Each call replaces the previous root, so
			// errors always point at the statement being loaded.
			m_currentRoot = root;

			// EXEC sp_addextendedproperty ....
			Token execToken = root.FindTokenNonRecursive((int)MSSQLTokens.EXECSQLSTATEMENT);
			// FindTokenNonRecursive looks only at direct children. The delegated load runs only
			// when the source returns a loader for that node, and it does not stop the procedure
			// handling below from also running for the same root.
			if (execToken != null && m_source.GetLoaderForToken(execToken.AsNonterminal, out ILoader loader))
			{
				loader.LoadObject(execToken.AsNonterminal);
			}

			// EXEC sp_addextendedproperty ...
			List<int> idTokens = new List<int> { (int)MSSQLTokens.SCHEMAQUALIFIEDNAME_IDENTIFIER, (int)MSSQLTokens.IDENTIFIER };
			// Collects identifier tokens found under SPROCWITHOUTPARAMS nodes, and the first one
			// is taken as the called procedure. When none is found, nothing more happens for this
			// statement.
			List<Token> tokens = ParsedTreeHelper.FindTokens(root, (int)MSSQLTokens.SPROCWITHOUTPARAMS, idTokens);
			if (tokens.Count > 0)
			{
                // ObjectName splits the identifier so that ParseSpecificFunction can check the
                // schema part apart from the procedure name.
                ObjectName procName = ObjectName.GetObjectName(tokens[0]);
				// The list of wanted token kinds is reused, now holding schema-qualified names and
				// PARAM_ITEM nodes under NAMEDPARAM. The order of the resulting list is what every
				// positional argument lookup indexes into.
				idTokens.Clear();
                idTokens.Add((int)MSSQLTokens.SCHEMAQUALIFIEDNAME_IDENTIFIER); 
                idTokens.Add((int)MSSQLTokens.PARAM_ITEM);
				tokens.Clear();
				tokens = ParsedTreeHelper.FindTokens(root, (int)MSSQLTokens.NAMEDPARAM, idTokens);
                ParseSpecificFunction(procName, tokens);
			}
		}

		/// <summary>
		/// Parses the specific function.
		/// </summary>
		/// <param name="procName">The stored procedure name.</param>
		/// <param name="parameters">All the parameters.</param>
		private void ParseSpecificFunction(ObjectName procName, IList<Token> parameters)
		{
			// Procedure and schema names follow the source's case setting, so with a
			// case-insensitive source SP_ADDROLE matches sp_addrole. Argument names are matched in
			// GetParameterByNameOrIndex regardless of this setting.
			StringComparison stringComparisonType = m_source.Description.IsCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			string schemaName = procName.SchemaName;
			// Only unqualified names and the dbo and sys schemas are handled. A call such as
			// app.sp_addrole falls through and changes nothing.
			if (schemaName == string.Empty || string.Equals(schemaName, "dbo", stringComparisonType) || string.Equals(schemaName, "sys", stringComparisonType))
			{
				string name = procName.Name;
				// Names are tried in order and the first match wins. A name that matches none of
				// the constants leaves the store untouched.
				if (string.Equals(name, BIND_DEFAULT, stringComparisonType))
				{
					// The two flags choose default versus rule and bind versus unbind, so these
					// four branches cover all four procedures with one method.
					ParseBindDefault(parameters, true, false);
				}
				else if (string.Equals(name, BIND_RULE, stringComparisonType))
				{
					ParseBindDefault(parameters, false, false);
				}
				else if (string.Equals(name, UNBIND_DEFAULT, stringComparisonType))
				{
					ParseBindDefault(parameters, true, true);
				}
				else if (string.Equals(name, UNBIND_RULE, stringComparisonType))
				{
					ParseBindDefault(parameters, false, true);
				}
				else if (string.Equals(name, ADD_TYPE, stringComparisonType))
				{
					ParseAddType(parameters);
				}
				else if (string.Equals(name, ADD_ROLE, stringComparisonType))
				{
					ParseAddRole(parameters);
				}
				else if (string.Equals(name, ADD_ROLE_MEMBER, stringComparisonType))
				{
					ParseAddRoleMember(parameters);
				}
				else if (string.Equals(name, FULTEXT_COLUMN, stringComparisonType))
				{
					ParseFullTextColumn(parameters);
				}
				else if (string.Equals(name, FULLTEXT_CATALOG, stringComparisonType))
				{
					ParseFullTextCatalog(parameters);
				}
				else if (string.Equals(name, FULLTEXT_TABLE, stringComparisonType))
				{
					ParseFullTextTable(parameters);
				}
				else if (string.Equals(name, ADD_USER, stringComparisonType))
				{
					ParseAddUser(parameters);
				}
				else if (string.Equals(name, ADD_APPLICATION_ROLE, stringComparisonType))
				{
					ParseAddAppRole(parameters);
				}
				else if (string.Equals(name, GRANT_DB_ACCESS, stringComparisonType))
				{
					ParseGrantDbAccess(parameters);
				}
				else if (string.Equals(name, RENAME, stringComparisonType))
				{
				}
				else if (string.Equals(name, ADD_EXTENDED_PROPERTY, stringComparisonType))
				{
					ParseAddExtendedProperty(parameters);
				}
				else if (string.Equals(name, UPDATE_EXTENDED_PROPERTY, stringComparisonType))
				{
					ParseUpdateExtendedProperty(parameters);
				}
				else if (string.Equals(name, DROP_EXTENDED_PROPERTY, stringComparisonType))
				{
					ParseDropExtendedProperty(parameters);
				}
				else if (string.Equals(name, SET_TRIGGER_ORDER, stringComparisonType))
				{
					ParseSetTriggerOrder(parameters);
				}
				else if (string.Equals(name, EXECUTE_SQL, stringComparisonType))
				{
					ParseExecuteSql(parameters);
				}
				else if (string.Equals(name, CDC_ENABLE_DB, stringComparisonType))
				{
					// The database-level CDC calls read no arguments here. They only set or clear
					// the flag on the source's description.
					m_source.Description.IsCDCEnabled = true;
				}
				else if (string.Equals(name, CDC_DISABLE_DB, stringComparisonType))
				{
					m_source.Description.IsCDCEnabled = false;
				}
				else if (string.Equals(name, CDC_ENABLE_TABLE, stringComparisonType))
				{
					ParseCdcEnableTable(parameters);
				}
				else if (string.Equals(name, CDC_DISABLE_TABLE, stringComparisonType))
				{
					ParseCdcDisableTable(parameters);
				}
			}
		}

		/// <summary>
		/// Gets the token as parameter by name or index.
		/// </summary>
		/// <param name="parameters">All the parameter tokens.</param>
		/// <param name="name">The parameter name in stored procedure.</param>
		/// <param name="index">The index number of parameter in stored procedure.</param>
		/// <returns>The found token.</returns>
		private static Token GetParameterByNameOrIndex(IList<Token> parameters, string name, int index)
		{
			Token paramToken = null;

			// The named lookup comes first. Each argument's NAME token is lowercased and compared
			// with name, and callers always pass that in lower case, so @RoleName matches
			// "@rolename". The match's PARAM_EXPRESSION is returned. Every entry must be a
			// NonterminalToken, or the cast throws.
			foreach (NonterminalToken param in parameters)
			{
				Token idToken = ParsedTreeHelper.FindToken(param, (int)MSSQLTokens.NAME, false);
				if (idToken != null && idToken.Text.ToLower() == name)
				{
					paramToken = ParsedTreeHelper.FindToken(param, (int)MSSQLTokens.PARAM_EXPRESSION, false);
					break;
				}
			}

			// For the positional fallback, the entry at index is used only if it carries no name,
			// because a named entry at that position belongs to another parameter. Example: in
			// EXEC sp_addrole 'r', @ownername = 'o', "@ownername" is found by name and "@rolename"
			// falls back to index 0, giving 'r'. Index 2 is past the count, so it gives null.
			if (paramToken == null && parameters.Count > index)
			{
				paramToken = ParsedTreeHelper.FindToken((NonterminalToken)parameters[index], (int)MSSQLTokens.PARAM_EXPRESSION, false);
				if (ParsedTreeHelper.FindToken((NonterminalToken)parameters[index], (int)MSSQLTokens.NAME, false) != null)
				{
					paramToken = null;
				}
			}

			// Null means the argument was not given either way. Every caller checks for null
			// before casting or reading the text.
			return paramToken;
		}

		/// <summary>
		/// Gets the string from expression.
		/// </summary>
		/// <param name="expr">The expression token.</param>
		/// <returns>The expression's string value.</returns>
		private static string GetStringFromExpression(NonterminalToken expr, bool needQuote)
		{
			// Accepts only an expression made of exactly one non-comment terminal that is a
			// PRIMARY_EXPRESSION or NUMBER_INTEGER. Any other first terminal, or any second one,
			// returns empty, so 'a' + 'b' and -1 both give empty. An expression with no terminals
			// also gives empty.
			string str = string.Empty;

			bool firstToken = true;
			ParseTerminalTokens terminalTokens = ParsedTreeHelper.FindAllTerminals(expr);
			foreach (TerminalToken token in terminalTokens)
			{
				if (token is CommentToken)
				{
					continue;
				}

				if (firstToken)
				{
					if(token.Symbol.Index == (int)MSSQLTokens.PRIMARY_EXPRESSION || token.Symbol.Index == (int)MSSQLTokens.NUMBER_INTEGER)
					{
						// The value is the literal's text taken out by ExtractQuoteString, and
						// needQuote wraps it in square brackets. Every caller in this class passes
						// false.
						str = needQuote ? StringHelper.QuoteString(StringHelper.ExtractQuoteString(token.Text), StringHelper.QuoteType.SquareBracket) : StringHelper.ExtractQuoteString(token.Text);
						firstToken = false;
					}
					else
					{
						return string.Empty;
					}
				}
				else
				{
					return string.Empty;
				}
			}

			return str;
		}

		/// <summary>
		/// Gets the string from expression.
		/// </summary>
		/// <param name="expr">The expression token.</param>
		/// <returns>The expression's string value.</returns>
		private static string GetStringOrObjectNameFromExpression(NonterminalToken expr, bool needQuote)
		{
			// The fallback is taken whenever the literal path yields empty, which also happens for
			// a literal whose extracted text is empty. It uses the single schema-qualified name in
			// the expression with its quoting removed, so a quoted string and a bare identifier
			// such as dbo.T reach the same setters.
			string str = GetStringFromExpression(expr, needQuote);
			if (str == string.Empty)
			{
				str = StringHelper.UnquoteObjectName(GetObjectNameFromExpression(expr));
			}

			return str;
		}

		/// <summary>
		/// Gets the value from expression.
		/// </summary>
		/// <param name="expr">The expression token.</param>
		/// <returns>The expression's value.</returns>
		private static object GetValueFromExpression(NonterminalToken expr)
		{
			object objValue = null;

			TerminalToken valueToken = null;
			List<TerminalToken> terminalTokens = new List<TerminalToken>();
			// Comments are dropped first, so they neither count as a second value nor sit between
			// a sign and its number.
			foreach (TerminalToken token in ParsedTreeHelper.FindAllTerminals(expr))
			{
				if (token is CommentToken)
				{
					continue;
				}

				terminalTokens.Add(token);
			}

			foreach (TerminalToken terminal in terminalTokens)
			{
				// Sign tokens are skipped here and applied later in ProcessTerminals. A second
				// non-sign terminal means the expression is not one literal, and null is returned
				// at once, so 1 + 2 yields null rather than 3.
				if (terminal.Symbol.Index == (int)MSSQLTokens.FUNC_MINUS || terminal.Symbol.Index == (int)MSSQLTokens.PLUS)
				{
					continue;
				}

				if (valueToken != null)
				{
					return null;
				}
				valueToken = terminal;
			}

			if (valueToken != null)
			{
				bool parsed = false;
				string strValue = valueToken.Text;
				switch (valueToken.Symbol.Index)
				{
					// Integers try Int32 first and move to Decimal on overflow. For example,
					// 2147483647 stays an int and 2147483648 becomes a decimal. A text that
					// neither type can parse leaves the value null.
					case (int)MSSQLTokens.NUMBER_INTEGER:
						try
						{
							objValue = Int32.Parse(strValue);
							parsed = true;
						}
						catch (ArgumentNullException)
						{
						}
						catch (FormatException)
						{
						}
						catch (OverflowException)
						{
						}
						if (parsed == false)
						{
							try
							{
								objValue = Decimal.Parse(strValue);
							}
							catch (ArgumentNullException)
							{
							}
							catch (FormatException)
							{
							}
							catch (OverflowException)
							{
							}
						}
						break;
					case (int)MSSQLTokens.HEX_NUMBER:
						// The first two characters are removed before parsing. Values that fit in
						// 32 bits parse as Int32, where NumberStyles.HexNumber reads the top bit
						// as the sign, so 0xFFFFFFFF gives -1. Larger values go through UInt64
						// into a decimal, so 0x1FFFFFFFF gives 8589934591, and values above
						// UInt64.MaxValue leave null.
						strValue = strValue.Remove(0, 2);
						try
						{
							objValue = Int32.Parse(strValue, System.Globalization.NumberStyles.HexNumber);
							parsed = true;
						}
						catch (ArgumentNullException)
						{
						}
						catch (FormatException)
						{
						}
						catch (OverflowException)
						{
						}
						if (parsed == false)
						{
							try
							{
								objValue = (decimal)UInt64.Parse(strValue, System.Globalization.NumberStyles.HexNumber);
							}
							catch (ArgumentNullException)
							{
							}
							catch (FormatException)
							{
							}
							catch (OverflowException)
							{
							}
						}
						break;
					case (int)MSSQLTokens.NUMERIC_LIT:
						// The first character is dropped, and the rest is read as a double with
						// the invariant culture.
						strValue = strValue.Remove(0, 1);
						try
						{
							objValue = Double.Parse(strValue, CultureInfo.InvariantCulture);
						}
						catch (ArgumentNullException)
						{
						}
						catch (FormatException)
						{
						}
						catch (OverflowException)
						{
						}
						break;
					// Floats and both decimal forms become double under the invariant culture, so
					// a period is always the decimal separator whatever the machine's locale.
					case (int)MSSQLTokens.NUMBER_FLOAT:
					case (int)MSSQLTokens.DECIMAL_1:
					case (int)MSSQLTokens.DECIMAL_2:
						try
						{
							objValue = Double.Parse(strValue, CultureInfo.InvariantCulture);
						}
						catch (ArgumentNullException)
						{
						}
						catch (FormatException)
						{
						}
						catch (OverflowException)
						{
						}
						break;
					// Quoted strings keep their extracted text. Any other kind of terminal leaves
					// the value null before signs are applied.
					case (int)MSSQLTokens.PRIMARY_EXPRESSION:
						objValue = StringHelper.ExtractQuoteString(strValue);
						break;
				}
			}

			// Sign processing receives the full terminal list, including the plus and minus tokens
			// skipped above.
			objValue = ProcessTerminals(terminalTokens, objValue);
			return objValue;
		}

		/// <summary>
		/// Applies the unary minus signs found among the terminals to a numeric value.
		/// </summary>
		/// <param name="terminalTokens">The terminal tokens of the expression.</param>
		/// <param name="value">The value.</param>
		/// <returns>The signed value.</returns>
		private static object ProcessTerminals(IEnumerable<TerminalToken> terminalTokens, object value)
		{
			// Each FUNC_MINUS flips the sign once and plus tokens are ignored, so -5 gives -5, -
			// -5 gives 5 and +5 gives 5. Only int, decimal and double values are changed. Strings,
			// DBNull and null pass through unchanged, so a minus before a string has no effect.
			if (value is int)
			{
				int resValue = (int)value;
				foreach (TerminalToken terminal in terminalTokens)
				{
					if (terminal.Symbol.Index == (int)MSSQLTokens.FUNC_MINUS)
					{
						resValue = -resValue;
					}
				}

				return resValue;
			}
			else if (value is decimal)
			{
				decimal resValue = (decimal)value;
				foreach (TerminalToken terminal in terminalTokens)
				{
					if (terminal.Symbol.Index == (int)MSSQLTokens.FUNC_MINUS)
					{
						resValue = -resValue;
					}
				}

				return resValue;
			}
			else if (value is double)
			{
				double resValue = (double)value;
				foreach (TerminalToken terminal in terminalTokens)
				{
					if (terminal.Symbol.Index == (int)MSSQLTokens.FUNC_MINUS)
					{
						resValue = -resValue;
					}
				}

				return resValue;
			}

			return value;
		}

		/// <summary>
		/// Gets the property value from expression.
		/// </summary>
		/// <param name="expr">The expression token.</param>
		/// <returns>The expression's value.</returns>
		private static object GetExPropertyValue(NonterminalToken expr)
		{
			// A NULL keyword found in the expression makes the value DBNull.Value. This keeps an
			// explicit NULL apart from the plain null returned for an expression that could not be
			// read as one literal.
			if (ParsedTreeHelper.FindToken(expr, (int)MSSQLTokens.CMD_NULL) != null)
			{
				return DBNull.Value;
			}

			return GetValueFromExpression(expr);
		}

		/// <summary>
		/// Gets the schema qualified name from expression.
		/// </summary>
		/// <param name="expr">The expression token.</param>
		/// <returns>The object name if it's found.Otherwise empty string.</returns>
		private static string GetObjectNameFromExpression(NonterminalToken expr)
		{
			// Returns the text of the expression's schema-qualified name only when exactly one is
			// found; none or several give an empty string. Comments inside the name are left out
			// of the returned text.
			string objectName = string.Empty;
			List<int> idTokens = new List<int> { (int)MSSQLTokens.SPROCWITHOUTPARAMS };
			List<Token> tokens = ParsedTreeHelper.FindTokens(expr, idTokens, null, idTokens);
			if (tokens.Count == 1)
			{
				objectName = ParsedTreeHelper.GetTextWithoutComment(tokens[0]);
			}

			return objectName;
		}

		/// <summary>
		/// Parses the AddExtendedProperty.
		/// </summary>
		/// <param name="parameters">All the parameters.</param>
		private void ParseAddExtendedProperty(IList<Token> parameters)
		{
			// Positions 0 to 7 follow the procedure's argument order: name, value, then a type and
			// name pair for each of three levels. Each property field is set only when its
			// argument is present.
			ExProperty prop = new ExProperty(m_source);

			Token paramToken = GetParameterByNameOrIndex(parameters, "@name", 0);
			if (paramToken != null)
			{
				prop.PropertyName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@value", 1);
			if (paramToken != null)
			{
				prop.PropertyValue = GetExPropertyValue((NonterminalToken)paramToken);
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@level0type", 2);
			if (paramToken != null)
			{
				prop.Level0ObjectType = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}
			paramToken = GetParameterByNameOrIndex(parameters, "@level0name", 3);
			if (paramToken != null)
			{
				prop.Level0ObjectName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@level1type", 4);
			if (paramToken != null)
			{
				prop.Level1ObjectType = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}
			paramToken = GetParameterByNameOrIndex(parameters, "@level1name", 5);
			if (paramToken != null)
			{
				prop.Level1ObjectName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@level2type", 6);
			if (paramToken != null)
			{
				prop.Level2ObjectType = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}
			paramToken = GetParameterByNameOrIndex(parameters, "@level2name", 7);
			if (paramToken != null)
			{
				prop.Level2ObjectName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}

			// Levels must be filled from the top down: a level 2 type needs both higher types, and
			// a level 1 type needs a level 0 type. A level counts as absent when its type equals
			// string.Empty. A broken chain saves IgnoreExtendedPropertyErrorInScript with the
			// statement text and location, and nothing is stored.
			if ((prop.Level2ObjectType != string.Empty && (prop.Level1ObjectType == string.Empty || prop.Level0ObjectType == string.Empty)) ||
				(prop.Level1ObjectType != string.Empty && prop.Level0ObjectType == string.Empty))
			{
				m_source.DataObjectsStore.SaveError(Resources.IgnoreExtendedPropertyErrorInScript, m_currentRoot.TextWithGarbage, m_currentRoot.LeftmostTerminal.Location);
				return;
			}
			// The property is added as a new data object. No existing property with the same names
			// is looked up here.
			m_source.DataObjectsStore.AddDataObject(prop);
		}

		/// <summary>
		/// Parses the UpdateExtendedProperty.
		/// </summary>
		/// <param name="parameters">All the parameters.</param>
		private void ParseUpdateExtendedProperty(IList<Token> parameters)
		{
			// Update reads the same arguments at the same positions as add. The property is
			// identified by its name plus all six level values, and only its value is carried
			// over.
			ExProperty prop = new ExProperty(m_source);

			Token paramToken = GetParameterByNameOrIndex(parameters, "@name", 0);
			if (paramToken != null)
			{
				prop.PropertyName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@value", 1);
			if (paramToken != null)
			{
				prop.PropertyValue = GetExPropertyValue(paramToken.AsNonterminal);
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@level0type", 2);
			if (paramToken != null)
			{
				prop.Level0ObjectType = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}
			paramToken = GetParameterByNameOrIndex(parameters, "@level0name", 3);
			if (paramToken != null)
			{
				prop.Level0ObjectName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@level1type", 4);
			if (paramToken != null)
			{
				prop.Level1ObjectType = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}
			paramToken = GetParameterByNameOrIndex(parameters, "@level1name", 5);
			if (paramToken != null)
			{
				prop.Level1ObjectName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@level2type", 6);
			if (paramToken != null)
			{
				prop.Level2ObjectType = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}
			paramToken = GetParameterByNameOrIndex(parameters, "@level2name", 7);
			if (paramToken != null)
			{
				prop.Level2ObjectName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}

			if ((prop.Level2ObjectType != string.Empty && (prop.Level1ObjectType == string.Empty || prop.Level0ObjectType == string.Empty)) ||
				(prop.Level1ObjectType != string.Empty && prop.Level0ObjectType == string.Empty))
			{
				m_source.DataObjectsStore.SaveError(Resources.IgnoreExtendedPropertyErrorInScript, m_currentRoot.TextWithGarbage, m_currentRoot.LeftmostTerminal.Location);
				return;
			}

			// When nothing matches the name and all six level values, NotFoundObject is saved with
			// the property name and the store is left unchanged.
			DataObject exProp = m_source.DataObjectsStore.FindExtendedProperty(prop.PropertyName, prop.Level0ObjectName, prop.Level0ObjectType, prop.Level1ObjectName, prop.Level1ObjectType, prop.Level2ObjectName, prop.Level2ObjectType);
			if (exProp == null)
			{
				m_source.DataObjectsStore.SaveError(Resources.NotFoundObject, prop.PropertyName);
				return;
			}

			((ExProperty)exProp).PropertyValue = prop.PropertyValue;
		}


		/// <summary>
		/// Parses the DropExtendedProperty.
		/// </summary>
		/// <param name="parameters">All the parameters.</param>
		private void ParseDropExtendedProperty(IList<Token> parameters)
		{
			// Drop takes no @value argument, so every level argument sits one position earlier
			// than in add and update; for example, level0type is position 1 and level2name is
			// position 6.
			ExProperty prop = new ExProperty(m_source);

			Token paramToken = GetParameterByNameOrIndex(parameters, "@name", 0);
			if (paramToken != null)
			{
				prop.PropertyName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@level0type", 1);
			if (paramToken != null)
			{
				prop.Level0ObjectType = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}
			paramToken = GetParameterByNameOrIndex(parameters, "@level0name", 2);
			if (paramToken != null)
			{
				prop.Level0ObjectName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@level1type", 3);
			if (paramToken != null)
			{
				prop.Level1ObjectType = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}
			paramToken = GetParameterByNameOrIndex(parameters, "@level1name", 4);
			if (paramToken != null)
			{
				prop.Level1ObjectName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@level2type", 5);
			if (paramToken != null)
			{
				prop.Level2ObjectType = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}
			paramToken = GetParameterByNameOrIndex(parameters, "@level2name", 6);
			if (paramToken != null)
			{
				prop.Level2ObjectName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}

			if ((prop.Level2ObjectType != string.Empty && (prop.Level1ObjectType == string.Empty || prop.Level0ObjectType == string.Empty)) || 
				(prop.Level1ObjectType != string.Empty && prop.Level0ObjectType == string.Empty))
			{
				m_source.DataObjectsStore.SaveError(Resources.IgnoreExtendedPropertyErrorInScript, m_currentRoot.TextWithGarbage, m_currentRoot.LeftmostTerminal.Location);
				return;
			}

			DataObject exProp = m_source.DataObjectsStore.FindExtendedProperty(prop.PropertyName, prop.Level0ObjectName, prop.Level0ObjectType, prop.Level1ObjectName, prop.Level1ObjectType, prop.Level2ObjectName, prop.Level2ObjectType);
			if (exProp == null)
			{
				m_source.DataObjectsStore.SaveError(Resources.NotFoundObject, prop.PropertyName);
				return;
			}

			// The matched stored object is what gets removed. The ExProperty built above only
			// serves as the set of search keys.
			m_source.DataObjectsStore.RemoveDataObject(exProp);
		}

		/// <summary>
		/// Parses the AddType.
		/// </summary>
		/// <param name="parameters">All the parameters.</param>
		private void ParseAddType(IList<Token> parameters)
		{
			// A user type is added only when both @typename and @phystype are present. Its schema
			// is set to empty rather than taken from the name.
			SqlType sqlType = new SqlType(m_source.DataObjectsStore);
			Token paramToken = GetParameterByNameOrIndex(parameters, "@typename", 0);
			if (paramToken != null)
			{
				sqlType.Name = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
				sqlType.SchemaName = string.Empty;

				paramToken = GetParameterByNameOrIndex(parameters, "@phystype", 1);
				if (paramToken != null)
				{
					// The physical type text becomes a SqlDataType, and its name is the native
					// type name. The base type is looked up under its own schema, or dbo when it
					// has none. The lookup may yield null when no data type of that name exists,
					// and the result goes to TypeLoader.SetSqlType together with the parsed type.
					SqlDataType dtype = SqlDataType.GetSqlDataType(GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false), m_source);
					sqlType.NativeTypeName = dtype.Name;
					string dataTypeSchema = string.IsNullOrEmpty(dtype.SchemaName) ? "dbo" : dtype.SchemaName;
					SqlType baseTsql = m_source.DataObjectsStore.FindObject(SqlTypes.DataType, dataTypeSchema, dtype.Name) as SqlType;
					TypeLoader.SetSqlType(sqlType, baseTsql, dtype);

					paramToken = GetParameterByNameOrIndex(parameters, "@nulltype", 2);
					// The nullability text comes from the raw token, unquoted and lowercased. Only
					// an exact "not null" clears IsNullable, and any other value or no argument
					// keeps whatever SetSqlType left.
					if (paramToken != null && StringHelper.ExtractQuoteString(paramToken.Text).ToLower().Equals("not null"))
					{
						sqlType.IsNullable = false;
					}

					// The id comes from the DataType sequence, and the type is marked as
					// user-defined before it is stored.
					sqlType.Id = GeneratingHelper.GetNextId(SqlTypes.DataType);
					sqlType.IsUserType = true;
					m_source.DataObjectsStore.AddDataObject(sqlType);
				}
			}
		}

		/// <summary>
		/// Parses the fulltext index script.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		private void ParseFullTextTable(IList<Token> parameters)
		{
			// At least the table name and the action must be given. The action is uppercased, so
			// create, Create and CREATE all take the creation path.
			if (parameters.Count >= 2)
			{
				FulltextIndex ftIndex = null;

				ObjectName fulltextTableName = null;

				Token paramToken = GetParameterByNameOrIndex(parameters, "@tabname", 0);
				if (paramToken != null)
				{
					fulltextTableName = new ObjectName(GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false));
				}

				paramToken = GetParameterByNameOrIndex(parameters, "@action", 1);
				if (paramToken != null)
				{
					string strActionVal = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false).ToUpperInvariant();
					if (strActionVal == "CREATE")
					{
						ftIndex = new FulltextIndex(m_source.DataObjectsStore);
						ftIndex.TableName = fulltextTableName;

						// Catalog and key index come from positions 2 and 3 through
						// SetFullTextIndexParams. The new index starts disabled until an activate
						// call or a column add enables it.
						SetFullTextIndexParams(ftIndex, parameters);

						// disabled by default
						ftIndex.IsEnabled = false;
						m_source.DataObjectsStore.AddDataObject(ftIndex);
					}
					else
					{
						if (fulltextTableName != null)
						{
							// Every other action works on an existing index, found among the
							// table's full-text index sub-objects with the default parent schema
							// applied. It is used only when exactly one is found; with no table
							// name or no single match, the action is ignored.
							List<DataObject> list = m_source.DataObjectsStore.FindAllSubObjectsWithDefaultParentSchema(SqlTypes.FulltextIndex, fulltextTableName, true);
							if (list.Count == 1)
							{
								ftIndex = list[0] as FulltextIndex;
							}
						}

						if (ftIndex != null)
						{
							switch (strActionVal)
							{
								case FULLTEXT_ACTION_DROP:
									// Dropping is passed to DropStatementLoader.DropObject with
									// the table name rather than removing ftIndex directly.
									DropStatementLoader.DropObject(m_source, SqlTypes.FulltextIndex, fulltextTableName);
									break;

								case FULLTEXT_ACTION_ACTIVATE:
									ftIndex.IsEnabled = true;
									break;

								case FULLTEXT_ACTION_DEACTIVATE:
									ftIndex.IsEnabled = false;
									break;

								case FULLTEXT_ACTION_START_CHANGE_TRACKING:
									// Change tracking is stored as a one-letter state: "A" after a
									// start and "O" after a stop.
									ftIndex.ChangeTrackingState = "A";
									break;

								case FULLTEXT_ACTION_STOP_CHANGE_TRACKING:
									ftIndex.ChangeTrackingState = "O";
									break;

								case FULLTEXT_ACTION_UPDATE_INDEX:
								// Both update actions read the catalog and key name again, so a
								// call that supplies them replaces the stored values. Actions not
								// listed here are ignored.
								case FULLTEXT_ACTION_BACKGROUND_UPDATE_INDEX:
									SetFullTextIndexParams(ftIndex, parameters);
									break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the full text index parameters.
		/// </summary>
		/// <param name="index">The index object.</param>
		/// <param name="parameters">The parameters.</param>
		private static void SetFullTextIndexParams(FulltextIndex index, IList<Token> parameters)
		{
			// The catalog is read when there are at least three arguments, and the key index only
			// when there are exactly four. For example, 'T', 'create', 'Cat', 'PK_T' sets both,
			// while 'T', 'create', 'Cat' sets only the catalog and leaves UniqueIndexName as it
			// was. Named arguments count toward these totals too.
			if (index == null)
			{
				return;
			}

			if (parameters.Count >= 3)
			{
				Token paramToken = GetParameterByNameOrIndex(parameters, "@ftcat", 2);
				if (paramToken != null)
				{
					string strVal = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
					index.FullTextCatalogName = strVal;
				}
			}
			if (parameters.Count == 4)
			{
				Token paramToken = GetParameterByNameOrIndex(parameters, "@keyname", 3);
				if (paramToken != null)
				{
					string strVal = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
					index.UniqueIndexName = strVal;
				}
			}
		}

		/// <summary>
		/// Parses the fulltext catalog script.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		private void ParseFullTextCatalog(IList<Token> parameters)
		{
			// A catalog name and an action are both required. The action is lowercased for the
			// create check and uppercased for the switch, so letter case in the script does not
			// matter.
			if (parameters.Count >= 2)
			{
				FulltextCatalog ftCatalog;

				ObjectName fulltextCatalogName = null;

				Token paramToken = GetParameterByNameOrIndex(parameters, "@ftcat", 0);
				if (paramToken != null)
				{
					fulltextCatalogName = new ObjectName(GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false));
				}

				paramToken = GetParameterByNameOrIndex(parameters, "@action", 1);
				if (paramToken != null && fulltextCatalogName != null)
				{
					string strActionVal = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false).ToLower();
					if (strActionVal == "create")
					{
						ftCatalog = new FulltextCatalog(m_source.DataObjectsStore);
						// Only the Name part of the ObjectName is kept, so any qualifier written
						// before the catalog name is dropped.
						ftCatalog.Name = fulltextCatalogName.Name;
						ftCatalog.Id = GeneratingHelper.GetNextId(SqlTypes.FulltextCatalog);

						// The path is read only when exactly three arguments were given.
						if (parameters.Count == 3)
						{
							paramToken = GetParameterByNameOrIndex(parameters, "@path", 2);
							if (paramToken != null)
							{
								string strVal = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
								ftCatalog.FulltextCatalogPath = strVal;
							}
						}
						m_source.DataObjectsStore.AddDataObject(ftCatalog);
					}
					else
					{
						// An existing catalog is found by name with a null schema. Drop is the
						// only other action handled, and any other action leaves the catalog
						// unchanged.
						ftCatalog = m_source.DataObjectsStore.FindObject(SqlTypes.FulltextCatalog, null, fulltextCatalogName.Name) as FulltextCatalog;
						if (ftCatalog != null)
						{
							switch (strActionVal.ToUpperInvariant())
							{
								case FULLTEXT_ACTION_DROP:
									DropStatementLoader.DropObject(m_source, SqlTypes.FulltextCatalog, fulltextCatalogName);
									break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Parses the fulltext column script.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		private void ParseFullTextColumn(IList<Token> parameters)
		{
			// Argument positions are table 0, column 1, action 2, language 3 and type column 4, so
			// table, column and action must all be given. The index is resolved before the action
			// is read and must be the table's single full-text index.
			if (parameters.Count >= 3)
			{
				FulltextIndex ftIndex = null;

				ObjectName fulltextTableName = null;

				Token paramToken = GetParameterByNameOrIndex(parameters, "@tabname", 0);
				if (paramToken != null)
				{
					fulltextTableName = new ObjectName(GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false));
				}

				List<DataObject> list = m_source.DataObjectsStore.FindAllSubObjectsWithDefaultParentSchema(SqlTypes.FulltextIndex, fulltextTableName, true);
				if (list.Count == 1)
				{
					ftIndex = list[0] as FulltextIndex;
				}

				paramToken = GetParameterByNameOrIndex(parameters, "@action", 2);
				if (ftIndex != null && paramToken != null)
				{
					string strActionVal = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false).ToLower();
					if (strActionVal == "add")
					{
						FulltextIndexColumn column = new FulltextIndexColumn(m_source.DataObjectsStore);
						paramToken = GetParameterByNameOrIndex(parameters, "@colname", 1);
						if (paramToken != null)
						{
							column.ColumnName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
						}

						// An empty column name ends the call with no change to the index.
						if (string.IsNullOrEmpty(column.ColumnName))
						{
							return;
						}

						// Language and type column are read only when there are four or more
						// arguments. Empty values are skipped, so the column keeps its defaults.
						if (parameters.Count >= 4)
						{
							paramToken = GetParameterByNameOrIndex(parameters, "@language", 3);
							if (paramToken != null)
							{
								string strLangName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
								if (!string.IsNullOrEmpty(strLangName))
								{
									// The language name is mapped to a numeric id by
									// GeneratingHelper.GetFullTextLanguageId.
									column.LanguageId = GeneratingHelper.GetFullTextLanguageId(strLangName);
								}
							}

							paramToken = GetParameterByNameOrIndex(parameters, "@type_colname", 4);
							if (paramToken != null)
							{
								string strTypeColumnName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
								if (!string.IsNullOrEmpty(strTypeColumnName))
								{
									column.TypeColumnName = strTypeColumnName;
								}
							}
						}

						// Adding a column also enables the index, undoing the disabled state set
						// when it was created.
						ftIndex.IsEnabled = true;
						ftIndex.Columns.Add(column);
					}
					else if (strActionVal == "drop")
					{
						string colname = null;
						paramToken = GetParameterByNameOrIndex(parameters, "@colname", 1);
						if (paramToken != null)
						{
							colname = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
						}

						if (string.IsNullOrEmpty(colname))
						{
							return;
						}

						// Every column that GetColoumnsByName returns for the name is removed, so
						// duplicates under one name all go. An unknown name removes nothing.
						foreach (FulltextIndexColumn column in ftIndex.GetColoumnsByName(colname))
						{
							ftIndex.Columns.Remove(column);
						}
					}
				}
			}
		}

		/// <summary>
		/// Parses the BindDefault script.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		/// <param name="isDefault">if set to <c>true</c> [is default].</param>
		/// <param name="isUnbind">if set to <c>true</c> [is unbind].</param>
		private void ParseBindDefault(IList<Token> parameters, bool isDefault, bool isUnbind)
		{
			// The first argument is the default or rule name, and its parameter name depends on
			// isDefault. Without it nothing happens. When binding, @objname at position 1 is also
			// required and the temporary bind object is stored.
			TempBindObject bindObj = new TempBindObject(m_source.DataObjectsStore);

			string strDIParamName = isDefault ? "@defname" : "@rulename";
			Token paramToken = GetParameterByNameOrIndex(parameters, strDIParamName, 0);
			if (paramToken != null)
			{
				bindObj.DefaultName = new ObjectName(GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false));
				// SetIsBindDefault records which of the two kinds this bind object describes.
				bindObj.SetIsBindDefault(isDefault);
			}
			else
			{
				return;
			}

			// When unbinding, @objname is optional, and any value read here is overwritten below
			// by the position 0 name.
			paramToken = GetParameterByNameOrIndex(parameters, "@objname", 1);
			if (paramToken != null)
			{
				bindObj.ObjectName = new ObjectName(GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false));
			}
			else if (!isUnbind)
			{
				return;
			}

			if (!isUnbind)
			{
				m_source.DataObjectsStore.AddDataObject(bindObj);
			}
			else
			{
				// Unbinding uses the position 0 value as the name to look up. For defaults it
				// moves from DefaultName into ObjectName and DefaultName is cleared; for rules,
				// RuleName is moved and cleared the same way.
				if (isDefault)
				{
					bindObj.ObjectName = bindObj.DefaultName;
					bindObj.DefaultName = null;
				}
				else
				{
					bindObj.ObjectName = bindObj.RuleName;
					bindObj.RuleName = null;
				}

				// A found object is removed from the store. When none is found,
				// NotFoundObjectWithSchema is saved with the full name, its schema and its bare
				// name.
				DataObject bindableObject = m_source.DataObjectsStore.FindObjectNamed(bindObj.ObjectName);
				if (bindableObject == null)
				{
					m_source.DataObjectsStore.SaveError(Resources.NotFoundObjectWithSchema, bindObj.ObjectName, bindObj.ObjectName.SchemaName, bindObj.ObjectName.Name);
					return;
				}

				m_source.DataObjectsStore.RemoveDataObject(bindableObject);
			}
		}

		/// <summary>
		/// Parses the AddRoleMember.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		private void ParseAddRoleMember(IList<Token> parameters)
		{
			// Exactly two arguments are required, and any other count makes the call do nothing.
			// Both role and member must be non-empty.
			if (parameters.Count == 2)
			{
				RoleMember rm = null;

				Token paramToken = GetParameterByNameOrIndex(parameters, "@rolename", 0);
				if (paramToken != null)
				{
					string strVal = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
					if (!string.IsNullOrEmpty(strVal))
					{
						rm = new RoleMember(m_source.DataObjectsStore);
						rm.RolePrincipalName = strVal;
					}
				}

				if (rm != null)
				{
					paramToken = GetParameterByNameOrIndex(parameters, "@membername", 1);
					if (paramToken != null)
					{
						string strVal = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
						if (!string.IsNullOrEmpty(strVal))
						{
							rm.MemberPrincipalName = strVal;

							rm.Id = GeneratingHelper.GetNextId(SqlTypes.RoleMember);
							// The record is named after the role, so several members of one role
							// share a Name and differ only in MemberPrincipalName.
							rm.Name = rm.RolePrincipalName;
							m_source.DataObjectsStore.AddDataObject(rm);
						}
					}
				}
			}
		}

		/// <summary>
		/// Parses the AddAppRole.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		private void ParseAddAppRole(IList<Token> parameters)
		{
			// Only the role name is read, and later arguments are not used. The principal gets
			// type "A", a schema name equal to its own name, and an id from the AppRole sequence.
			Token paramToken = GetParameterByNameOrIndex(parameters, "@rolename", 0);
			if (paramToken != null)
			{
				string strVal1 = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
				if (!string.IsNullOrEmpty(strVal1))
				{
					Principal principal = new Principal(m_source.DataObjectsStore);
					principal.Name = strVal1;
					principal.PrincipalType = "A";
					principal.SchemaName = principal.Name;
					principal.Id = GeneratingHelper.GetNextId(SqlTypes.AppRole);

					m_source.DataObjectsStore.AddDataObject(principal);
				}
			}
		}

		/// <summary>
		/// Parses the AddRole.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		private void ParseAddRole(IList<Token> parameters)
		{
			Principal principal = new Principal(m_source.DataObjectsStore);

			Token paramToken = GetParameterByNameOrIndex(parameters, "@rolename", 0);
			// A missing or empty role name ends the call, and the principal created above is never
			// stored.
			if (paramToken == null)
			{
				return;
			}

			string strName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			if (string.IsNullOrEmpty(strName))
			{
				return;
			}

			principal.Name = strName;

			paramToken = GetParameterByNameOrIndex(parameters, "@ownername", 1);
			// The owner is the raw argument text, unquoted, not run through the expression
			// helpers. Without an owner argument, the source's current user is used.
			principal.OwningPrincipalName = paramToken == null ? m_source.CurrentUser : StringHelper.ExtractQuoteString(paramToken.Text);

			// Role principals get type "R" and ids from the Role sequence.
			principal.PrincipalType = "R";
			principal.Id = GeneratingHelper.GetNextId(SqlTypes.Role);
			m_source.DataObjectsStore.AddDataObject(principal);
		}

		/// <summary>
		/// Parses the GrantDbAccess.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		private void ParseGrantDbAccess(IList<Token> parameters)
		{
			// Uses ParseUser, as sp_adduser does. The flag changes how the name in the database is
			// chosen and skips the group argument.
			ParseUser(parameters, true);
		}

		/// <summary>
		/// Parses the AddUser.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		private void ParseAddUser(IList<Token> parameters)
		{
			ParseUser(parameters, false);
		}

		/// <summary>
		/// Parses the SetTriggerOrder.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		private void ParseSetTriggerOrder(IList<Token> parameters)
		{
			// Trigger name, order and statement type are all required, and the first one missing
			// ends the call before anything is stored. @namespace is optional. All values are kept
			// as text on a temporary order object.
			TempTriggerOrderObject order = new TempTriggerOrderObject(m_source.DataObjectsStore);

			Token paramToken = GetParameterByNameOrIndex(parameters, "@triggername", 0);
			if (paramToken != null)
			{
				order.TriggerName = new ObjectName(GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false));
			}
			else
			{
				return;
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@order", 1);
			if (paramToken != null)
			{
				order.Order = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}
			else
			{
				return;
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@stmttype", 2);
			if (paramToken != null)
			{
				order.StatementType = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}
			else
			{
				return;
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@namespace", 3);
			if (paramToken != null)
			{
				order.TriggerNamespace = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
			}

			m_source.DataObjectsStore.AddDataObject(order);
		}

		/// <summary>
		/// Parses the ExecuteSql script.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		private void ParseExecuteSql(IList<Token> parameters)
		{
			// Both lookups use position 0, so a positional first argument is found by the first
			// call. The second call only adds the @statement spelling for a named argument.
			Token paramToken = GetParameterByNameOrIndex(parameters, "@stmt", 0) ?? GetParameterByNameOrIndex(parameters, "@statement", 0);
			string exeSql;
			if (paramToken != null)
			{
				VariableHelper helper = new VariableHelper(m_source.DataObjectsStore);
				// VariableHelper works out the expression's string using the store, and a null
				// result becomes empty text.
				exeSql = helper.GetExpressionValue(paramToken as NonterminalToken) ?? string.Empty;
			}
			else
			{
				return;
			}

			// The statement text is handed to ExecuteSqlLoader.ProcessExecSql with this source,
			// even when it is empty.
			ExecuteSqlLoader.ProcessExecSql(exeSql, m_source);
		}

		/// <summary>
		/// Source schema, source name and role name must all be given and non-empty, and any gap
		/// stops the call with nothing stored. These values are read from raw token text with
		/// ExtractQuoteString, not through the expression helpers.
		/// </summary>
		private void ParseCdcEnableTable(IList<Token> parameters)
		{
			// the @source_schema, @source_name and @role_name are must.
			if (parameters.Count < 3)
			{
				return;
			}

			CdcTable cdcTable = new CdcTable(m_source.DataObjectsStore);

			string str = null;
			Token paramToken = GetParameterByNameOrIndex(parameters, "@source_schema", 0);
			if (paramToken != null)
			{
				str = StringHelper.ExtractQuoteString(paramToken.Text);
			}
			// empty or null
			if (string.IsNullOrEmpty(str))
			{
				return;
			}
			cdcTable.Source_schema = str;
			// str is reset after each required value, so an absent next argument cannot reuse the
			// previous text.
			str = null;

			paramToken = GetParameterByNameOrIndex(parameters, "@source_name", 1);
			if (paramToken != null)
			{
				str = StringHelper.ExtractQuoteString(paramToken.Text);
			}
			// empty or null
			if (string.IsNullOrEmpty(str))
			{
				return;
			}
			cdcTable.Source_name = str;
			str = null;

			paramToken = GetParameterByNameOrIndex(parameters, "@role_name", 2);
			if (paramToken != null)
			{
				str = StringHelper.ExtractQuoteString(paramToken.Text);
			}
			// empty or null
			if (string.IsNullOrEmpty(str))
			{
				return;
			}
			cdcTable.Role_name = str;
			str = null;

			paramToken = GetParameterByNameOrIndex(parameters, "@capture_instance", 3);
			if (paramToken != null)
			{
				str = StringHelper.ExtractQuoteString(paramToken.Text);
			}
			// The capture instance is optional and may be stored as null.
			cdcTable.Capture_instance = str;

			paramToken = GetParameterByNameOrIndex(parameters, "@supports_net_changes", 4);
			if (paramToken != null)
			{
				str = paramToken.Text;
				if (!string.IsNullOrEmpty(str))
				{
					// Any integer above zero enables net changes, so 1 gives true and 0 gives
					// false. Text that is not an integer leaves the value unset.
					int netChanges;
					if (int.TryParse(StringHelper.ExtractQuoteString(str), out netChanges))
					{
						cdcTable.Supports_net_changes = netChanges > 0;
					}
				}
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@index_name", 5);
			if (paramToken != null)
			{
				str = StringHelper.ExtractQuoteString(paramToken.Text);
				if (!string.IsNullOrEmpty(str))
				{
					cdcTable.Index_name = str;
				}
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@captured_column_list", 6);
			if (paramToken != null)
			{
				str = StringHelper.ExtractQuoteString(paramToken.Text);
				if (!string.IsNullOrEmpty(str))
				{
					// The captured column list is handed whole to ProcessCapturedColumns on the
					// CDC table.
					cdcTable.ProcessCapturedColumns(str);
				}
			}

			paramToken = GetParameterByNameOrIndex(parameters, "@filegroup_name", 7);
			if (paramToken != null)
			{
				str = StringHelper.ExtractQuoteString(paramToken.Text);
				if (!string.IsNullOrEmpty(str))
				{
					cdcTable.Filegroup_name = str;
				}
			}
			// The CDC table takes its id from the Table sequence.
			cdcTable.Id = GeneratingHelper.GetNextId(SqlTypes.Table);
			m_source.DataObjectsStore.AddDataObject(cdcTable);
		}

		/// <summary>
		/// The capture instance at position 2 is read first and is required. The value all removes
		/// every CDC table entry of the source table, and any other value removes the single entry
		/// found under that name, if there is one.
		/// </summary>
		private void ParseCdcDisableTable(IList<Token> parameters)
		{
			// the @source_schema, @source_name and @capture_instance are must.
			if (parameters.Count < 3)
			{
				return;
			}

			string str = null;
			Token paramToken = GetParameterByNameOrIndex(parameters, "@capture_instance", 2);
			if (paramToken != null)
			{
				str = StringHelper.ExtractQuoteString(paramToken.Text);
			}
			// empty or null
			if (string.IsNullOrEmpty(str))
			{
				return;
			}
			string captureInstance = str;
			str = null;

			// The comparison with "all" is done by m_source.EqualsString. Schema and name are
			// needed only on this path.
			if (m_source.EqualsString(captureInstance, "all"))
			{
				paramToken = GetParameterByNameOrIndex(parameters, "@source_schema", 0);
				if (paramToken != null)
				{
					str = StringHelper.ExtractQuoteString(paramToken.Text);
				}
				// empty or null
				if (string.IsNullOrEmpty(str))
				{
					return;
				}
				string strSchema = str;
				str = null;

				paramToken = GetParameterByNameOrIndex(parameters, "@source_name", 1);
				if (paramToken != null)
				{
					str = StringHelper.ExtractQuoteString(paramToken.Text);
				}
				// empty or null
				if (string.IsNullOrEmpty(str))
				{
					return;
				}
				string strName = str;

				ObjectName tableName = new ObjectName();
				tableName.SchemaName = strSchema;
				tableName.Name = strName;

				// Every CdcTable sub-object of schema.name is removed, and finding none changes
				// nothing.
				List<DataObject> list = m_source.DataObjectsStore.FindAllSubObjects(SqlTypes.CdcTable, tableName, true);
				foreach (DataObject d in list)
				{
					m_source.DataObjectsStore.RemoveDataObject(d);
				}
			}
			else
			{
				DataObject dbObj = m_source.DataObjectsStore.FindObject(SqlTypes.CdcTable, captureInstance);
				if (dbObj != null)
				{
					m_source.DataObjectsStore.RemoveDataObject(dbObj);
				}
			}
		}

		/// <summary>
		/// Parses the User or DbAccess script.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		/// <param name="isDbAccess">if set to <c>true</c> [is db access].</param>
		private void ParseUser(IList<Token> parameters, bool isDbAccess)
		{
			// A non-empty login name at position 0 is required, and nothing is stored without it.
			Principal prin = null;

			Token paramToken = GetParameterByNameOrIndex(parameters, "@loginame", 0);
			if (paramToken != null)
			{
				string strVal = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
				if (!string.IsNullOrEmpty(strVal))
				{
					prin = new Principal(m_source.DataObjectsStore);
					prin.LoginName = strVal;
				}
			}

			if (prin != null)
			{
				paramToken = GetParameterByNameOrIndex(parameters, "@name_in_db", 1);
				bool needSetLogName = isDbAccess;

				if (paramToken != null)
				{
					Token nextToken = ParsedTreeHelper.GetNextToken(paramToken);
					// For grant db access, the login name is still used when the token following
					// the found expression is EQUAL; otherwise the given name stands.
					needSetLogName = isDbAccess && nextToken != null && nextToken.Symbol.Index == (int)MSSQLTokens.EQUAL;
				}

				// With no name argument, or when needSetLogName is true, the login name is used;
				// otherwise the argument's raw text is used, unquoted.
				prin.Name = paramToken == null || needSetLogName ? prin.LoginName : StringHelper.ExtractQuoteString(paramToken.Text);
				if (!isDbAccess)
				{
					paramToken = GetParameterByNameOrIndex(parameters, "@grpname", 2);
					// Only the add-user path reads @grpname. It becomes the owning principal, or
					// an empty string when absent.
					prin.OwningPrincipalName = paramToken == null ? string.Empty : StringHelper.ExtractQuoteString(paramToken.Text);
				}
				prin.PrincipalType = "S";
				prin.SchemaName = prin.Name;
				// GetCommonId gives one id for both user and schema, and the schema below reuses
				// it as its own id and as its principal id.
				prin.Id = GeneratingHelper.GetCommonId(SqlTypes.User, SqlTypes.Schema);
				m_source.DataObjectsStore.AddDataObject(prin);

				// Each user also gets a schema of the same name owned by that user, stored right
				// after the principal.
				Schema schema = new Schema(m_source.DataObjectsStore);
				schema.Id = prin.Id;
				schema.Name = prin.Name;
				schema.PrincipalId = prin.Id;
				schema.PrincipalName = prin.Name;

				m_source.DataObjectsStore.AddDataObject(schema);
			}
		}
	}
}

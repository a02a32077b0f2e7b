/*
 * Provides the editor-facing operations of the autocomplete engine: tooltips, keyword recasing,
 * closing-character handling, SQL object lookup and statement bounds for a cursor position. Most
 * public methods take a tab key and a Location and follow the same path. They resolve the tab with
 * GetTab and read the text and its start location with GetText. They then pass a clone of the
 * location to SplitByStatementHelper.GetTerminalTokensForGoBlock and work on the current GO
 * block's terminal tokens. Changes to the editor go out only through the InsertTextRange,
 * DeleteTextRange, SetCursor and GetTextRange delegates, and each method checks some of these for
 * null before using them. ProcessCurrentStatement turns a generic parsed Statement into a specific
 * statement subclass based on its first keywords.
 */
using SelsaRen.Common.Formatting.Autocomplete.Enums;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.GeneratedParser;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ObjectService;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Constants;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.MsSQL.Base;
using SelsaRen.Common.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Exceptions;
using SelsaRen.Common.Scripting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using Variable = SelsaRen.Common.Formatting.Autocomplete.Types.Variable;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Autocomplete
{
	/// <summary>
	/// The main class that provides all the functionality needed for autocomplete.
	/// </summary>
	public sealed partial class Autocomplete : IDisposable
	{
		#region Public methods

		/// <summary>
		/// Gets tool tip text for the specified location.
		/// </summary>
		/// <param name="tabKey">Tab key.</param>
		/// <param name="inLocation">Location of the object without alias or variable.</param>
		public string[] GetObjectToolTip(object tabKey, Location inLocation)
		{
			// Tries several sources in order and returns the first hit. A variable under the
			// cursor is matched first against the current procedure's parameters, then against the
			// tab's declared variables. After that comes a database-qualified name, then metadata
			// objects with columns, and last the script objects of an AutoCompleteTab2. An unknown
			// tab returns null before inLocation is checked, so a null location with an unknown
			// tab does not throw.
			FormattingLogger.Instance.Info("Getting object tooltip");
			BaseAutoCompleteTab tab = GetTab(tabKey);
			if (tab == null)
			{
				return null;
			}

			if (inLocation == null)
			{
				throw new ArgumentNullException("inLocation");
			}

			string connectionString = tab.CurrentConnection;

			string useDatabase = tab.GetUseDatabase(inLocation);

			Location textLocation;
			string text = GetText(tabKey, inLocation, out textLocation);

			// The splitter and the later name lookups get this clone, not the caller's inLocation.
			Location location = inLocation.Clone();
			SplitByGoResult splitByGoResult =
				SplitByStatementHelper.GetTerminalTokensForGoBlock(text, location, textLocation);

			// Without a current terminal there is no variable name, and the lookup goes straight
			// to object names.
			string variableName = splitByGoResult.CurrentTerminal == null ? null : GetCurrentVariableName(splitByGoResult.CurrentTerminal, location);
			if (!string.IsNullOrEmpty(variableName))
			{
				DbDescription dbDescription = DatabaseConnectionManager.GetDatabaseDescription(connectionString, useDatabase);
				// A procedure parameter takes priority over a declared variable of the same name.
				// The parameter match uses the default ordinal, case-sensitive string.Equals,
				// while the variable match below follows the database's case sensitivity.
				ObjectName sqlProcedureName = GetProcedureName(text, textLocation, splitByGoResult);
				if (sqlProcedureName != null)
				{
					SqlProcedure sqlProcedure = FindSqlObjectForToolTip(
						sqlProcedureName,
						connectionString,
						useDatabase,
						SqlTypes.Procedure) as SqlProcedure;

					if (sqlProcedure != null)
					{
						foreach (SqlParameter parameter in sqlProcedure.Parameters)
						{
							if (string.Equals(parameter.Name, variableName))
							{
								return ToolTipHelper.GetParameterToolTip(parameter);
							}
						}
					}
				}

				List<Variable> variables = tab.GetVariables(inLocation);

				Variable foundVariable = null;
				foreach (Variable variable in variables)
				{
					// Only dbDescription decides the comparison. In a case-insensitive database
					// the variable "@ID" matches a cursor name "@Id"; in a case-sensitive one it
					// does not.
					StringComparison comparison =
						dbDescription.IsCaseInsensitive ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture;
					if (string.Equals(variable.Name, variableName, comparison))
					{
						foundVariable = variable;
						break;
					}
				}

				if (foundVariable != null)
				{
					return ToolTipHelper.GetVariableToolTip(foundVariable);
				}
			}

			ObjectName currentObjectName = GetCurrentObjectName(
					splitByGoResult.CurrentGoBlockTerminals, location);

			if (currentObjectName != null)
			{
				// When a database token was parsed, the Name field holds the database name. It is
				// moved into DatabaseName and Name is cleared so the lookup targets the database
				// itself.
				if (!string.IsNullOrEmpty(currentObjectName.DatabaseToken))
				{
					currentObjectName.DatabaseName = currentObjectName.Name;
					currentObjectName.Name = string.Empty;
					DbDescription dbDescription =
						DatabaseConnectionManager.GetDatabaseDescription(
							connectionString,
							 currentObjectName.DatabaseName);
					// An empty description name means the database could not be described for this
					// connection, so no tooltip is produced.
					if (string.IsNullOrEmpty(dbDescription.Name))
					{
						return null;
					}
					Scripting.Scripting scripting = SqlObjectHelper.GetScripting(currentObjectName, dbDescription, this);
					return ToolTipHelper.GetDatabaseToolTip(SqlObjectHelper.FindDatabaseObject(currentObjectName, scripting, this), dbDescription.Name);
				}

				AutoCompleteTab2 autocompleteTab2 = tab as AutoCompleteTab2;

				// The script-object search below runs only when this metadata lookup returns null
				// or an empty array.
				string[] foundTooltip = GetObjectToolTip(
					currentObjectName,
					connectionString,
					useDatabase,
					SqlTypes.ObjectWithColumns);

				if (foundTooltip != null && foundTooltip.Length > 0)
				{
					return foundTooltip;
				}
				else
				{
					if (autocompleteTab2 != null)
					{
						// An empty script object list ends the search with null.
						if (autocompleteTab2.ScriptObjects.Count == 0)
						{
							return null;
						}

						// Each stored item is resolved through FindItem with an
						// ObjectItemEqualityComparer. Name and schema are then compared ordinally
						// and case-sensitively, and the first match is the one returned.
						for (int i = 0; i < autocompleteTab2.ScriptObjects.Count; i++)
						{
							ScriptObjectItem item = autocompleteTab2.ScriptObjects[i] as ScriptObjectItem;

							ObjectItem scriptObject =
								autocompleteTab2.ScriptObjects.FindItem(item, new ObjectItemEqualityComparer());

							if (string.Equals(scriptObject.Name, currentObjectName.Name)
							    && string.Equals(scriptObject.Schema, currentObjectName.SchemaName))
							{
								return ToolTipHelper.GetTableViewToolTip(scriptObject);
							}
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Suppress procession of new text changes.
		/// Useful for asynchronous text changes e.g. when synchronizing query designer.
		/// </summary>
		/// <param name="tabKey">Tab key</param>
		public void SuppressProcessNewTextChanges(object tabKey)
		{
			// Forwards to the tab; an unknown tab key makes the call a no-op.
			BaseAutoCompleteTab tab = GetTab(tabKey);
			if (tab == null)
			{
				return;
			}

			tab.SuppressProcessNewTextChanges();
		}

		/// <summary>
		/// Resume procession of new text changes.
		/// Useful for asynchronous text changes e.g. when synchronizing query designer.
		/// </summary>
		/// <param name="tabKey">Tab key</param>
		public void ResumeProcessNewTextChanges(object tabKey)
		{
			// Forwards to the tab; an unknown tab key makes the call a no-op, like
			// SuppressProcessNewTextChanges.
			BaseAutoCompleteTab tab = GetTab(tabKey);
			if (tab == null)
			{
				return;
			}

			tab.ResumeProcessNewTextChanges();
		}

		/// <summary>
		/// Gets loaded databases.
		/// </summary>
		/// <returns>Loaded databases for all connections</returns>
		public ReadOnlyCollection<DatabaseInfo> GetLoadedDatabases()
		{
			// Wraps the manager's list in a read-only view, so callers cannot add or remove
			// entries through it.
			return DatabaseConnectionManager.LoadedDatabases.AsReadOnly();
		}

		/// <summary>
		/// Gets all databases except system databases.
		/// </summary>
		/// <returns>All databases for all connections.</returns>
		public ReadOnlyCollection<ServerInfo> GetAllDatabases()
		{
			// Wraps the manager's list in a read-only view, like GetLoadedDatabases.
			return DatabaseConnectionManager.AllDatabases.AsReadOnly();
		}

		/// <summary>
		/// Format keyword at the specified location.
		/// </summary>
		/// <param name="tabKey">Tab key.</param>
		/// <param name="inLocation">Location of keyword</param>
		public void FormatKeyword(object tabKey, Location inLocation)
		{
			// Recases the keyword under the cursor following Options.KeywordCaseType. The keyword
			// is replaced only if the grammar accepts its symbol at that parser position and the
			// cased text differs from the current text.
			if (GetTab(tabKey) == null)
			{
				return;
			}

			if (inLocation == null)
			{
				throw new ArgumentNullException("inLocation");
			}

			Location textLocation;
			string text = GetText(tabKey, inLocation, out textLocation);

			Location location = inLocation.Clone();
			SplitByGoResult splitByGoResult =
				SplitByStatementHelper.GetTerminalTokensForGoBlock(text, location, textLocation);

			TerminalToken terminalToken = splitByGoResult.CurrentTerminal;
			if (terminalToken == null)
			{
				return;
			}

			// Parsing the whole GO block is needed before the previous statement and its text can
			// be found for building the parser context.
			ParseTerminals(splitByGoResult.CurrentGoBlockAllTerminals, splitByGoResult);

			Statement previousStatement = null;
			SplitByStatementResult previousStatementResult = new SplitByStatementResult();

			GetPreviousAndCurrentStatementForFormatingKeywords(
				textLocation,
				splitByGoResult,
				ref previousStatement,
				previousStatementResult);

			List<string> list = new List<string>();
			List<Statement> currentStatements = new List<Statement>();
			List<Statement> previousStatements = new List<Statement>();

			AnalyzeStatements(
				new AnalyzeStatementsParameters(splitByGoResult, previousStatementResult, list, currentStatements, previousStatements));		

			// The collected statement texts in list are what GetParserContextDefinition parses
			// into the parser stack used below.
			AddStatementsText(text, textLocation, previousStatementResult, list);

			Helpers.ParserContextAnalyzer.ParserStack stack;
			Helpers.ParserContextAnalyzer.ParserContextDefinition parserContextDefinition;
			IList<TerminalToken> allTerminalTokens;

			GetParserContextDefinition(list, out stack, out parserContextDefinition, out allTerminalTokens);


			int stackCount = parserContextDefinition.ContextDefinitions.Count;
			// If the grammar does not accept this symbol as a keyword at this stack position, for
			// example where the word acts as an identifier, the text is left untouched.
			bool allowedKeyword = GrammarParserHelper.AllowedKeyword(stack, terminalToken.Symbol.Index);
			if (!allowedKeyword)
			{
				return;
			}

			string insertingText = GrammarParserHelper.GetCasedKeyword(terminalToken.Symbol.Index, Options.KeywordCaseType);

			// The ordinal comparison means a case-only difference, such as "select" against
			// "SELECT", counts as a change to apply.
			if (!string.IsNullOrEmpty(insertingText) && !string.Equals(insertingText, terminalToken.Text, StringComparison.Ordinal))
			{
				if (DeleteTextRange != null)
				{
                    // The end of the old token is found by advancing from its start over
                    // insertingText. For "select" at column 5 this gives column 11, which covers
                    // the old token when both texts have the same characters apart from case.
                    Location toLocation = new Location(terminalToken.Location);
                    char lastSymbol = '\0';
                    toLocation.ProcessText(insertingText, ref lastSymbol);
					// The deletion runs before the insertion so that both use the same unshifted
					// start location of the token.
					DeleteTextRange(tabKey, new Location(terminalToken.Location), toLocation);
				}

				if (InsertTextRange != null)
				{
					// Inserts at the token start, the spot just cleared by the deletion above.
					InsertTextRange(tabKey, new Location(terminalToken.Location), insertingText);
				}
			}
		}

		/// <summary>
		/// Insert the specified closing characters at the specified position.
		/// </summary>
		/// <param name="tabKey">Tab key.</param>
		/// <param name="inLocation">Location of closing characters</param>
		/// <param name="closingCharacters">Closing characters</param>
		public void InsertClosingCharacter(object tabKey, Location inLocation, string closingCharacters)
		{
			// Nothing happens unless both delegates are assigned. After inserting, the cursor is
			// set back to inLocation, so it sits before the inserted closing characters.
			if (InsertTextRange != null && SetCursor != null)
			{
				InsertTextRange(tabKey, inLocation, closingCharacters);
				SetCursor(tabKey, inLocation);
			}
		}

		/// <summary>
        /// Determines the type of current terminal token.
		/// </summary>
		/// <param name="tabKey">Tab key</param>
		/// <param name="inLocation">Location</param>
		/// <returns>Type of current terminal token (comment, string or other)</returns>
        public TokenType CurrentTerminalIsCommentOrString(object tabKey, Location inLocation)
		{
			// Unlike the other methods, this one does not look up the tab, so an unknown tab key
			// does not short-circuit it.
			if (inLocation == null)
			{
				throw new ArgumentNullException("inLocation");
			}

			Location textLocation;
			string text = GetText(tabKey, inLocation, out textLocation);

			Location location = inLocation.Clone();
			SplitByGoResult splitByGoResult =
				SplitByStatementHelper.GetTerminalTokensForGoBlock(text, location, textLocation);

			TerminalToken currentTerminal = splitByGoResult.CurrentTerminal;
			if (currentTerminal == null)
			{
				return TokenType.Other;
			}

			if (currentTerminal.Text.StartsWith("/*", StringComparison.Ordinal) ||
			    (currentTerminal.Text.StartsWith("--", StringComparison.Ordinal)))
			{
				return TokenType.Comment;
			}
			else if (currentTerminal.Text.StartsWith("'", StringComparison.Ordinal))
			{
				return TokenType.String;
			}

            return TokenType.Other;
		}

		/// <summary>
		/// Suppress text insertion when inserting closing characters.
		/// </summary>
		/// <param name="tabKey">Tab key.</param>
		/// <param name="inLocation">Start location of new text</param>
		/// <param name="closingCharacters">Closing characters</param>
		/// <param name="lastSymbol">Last inserted character</param>
		/// <returns><c>true</c> if it's needed to suppress text insertion, otherwise <c>false</c></returns>
		public bool SuppressClosingCharacters(object tabKey, Location inLocation, string closingCharacters, char lastSymbol)
		{
			// Runs only when GetTextRange is assigned; otherwise it returns false and the caller
			// does not suppress insertion.
			if (GetTextRange != null)
			{
				if (inLocation == null)
				{
					throw new ArgumentNullException("inLocation");
				}

				// Computes the range that closingCharacters would occupy from inLocation. It then
				// reads that range from the editor to see whether those exact characters are
				// already there.
				Location endLocation = inLocation.Clone();
				endLocation.ProcessText(closingCharacters, ref lastSymbol);
				string foundText = GetTextRange(tabKey, inLocation, endLocation);
				if (!string.IsNullOrEmpty(foundText) && foundText.Equals(closingCharacters))
				{
					// Continuing the example, endLocation moves back to column 10. The character
					// from column 9 to column 10 is deleted and the cursor is placed at column 10,
					// then true tells the caller to suppress its insertion.
					endLocation = new Location(endLocation.Line,
						endLocation.Column - 1);

					DeleteTextRange(tabKey, new Location(endLocation.Line, endLocation.Column - 1), endLocation);
					SetCursor(tabKey, endLocation);
					return true;
				}
			}

			return false;
		}

		public bool SuppressClosingBrackets(object tabKey, Location location, string closingChar, char lastSymbol)
		{
			// Runs only when GetTextRange is assigned; otherwise it returns false with the cursor
			// left unchanged.
			if (GetTextRange != null)
			{
				if (location == null)
				{
					throw new ArgumentNullException("inLocation");
				}

				// endLocationV1 is one column and one position to the right of location.
				// endLocationV2 starts at location and is advanced over closingChar only if
				// ProcessPair succeeds.
				Location endLocationV1 = location.Clone();
				endLocationV1.Column += 1;
				endLocationV1.Position += 1;
				Location endLocationV2 = location.Clone();

				// ProcessPair is called with the cursor already placed at endLocationV1.
				SetCursor(tabKey, endLocationV1);

				// On success the cursor ends after closingChar; for a one-character "]" at column
				// 7 that is column 8. On failure the cursor returns to the original location.
				if (ProcessPair(tabKey, endLocationV1))
				{
					endLocationV2.ProcessText(closingChar, ref lastSymbol);
					SetCursor(tabKey, endLocationV2);
					return true;
				}
				SetCursor(tabKey, location);
				return false;
			}
			return false;
		}

		/// <summary>
		/// Gets connection string for the specified tab.
		/// </summary>
		/// <param name="tabKey">Tab key.</param>
		/// <returns>Connection string for the specified tab.</returns>
        public string GetTabConnectionString(object tabKey)
		{
			BaseAutoCompleteTab tab = GetTab(tabKey);
			if (tab == null)
			{
				return null;
			}
			// An unknown tab key returns null rather than throwing.
			return tab.CurrentConnection;
		}

		/// <summary>
		/// Gets SQL object(table, view, procedure or function) from the specified location
		/// </summary>
		/// <param name="tabKey">Tab key</param>
		/// <param name="inLocation">Location</param>
		/// <param name="databaseContext">Current database of the specified SQL object</param>
		/// <returns>SQL object</returns>
        [CLSCompliant(false)]
        public object GetSqlObjectFromLocation(object tabKey, Location inLocation, ref string databaseContext)
        {
            // obj stays null unless a hint of a recognized type is selected. databaseContext keeps
            // the caller's value when the method returns early, before it is set from the hint
            // collection.
            object obj = null;
            BaseAutoCompleteTab tab = GetTab(tabKey);
            if (tab == null)
			{
				return null;
			}

			if (inLocation == null)
			{
				throw new ArgumentNullException("inLocation");
			}

			string connectionString = tab.CurrentConnection;
			string useDatabase = tab.GetUseDatabase(inLocation);

			Location textLocation;
			string text = GetText(tabKey, inLocation, out textLocation);

			Location location = inLocation.Clone();
			SplitByGoResult splitByGoResult =
				SplitByStatementHelper.GetTerminalTokensForGoBlock(text, location, textLocation);

			// The empty-connection check comes after the text has been split; without a connection
			// no hints can be loaded.
			if (string.IsNullOrEmpty(connectionString))
			{
				return null;
			}

			try
			{
				// One deadline, Options.MaxWaitTime milliseconds from now, bounds both the initial
				// wait and the later filter update.
				DateTime waitUntil = DateTime.Now.AddMilliseconds(Options.MaxWaitTime);
				HintCollection hintCollection = new HintCollection(this, tabKey, waitUntil);
				hintCollection.SetUnderlyingText(GetUnderlyingText(splitByGoResult));
				TerminalToken terminalToken = splitByGoResult.CurrentTerminal;

				if (terminalToken != null)
				{
					// For an extended terminal, the text of the token up to the actual cursor
					// location becomes the partial-name filter. The character after it is passed
					// along, and hints are anchored at the token start instead of the cursor.
					if (SplitByStatementHelper.IsExtendedTerminal(terminalToken))
					{
						char followingChar;
						string terminalPartialText = TerminalsHelper.GetTerminalPartialText(terminalToken,
							splitByGoResult.ActualLocation,
							out followingChar);

						hintCollection.SetPartialNameText(terminalPartialText, followingChar);
						hintCollection.HintLocation = new Location(terminalToken.Location);
					}
				}

				if (hintCollection.HintLocation == null)
				{
					hintCollection.HintLocation = splitByGoResult.ActualLocation;
				}

				GenerateAutoHints(AutocompleteType.Manual, hintCollection, tabKey, text, textLocation, splitByGoResult, null, null);

				// The collection is registered before StartLoadCurrentDatabase, so it is known for
				// this tab while objects load.
				RegisterHintCollection(tabKey, hintCollection);

				// This is for async loading of objects
				hintCollection.StartLoadCurrentDatabase();

				// If the wait ends with no hints, the loaded sub-hint types and the filter are
				// reset to the defaults. The filter is then updated again within the time left
				// from the same deadline.
				if (hintCollection.WaitFor(GetTimeout(waitUntil)))
				{
					if (hintCollection.GetHints().Count == 0)
					{
						hintCollection.ClearLoadedSubHintType();
						hintCollection.Filter.Clear();
						AutoCompleteHelper.InitializeDefaultSubHintTypes(hintCollection);
						InitializeDefaultFilter(hintCollection, null, string.Empty, string.Empty, string.Empty);
						hintCollection.UpdateFilter(GetTimeout(waitUntil));
					}
				}

				// The collection's current database is the default context; a selected object,
				// column alias or database hint overrides it below.
				databaseContext = hintCollection.CurrentDatabaseName;

				IHint selectedHint = null;
				IHint selectedSchemaHint = null;
				foreach (IHint hint in hintCollection.GetHints())
				{
					// Brackets are removed from the token before the ordinal, case-sensitive
					// comparison, so "[Orders]" matches a hint displayed as "Orders". When several
					// hints match, the last one wins unless one of them is a schema hint.
					if (hint.DisplayName.Equals(terminalToken.Text.Replace("[","").Replace("]","")))
					{
						selectedHint = hint;

						if (selectedHint.HintType == HintType.Schema)
						{
							selectedSchemaHint = hint;
						}
					}
				}

				// Schema is a primary hint, all others are sub hints
				if (selectedSchemaHint != null)
				{
					selectedHint = selectedSchemaHint;
				}

				if (selectedHint is ObjectHint)
				{
					ObjectHint objectHint = selectedHint as ObjectHint;
					obj = objectHint.Object;
					// For an object hint, the context becomes the database the object was found
					// in.
					databaseContext = objectHint.DbDescription
						.Name;
				}

				if (selectedHint is ColumnAliasHint)
				{
					ColumnAliasHint columnAliasHint = selectedHint as ColumnAliasHint;
					obj = columnAliasHint.SqlColumn;
					databaseContext = columnAliasHint.Scripting.Description.Name;
				}

				// A parameter hint leaves databaseContext at the collection's current database.
				if (selectedHint is ParameterHint)
				{
					ParameterHint parameterHint = selectedHint as ParameterHint;
					obj = parameterHint.Parameter;
				}

				if (selectedHint is DatabaseHint)
				{
					// A database hint's object is the database description itself, so no enclosing
					// database context applies and null is returned in databaseContext.
					DatabaseHint databaseHint = selectedHint as DatabaseHint;
					obj = databaseHint.DbDescription;
					databaseContext = null;
				}
			}
			catch (Exception ex)
			{
				// Any exception is logged, not rethrown, and whatever obj holds at that point is
				// returned, usually null.
				FormattingLogger.Instance.Exception(ex);
			}

			return obj;
		}

		/// <summary>
		/// Gets SQL object (system function) from the specified location.
		/// </summary>
		/// <param name="tabKey">Tab key.</param>
		/// <param name="inLocation">Location in the text.</param>
		/// <returns>SQL object (system function) from the specified location.</returns>
		[CLSCompliant(false)]
		public SqlObject GetSqlObjectSystemFunction(object tabKey, Location inLocation)
		{
			// Looks up the object name under the cursor as a function in the tab's current
			// database and loads its script before returning it. An unknown tab returns null
			// before inLocation is checked.
			BaseAutoCompleteTab tab = GetTab(tabKey);
			if (tab == null)
			{
				return null;
			}

			if (inLocation == null)
			{
				throw new ArgumentNullException("inLocation");
			}

			string connectionString = tab.CurrentConnection;
			string useDatabase = tab.GetUseDatabase(inLocation);

			Location textLocation;
			string text = GetText(tabKey, inLocation, out textLocation);

			Location location = inLocation.Clone();
			SplitByGoResult splitByGoResult =
				SplitByStatementHelper.GetTerminalTokensForGoBlock(text, location, textLocation);

			ObjectName currentObjectName = GetCurrentObjectName(
					splitByGoResult.CurrentGoBlockTerminals, location);
			if (currentObjectName != null)
			{
				DbDescription dbDescription = DatabaseConnectionManager.GetDatabaseDescription(connectionString, useDatabase);

				// The scripting object is obtained before the default schema is filled in, so it
				// comes from the name as parsed.
				Scripting.Scripting scripting = SqlObjectHelper.GetScripting(currentObjectName, dbDescription, this);

				// A name without a schema is looked up under DEFAULT_SCHEMA.
				if (string.IsNullOrEmpty(currentObjectName.SchemaName))
				{
					currentObjectName.SchemaName = DEFAULT_SCHEMA;
				}

				SqlObject sqlObject = SqlObjectHelper.FindSqlObject(currentObjectName, scripting, SqlTypes.Function);
				// Loads the object's script on demand so the returned object carries it.
				ReloadOnDemandHelper.LoadObjectScript(sqlObject, scripting);

				return sqlObject;
			}

			return null;
		}

		/// <summary>
        /// Gets SQL statement from the specified location.
		/// </summary>
		/// <param name="tabKey">Tab key.</param>
		/// <param name="inLocation">Location in the text.</param>
		/// <returns>Begin and end location of the statement at the specified location.</returns>
		public Tuple<Location, Location> GetCurrentStatement(object tabKey, Location inLocation)
		{
			Location textLocation;
			string text = GetText(tabKey, inLocation, out textLocation);

			Location location = inLocation.Clone();
			SplitByGoResult splitByGoResult =
				SplitByStatementHelper.GetTerminalTokensForGoBlock(text, location, textLocation);

			// The whole GO block is parsed first so the statements before and at the cursor can be
			// found.
			ParseTerminals(splitByGoResult.CurrentGoBlockAllTerminals, splitByGoResult);

			Statement previousStatement = null;
			Statement currentStatement = null;
			SplitByStatementResult previousStatementResult = new SplitByStatementResult();
			SplitByStatementResult currentStatementResult = new SplitByStatementResult();

			GetPreviousAndCurrentStatement(
				textLocation,
				splitByGoResult,
				ref currentStatement,
				ref previousStatement,
				previousStatementResult,
				currentStatementResult);

			if (currentStatement != null)
			{
				// When the statement at the cursor is just a ";" terminator, the bounds of the
				// statement before it are returned instead.
				if(currentStatement.GenerateScript().Trim() == ";")
				{
					currentStatement = previousStatement;
				}
					return new Tuple<Location, Location>(currentStatement.BeginLocation, currentStatement.GetEndLocation());
			}
			else
			{
				// With no statement found, the result is an empty range at inLocation.
				return new Tuple<Location, Location>(inLocation, inLocation);
			}
		}
		#endregion

		#region Static Methods

		/// <summary>
		/// Looks at up to the first two terminals to choose a statement subclass, then initializes
		/// its children. An empty statement is returned as is, without InitializeChilds. A first
		/// keyword not listed below keeps the original statement but still has InitializeChilds
		/// called. BEGIN followed by DIALOG, DISTRIBUTED, END, TRAN or TRANSACTION returns null.
		/// </summary>
		internal static Statement ProcessCurrentStatement(Statement statement)
        {
			List<TerminalToken> terminalTokens = statement.GetFirstTerminals(2);
            if (terminalTokens.Count == 0)
            {
                return statement;
            }
            else
            {
                Statement newStatement = statement;

                switch (terminalTokens[0].Symbol.Index)
                {
                        case (int)Terminals.SELECT:
                        newStatement = new SelectStatement(statement);
                        break;
                        case (int)Terminals.DELETE:
                        newStatement = new DeleteStatement(statement);
                        break;
                        case (int)Terminals.INSERT:
                        // INSERT BULK gets its own type; a plain INSERT, or INSERT as the only
                        // token, becomes an InsertStatement.
                        if (terminalTokens.Count > 1)
                        {
                            if (terminalTokens[1].Symbol.Index == (int)Terminals.BULK)
                            {
                                newStatement = new InsertBulkStatement(statement);
                            }
                            else
                            {
                                newStatement = new InsertStatement(statement);
                            }
                        }
                        else
                        {
                            newStatement = new InsertStatement(statement);
                        }
                        break;
                        case (int)Terminals.UPDATE:
                        // UPDATE followed by USING keeps the generic statement; any other second
                        // token, or none, gives an UpdateStatement.
                        if (terminalTokens.Count > 1)
                        {
                            if (terminalTokens[1].Symbol.Index != (int)Terminals.USING)
                            {
                                newStatement = new UpdateStatement(statement);
                            }
                        }
                        else
                        {
                            newStatement = new UpdateStatement(statement);
                        }
                        break;
                        case (int)Terminals.MERGE:
                        newStatement = new MergeStatement(statement);
                        break;
                        case (int)Terminals.WITH:
                        newStatement = new WithStatement(statement);
                        break;
                        case (int)Terminals.BEGIN:
                        // Only a BEGIN that is not one of the listed two-word forms is treated as
                        // a BEGIN ... END block.
                        if (terminalTokens.Count > 1)
                        {
                            switch (terminalTokens[1].Symbol.Index)
                            {
                                case (int)Terminals.DIALOG:
                                case (int)Terminals.DISTRIBUTED:
                                case (int)Terminals.END:
                                case (int)Terminals.TRAN:
                                case (int)Terminals.TRANSACTION:
                                return null;
                            }
                        }

                        newStatement = new BeginEndStatement(statement);
                        break;
                        case (int)Terminals.RETURN:
                        newStatement = new ReturnStatement(statement);
                        break;
                        case (int)Terminals.IF:
                        newStatement = new IfElseStatement(statement);
                        break;
                        case (int)Terminals.WHILE:
                        newStatement = new WhileStatement(statement);
                        break;
                        case (int)Terminals.CASE:
                        newStatement = new CaseFunctionStatement(statement);
                        break;
                        case (int)Terminals.CREATE:
                        // CREATE of anything other than a function, procedure, trigger or view
                        // keeps the generic statement. The same applies to CREATE with no second
                        // token.
                        if (terminalTokens.Count > 1)
                        {
                            switch (terminalTokens[1].Symbol.Index)
                            {
                                case (int)Terminals.FUNCTION:
                                newStatement = new CreateAlterFunctionStatement(statement);
                                break;
                                case (int)Terminals.PROC:
                                case (int)Terminals.PROCEDURE:
                                newStatement = new CreateAlterProcedureStatement(statement);
                                break;
                                case (int)Terminals.TRIGGER:
                                newStatement = new CreateAlterTriggerStatement(statement);
                                break;
                                case (int)Terminals.VIEW:
                                newStatement = new CreateAlterViewStatement(statement);
                                break;
                            }
                        }
                        break;
                        case (int)Terminals.ALTER:
                        // Uses the same mapping as CREATE, because the create and alter statement
                        // classes handle both keywords.
                        if (terminalTokens.Count > 1)
                        {
                            switch (terminalTokens[1].Symbol.Index)
                            {
                                case (int)Terminals.FUNCTION:
                                newStatement = new CreateAlterFunctionStatement(statement);
                                break;
                                case (int)Terminals.PROC:
                                case (int)Terminals.PROCEDURE:
                                newStatement = new CreateAlterProcedureStatement(statement);
                                break;
                                case (int)Terminals.TRIGGER:
                                newStatement = new CreateAlterTriggerStatement(statement);
                                break;
                                case (int)Terminals.VIEW:
                                newStatement = new CreateAlterViewStatement(statement);
                                break;
                            }
                        }
                        break;
                        case (int)Terminals.DECLARE:
                        newStatement = new DeclareStatement(statement);

                        break;
                }

                newStatement.InitializeChilds();

                return newStatement;
            }
        }

		/// <summary>
		/// Returns null for an unknown tab, which is different from an empty list of variables.
		/// </summary>
		internal List<Variable> GetVariables(object tabKey, Location location)
		{
			BaseAutoCompleteTab tab = GetTab(tabKey);
			if (tab != null)
			{
				return tab.GetVariables(location);
			}

			return null;
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// Resources are released only when disposing is true, following the standard dispose
		/// pattern. The tabs are freed first, then the connection manager if one exists.
		/// </summary>
		internal void Dispose(bool disposing)
		{
			if (disposing)
			{
				FreeTabs();

				if (DatabaseConnectionManager != null)
				{
					DatabaseConnectionManager.Free();
				}
			}
		}

		/// <summary>
		/// Each call creates a new provider bound to this instance.
		/// </summary>
		internal IMetadataProvider GetMetadataProvider()
		{
			return new AutoCompleteMetadataProvider(this);
		}

		#endregion

		/// <summary>
		/// Only the exception's message reaches the handler. When no handler is assigned, the error
		/// is dropped.
		/// </summary>
		internal void ProcessAutoCompleteError(Exception exception)
		{
			if (ProcessErrorAction != null)
			{
				ProcessErrorAction(exception.Message);
			}
		}
	}
}

/*
 * Maps an editor selection in a SQL script onto the parse tree and works out what an encapsulate
 * or introduce-variable refactoring must replace. StatementActionEncapsulateRefactorHandler is
 * called once per parsed statement while the parser runs. It collects statement roots in m_tokens,
 * records the first grammar error, and asks the parser to stop once a query reaches the selection
 * end. Afterwards one of the GetEncapsulate…Info methods wraps the collected roots in a synthetic
 * query_list_with_go node and maps the selection's begin and end to terminal tokens. It then
 * climbs to a suitable parent node and fills in the replace range, the replace type, the variables
 * used and where they are declared. ExtractReplacedText and ExtractReturnStatement cut the final
 * text out of the source using those positions. Problems go to the error and warning delegates,
 * except some statement checks, which throw RefactoringException or GrammarException.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Exceptions;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.SqlObjectInformation;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using Location = SelsaRen.Common.Refactoring.Types.Location;
using System.Globalization;
using System.IO;
using Resource = SelsaRen.Common.Formatting.Properties.Resource;
using static SelsaRen.Common.Formatting.Refactoring.Refactoring;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Helpers
{
	class EncapsulateRefactoringHelper
	{
		/// <summary>
		/// Bit flags for SQL data types, with group values such as Numbers, String and Incompatible
		/// built by OR-ing single flags. Binary and UserType sit above bit 31, which is why the
		/// base type is ulong.
		/// </summary>
		[Flags]
		internal enum DataTypes : ulong
		{
			None = 0,
			Bit = 1,
			Tinyint = 2,
			SmallInt = 4,
			Int = 8,
			SmallMoney = 16,
			Money = 32,
			BigInt = 64,
			Numeric = 128,
			Decimal = 256,
			ExactNumerics = Bit | Tinyint | SmallInt | Int | SmallMoney | Money | BigInt | Numeric | Decimal,
			Float = 512,
			Real = 1024,
			ApproximateNumerics = Float | Real,
			Numbers = ExactNumerics | ApproximateNumerics,
			Date = 2048,
			Time = 4096,
			Datetime = 8192,
			DateTime2 = 16384,
			DateTimeOffset = 32768,
			SmallDateTime = 65536,
			/// <summary>
			/// Holds the date and time flags except Datetime and SmallDateTime.
			/// </summary>
			IncompatibleElseDateTime = Date | Time | DateTime2 | DateTimeOffset,
			Char = 131072,
			Text = 262144,
			Varchar = 524288,
			Nchar = 1048576,
			Ntext = 2097152,
			Nvarchar = 4194304,
			String = Nvarchar | Nchar | Char | Varchar,
			Image = 8388608,
			Varbinary = 16777216,
			Binary = 4294967296,
			Cursor = 33554432,
			HierarchyId = 67108864,
			SqlVariant = 134217728,
			Timestamp = 268435456,
			UniqueIdentifier = 536870912,
			Xml = 1073741824,
			Table = 2147483648,
			Incompatible = Text | Ntext | Image | Varbinary | Binary | Cursor | HierarchyId | SqlVariant |
				   Timestamp | UniqueIdentifier | Xml | Table,
			UserType = 8589934592
		}

		/// <summary>
		/// Statement kinds at which the introduce-variable climb stops: a create procedure, create
		/// trigger or alter procedure body can hold the new variable's declaration.
		/// </summary>
		static readonly BitSet s_createTextObjectStatements = new BitSet(new[]{ (int)SymbolTable.NonterminalConstants.CreateProcedureStatement, (int)SymbolTable.NonterminalConstants.CreateTriggerStatement, (int)SymbolTable.NonterminalConstants.AlterProcedureStatement });
		/// <summary>
		/// Climbing through a create view or create function statement ends introduce-variable with
		/// an error instead.
		/// </summary>
		static readonly BitSet s_notDeclareVariableInCreateStatement = new BitSet(new[] { (int)SymbolTable.NonterminalConstants.CreateViewStatement, (int)SymbolTable.NonterminalConstants.CreateFunctionStatement });
			   
		/// <summary>
		/// Statement roots collected during parsing, in parse order; GetEncapsulate…Info wraps them
		/// as the children of one synthetic root.
		/// </summary>
		readonly SimpleArray<Token> m_tokens = new SimpleArray<Token>(10);

		/// <summary>
		/// Selection bounds. Before a bound is compared, it is cloned and advanced over a token's
		/// leading garbage, so the originals are never changed.
		/// </summary>
		readonly Location m_beginSelection;
		readonly Location m_endSelection;

		/// <summary>
		/// Start and end offsets in the source of the text to replace; -1 until a
		/// GetEncapsulate…Info method sets them. The end is exclusive, since the extract methods
		/// call Substring(begin, end - begin).
		/// </summary>
		int m_beginReplaceText = -1;
		int m_endReplaceText = -1;

		/// <summary>
		/// Local variables referenced inside the replace range. A variable declared inside that
		/// same range is removed again by SaveDeclareVariable.
		/// </summary>
		readonly UniqueVariableCollection m_variableUsages;
		/// <summary>
		/// Declarations and routine parameters found anywhere in the collected statements. The
		/// first declaration of a name wins.
		/// </summary>
		readonly UniqueVariableCollection m_declareVariables;
		readonly Parser m_parser;

		readonly AddWarningDelegate m_onAddWarning;
		readonly ProcessRefactoringError m_onAddError;

		/// <summary>
		/// Static, but the constructor replaces it on every call. Its key comparer therefore comes
		/// from the most recently constructed helper.
		/// </summary>
		static Dictionary<string, DataTypes> s_types;

		/// <summary>
		/// How the refactoring replaces the selected text. GetEncapsulateInfo starts at
		/// ExecuteStatement and GetEncapsulateTableFuncInfo at ExecuteFunction;
		/// CorrectBoundToSelect switches to SelectStatement, and IsVariableSetter leads to
		/// SetVariableValue.
		/// </summary>
		internal enum ReplaceTypes
		{
			ExecuteStatement,
			ExecuteFunction,
			SelectStatement,
			SelectStatementWithParenthesis,
			SetVariableValue
		}

		ReplaceTypes m_replaceType;
		/// <summary>
		/// Set only by GetExpressionEncapsulateInfo, when a function is extracted from a scalar
		/// expression instead of whole statements.
		/// </summary>
		bool m_isExpressionScalarEncapsulation;

		/// <summary>
		/// Offset where introduce-variable inserts its declaration: the start of the enclosing
		/// statement, moved back over the indentation on that statement's line.
		/// </summary>
		int m_firstModifiedStatementPosition = -1;
		/// <summary>
		/// Offset where the SET for an introduced variable goes. It is the statement start unless
		/// an earlier select-list or update-set element assigns a variable that the expression
		/// reads.
		/// </summary>
		int m_insertSetPosition = -1;

		/// <summary>
		/// Inner range of a fully selected BEGIN…END block, from the token after BEGIN to the end
		/// of the node before END; used when m_replaceMore is set.
		/// </summary>
		int m_beginReplaceTextMore = -1;
		int m_endReplaceTextMore = -1;

		string m_garbageBeforeModifiedStatement = string.Empty;
		string m_garbageAfterSetStatement = string.Empty;

		bool m_replaceMore;
		/// <summary>
		/// Set when the replaced text follows another terminal with no whitespace or comment
		/// between them.
		/// </summary>
		bool m_needSpaceBeforeReplaceText;
		/// <summary>
		/// First grammar error met during parsing. IsSelectedError marks that it lies inside the
		/// selection, and ProcessGrammarErrorInSelection then throws.
		/// </summary>
		GrammarError m_selectedGrammarError;
		bool m_isSchemaBinding;
		/// <summary>
		/// Length of each source line without its line break. Built only for row/column selections
		/// and passed to Location.ProcessText; null otherwise.
		/// </summary>
		List<int> m_rowsLengthList;
		/// <summary>
		/// Column names returned by a schema-bound select, joined by ", ". It stays "*" when no
		/// name can be found.
		/// </summary>
		string m_columnList = "*";
		Variable m_setVariable;

		#region Ctor

		internal EncapsulateRefactoringHelper(Location beginSelection, Location endSelection,
			IEqualityComparer<string> metadataHelper, Parser parser, string source,
			AddWarningDelegate onAddWarning, ProcessRefactoringError onAddError)
		{
			m_beginSelection = beginSelection;
			m_endSelection = endSelection;

			m_parser = parser;

			// Both collections share one comparer, so a name counts as the same variable in both
			// and Contains/Remove between them agree.
			VariableComparer comparer = new VariableComparer(metadataHelper);
			m_variableUsages = new UniqueVariableCollection(comparer);
			m_declareVariables = new UniqueVariableCollection(comparer);

			// Must come before InitialTypesList, because Add throws on a duplicate key and only a
			// new dictionary is guaranteed empty.
			s_types = new Dictionary<string, DataTypes>(metadataHelper);
			InitialTypesList();

			m_isSchemaBinding = false;
			m_columnList = "*";

			m_selectedGrammarError = null;

			// Line lengths are needed only when a bound is a row/column location, to turn rows and
			// columns into positions while skipping garbage.
			if (beginSelection is RowColumnLocation || endSelection is RowColumnLocation)
			{
				InitialRowLengthList(source);
			}

			m_onAddWarning = onAddWarning;
			m_onAddError = onAddError;
		}

		#endregion

		#region Properties

		public ReplaceTypes ReplaceType => m_replaceType;

		public int BeginReplaceText => m_beginReplaceText;

		public int EndReplaceText => m_endReplaceText;

		public UniqueVariableCollection VariableUsages => m_variableUsages;

		public UniqueVariableCollection DeclareVariables => m_declareVariables;

		public int FirstModifiedStatementPosition => m_firstModifiedStatementPosition;

		public string GarbagesBeforeModifiedStatement => m_garbageBeforeModifiedStatement;

		public int InsertSetPosition => m_insertSetPosition;

		public string GarbagesAfterSetStatement => m_garbageAfterSetStatement;

		public bool NeedSpaceBeforeReplaceText => m_needSpaceBeforeReplaceText;

		internal bool IsSchemaBinding => m_isSchemaBinding;

		internal string ColumnList => m_columnList;

		internal bool IsExpressionScalarEncapsulation => m_isExpressionScalarEncapsulation;

		internal Variable SetVariable => m_setVariable;

		#endregion

		#region Other methods

		#region Statement action handler

		/// <summary>
		/// Parser callback for each statement. statementRoot is null when the statement failed to
		/// parse; errorStatement and the parser's errors then describe the failure.
		/// </summary>
		internal void StatementActionEncapsulateRefactorHandler(ParserState action, GrammarParser.Location location,
			NonterminalToken statementRoot, string errorStatement)
		{
			// An earlier error is still undecided. The selection begin, advanced over this
			// statement's leading garbage, tells whether the selection starts inside the span from
			// the error to this statement; if not, the error is forgotten.
			if (m_selectedGrammarError != null && !m_selectedGrammarError.IsSelectedError)
			{
				Location endPosition = m_beginSelection.Clone();
				string garbages = string.Empty;
				if (statementRoot != null)
				{
					garbages = statementRoot.PrecedingGarbageText;
				}
				endPosition.ProcessText(garbages, m_rowsLengthList);
				if (IsLocationBetween(endPosition, m_selectedGrammarError.StartLocation, location))
				{
					m_selectedGrammarError.IsSelectedError = true;
				}
				else
				{
					m_selectedGrammarError = null;
				}
			}
			// Only the first unresolved error is kept, together with the parser errors located at
			// or after this statement's start.
			if (statementRoot == null)
			{
				if (m_selectedGrammarError == null)
				{
					List<ParserError> parserErrors = this.GetParserErrorsForCurrentStatement(location);
					m_selectedGrammarError = new GrammarError(errorStatement, location, parserErrors);
				}
				return;
			}

			m_tokens.Add(statementRoot);
			
			// For a batch, find where its query's last terminal ends. If the selection ends at or
			// before that point, parsing stops here; otherwise every collected root is dropped and
			// collection starts over.
			if (statementRoot.Symbol.Index == (int)SymbolTable.NonterminalConstants.QueryListWithGo)
			{
				NonterminalToken query = statementRoot.FindTokenNonRecursive((int)SymbolTable.NonterminalConstants
					.Query) as NonterminalToken;

				if (query == null)
				{
					return;
				}

				GrammarParser.Location queryEndLocation =
					new GrammarParser.Location(query.RightmostTerminal.Location);

				queryEndLocation.ProcessText(query.RightmostTerminal.Text);

				if (m_endSelection.CompareTo(queryEndLocation) <= 0)
				{
					m_parser.IsStopRequired = true;
				}
				else
				{
					m_tokens.Clear();
				}
			}
		}

		#endregion

		#region Encapsulate info

		/// <summary>
		/// Fills the replace info for extracting the selection into a procedure (isFunction false)
		/// or a function (isFunction true). Each rejected case reports an error and returns,
		/// leaving the replace range at -1.
		/// </summary>
		internal void GetEncapsulateInfo(SelsaRen.Common.Formatting.Formatting.FormattingLogger logger, bool isFunction)
		{
			// Throws GrammarException first if a grammar error lies in the selection.
			ProcessGrammarErrorInSelection(logger);

			var statementRoot = new NonterminalToken(
							new Symbol((int)SymbolTable.NonterminalConstants.QueryListWithGo, "query_list_with_go", SymbolType.Nonterminal)
							, m_tokens, false);

			TerminalToken rightBoundToken = statementRoot.RightmostTerminal;
			if (rightBoundToken == null)
			{
				AddError(Resource.ERROR_WRONG_SELECTION);
				return;
			}

			// The selection must start at or after the first token, ignoring its leading garbage,
			// and must pass the right-bound test against the synthetic root.
			if (!(IsLeftBound(statementRoot, m_beginSelection) && IsRightBound(statementRoot, rightBoundToken, m_endSelection)))
			{
				AddError(Resource.ERROR_WRONG_SELECTION);
				return;
			}

			int[] availableParentIds;
			m_replaceType = ReplaceTypes.ExecuteStatement;

			int rightEndPosition;
			var leftBoundToken = GetFirstTerminalByPosition(statementRoot, m_beginSelection);
			// rightEndPosition is non-zero when the selection end lies in a token whose own span
			// sets the end offset, for example past a trailing semicolon and its comments.
			var rightBoundTokenByPosition = GetRightTerminalByPosition(statementRoot, m_endSelection, out rightEndPosition);
			// In procedure mode the selection widens to whole statements; in function mode a
			// select inside a statement can also be the unit.
			availableParentIds = GetAvailableParentIds(isFunction);
			Token leftParent = leftBoundToken == null ? null : GetSpecificParent(leftBoundToken, availableParentIds);
			Token rightParent = rightBoundTokenByPosition == null ? null : GetSpecificParent(rightBoundTokenByPosition, availableParentIds);

			rightBoundToken = rightBoundTokenByPosition;

			if (leftParent == null || rightParent == null)
			{
				AddError(Resource.ERRORCANTFINDPARENTOFLEFTRIGHTTERMINAL);
				return;
			}

			// In function mode, a selection made of one quoted string is rejected.
			if (leftBoundToken == rightBoundToken && leftBoundToken.Symbol.Index == (int)SymbolTable.TerminalConstants
				.QuotedString && isFunction)
			{
				AddError(string.Format(CultureInfo.InvariantCulture, Resource.CANNOTENCAPSULATESTATEMENT,
					leftBoundToken.Text));
				return;
			}

			// In function mode, a selection inside a parenthesized expression that is not a whole
			// select becomes a scalar-expression extraction.
			Token parentToken = FindExpressionParent(leftBoundToken, rightBoundToken);
			if (parentToken != null && isFunction)
			{
				GetExpressionEncapsulateInfo(statementRoot, logger, parentToken, rightEndPosition);
				return;
			}

			// A bound sitting on a comma between select-list items is moved onto the item, and the
			// expression search is tried again.
			if (parentToken == null && isFunction)
			{
				parentToken = GetExpressionForSelectList(leftBoundToken, rightBoundToken);
				if (parentToken != null)
				{
					GetExpressionEncapsulateInfo(statementRoot, logger, parentToken, rightEndPosition);
					return;
				}
			}

			// Statement-level nodes covered by the selection, in tree order.
			List<NonterminalToken> parents = FindParents(leftParent, rightParent, logger, statementRoot, leftBoundToken, rightBoundToken);

			if (parents.Count == 0)
			{
				AddError(Resource.ERRORCANTFINDSELECTEDPARENTS);
				return;
			}

			// In function mode, a select feeding INSERT … EXEC is widened to its EXECUTE node.
			if (isFunction)
			{
				ProcessInsertParent(parents);
			}

			GetCommonEncapsulateInfo(statementRoot, parents, rightEndPosition, isFunction);
		}

		/// <summary>
		/// Fills the replace info for extracting the selection into a table-valued function. The
		/// replace range covers the enclosing select, and variable usages and declarations are
		/// collected and sorted. If the selection is out of bounds, it returns without reporting
		/// anything.
		/// </summary>
		internal void GetEncapsulateTableFuncInfo(SelsaRen.Common.Formatting.Formatting.FormattingLogger logger)
		{
			ProcessGrammarErrorInSelection(logger);

			var statementRoot = new NonterminalToken(
							new Symbol((int)SymbolTable.NonterminalConstants.QueryListWithGo, "query_list_with_go", SymbolType.Nonterminal)
							, m_tokens, false);

			TerminalToken rightmostToken = statementRoot.RightmostTerminal;
			if (rightmostToken == null
				|| !(IsLeftBound(statementRoot, m_beginSelection) && IsRightBound(statementRoot, rightmostToken, m_endSelection)))
			{
				return;
			}

			m_replaceType = ReplaceTypes.ExecuteFunction;

			int rightEndPosition;
			TerminalToken leftBoundToken = GetFirstTerminalByPosition(statementRoot, m_beginSelection);
			TerminalToken rightBoundToken = GetRightTerminalByPosition(statementRoot, m_endSelection, out rightEndPosition);

			// The deepest node holding both bound tokens, then the nearest select-level node at or
			// above it.
			NonterminalToken selectParent = GetCommonParent(leftBoundToken, rightBoundToken);
			if (selectParent == null)
			{
				AddError(Resource.ERRORCANTFINDCOMMONPARENT);
				return;
			}

			selectParent = GetSpecificParent(selectParent, new[]
			{
				(int)SymbolTable.NonterminalConstants.SelectStatementWithMarkup,
				(int)SymbolTable.NonterminalConstants.SelectStatement,
				(int)SymbolTable.NonterminalConstants.ParenthesisEnclosedQueryExpression
			});
			if (selectParent == null)
			{
				AddError(Resource.ERRORCANTFINDCOMMONPARENTSELECTSTATEMENT);
				return;
			}

			// Schema binding is detected from a WITH option on the enclosing create view or create
			// function; only then is the explicit column list built.
			m_isSchemaBinding = IsSchemaBindingParent(selectParent);
			if (m_isSchemaBinding)
			{
				ProcessColumnsInSelect(selectParent);
			}

			// May widen the bounds to a whole select and set ReplaceType to SelectStatement.
			CorrectBoundToSelect(ref leftBoundToken, ref rightBoundToken, selectParent);

			if (m_replaceType == ReplaceTypes.ExecuteFunction)
			{
				// A select that exactly spans its statement, from the first non-comment terminal
				// to the last terminal, is replaced as a whole select statement.
				NonterminalToken statement = selectParent.FindParent((int)SymbolTable.NonterminalConstants.Statement) as NonterminalToken;
				if (statement != null && statement.LeftmostTerminalNonComment == leftBoundToken &&
					statement.RightmostTerminal == rightBoundToken)
				{
					m_replaceType = ReplaceTypes.SelectStatement;
				}
			}

			InitializeNeedSpaceBeforeReplaceText(leftBoundToken);
			// The range runs from the left token's start to the right token's end. A non-zero
			// rightEndPosition overrides the end.
			m_beginReplaceText = leftBoundToken.Location.Position;
			m_endReplaceText = rightBoundToken.Location.Position + rightBoundToken.Text.Length;
			if (rightEndPosition > 0)
			{
				m_endReplaceText = rightEndPosition;
			}

			FindUsageVariables(leftBoundToken, rightBoundToken, m_variableUsages);
			m_variableUsages.Sort();

			// Must run after the replace range is set: SaveDeclareVariable compares declaration
			// positions against that range.
			ProcessDeclareVariable(statementRoot, m_variableUsages, m_declareVariables);
			m_declareVariables.Sort();
		}

		/// <summary>
		/// Fills the replace range for extracting a select into a view. It fails when the select
		/// uses any local variable, since no parameters are collected here.
		/// </summary>
		internal void GetEncapsulateViewInfo(SelsaRen.Common.Formatting.Formatting.FormattingLogger logger)
		{
			ProcessGrammarErrorInSelection(logger);

			var statementRoot = new NonterminalToken(
							new Symbol((int)SymbolTable.NonterminalConstants.QueryListWithGo, "query_list_with_go", SymbolType.Nonterminal)
							, m_tokens, false);

			TerminalToken rightmostToken = statementRoot.RightmostTerminal;
			if (rightmostToken == null
				|| !(IsLeftBound(statementRoot, m_beginSelection) && IsRightBound(statementRoot, rightmostToken, m_endSelection)))
			{
				return;
			}

			int rightEndPosition;
			TerminalToken leftBoundToken = GetFirstTerminalByPosition(statementRoot, m_beginSelection);
			TerminalToken rightBoundToken = GetRightTerminalByPosition(statementRoot, m_endSelection, out rightEndPosition);

			NonterminalToken selectParent = GetCommonParent(leftBoundToken, rightBoundToken);
			if (selectParent == null)
			{
				AddError(Resource.ERRORCANTFINDCOMMONPARENT);
				return;
			}

			selectParent = GetSpecificParent(selectParent, new[]
			{
				(int)SymbolTable.NonterminalConstants.SelectStatementWithMarkup,
				(int)SymbolTable.NonterminalConstants.SelectStatement,
				(int)SymbolTable.NonterminalConstants.ParenthesisEnclosedQueryExpression
			});
			if (selectParent == null)
			{
				AddError(Resource.ERRORCANTFINDCOMMONPARENTSELECTSTATEMENT);
				return;
			}

			// Variables are searched over the whole enclosing select, not just the selected
			// tokens.
			FindUsageVariables(selectParent.LeftmostTerminal, selectParent.RightmostTerminal, m_variableUsages);
			if (m_variableUsages.Count > 0)
			{
				AddError(Resource.ERRORUSINGVARIABLESINSELECT);
				return;
			}

			m_isSchemaBinding = IsSchemaBindingParent(selectParent);
			if (m_isSchemaBinding)
			{
				ProcessColumnsInSelect(selectParent);
			}

			CorrectBoundToSelect(ref leftBoundToken, ref rightBoundToken, selectParent);

			InitializeNeedSpaceBeforeReplaceText(leftBoundToken);
			m_beginReplaceText = leftBoundToken.Location.Position;
			m_endReplaceText = rightBoundToken.Location.Position + rightBoundToken.Text.Length;
			if (rightEndPosition > 0)
			{
				m_endReplaceText = rightEndPosition;
			}
		}

		/// <summary>
		/// Retries the expression search when either bound is a comma, shifting comma bounds onto
		/// the adjacent select-list item. Returns null when neither bound is a comma.
		/// </summary>
		static Token GetExpressionForSelectList(TerminalToken leftBoundToken, TerminalToken rightBoundToken)
		{
			if (!(leftBoundToken.Symbol.Index == (int)SymbolTable.TerminalConstants.Comma
				|| rightBoundToken.Symbol.Index == (int)SymbolTable.TerminalConstants.Comma))
			{
				return null;
			}

			leftBoundToken = ShiftCommaBound(leftBoundToken, true);
			rightBoundToken = ShiftCommaBound(rightBoundToken, false);

			return FindExpressionParent(leftBoundToken, rightBoundToken);
		}

		/// <summary>
		/// Moves a comma bound one terminal into the selection, but only when the neighbouring
		/// token on that side is an Aggreagetcollection. For "a + b," the right bound moves from
		/// the comma to b.
		/// </summary>
		static TerminalToken ShiftCommaBound(TerminalToken boundToken, bool isLeftBound)
		{
			if (boundToken.Symbol.Index != (int)SymbolTable.TerminalConstants.Comma)
			{
				return boundToken;
			}

			Token nextBound = isLeftBound
								  ? boundToken.NextNonComment()
								  : boundToken.PreviousNonComment();

			if (nextBound != null &&
				nextBound.Symbol.Index == (int)SymbolTable.NonterminalConstants.Aggreagetcollection)
			{
				return isLeftBound
						   ? boundToken.NextTerminalNonComment
						   : boundToken.PreviousTerminalNonComment;
			}

			return boundToken;
		}

		/// <summary>
		/// When the first parent is a select, or a SelectStatement inside a
		/// SelectStatementWithMarkup, that ParsedTreeHelper.CheckParent places under an insert
		/// value, external call or EXECUTE…WITH, the list is replaced by the nearest ExecuteWith
		/// ancestor alone.
		/// </summary>
		static void ProcessInsertParent(IList<NonterminalToken> parents)
		{
			var insertParent = parents[0];

			if (insertParent.Symbol.Index == (int)SymbolTable.NonterminalConstants.SelectStatement)
			{
				insertParent = insertParent.Parent;
			}

			if (insertParent == null || insertParent.Symbol.Index != (int)SymbolTable.NonterminalConstants.SelectStatementWithMarkup)
			{
				return;
			}

			int[] parentIds =
			{
				(int)SymbolTable.NonterminalConstants.InsertStatementValue,
				(int)SymbolTable.NonterminalConstants.ExternalBodyCall,
				(int)SymbolTable.NonterminalConstants.ExecuteWith
			};

			if (!ParsedTreeHelper.CheckParent(insertParent, parentIds))
			{
				return;
			}

			parents.Clear();

			parents.Add(insertParent.FindParent((int)SymbolTable.NonterminalConstants.ExecuteWith).AsNonterminal);
		}

		/// <summary>
		/// Node kinds at which a selection bound's parent search stops: statements only for
		/// procedures, and select-level nodes as well for functions.
		/// </summary>
		static int[] GetAvailableParentIds(bool isFunction)
		{
			if (!isFunction)
			{
				return new[]
				{
					(int)SymbolTable.NonterminalConstants.Statement
				};
			}

			return new[]
			{
				(int)SymbolTable.NonterminalConstants.Statement,
				(int)SymbolTable.NonterminalConstants.SelectStatementWithMarkup,
				(int)SymbolTable.NonterminalConstants.SelectStatement,
				(int)SymbolTable.NonterminalConstants.ParenthesisEnclosedQueryExpression
			};
		}

		/// <summary>
		/// True for a BEGIN…END with no statement list, or a list whose statements are all,
		/// recursively, empty BEGIN…END blocks. "BEGIN BEGIN END END" is empty; a list with no
		/// Statement child returns false.
		/// </summary>
		static bool IsEmptyBeginEnd(NonterminalToken parent)
		{
			if (parent == null)
			{
				return false;
			}

			if (parent.Symbol.Index == (int)SymbolTable.NonterminalConstants.BeginEndBlockStatement)
			{
				Token statementList = parent.FindTokenNonRecursive((int)SymbolTable.NonterminalConstants
					.StatementList);

				if (statementList == null)
				{
					return true;
				}

				return IsEmptyBeginEnd(statementList.AsNonterminal);
			}

			bool isBlock = false;
			foreach (var statement in parent.FindTokensNonRecursive((int)SymbolTable.NonterminalConstants.Statement))
			{
				Token blockStmt = statement.AsNonterminal.FindTokenNonRecursive((int)SymbolTable.NonterminalConstants.BeginEndBlockStatement);

				if (blockStmt == null)
				{
					return false;
				}

				if (!IsEmptyBeginEnd(blockStmt.AsNonterminal))
				{
					return false;
				}

				isBlock = true;
			}

			return isBlock;
		}

		/// <summary>
		/// Returns the nearest ParenthesisEnclosedExpr at or above the common parent. It returns
		/// null when a SelectStatementWithMarkup is met first, so a whole select never counts as a
		/// scalar expression.
		/// </summary>
		static Token FindExpressionParent(Token leftToken, Token rightToken)
		{
			// If both bounds are the same nonterminal, that node is the start point; otherwise the
			// deepest shared ancestor is.
			NonterminalToken result = (leftToken == rightToken && leftToken.IsNonterminal)
										? leftToken.AsNonterminal
										: GetCommonParent(leftToken, rightToken);

			if (result != null)
			{
				result = GetSpecificParent(result,
					new int[]
					{
						(int)SymbolTable.NonterminalConstants.ParenthesisEnclosedExpr,
						(int)SymbolTable.NonterminalConstants.SelectStatementWithMarkup
					});

				if (result == null || result.Symbol.Index == (int)SymbolTable.NonterminalConstants.SelectStatementWithMarkup)
				{
					return null;
				}
			}

			return result;
		}

		/// <summary>
		/// Sets the replace range from the first parent's first non-comment terminal to the last
		/// parent's last terminal, chooses the replace type, and collects the variables used in
		/// every parent.
		/// </summary>
		void GetCommonEncapsulateInfo(NonterminalToken statementRoot, IList<NonterminalToken> parents,
									  int endPosition, bool isFunction)
		{
			TerminalToken leftBound = parents[0].AsNonterminal.LeftmostTerminalNonComment;
			TerminalToken rightBound = parents[parents.Count - 1].AsNonterminal.RightmostTerminal;

			// Throws when a parent is or contains a statement that cannot be moved, or contains a
			// jump statement.
			CheckStatementEncapsulation(parents);

			CheckEmptyBeginEndEncapsulation(leftBound, rightBound);

			TerminalToken leftTokenPosition = leftBound;

			InitializeNeedSpaceBeforeReplaceText(leftBound);
			m_beginReplaceText = leftBound.Location.Position;
			m_endReplaceText = rightBound.Location.Position + rightBound.Text.Length;
			if (endPosition > 0)
			{
				m_endReplaceText = endPosition;
			}

			// A single SELECT @v = … parent becomes a SetVariableValue replacement, so the
			// function returns that value.
			if (isFunction && parents.Count == 1 && IsVariableSetter(parents[0]))
			{
				m_replaceType = ReplaceTypes.SetVariableValue;
			}
			else if (isFunction)
			{
				CheckSelectEncapsulation(leftTokenPosition);
			}

			// A selection that is exactly one BEGIN…END block also records the inner range, so
			// ExtractReplacedText moves only the block's body.
			if (leftBound.Symbol.Index == (int)SymbolTable.TerminalConstants.BEGIN &&
				rightBound.Symbol.Index == (int)SymbolTable.TerminalConstants.END)
			{
				Token bound = GetCommonParent(leftBound, rightBound);

				if (bound != null && bound.Symbol.Index == (int)SymbolTable.NonterminalConstants
					.BeginEndBlockStatement)
				{
					m_replaceMore = true;
					m_beginReplaceTextMore = leftBound.Next.Location.Position;
					m_endReplaceTextMore =
						((Token)rightBound.Previous.AsNonterminal.RightmostTerminal).Location.Position +
						((Token)rightBound.Previous.AsNonterminal.RightmostTerminal).Text.Length;
				}
			}

			foreach (NonterminalToken parent in parents)
			{
				FindUsageVariables(parent.LeftmostTerminalNonComment, parent.RightmostTerminalNonComment,
					m_variableUsages);
			}

			ProcessDeclareVariable(statementRoot, m_variableUsages, m_declareVariables);
			m_declareVariables.Sort();

		}

		/// <summary>
		/// Throws RefactoringException for any parent that is or contains a statement from the set
		/// below. The message names its first two terminals, such as "CREATE PROCEDURE". It also
		/// throws when a labelled statement inside starts with CONTINUE, GOTO, BREAK or RETURN.
		/// </summary>
		static void CheckStatementEncapsulation(IEnumerable<NonterminalToken> parents)
		{
			BitSet notEncapsulated = new BitSet(new[]
			{
				(int)SymbolTable.NonterminalConstants.UseStatement,
				(int)SymbolTable.NonterminalConstants.CreateSchemaStatement,
				(int)SymbolTable.NonterminalConstants.CreateDefaultStatement,
				(int)SymbolTable.NonterminalConstants.CreateAggregateStatement,
				(int)SymbolTable.NonterminalConstants.CreateProcedureStatement,
				(int)SymbolTable.NonterminalConstants.CreateTableStatement,
				(int)SymbolTable.NonterminalConstants.CreateRuleStatement,
				(int)SymbolTable.NonterminalConstants.AlterProcedureStatement,
				(int)SymbolTable.NonterminalConstants.AlterViewStatement,
				(int)SymbolTable.NonterminalConstants.AlterTriggerStatement,
				(int)SymbolTable.NonterminalConstants.AlterFunctionStatement,
				(int)SymbolTable.NonterminalConstants.SetParseonlyStatement,
				(int)SymbolTable.NonterminalConstants.CreateTriggerStatement,
				(int)SymbolTable.NonterminalConstants.SetShowplanStatement,
				(int)SymbolTable.NonterminalConstants.CreateViewStatement,
				(int)SymbolTable.NonterminalConstants.CreateFunctionStatement
			});

			foreach (var parentToken in parents)
			{
				var tokens = parentToken.FindTokens(notEncapsulated, null, null);

				// The parent itself is added when the search found nothing and the parent's own
				// kind is in the set.
				if (tokens.Count <= 0 && notEncapsulated.GetBit(parentToken.Symbol.Index))
				{
					tokens.Add(parentToken);
				}

				if (tokens.Count > 0)
				{
					throw new RefactoringException(string.Format(CultureInfo.InvariantCulture,
						Resource.CANNOTENCAPSULATESTATEMENT,
						string.Format(CultureInfo.InvariantCulture, "{0} {1}",
							tokens[0].AsNonterminal.LeftmostTerminalNonComment.Text,
							tokens[0].AsNonterminal.LeftmostTerminalNonComment.NextTerminal.Text)));
				}
			}

			foreach (var parentToken in parents)
			{
				foreach (var stmt in parentToken.FindTokens((int)SymbolTable.NonterminalConstants.StatementWithLabel))
				{
					var terminal = stmt.AsNonterminal.LeftmostTerminal;

					switch (terminal.Symbol.Index)
					{
						case (int)SymbolTable.TerminalConstants.CONTINUE:
						case (int)SymbolTable.TerminalConstants.GOTO:
						case (int)SymbolTable.TerminalConstants.BREAK:
						case (int)SymbolTable.TerminalConstants.RETURN:
							throw new RefactoringException(string.Format(CultureInfo.InvariantCulture,
								Resource.CANNOTENCAPSULATESTATEMENT, terminal));
					}
				}
			}
		}

		/// <summary>
		/// Returns the node's only non-comment terminal, or null when it spans more than one. The
		/// terminal's kind is not checked.
		/// </summary>
		static  TerminalToken FindSingleVariable(NonterminalToken token)
		{
			TerminalToken left = token.LeftmostTerminalNonComment;
			if (!left.Equals(token.RightmostTerminalNonComment))
			{
				return null;
			}

			return left;
		}

		/// <summary>
		/// Returns one parent when both bounds share it. Otherwise it returns each nonterminal
		/// child of their common parent (or of the synthetic root) whose span overlaps the range
		/// from the left token's start to the right token's end.
		/// </summary>
		static List<NonterminalToken> FindParents(Token leftParent, Token rightParent, SelsaRen.Common.Formatting.Formatting.FormattingLogger logger, NonterminalToken statementRoot,
			Token leftBoundToken, Token rightBoundToken)
		{
			List<NonterminalToken> result = new List<NonterminalToken>();

			if (leftParent == rightParent)
			{
				result.Add(leftParent.AsNonterminal);
			}
			else
			{
				NonterminalToken commonParent = GetCommonParent(leftParent, rightParent) ?? statementRoot;

				for (int i = 0; i < commonParent.Tokens.Length; i++)
				{
					if (commonParent.Tokens[i].IsNonterminal)
					{
						NonterminalToken parent = commonParent.Tokens[i].AsNonterminal;
						if (ConsistNonterminalInFragment(parent,
							leftBoundToken.Location.Position,
							rightBoundToken.Location.Position + rightBoundToken.Text.Length))
						{
							result.Add(parent);
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Keeps the parser errors at or after the given location. Errors from earlier statements
		/// stay attached to those statements.
		/// </summary>
		List<ParserError> GetParserErrorsForCurrentStatement(GrammarParser.Location location)
		{
			var errors = m_parser.Errors;
			var statementBegin = new SyntaxHighlighting.Location(location);

			List<ParserError> result = new List<ParserError>();
			foreach (var parserError in errors)
			{
				SyntaxHighlighting.Location errorLocation =
					new SyntaxHighlighting.Location(parserError.Line, parserError.Column);

				if (errorLocation.CompareTo(statementBegin) >= 0)
				{
					result.Add(parserError);
				}
			}

			return result;
		}

		/// <summary>
		/// Throws GrammarException when the recorded error lies in the selection. An undecided
		/// error counts as selected when the selection begins at or after it. With no recorded
		/// error, it does nothing.
		/// </summary>
		void ProcessGrammarErrorInSelection(SelsaRen.Common.Formatting.Formatting.FormattingLogger logger)
		{
			if (m_selectedGrammarError != null)
			{
				if (!m_selectedGrammarError.IsSelectedError)
				{
					if (m_beginSelection.CompareTo(m_selectedGrammarError.StartLocation) >= 0)
					{
						m_selectedGrammarError.IsSelectedError = true;
					}
				}

				if (m_selectedGrammarError.IsSelectedError)
				{
					throw new GrammarException(m_selectedGrammarError);
				}

				return;
			}
		}

		/// <summary>
		/// True when the enclosing create view or create function holds a WITH terminal within its
		/// option nodes. Any WITH option counts; the option name after it is not examined. It also
		/// sets m_isSchemaBinding when true.
		/// </summary>
		bool IsSchemaBindingParent(Token commonParent)
		{
			Token parent = SelsaRen.Common.Formatting.Formatting.Formatters.Helpers.SqlFormatterHelper.FindParent(commonParent,
				(int)SymbolTable.NonterminalConstants.CreateViewStatement, (int)SymbolTable.NonterminalConstants.CreateFunctionStatement);

			if (parent != null)
			{
				Token withToken = null;

				switch (parent.Symbol.Index)
				{
					case (int)SymbolTable.NonterminalConstants.CreateFunctionStatement:
					case (int)SymbolTable.NonterminalConstants.CreateViewStatement:
						withToken = parent.AsNonterminal.FindToken(new[]
						{
							(int)SymbolTable.TerminalConstants.WITH
						}, new[]
						{
							(int)SymbolTable.NonterminalConstants.FunctionOption,
							(int)SymbolTable.NonterminalConstants.Viewattribute
						}, null);
						break;
					case (int)SymbolTable.NonterminalConstants.CreateTableStatement:
					case (int)SymbolTable.NonterminalConstants.CreateProcedureStatement:
						withToken = parent.AsNonterminal.FindToken(new[]
						{
							(int)SymbolTable.TerminalConstants.WITH
						}, new[]
						{
							(int)SymbolTable.NonterminalConstants.IndexOption,
							(int)SymbolTable.NonterminalConstants.Datacompression,
							(int)SymbolTable.NonterminalConstants.ProcedureOption
						}, null);
						break;
				}

				if (withToken != null)
				{
					m_isSchemaBinding = true;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Only ever sets the flag. A left token with empty leading garbage and a previous terminal
		/// means the replacement touches the preceding token.
		/// </summary>
		void InitializeNeedSpaceBeforeReplaceText(TerminalToken leftBoundToken)
		{
			if (leftBoundToken.PrecedingGarbage.Empty && leftBoundToken.PreviousTerminal != null)
			{
				m_needSpaceBeforeReplaceText = true;
			}
		}

		/// <summary>
		/// Warns, without stopping, when the selection is a whole BEGIN…END block with nothing but
		/// empty blocks inside.
		/// </summary>
		void CheckEmptyBeginEndEncapsulation(Token leftBound, Token rightBound)
		{
			// check begin end encapsulation

			if (leftBound.Symbol.Index == (int)SymbolTable.TerminalConstants.BEGIN &&
				rightBound.Symbol.Index == (int)SymbolTable.TerminalConstants.END)
			{
				Token common = GetCommonParent(leftBound, rightBound);

				if (common != null && common.Symbol.Index == (int)SymbolTable.NonterminalConstants
					.BeginEndBlockStatement)
				{
					if (IsEmptyBeginEnd(common.AsNonterminal))
					{
						AddWarning(Resource.WARNINGEMPTYBEGINENDENCAPSULATION, null);
					}
				}
			}

		}

		/// <summary>
		/// Warns when a function extraction starts at a SELECT keyword.
		/// </summary>
		void CheckSelectEncapsulation(Token token)
		{
			if (token.Symbol.Index == (int)SymbolTable.TerminalConstants.SELECT)
			{
				AddWarning(Resource.WARNINGSELECTENCAPSULATION, null);
			}
		}

		bool IsVariableSetter(NonterminalToken parent)
		{
			Token commonParent = null;
			if (parent.Symbol.Index == (int)SymbolTable.NonterminalConstants.SelectStatementWithMarkup || parent
				.Symbol
				.Index == (int)SymbolTable.NonterminalConstants.SelectStatement)
			{
				commonParent = parent.FindToken(
					new[] { (int)SymbolTable.NonterminalConstants.Selectlist },
					new[] { (int)SymbolTable.NonterminalConstants.SelectStatement }, null);
			}

			if (commonParent == null)
			{
				return false;
			}

			List<Token> assignCollections = commonParent.AsNonterminal.FindTokens(
				new[] { (int)SymbolTable.NonterminalConstants.SelectListElem },
				new[] { (int)SymbolTable.NonterminalConstants.Aggreagetcollection },
				null);

			if (assignCollections.Count != 1)
			{
				return false;
			}

			NonterminalToken assignCollection = assignCollections[0].AsNonterminal;

			if (assignCollection.FindTokenNonRecursive((int)SymbolTable.TerminalConstants.EQ) == null)
			{
				return false;
			}

			List<Token> variables = assignCollection.FindTokensNonRecursive(
				(int)SymbolTable.NonterminalConstants.ParenthesisEnclosedExpr);

			if (variables.Count != 2)
			{
				return false;
			}

			TerminalToken variableFirst = FindSingleVariable(variables[0].AsNonterminal);

			if (variableFirst != null)
			{
				m_setVariable = new Variable(variableFirst);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Marks a scalar-expression extraction and spans the replace range over the whole
		/// expression node's non-comment terminals rather than the raw selection.
		/// </summary>
		void GetExpressionEncapsulateInfo(NonterminalToken statementRoot, SelsaRen.Common.Formatting.Formatting.FormattingLogger logger, Token parentToken, int endPosition)
		{
			m_isExpressionScalarEncapsulation = true;

			TerminalToken leftOfParentToken = parentToken.AsNonterminal.LeftmostTerminalNonComment;
			TerminalToken rightOfParentToken = parentToken.AsNonterminal.RightmostTerminalNonComment;

			InitializeNeedSpaceBeforeReplaceText(leftOfParentToken);
			m_beginReplaceText = leftOfParentToken.Location.Position;
			m_endReplaceText = rightOfParentToken.Location.Position + rightOfParentToken.Text.Length;
			if (endPosition > 0)
			{
				m_endReplaceText = endPosition;
			}

			FindUsageVariables(leftOfParentToken, rightOfParentToken, m_variableUsages);
			m_variableUsages.Sort();

			ProcessDeclareVariable(statementRoot, m_variableUsages, m_declareVariables);
			m_declareVariables.Sort();
		}

		/// <summary>
		/// Fills the info for introduce variable. It finds the smallest expression node holding the
		/// selection, checks it can be pulled out, and records where its declaration and SET go and
		/// which variables it reads.
		/// </summary>
		internal void GetEncapsulateInfoForIntroduceVariable(SelsaRen.Common.Formatting.Formatting.FormattingLogger logger)
		{
			this.ProcessGrammarErrorInSelection(logger);

			var statements = new NonterminalToken(GrammarLoader.Grammar.GetSymbolTable()[
				(int) SymbolTable.NonterminalConstants.QueryListWithGo], m_tokens, false);

			TerminalToken rightBoundToken = statements.RightmostTerminal;
			if (rightBoundToken == null		
				    || !(IsLeftBound(statements, m_beginSelection) && IsRightBound(statements, rightBoundToken, m_endSelection)))
			{
				return;
			}

			int rightEndPosition;
			var leftBoundToken = GetFirstTerminalByPosition(statements, m_beginSelection);
			var rightBoundTokenByPosition = GetRightTerminalByPosition(statements, m_endSelection, out rightEndPosition);

			// encapsulationParents - the list of the nodes which can became declare variable node
			var encapsulationParents = new List<int>
			{
				(int) SymbolTable.NonterminalConstants.ParenthesisEnclosedExpr,
				(int) SymbolTable.NonterminalConstants.ParenthesisEnclosedExprWithMarkup,
				(int) SymbolTable.NonterminalConstants.KeywordExpression,
				(int) SymbolTable.NonterminalConstants.KeywordExpressionWithMarkup,
				(int) SymbolTable.NonterminalConstants.ConvertStatement,
				(int) SymbolTable.NonterminalConstants.ConvertStatementWithMarkup,
				(int) SymbolTable.NonterminalConstants.TryConvertStatement,
				(int) SymbolTable.NonterminalConstants.TryConvertStatementWithMarkup
			};
			Token commonParent;
			// A selection of one token uses that token itself as the start point for the
			// expression search.
			if (leftBoundToken != rightBoundTokenByPosition)
			{
				commonParent = GetCommonParent(leftBoundToken, rightBoundTokenByPosition);
			}
			else
			{
				commonParent = leftBoundToken;
			}

			// commonExpression - the node which can became declare variable node
			var commonExpression = commonParent;
			if (commonExpression != null)
			{
				commonExpression = GetSpecificParent(commonExpression, encapsulationParents.ToArray());
			}
			if (commonExpression == null)
			{
				AddError(Resource.ERROR_CANNOT_FIND_COMMON_EXPRESSION);
				return;
			}

			// Climbs until the next ancestor is a Statement or a procedure/trigger body; parent
			// then ends as the statement the declaration is inserted before.
			var parent = commonExpression.Parent;
			while (parent.Parent != null && parent.Parent.Symbol.Index != (int)SymbolTable.NonterminalConstants.Statement
				&& !s_createTextObjectStatements.GetBit(parent.Parent.Symbol.Index))
			{
				if (s_notDeclareVariableInCreateStatement.GetBit(parent.Parent.Symbol.Index))
				{
					AddError(Resource.ERROR_INTRODUCE_VARIABLE_INSIDE_VIEW);
					return;
				}
				parent = parent.Parent;
			}

			if (!IsValidExpressionForIntroduceVariable(commonExpression.AsNonterminal))
			{
				AddError(Resource.ERROR_NOT_ALLOWED_EXPRESSION);
				return;
			}

			if (!IsValidExtractExpressionForIntroduceVariable(commonExpression.AsNonterminal))
			{
				AddError(Resource.ERROR_CANNOT_EXTRACT_EXPRESSION);
				return;
			}
            // Get pre garbages for first modified statement
			m_firstModifiedStatementPosition = parent.LeftmostTerminalNonComment.Location.Position;
			m_garbageBeforeModifiedStatement = GetGarbageBeforeTokenWithoutNewLine(parent.LeftmostTerminalNonComment);
			m_firstModifiedStatementPosition -= m_garbageBeforeModifiedStatement.Length;

			// Sets the replace range and collects variables; this has to run before the
			// select/update checks below, which read VariableUsages.
			GetExpressionEncapsulateInfoForIntroduceVariable(statements, logger, commonExpression, rightEndPosition);

			// When an earlier element in the same select or update list assigns a variable the
			// expression reads, the SET must go just before the expression's own element. In
			// "SELECT @a = 1, @b = @a + 2", extracting "@a + 2" must see the new @a.
			if (IsNeedModifySelectList(commonExpression.AsNonterminal) || IsNeedModifyUpdateSetList(commonExpression.AsNonterminal))
			{
				Token parentSetToken = GetSpecificParent(commonExpression, new[]
				{
					(int) SymbolTable.NonterminalConstants.SelectListElem,
					(int) SymbolTable.NonterminalConstants.Update_Elem
				});
				if (parentSetToken != null)
				{
					m_insertSetPosition = parentSetToken.AsNonterminal.LeftmostTerminal.Location.Position;
					// An element that starts on its own line gets a line break plus its
					// indentation after the inserted SET; otherwise one space separates them.
					if (parentSetToken.PrecedingGarbage.IsContainLineBreak())
					{
						m_garbageAfterSetStatement = string.Format(CultureInfo.InvariantCulture, "{0}{1}",
							Environment.NewLine,
							GetGarbageBeforeTokenWithoutNewLine(parentSetToken.AsNonterminal));
					}
					else
					{
						m_garbageAfterSetStatement = " ";
					}
				}
			}
			else
			{
				m_insertSetPosition = m_firstModifiedStatementPosition;
			}
		}

		static string GetGarbageBeforeTokenWithoutNewLine(NonterminalToken modifiedStatement)
		{
			return GetGarbageBeforeTokenWithoutNewLine(modifiedStatement, false);
		}

		/// <summary>
		/// Collects the garbage items after the last line break before the token. For leading
		/// garbage made of a comment, a line break and a tab, only the tab is returned; with no
		/// line break, all of it is returned.
		/// </summary>
		static string GetGarbageBeforeTokenWithoutNewLine(Token firstToken)
		{
			System.Text.StringBuilder garbages = new System.Text.StringBuilder();

			var container = firstToken.PrecedingGarbage;
			if (container != null)
			{
				for (int i = container.Garbages.Length - 1; i >= 0; i--)
				{
					if (container.Garbages[i].IsLineBreak)
					{
						break;
					}

					garbages.Insert(0, container.Garbages[i].Text);
				}
			}

			return garbages.ToString();
		}

		/// <summary>
		/// Same scan over the statement's leading garbage. With skipLineComments, it scans the
		/// garbage of the first terminal that is not a single-line comment.
		/// </summary>
		static string GetGarbageBeforeTokenWithoutNewLine(NonterminalToken modifiedStatement, bool skipLineComments)
		{
			System.Text.StringBuilder garbages = new System.Text.StringBuilder();

			var container = skipLineComments
				? GetFirstNonLineCommentToken(modifiedStatement).PrecedingGarbage
				: modifiedStatement.LeftmostTerminal.PrecedingGarbage;

			if (container != null)
			{
				for (int i = container.Garbages.Length - 1; i >= 0; i--)
				{
					if (container.Garbages[i].IsLineBreak)
					{
						break;
					}

					garbages.Insert(0, container.Garbages[i].Text);
				}
			}

			return garbages.ToString();
		}

		/// <summary>
		/// Skips leading single-line comments. If every terminal is one, it falls back to the
		/// leftmost terminal.
		/// </summary>
		static TerminalToken GetFirstNonLineCommentToken(NonterminalToken nonTerminalToken)
		{
			TerminalToken result = nonTerminalToken.LeftmostTerminal;
			while (result != null)
			{
				CommentToken commentToken = result as CommentToken;
				if (commentToken == null || !commentToken.IsSingleline)
				{
					return result;
				}

				result = result.NextTerminal;
			}

			return nonTerminalToken.LeftmostTerminal;
		}

		/// <summary>
		/// Climbs while the parent is one of the expression wrapper kinds and returns the highest
		/// wrapper reached. The array is sorted because BinarySearch requires sorted input.
		/// </summary>
		static NonterminalToken GetTopExpression(NonterminalToken token)
		{
			var itemsThatAreNotExpressions = new[]
			{
				(int) SymbolTable.NonterminalConstants.ParenthesisEnclosedExpr,
				(int) SymbolTable.NonterminalConstants.ParenthesisEnclosedExprWithMarkup,
				(int) SymbolTable.NonterminalConstants.KeywordExpression,
				(int) SymbolTable.NonterminalConstants.KeywordExpressionWithMarkup,
				(int) SymbolTable.NonterminalConstants.ConvertStatement,
				(int) SymbolTable.NonterminalConstants.ConvertStatementWithMarkup,
				(int) SymbolTable.NonterminalConstants.TryConvertStatement,
				(int) SymbolTable.NonterminalConstants.TryConvertStatementWithMarkup
			};
			Array.Sort(itemsThatAreNotExpressions);
			while (token.Parent != null)
			{
				if (Array.BinarySearch(itemsThatAreNotExpressions, token.Parent.Symbol.Index) < 0)
				{
					return token;
				}

				token = token.Parent;
			}

			return token;
		}

		/// <summary>
		/// True when the expression is the value of an update-set element and an earlier element's
		/// scalar expression is a single variable that the expression reads.
		/// </summary>
		bool IsNeedModifyUpdateSetList(NonterminalToken commonParent)
		{
			var topExpression = GetTopExpression(commonParent);
			if (topExpression != null && topExpression.Parent != null &&
				topExpression.Parent.Symbol.Index == (int) SymbolTable.NonterminalConstants.Update_Elem)
			{
				var parent = GetSpecificParent(topExpression,
					new[] { (int) SymbolTable.NonterminalConstants.UpdateSetClause });

				if (parent != null)
				{
					var updateElements =
						parent.FindTokens(new[] { (int) SymbolTable.NonterminalConstants.Update_Elem },
							new[] { (int) SymbolTable.NonterminalConstants.UpdateSetClause },
							new int[0]);

					foreach (NonterminalToken updateElement in updateElements)
					{
						if (updateElement == topExpression.Parent)
						{
							break;
						}
						var updateElementExpression = updateElement.FindTokenNonRecursive(
							(int) SymbolTable.NonterminalConstants.ScalarExpression);
						if (updateElementExpression != null)
						{
							string variableName =
								GetVariableNameFromExpression(updateElementExpression);
							if (!String.IsNullOrEmpty(variableName) &&
								VariableUsages.Contains(variableName))
							{
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// True when the expression sits in a select-list element with AS or "=" and an earlier
		/// element's expression is a single variable that the expression reads.
		/// </summary>
		bool IsNeedModifySelectList(NonterminalToken commonParent)
		{
			var topExpression = GetTopExpression(commonParent);
			if (topExpression != null && topExpression.Parent != null &&
				topExpression.Parent.Symbol.Index == (int) SymbolTable.NonterminalConstants.SelectListElem &&
				topExpression.Parent.FindTokenNonRecursive((int) SymbolTable.TerminalConstants.AS,
					(int) SymbolTable.TerminalConstants.EQ) != null)
			{
				var parent = GetSpecificParent(topExpression,
					new[] { (int) SymbolTable.NonterminalConstants.Selectlist });
				if (parent != null)
				{
					var selectListElems =
						parent.FindTokens(new[] { (int) SymbolTable.NonterminalConstants.SelectListElem },
							new[]
							{
								(int) SymbolTable.NonterminalConstants.Selectlist,
								(int) SymbolTable.NonterminalConstants.Aggreagetcollection
							},
							new int[0]);
					foreach (NonterminalToken selectListElem in selectListElems)
					{
						if (selectListElem == topExpression.Parent)
						{
							break;
						}
						var selectListElemExpression = selectListElem.FindTokenNonRecursive(
							(int) SymbolTable.NonterminalConstants.ParenthesisEnclosedExpr);
						if (selectListElemExpression != null)
						{
							string variableName =
								GetVariableNameFromExpression(selectListElemExpression);
							if (!String.IsNullOrEmpty(variableName) &&
								VariableUsages.Contains(variableName))
							{
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		static string GetVariableNameFromExpression(Token token)
		{
			if (token is TerminalToken)
			{
				return token.Text;
			}
			NonterminalToken nonTerminalToken = token.AsNonterminal;
			TerminalToken currentTerminal = nonTerminalToken.LeftmostTerminalNonComment;
			TerminalToken endTerminal = nonTerminalToken.RightmostTerminalNonComment;
			var result = string.Empty;
			if (currentTerminal != null && endTerminal != null)
			{
				while (true)
				{
					if (!(currentTerminal is CommentToken))
					{
						if (currentTerminal.Symbol.Index == (int) SymbolTable.TerminalConstants.LOCAL_ID)
						{
							if (!String.IsNullOrEmpty(result))
							{
								return string.Empty;
							}
							result = currentTerminal.Text;
						}
						else
						{
							return string.Empty;
						}
					}
					if (currentTerminal == endTerminal)
					{
						break;
					}
					currentTerminal = currentTerminal.NextTerminalNonComment;
				}
			}

			return result;
		}

		/// <summary>
		/// Rejects contexts where the top expression cannot be replaced by a variable, judged by
		/// the kind of its direct parent. Parents not listed below are allowed.
		/// </summary>
		static bool IsValidExtractExpressionForIntroduceVariable(NonterminalToken token)
		{
			var topExpression = GetTopExpression(token);
			if (topExpression != null)
			{
				if (topExpression.Parent != null)
				{
					var parentSymbolIndex = topExpression.Parent.Symbol.Index;
					switch (parentSymbolIndex)
					{
						case (int)SymbolTable.NonterminalConstants.BaseCallParam:
							// An argument is accepted only when its node also holds a variable
							// terminal.
							return topExpression.Parent.FindTokenNonRecursive((int)SymbolTable.TerminalConstants.LOCAL_ID) != null;

						case (int)SymbolTable.NonterminalConstants.MergeValue:
							var insertMergeValues = TryGetParent(topExpression.Parent, (int)SymbolTable.NonterminalConstants.InsertMergeValue);
							if (insertMergeValues != null)
							{
								var mergeStatementStatement = TryGetParent(insertMergeValues, (int)SymbolTable.NonterminalConstants.MergeStatement);
								if (mergeStatementStatement == null)
								{
									return false;
								}
								// INSERT VALUES from nested MERGE statement is valid for refactoring
								// but NOT inserted values
								if (TryGetParent(mergeStatementStatement, (int)SymbolTable.NonterminalConstants.InsertStatement) != null)
								{
									return false;
								}
							}
							break;
						// Arguments of ODBC functions or hinted scalar-like calls are rejected.
						case (int)SymbolTable.NonterminalConstants.StandardFunctionArgument:
							if (topExpression.Parent.Parent != null)
							{
								parentSymbolIndex = topExpression.Parent.Parent.Symbol.Index;
								if (parentSymbolIndex == (int)SymbolTable.NonterminalConstants.OdbcFunctionArgument ||
									parentSymbolIndex == (int)SymbolTable.NonterminalConstants.ScalarLikeFunctionCallArgWithHint)
								{
									return false;
								}
							}

							break;
						// With "=" or AS, the expression is accepted only when the keyword comes
						// first. "SELECT x = a + b" is allowed, but "SELECT a + b AS x" is not.
						case (int)SymbolTable.NonterminalConstants.SelectListElem:
							Token rightOfSelectListElem =
								topExpression.Parent.FindTokenNonRecursive((int)SymbolTable.TerminalConstants.EQ,
									(int)SymbolTable.TerminalConstants.AS);
							if (rightOfSelectListElem != null)
							{
								return rightOfSelectListElem.Location.Position <
									   topExpression.LeftmostTerminal.Location.Position;
							}
							break;
						case (int)SymbolTable.NonterminalConstants.PivotAggregation:
						case (int)SymbolTable.NonterminalConstants.OdbcFunctionArgument:
						case (int)SymbolTable.NonterminalConstants.OnMathIPredicate:
						case (int)SymbolTable.NonterminalConstants.OutputClause:
						case (int)SymbolTable.NonterminalConstants.Setter_Scalar_Function:
						case (int)SymbolTable.NonterminalConstants.CreateDefaultStatement:
						case (int)SymbolTable.NonterminalConstants.TableValuedOdbcFunctionArgument:
						case (int)SymbolTable.NonterminalConstants.ComputedColumnDefinition:
						case (int)SymbolTable.NonterminalConstants.DefaultConstraint:
						case (int)SymbolTable.NonterminalConstants.CheckConstraint:
							// Cannot introduce variable for these cases
							return false;
						default:
							return true;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Depth-first walk over nested expression wrappers. It fails when a wrapper directly holds
		/// an Identifier, which is a column or object reference, or a subquery with more than one
		/// select-list item. ORDER BY contents are walked through their outermost wrappers. A root
		/// that is not a wrapper is accepted without checks.
		/// </summary>
		static bool IsValidExpressionForIntroduceVariable(NonterminalToken token)
		{
			Stack<Token> tokens = new Stack<Token>();
			BitSet typeOfExpressions = new BitSet();
			typeOfExpressions.SetBit((int)SymbolTable.NonterminalConstants.ParenthesisEnclosedExpr);
			typeOfExpressions.SetBit((int)SymbolTable.NonterminalConstants.ParenthesisEnclosedExprWithMarkup);
			typeOfExpressions.SetBit((int)SymbolTable.NonterminalConstants.ConvertStatement);
			typeOfExpressions.SetBit((int)SymbolTable.NonterminalConstants.ConvertStatementWithMarkup);
			typeOfExpressions.SetBit((int)SymbolTable.NonterminalConstants.KeywordExpression);
			typeOfExpressions.SetBit((int)SymbolTable.NonterminalConstants.KeywordExpressionWithMarkup);
			typeOfExpressions.SetBit((int)SymbolTable.NonterminalConstants.TryConvertStatement);
			typeOfExpressions.SetBit((int)SymbolTable.NonterminalConstants.TryConvertStatementWithMarkup);
			tokens.Push(token);
			while (tokens.Count > 0)
			{
				NonterminalToken nonTerminalToken = tokens.Pop() as NonterminalToken;
				if (nonTerminalToken != null)
				{
					var testTokenSymbol = nonTerminalToken.Symbol.Index;
					if (testTokenSymbol == (int)SymbolTable.NonterminalConstants.ParenthesisEnclosedExpr ||
						testTokenSymbol == (int)SymbolTable.NonterminalConstants.ParenthesisEnclosedExprWithMarkup ||
						testTokenSymbol == (int)SymbolTable.NonterminalConstants.ConvertStatement ||
						testTokenSymbol == (int)SymbolTable.NonterminalConstants.ConvertStatementWithMarkup ||
						testTokenSymbol == (int)SymbolTable.NonterminalConstants.KeywordExpression ||
						testTokenSymbol == (int)SymbolTable.NonterminalConstants.KeywordExpressionWithMarkup ||
						testTokenSymbol == (int)SymbolTable.NonterminalConstants.TryConvertStatement ||
						testTokenSymbol == (int)SymbolTable.NonterminalConstants.TryConvertStatementWithMarkup)
					{
						for (int i = 0; i < nonTerminalToken.Tokens.Length; i++)
						{
							testTokenSymbol = nonTerminalToken.Tokens[i].Symbol.Index;
							if (testTokenSymbol == (int)SymbolTable.NonterminalConstants.ParenthesisEnclosedExpr ||
								testTokenSymbol == (int)SymbolTable.NonterminalConstants.ParenthesisEnclosedExprWithMarkup ||
								testTokenSymbol == (int)SymbolTable.NonterminalConstants.ConvertStatement ||
								testTokenSymbol == (int)SymbolTable.NonterminalConstants.ConvertStatementWithMarkup ||
								testTokenSymbol == (int)SymbolTable.NonterminalConstants.KeywordExpression ||
								testTokenSymbol == (int)SymbolTable.NonterminalConstants.KeywordExpressionWithMarkup ||
								testTokenSymbol == (int)SymbolTable.NonterminalConstants.TryConvertStatement ||
								testTokenSymbol == (int)SymbolTable.NonterminalConstants.TryConvertStatementWithMarkup)
							{
								tokens.Push(nonTerminalToken.Tokens[i]);
							}
							else if (testTokenSymbol == (int)SymbolTable.NonterminalConstants.Identifier)
							{
								return false;
							}
							else if (testTokenSymbol == (int)SymbolTable.NonterminalConstants.OrderByClause)
							{
								var topExpressions =
									nonTerminalToken.Tokens[i].AsNonterminal.FindTokens(
										typeOfExpressions, null, typeOfExpressions);
								foreach (Token topExpression in topExpressions)
								{
									tokens.Push(topExpression);
								}
							}
							else if (testTokenSymbol == (int)SymbolTable.NonterminalConstants.SelectStatement ||
									 testTokenSymbol == (int)SymbolTable.NonterminalConstants.SelectStatementWithMarkup)
							{
								if (IsNotAllowedSelect(nonTerminalToken.Tokens[i] as NonterminalToken))
								{
									return false;
								}
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// True when the select's list has more than one item, so it cannot yield a single scalar
		/// value.
		/// </summary>
		static bool IsNotAllowedSelect(NonterminalToken token)
		{
			NonterminalToken selectList;
			if (token.Symbol.Index == (int)SymbolTable.NonterminalConstants.SelectStatement)
			{
				selectList = token;
			}
			else
			{
				selectList = token.FindToken(
					new[] { (int)SymbolTable.NonterminalConstants.SelectStatement },
					new[]
					{
						(int)SymbolTable.NonterminalConstants.SelectStatementWithMarkup,
						(int)SymbolTable.NonterminalConstants.ParenthesisEnclosedQueryExpressionWithMarkup
					}, new int[0]) as NonterminalToken;
			}

			return selectList != null && selectList.FindTokens(
				new[] { (int)SymbolTable.NonterminalConstants.Aggreagetcollection }, new[] { (int)SymbolTable.NonterminalConstants.Selectlist }, new int[0]).
				Count > 1;
		}

		/// <summary>
		/// Returns the direct parent only when it has the given kind; it does not search further
		/// up.
		/// </summary>
		static NonterminalToken TryGetParent(Token token, int tokenId)
		{
			if (token == null)
			{
				return null;
			}

			if (token.Parent == null)
			{
				return null;
			}

			if (token.Parent.Symbol.Index != tokenId)
			{
				return null;
			}

			return token.Parent;
		}

		/// <summary>
		/// Same range and variable collection as GetExpressionEncapsulateInfo, but without marking
		/// a scalar extraction.
		/// </summary>
		void GetExpressionEncapsulateInfoForIntroduceVariable(NonterminalToken statementRoot, SelsaRen.Common.Formatting.Formatting.FormattingLogger logger, Token parentToken, int endPosition)
		{
			TerminalToken leftOfParentToken = parentToken.AsNonterminal.LeftmostTerminalNonComment;
			TerminalToken rightOfParentToken = parentToken.AsNonterminal.RightmostTerminalNonComment;

			InitializeNeedSpaceBeforeReplaceText(leftOfParentToken);
			m_beginReplaceText = leftOfParentToken.Location.Position;
			m_endReplaceText = rightOfParentToken.Location.Position + rightOfParentToken.Text.Length;
			if (endPosition > 0)
			{
				m_endReplaceText = endPosition;
			}

			FindUsageVariables(leftOfParentToken, rightOfParentToken, m_variableUsages);
			m_variableUsages.Sort();

			ProcessDeclareVariable(statementRoot, m_variableUsages, m_declareVariables);
			m_declareVariables.Sort();
		}

		/// <summary>
		/// The value the new routine returns: the expression text for a scalar extraction, the
		/// assigned variable's name for a setter, and empty otherwise.
		/// </summary>
		internal string ExtractReturnStatement(string source)
		{
			if (m_isExpressionScalarEncapsulation)
			{
				return source.Substring(m_beginReplaceText, m_endReplaceText - m_beginReplaceText);
			}

			if (m_replaceType == ReplaceTypes.SetVariableValue && m_setVariable != null)
			{
				return m_setVariable.Name;
			}

			return string.Empty;
		}

		/// <summary>
		/// Text to move into the new routine: the inner block for a whole BEGIN…END, otherwise the
		/// replace range. A function from a scalar expression gets an empty string.
		/// </summary>
		internal string ExtractReplacedText(string source, bool isProcedure)
		{
			string result;

			if (m_replaceMore)
			{
				result = source.Substring(m_beginReplaceTextMore, m_endReplaceTextMore - m_beginReplaceTextMore);
			}
			else
			{
				result = source.Substring(m_beginReplaceText, m_endReplaceText - m_beginReplaceText);

				// A setter variable that is not otherwise used is declared at the top of the moved
				// text, for example "DECLARE @x int;". sql_variant is used when no declaration is
				// known or it is a table variable.
				if (m_replaceType == ReplaceTypes.SetVariableValue && m_setVariable != null &&
					(VariableUsages.Contains(m_setVariable.Name) == false))
				{
					DeclareVariable declareVariable = DeclareVariables.FindItem(m_setVariable) as DeclareVariable;
					string typeFormat;
					if (declareVariable == null || declareVariable.IsTableVariable)
					{
						typeFormat = "sql_variant";
					}
					else
					{
						typeFormat = declareVariable.Type;
					}

					string declareStatement = $"DECLARE {m_setVariable.Name} {typeFormat};{Environment.NewLine}";

					result = $"{declareStatement}{result}";
				}
			}

			if (isProcedure)
			{
				return result;
			}

			return m_isExpressionScalarEncapsulation ? string.Empty : result;
		}

		#endregion

		#region Location helper methods

		/// <summary>
		/// True when the location, advanced over the token's leading garbage, is at or after the
		/// token's start, so a selection starting in whitespace before the token still counts.
		/// </summary>
		bool IsLeftBound(Token token, Location location)
		{
			Location tempLocation = location.Clone();
			tempLocation.ProcessText(token.PrecedingGarbageText, m_rowsLengthList);

			return tempLocation.CompareTo(token.Location) >= 0;
		}

		/// <summary>
		/// Returns whether the location is at or after the root token's location.
		/// </summary>
		static bool IsRightBound(Token root, Token rightToken, Location location)
		{
			GrammarParser.Location tempLocation = new GrammarParser.Location(rightToken.Location);
			tempLocation.ProcessText(rightToken.Text);
			if (rightToken.FollowingGarbage != null)
			{
				tempLocation.ProcessText(rightToken.FollowingGarbageText);
			}

			return location.CompareTo(root.Location) >= 0;
		}

		/// <summary>
		/// Returns 0 when the location is past the token's start, 1 when it gets past only after
		/// skipping the token's leading garbage, and -1 otherwise. Either hit also needs the
		/// location at or before the end of the token plus its following garbage.
		/// </summary>
		int InTerminalToken(TerminalToken token, Token nextTerminal, Location location)
		{
			Location tempLastLocation = location.Clone();
			Location tempLocation = location.Clone();
			tempLocation.ProcessText(token.PrecedingGarbage.Text, m_rowsLengthList);

			int result = -1;
			if (tempLastLocation.CompareTo(token.Location) > 0)
			{
				result = 0;
			}
			else if (tempLocation.CompareTo(token.Location) > 0)
			{
				result = 1;
			}

			if (result >= 0)
			{
				GrammarParser.Location tempTextLocation = new GrammarParser.Location(token.Location);
				tempTextLocation.ProcessText(token.Text);
				if (token.FollowingGarbage != null)
				{
					tempTextLocation.ProcessText(token.FollowingGarbageText);
				}

				// Last token?
				if (token.NextTerminal == null && nextTerminal != null)
				{
					tempTextLocation.ProcessText(nextTerminal.PrecedingGarbageText);
				}

				if (location.CompareTo(tempTextLocation) <= 0)
				{
					return result;
				}
			}

			return -1;
		}

		/// <summary>
		/// Returns the token when the location lies in its text. It returns the next terminal when
		/// the location lies in the token's following garbage, and null when outside. Leading
		/// garbage counts as part of the token.
		/// </summary>
		TerminalToken ConsistInTerminalToken(TerminalToken token, Location location)
		{
			Location tempLocation = location.Clone();
			tempLocation.ProcessText(token.PrecedingGarbageText, m_rowsLengthList);

			if (tempLocation.CompareTo(token.Location) >= 0)
			{
				GrammarParser.Location tempTextLocation = new GrammarParser.Location(token.Location);
				tempTextLocation.ProcessText(token.Text);
				if (location.CompareTo(tempTextLocation) <= 0)
				{
					return token;
				}

				if (token.FollowingGarbage != null)
				{
					tempTextLocation.ProcessText(token.FollowingGarbageText);
				}

				if (location.CompareTo(tempTextLocation) <= 0)
				{
					return token.NextTerminal;
				}
			}

			return null;
		}

		/// <summary>
		/// Overlap test including trailing garbage. A node at 10 with 5 characters of text and
		/// garbage ends at 15, so it misses a fragment starting at 20.
		/// </summary>
		static bool ConsistNonterminalInFragment(Token query, int startPosition, int endPosition)
		{
			int queryBeginPosition = query.Location.Position;

			if (query.Location.Position + query.TextWithGarbage.Length < startPosition)
			{
				return false;
			}
			else if (queryBeginPosition > endPosition)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the first terminal, in tree order, holding the location. A comment hit is moved
		/// to the next non-comment terminal.
		/// </summary>
		TerminalToken GetFirstTerminalByPosition(NonterminalToken root, Location location)
		{
			foreach (TerminalToken token in root.FindTerminals())
			{
				var returnedToken = ConsistInTerminalToken(token , location);
				if (returnedToken != null)
				{
					return returnedToken.IsComment ? returnedToken.NextTerminalNonComment : returnedToken;
				}
			}

			return null;
		}

		/// <summary>
		/// Finds the terminal where the selection ends. commandEndCounter holds the index of a
		/// semicolon followed so far only by comments. If the selection ends there, the token
		/// before the semicolon is returned and endPosition covers the later token. Expects at
		/// least one terminal.
		/// </summary>
		TerminalToken GetRightTerminalByPosition(NonterminalToken root, Location location, out int endPosition)
		{
			List<TerminalToken> list = root.FindTerminals();
			int commandEndCounter = 0;
			endPosition = 0;
			var previous = list[0];
			for (int i = 0; i < list.Count; i++)
			{
				TerminalToken current = list[i];
				TerminalToken next = i + 1 < list.Count ? list[i + 1] : null;

				if (current.Symbol.Index == (int)SymbolTable.TerminalConstants.Semicolon && commandEndCounter == 0)
				{
					commandEndCounter = i;
				}
				else if (!current.IsComment)
				{
					commandEndCounter = 0;
				}

				int result = InTerminalToken(current, next, location);
				if (result >= 0)
				{
					if (commandEndCounter > 0)
					{
						endPosition = list[i].Location.Position +
							GetLengthStringWithoutFirstEnters(list[i].TextWithGarbage) - 1;
						return list[commandEndCounter - 1];
					}
					// The selection ends inside this token, so the replace end is its position
					// plus the length of its text with garbage, minus leading line breaks, minus
					// one.
					if (result == 0)
					{
						endPosition = list[i].Location.Position +
							GetLengthStringWithoutFirstEnters(list[i].TextWithGarbage) - 1;
						return current;
					}

					// The selection ends in this token's leading garbage, so the bound is the
					// previous token and endPosition stays 0.
					if (result > 0)
					{
						return previous;
					}
				}

				previous = current;
			}

			return null;
		}

		/// <summary>
		/// Counts every character except the line breaks at the very start. "\r\nab\r\n" gives 4.
		/// </summary>
		static int GetLengthStringWithoutFirstEnters(string text)
		{
			int lengthStringWithoutFirstEnters = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (!(lengthStringWithoutFirstEnters == 0 &&
					(text[i] == '\r' || text[i] == '\n')))
				{
					lengthStringWithoutFirstEnters += 1;
				}
			}

			return lengthStringWithoutFirstEnters;
		}

		/// <summary>
		/// Ancestors of the token, root first, excluding the token itself; empty for null or a
		/// root.
		/// </summary>
		static List<NonterminalToken> GetAllParent(Token token)
		{
			List<NonterminalToken> list = new List<NonterminalToken>();

			for (NonterminalToken parent = token == null ? null : token.Parent;
				parent != null;
				parent = parent.Parent)
			{
				list.Add(parent);
			}

			list.Reverse();

			return list;
		}

		/// <summary>
		/// Deepest ancestor shared by both tokens, not counting the tokens themselves; null when
		/// their roots differ. Paths R-A-B and R-A-C give A, and when one path is a prefix of the
		/// other, its last node is returned.
		/// </summary>
		static NonterminalToken GetCommonParent(Token leftToken, Token rightToken)
		{
			List<NonterminalToken> leftList = GetAllParent(leftToken);
			List<NonterminalToken> rightList = GetAllParent(rightToken);

			if (leftList.Count > 0 && rightList.Count > 0 && leftList[0] == rightList[0])
			{
				int equalCount = leftList.Count;

				if (rightList.Count < equalCount)
				{
					equalCount = rightList.Count;
				}

				for (int index = 0; index < equalCount; index++)
				{
					if (leftList[index] != rightList[index])
					{
						return leftList[index - 1];
					}
				}

				if (equalCount > 0 && leftList[equalCount - 1] == rightList[equalCount - 1])
				{
					return leftList[equalCount - 1];
				}
			}

			return null;
		}

		/// <summary>
		/// The token itself when its kind is listed, otherwise its nearest listed ancestor, or
		/// null.
		/// </summary>
		static NonterminalToken GetSpecificParent(Token token, int[] parentIds)
		{
			if (Array.IndexOf(parentIds, token.Symbol.Index) >= 0)
			{
				return token.AsNonterminal;
			}

			for (var node = token.Parent; node != null; node = node.Parent)
			{
				if (Array.IndexOf(parentIds, node.Symbol.Index) >= 0)
				{
					return node;
				}
			}

			return null;
		}

		/// <summary>
		/// Walking from the nearest ancestor up, each select-level ancestor overwrites the bounds,
		/// so the outermost one wins. A select-level commonParent overrides them all. Any match
		/// sets ReplaceType to SelectStatement.
		/// </summary>
		void CorrectBoundToSelect(ref TerminalToken leftBoundToken, ref TerminalToken rightBoundToken, Token commonParent)
		{
			List<NonterminalToken> commonParents = GetAllParent(commonParent);
			for (int i = commonParents.Count - 1; i >= 0; i--)
			{
				NonterminalToken parent = commonParents[i];
				if (parent.Symbol.Index == (int)SymbolTable.NonterminalConstants.SelectStatementWithMarkup
					|| parent.Symbol.Index == (int)SymbolTable.NonterminalConstants.ParenthesisEnclosedQueryExpression)
				{
					m_replaceType = ReplaceTypes.SelectStatement;
					leftBoundToken = parent.LeftmostTerminalNonComment;
					rightBoundToken = parent.RightmostTerminal;
				}
			}

			if (commonParent.Symbol.Index == (int)SymbolTable.NonterminalConstants.SelectStatementWithMarkup
					|| commonParent.Symbol.Index == (int)SymbolTable.NonterminalConstants.ParenthesisEnclosedQueryExpression)
			{
				m_replaceType = ReplaceTypes.SelectStatement;
				leftBoundToken = commonParent.AsNonterminal.LeftmostTerminalNonComment;
				rightBoundToken = commonParent.AsNonterminal.RightmostTerminal;
			}
		}

		#endregion

		#region Process variables
		/// <summary>
		/// Walks non-comment terminals from the left bound through the right bound, adding each
		/// local variable. The walk stops at a null terminal if the right bound is never reached.
		/// </summary>
		void FindUsageVariables(TerminalToken leftBoundToken, TerminalToken rightBoundToken, UniqueVariableCollection uniqueVariables)
		{
			TerminalToken token = leftBoundToken;
			while (token != null)
			{
				if (token.Symbol.Index == (int)SymbolTable.TerminalConstants.LOCAL_ID)
				{
					// The setter variable is skipped, since the routine returns it instead of
					// taking it as a parameter.
					if (m_replaceType == ReplaceTypes.SetVariableValue && SetVariable != null && token.Equals(SetVariable.Terminal))
					{
						// Skip base variable of Replace Type is set to variable because it becomes variable
						// that uses like a return in procedure or replace text in function without declare variable
						token = token.NextTerminalNonComment;
						continue;
					}

					UsageVariable variable = UsageVariable.CreateVariable(token.Text);
					if (variable != null)
					{
						// A variable directly followed by "=" inside a label or column alias is
						// skipped, since it names a target rather than reading a value.
						if (token.NextTerminalNonComment != null &&
							token.NextTerminalNonComment.Symbol.Index == (int)SymbolTable.TerminalConstants.EQ
							&& (token.Parent.Symbol.Index == (int)SymbolTable.NonterminalConstants.Labeledstatement
							|| token.Parent.Symbol.Index == (int)SymbolTable.NonterminalConstants.ColumnOrColonAlias))
						{
							token = token.NextTerminalNonComment;
							continue;
						}

						// A variable after OUTPUT, or assigned in a select list with "=" or AS, is
						// marked modified, so its new value has to flow back.
						if (token.PreviousTerminalNonComment != null &&
							token.PreviousTerminalNonComment.Symbol.Index == (int)SymbolTable.TerminalConstants.OUTPUT)
						{
							variable.IsModified = true;
						}
						else if (token.NextTerminalNonComment != null)
						{
							if (token.NextTerminalNonComment.Symbol.Index == (int)SymbolTable.TerminalConstants.EQ ||
								token.NextTerminalNonComment.Symbol.Index == (int)SymbolTable.TerminalConstants.AS)
							{
								if (token.FindParent((int)SymbolTable.NonterminalConstants.SelectListElem) != null)
								{
									variable.IsModified = true;
								}
							}
						}

						uniqueVariables.Add(variable);
					}
				}

				if (token == rightBoundToken)
				{
					break;
				}

				token = token.NextTerminalNonComment;
			}
		}

		/// <summary>
		/// Gathers declarations and parameters from every collected statement and feeds them
		/// through SaveDeclareVariable. The replace range must already be set.
		/// </summary>
		void ProcessDeclareVariable(NonterminalToken statementRoot, UniqueVariableCollection variableUsages, UniqueVariableCollection declareVariables)
		{
			List<Token> declareStatements = statementRoot.FindTokens(
				new[]
				{
					(int) SymbolTable.NonterminalConstants.DeclareStatement,
					(int) SymbolTable.NonterminalConstants.CreateProcParam,
					(int) SymbolTable.NonterminalConstants.RoutineParam
				},
				null,
				new[]
				{
					(int) SymbolTable.NonterminalConstants.CreateProcParam,
					(int) SymbolTable.NonterminalConstants.RoutineParam
				});

			for (int i = 0; i < declareStatements.Count; i++)
			{
				Token declare = declareStatements[i];
				switch (declare.Symbol.Index)
				{
					case (int)SymbolTable.NonterminalConstants.DeclareStatement:
					{
						foreach (DeclareVariable item in ProcessDeclare(declare.AsNonterminal))
						{
							SaveDeclareVariable(item, variableUsages, declareVariables);
						}

						break;
					}

					case (int)SymbolTable.NonterminalConstants.CreateProcParam:
					case (int)SymbolTable.NonterminalConstants.RoutineParam:
					{
						var variableDefTokens = declare.AsNonterminal.FindTokens(new[]
						{
							(int)SymbolTable.NonterminalConstants.VariableDefW,
							(int)SymbolTable.NonterminalConstants.CursorVariableDef
						});

						foreach (NonterminalToken variableDefToken in variableDefTokens)
						{
							DeclareVariable variable = ProcessVariableDefinition(variableDefToken);

							if (variable != null)
							{
								SaveDeclareVariable(variable, variableUsages, declareVariables);
							}
						}

						break;
					}
				}
			}
		}

		static IEnumerable<DeclareVariable> ProcessDeclare(NonterminalToken declareStatement)
		{
			List<DeclareVariable> variables = new List<DeclareVariable>();

			List<Token> variableDefinitions = declareStatement.FindTokens((int)SymbolTable.NonterminalConstants.VariableDef);

			foreach (NonterminalToken definition in variableDefinitions)
			{
				DeclareVariable variable = ProcessVariableDefinition(definition);
				if (variable != null)
				{
					variables.Add(variable);
				}
			}

			return variables;
		}

		/// <summary>
		/// Returns null when the definition has no LOCAL_ID. The type is the DataType or IdOrCursor
		/// child, and the position is the definition's start.
		/// </summary>
		static DeclareVariable ProcessVariableDefinition(NonterminalToken definitionToken)
		{
			Token localIdentifier = definitionToken.FindTokenNonRecursive((int)SymbolTable.TerminalConstants.LOCAL_ID);

			if (localIdentifier == null)
			{
				return null;
			}

			Token type = definitionToken.FindTokenNonRecursive((int)SymbolTable.NonterminalConstants.DataType, (int)SymbolTable.NonterminalConstants.IdOrCursor);

			return DeclareVariable.CreateVariable(localIdentifier.Text, type, definitionToken.Location.Position, definitionToken);
		}

		/// <summary>
		/// Keeps the first declaration per name. A declaration inside the replace range travels
		/// with the extracted code, so that variable is no longer a parameter.
		/// </summary>
		void SaveDeclareVariable(DeclareVariable variable, UniqueVariableCollection variableUsages, UniqueVariableCollection declareVariables)
		{
			if (!declareVariables.Contains(variable))
			{
				declareVariables.Add(variable);

				if (m_beginReplaceText <= variable.DeclarePosition && variable.DeclarePosition < m_endReplaceText)
				{
					variableUsages.Remove(variable);
				}
			}
		}

		#endregion

		#region ColumnList and IsSchemaBinding helper methods

		/// <summary>
		/// Throws DataException when the select list is empty; otherwise builds m_columnList from
		/// it.
		/// </summary>
		void ProcessColumnsInSelect(NonterminalToken commonParent)
		{
			var selectStatement = commonParent.Symbol.Index == (int)SymbolTable.NonterminalConstants.SelectStatement
				? (Token)commonParent
				: commonParent.FindToken((int)SymbolTable.NonterminalConstants.SelectStatement);

			if (selectStatement != null)
			{
				var aggregationCollection = selectStatement.AsNonterminal
					.FindTokenNonRecursive((int)SymbolTable.NonterminalConstants.Selectlist)
					.AsNonterminal;

				if (aggregationCollection.Empty == true)
				{
					throw new System.Data.DataException(string.Format(CultureInfo.InvariantCulture,
						"Not valid select_list in query:\r\n{0}",
						selectStatement.TextWithGarbage));
				}

				ProcessSelectList(aggregationCollection);
			}
		}

		/// <summary>
		/// Joins the found column names with ", " and drops the trailing separator. Items without a
		/// name are skipped, and "*" stays when none is found. Items a and total give "a, total".
		/// </summary>
		private void ProcessSelectList(NonterminalToken selectItems)
		{
			List<int> filter = new List<int> { (int)SymbolTable.NonterminalConstants.Selectlist };
			var aggRootTokens = ParsedTreeHelper.FindTokens(selectItems, (int)SymbolTable.NonterminalConstants.Aggreagetcollection, filter, null);

			System.Text.StringBuilder columnListBuilder = new System.Text.StringBuilder();
			foreach (NonterminalToken token in aggRootTokens)
			{
				string source = FindReturnColumnsInSelectItem(token);
				if (!string.IsNullOrEmpty(source))
				{
					columnListBuilder.Append(source);
					columnListBuilder.Append(", ");
				}
			}
			if (columnListBuilder.Length > 2)
			{
				columnListBuilder.Remove(columnListBuilder.Length - 2, 2);
				m_columnList = columnListBuilder.ToString();
			}
		}

		/// <summary>
		/// An item's name is its alias, otherwise the name of the single identifier in its one
		/// expression. Expressions without an alias give an empty string.
		/// </summary>
		static string FindReturnColumnsInSelectItem(NonterminalToken selectItem)
		{
			var selectListElem = (NonterminalToken) ParsedTreeHelper.FindToken(selectItem,
				(int) SymbolTable.NonterminalConstants.SelectListElem, false);
			if (selectListElem != null)
			{
				String source = string.Empty;
				var alias = (NonterminalToken) ParsedTreeHelper.FindToken(selectItem,
					(int) SymbolTable.NonterminalConstants.ColumnAlias, false);
				if (alias != null)
				{
					source = GetAliasString(alias);
				}
				else
				{
					var expressions = ParsedTreeHelper.FindTokens(selectListElem,
						(int) SymbolTable.NonterminalConstants.ParenthesisEnclosedExpr);

					if (expressions.Count == 1)
					{
						int[] stopIds =
						{
							(int) SymbolTable.NonterminalConstants.ParenthesisEnclosedExpr,
							(int) SymbolTable.NonterminalConstants.KeywordExpression,
							(int) SymbolTable.NonterminalConstants.ConvertStatement,
							(int) SymbolTable.NonterminalConstants.TryConvertStatement
						};
						Token schemaObject = expressions[0].AsNonterminal.FindToken(
							new[]
							{
								(int) SymbolTable.NonterminalConstants.Identifier
							}, stopIds, null);

						if (schemaObject != null)
						{
							source = ObjectName.GetObjectName(schemaObject).Name;
						}
					}
				}

				return source;
			}

			return string.Empty;
		}

		/// <summary>
		/// The first quoted string or identifier in the alias, with its quotes removed; the alias
		/// text when neither is found.
		/// </summary>
		static string GetAliasString(NonterminalToken root)
		{
			List<int> searchingList = new List<int>();
			searchingList.Add((int)SymbolTable.TerminalConstants.QuotedString);
			searchingList.Add((int)SymbolTable.NonterminalConstants.Identifier);

			List<Token> aliases = ParsedTreeHelper.FindTokens(root, searchingList, new List<int>(), null);
			if (aliases.Count > 0)
			{
				Token token = aliases[0];
				if (token.Symbol.Index == (int)SymbolTable.TerminalConstants.QuotedString)
				{
					return StringHelper.ExtractQuoteString(token.Text);
				}

				return StringHelper.UnquoteObjectName(ParsedTreeHelper.GetTextWithoutComment(token));
			}

			return root.Text;
		}

		#endregion
		/// <summary>
		/// Half-open range: true when the location is at or after start and before end.
		/// </summary>
		static bool IsLocationBetween(Location location, GrammarParser.Location start, GrammarParser.Location end)
		{
			if (location.CompareTo(start) < 0)
			{
				return false;
			}

			if (location.CompareTo(end) >= 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// The delegate is optional; without it the warning is dropped.
		/// </summary>
		internal void AddWarning(string warning, SqlObject sqlObject)
		{
			if (m_onAddWarning != null)
			{
				m_onAddWarning(warning, sqlObject);
			}
		}

		/// <summary>
		/// The delegate is optional; without it the error is dropped.
		/// </summary>
		internal void AddError(string message)
		{
			if (m_onAddError != null)
			{
				m_onAddError(message);
			}
		}

		/// <summary>
		/// Calls are removed unless TRACE is defined. The body only reads IsEnabled, so the message
		/// and values are ignored.
		/// </summary>
		[System.Diagnostics.Conditional("TRACE")]
		internal static void Log(SelsaRen.Common.Formatting.Formatting.FormattingLogger logger, string message, params object[] values)
		{
			_ = logger.IsEnabled;
		}

		#endregion

		#region SQL Type ID
		/// <summary>
		/// Numeric ids for SQL types, from 0 for user types to 33 for binary.
		/// </summary>
		internal enum SqlDataType
		{
			UserType = 0,
			HierarchyId = 1,
			Geometry = 2,
			Geography = 3,
			SqlVariant = 4,
			Xml = 5,
			DatetimeOffset = 6,
			Datetime2 = 7,
			Datetime = 8,
			SmallDatetime = 9,
			Date = 10,
			Time = 11,
			Float = 12,
			Real = 13,
			Decimal = 14,
			Numeric = 15,
			Money = 16,
			SmallMoney = 17,
			BigInt = 18,
			Int = 19,
			SmallInt = 20,
			TinyInt = 21,
			Bit = 22,
			Ntext = 23,
			Text = 24,
			Image = 25,
			Timestamp = 26,
			UniqueIdentifier = 27,
			NvarChar = 28,
			Nchar = 29,
			VarChar = 30,
			Char = 31,
			Varbinary = 32,
			Binary = 33,
		}

		#endregion
		#region Helper methods

		/// <summary>
		/// Fills s_types with SQL type names; lookups use the comparer from the constructor. Runs
		/// right after s_types is replaced, because a second Add of a name throws.
		/// </summary>
		static void InitialTypesList()
		{
			s_types.Add("bit", DataTypes.Bit);
			s_types.Add("tinyint", DataTypes.Tinyint);
			s_types.Add("smallint", DataTypes.SmallInt);
			s_types.Add("int", DataTypes.Int);
			s_types.Add("smallmoney", DataTypes.SmallMoney);
			s_types.Add("money", DataTypes.Money);
			s_types.Add("bigint", DataTypes.BigInt);
			s_types.Add("numeric", DataTypes.Decimal);
			s_types.Add("decimal", DataTypes.Decimal);
			s_types.Add("float", DataTypes.Float);
			s_types.Add("real", DataTypes.Real);
			s_types.Add("date", DataTypes.Date);
			s_types.Add("time", DataTypes.Time);
			s_types.Add("datetime", DataTypes.Datetime);
			s_types.Add("datetime2", DataTypes.DateTime2);
			s_types.Add("datetimeoffset", DataTypes.DateTimeOffset);
			s_types.Add("smalldatetime", DataTypes.SmallDateTime);
			s_types.Add("char", DataTypes.Char);
			s_types.Add("text", DataTypes.Text);
			s_types.Add("varchar", DataTypes.Varchar);
			s_types.Add("nchar", DataTypes.Nchar);
			s_types.Add("ntext", DataTypes.Ntext);
			s_types.Add("nvarchar", DataTypes.Nvarchar);
			s_types.Add("binary", DataTypes.Binary);
			s_types.Add("image", DataTypes.Image);
			s_types.Add("varbinary", DataTypes.Varbinary);
			s_types.Add("cursor", DataTypes.Cursor);
			s_types.Add("hierarchyid", DataTypes.HierarchyId);
			s_types.Add("sql_variant", DataTypes.SqlVariant);
			s_types.Add("timestamp", DataTypes.Timestamp);
			s_types.Add("uniqueidentifier", DataTypes.UniqueIdentifier);
			s_types.Add("xml", DataTypes.Xml);
			s_types.Add("table", DataTypes.Table);
		}

		/// <summary>
		/// ReadLine strips line breaks, so "ab\r\nc" gives lengths 2 and 1.
		/// </summary>
		void InitialRowLengthList(string source)
		{
			m_rowsLengthList = new List<int>();
			using (StringReader reader = new StringReader(source))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					m_rowsLengthList.Add(line.Length);
				}
			}
		}
		#endregion
	}
}

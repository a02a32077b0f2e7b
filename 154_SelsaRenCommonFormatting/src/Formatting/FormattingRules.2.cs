/*
 * Drives SQL formatting. It copies a FormattingOptions instance into four lists of formatters,
 * keyed by grammar symbol index, then parses the input and applies those lists to the token tree
 * in fixed passes. InitializeFormatters2 must run before RunFormatting. RunFormatting in turn
 * calls InitializeParser, the parser run and FinishParsing. Depending on ParserProcessMode, the
 * whole tree is formatted at once, each statement is formatted in the combiner's statement
 * callback, or statements go to a ThreadHelper and their results are joined. Static FormatSql and
 * ParseSql helpers wrap this sequence for one-off calls, and static symbol fields are filled when
 * a parser is first built.
 */
using System;
using System.Globalization;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Case;
using SelsaRen.Common.Formatting.Formatting.Formatters.Comments;
using SelsaRen.Common.Formatting.Formatting.Formatters.Default;
using SelsaRen.Common.Formatting.Formatting.Formatters.Expressions;
using SelsaRen.Common.Formatting.Formatting.Formatters.General;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Formatting.Formatters.Joins;
using SelsaRen.Common.Formatting.Formatting.Formatters.Keywords;
using SelsaRen.Common.Formatting.Formatting.Formatters.Lists;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;
using SelsaRen.Common.Formatting.Formatting.Formatters.Queries;
using SelsaRen.Common.Formatting.Formatting.Formatters.Schema;

using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting
{
	/// <summary>
	/// One instance holds the options, the formatter lists, a reusable parser and the output of the
	/// last run. Dispose releases the parser but leaves the options and formatter lists in place.
	/// </summary>
	public sealed class FormattingRules : IDisposable
	{
		/// <summary>
		/// Inputs shorter than this keep their parsed and formatted trees in AllText mode. Longer
		/// ones are formatted in place, and no tree is exposed. The static helpers refuse AllText
		/// inputs longer than it.
		/// </summary>
		public const int MAX_TEXT_LENGTH_TO_SAVE_TREE = 52428800;
		private const int MIN_PAGE_WIDTH = 20;
		private const int MAX_PAGE_WIDTH = 999;
		/// <summary>
		/// The values combine as bits. ParseAndFormatInBackground is 12, which is 4 | 8, so it also
		/// carries the ParseInBackground bit. That is why the bit test in InitializeParser enables
		/// background parsing for both background modes.
		/// </summary>
		[Flags]
		public enum ParserProcessMode
		{
			AllText = 1,
			SingleStatement = 2,
			ParseInBackground = 4,
			/// <summary>
			/// Most checks in this class compare the mode with == or !=, so only the bit test in
			/// InitializeParser treats this value as containing ParseInBackground.
			/// </summary>
			ParseAndFormatInBackground = 12
		}

		/// <summary>
		/// Taken from GrammarLoader in the constructor. It is used for every FormatterEntry and for
		/// building the parser and its tokenizer.
		/// </summary>
		private readonly Grammar m_grammar;
		private IProgressInfo m_progressInfo;

		private readonly FormattingLogger m_logger = new FormattingLogger();
		private readonly TimerHelper m_timerHelper = new TimerHelper();
		/// <summary>
		/// Created lazily by InitializeParser() and reused across runs. It is set back to null by
		/// UnloadParser when m_isUnloadParser is true, and by Dispose.
		/// </summary>
		private Parser m_parser;
		private int m_maxParsingError;
		/// <summary>
		/// When true, the finally block of RunFormatting drops the parser, unloads the grammar
		/// loader's grammar and forces a collection after every run.
		/// </summary>
		private bool m_isUnloadParser;
		/// <summary>
		/// Set by InitializeParser(mode) on each run. It decides which statement path is taken and
		/// how StopParser stops the parser.
		/// </summary>
		private ParserProcessMode m_processMode = ParserProcessMode.AllText;

		/// <summary>
		/// Created anew for every run that is not AllText. It groups the parser's statements, and
		/// either raises ProcessStatement to this class or feeds the ThreadHelper.
		/// </summary>
		private StatementCombiner m_statementCombiner;
		/// <summary>
		/// Both stay null unless the last run was AllText, had no parse errors and was shorter than
		/// MAX_TEXT_LENGTH_TO_SAVE_TREE. In that case m_formattedTree is a clone of m_parsedTree,
		/// and only the clone is formatted.
		/// </summary>
		private NonterminalToken m_parsedTree;
		private NonterminalToken m_formattedTree;
		/// <summary>
		/// In statement modes it is appended to while the parser runs. In AllText mode it is
		/// replaced by the formatted tree's text after parsing.
		/// </summary>
		private StringBuilder m_formattedText;
		private ThreadHelper m_threadHelper;
		/// <summary>
		/// Filled by ProcessStatementTask, which locks it. It is recreated on each
		/// InitializeParser(mode) call, so errors never carry over between runs.
		/// </summary>
		private List<string> m_backgroundErrors;

		private readonly List<Warning> m_warnings = new List<Warning>();
		private readonly FormattingOptions m_options = new FormattingOptions();
		/// <summary>
		/// The four lists are applied in numeric order by Format: 1 bottom-up over the tree, 2 over
		/// terminals in text order, 3 and 4 top-down. Which list a formatter is added to therefore
		/// fixes when it sees the tree relative to the others.
		/// </summary>
		private readonly FormatterEntryList m_formattersDownUpProcess1 = new FormatterEntryList();
		private readonly FormatterEntryList m_formattersSequentialProcess2 = new FormatterEntryList();
		private readonly FormatterEntryList m_formattersUpDownProcess3 = new FormatterEntryList();
		private readonly FormatterEntryList m_formattersUpDownProcess4 = new FormatterEntryList();
		/// <summary>
		/// These static symbols are shared by every instance. They are looked up from the grammar
		/// the first time an instance builds its parser, and stay null until then.
		/// </summary>
		private static Symbol s_beginSymbol;
		private static Symbol s_endSymbol;
		private static Symbol s_beginEndStatementSymbol;
		/// <summary>
		/// Kept apart from the lists so that FormatUpDownProcess3 can run it on terminals after
		/// their process-3 formatters. The keyword formatters also receive it as a constructor
		/// argument.
		/// </summary>
		private FormatterEntry m_formatterKeywordCase;
		private static Symbol s_queryStatementSymbol;
		private static Symbol s_queryListStatementSymbol;
		private static Symbol s_asSymbol;
		private static Symbol s_intoSymbol;
		/// <summary>
		/// Both describe the statement before the next one to be formatted. Each statement's
		/// formatting reads them, then they are updated for the following statement.
		/// InitializeFormatters2 resets them to false and true.
		/// </summary>
		private bool m_isPreviousStatementSemicolon;
		private bool m_isFirstStatement;
		// Schema statements (with exceptions because they do not have body)
		private readonly int[] m_schemaStatements = SqlFormatterHelper.SchemaStatements;
		// Select list, group by, insert/output columns, inserted/updated columns, select list for update, create/alter statistics, update statistics
		private readonly int[] m_tokenDataStatementColumns2 = new[] { 2338, 2566, 2402, 2136, 2709, 2294, 2483, 2242, 1735, 2477, 1891 };
		// select list, insert/output columns, inserted/updated columns, insert as enumeration
		private readonly int[] m_listsDataStatementColumns2 = new[] {1653, 2136, 2293, 2402, 2433, 2566, 2477, 1735};
		// Set clause list, insert as assignment, assignment clause, declare cursor list
		private readonly int[] m_assignmentLists = new[] { 2712, 2711, 2202, 2037 };
		// Comma list, update statistics, create table option commalist, disk option commalist, create columnstore index option comma list, bulk insert option comma list, create full text catalog option comma list, file specification comma list, create procedure body, function body comma list
		private readonly int[] m_parametersList = new[] { 1935, 1945, 1961, 1977, 1984, 1991, 1993, 2464, 2269, 2648, 2685 };
		// Select list, group by, insert columns, inserted columns (updated columns embedded in set clause), insert as enumeration, update statistics, create table (options are part of comma list), option clause and set clause, function body comma list, snippet
		private readonly int[] m_tokenColumnsForEncapsulating = new[] { 2712, 2648, 2685, 2711, 2338, 2566, 2402, 2433, 2136, 2709, 2294, 2483, 2242, 1735, 2477, 1891, 2730 };

	    /// <summary>
	    /// Only the grammar is bound here. The parser is built lazily, and the formatter lists stay
	    /// empty until InitializeFormatters2 is called.
	    /// </summary>
	    public FormattingRules()
		{
			m_grammar = GrammarLoader.Grammar;
		}

		/// <summary>
		/// Initializes formatters for formatting.
		/// </summary>
		/// <param name="inOptions">The in options.</param>
		public void InitializeFormatters2( FormattingOptions inOptions )
		{
			// These are reset here rather than in InitializeParser, so the statement flags start
			// fresh only when formatters are rebuilt, not on every RunFormatting call.
			m_isPreviousStatementSemicolon = false;
			m_isFirstStatement = true;

			// Clear first loads default settings and empties all lists. CopySettings then
			// overwrites the defaults, so no formatter from a previous options set survives.
			Clear();
			m_options.CopySettings( inOptions );

			// The order of these calls fixes the order of entries in each list. It also matters
			// across calls: InitializeCaseFormatters2 must run before
			// InitializeKeywordsFormatters2, because the keyword formatters capture
			// m_formatterKeywordCase when they are constructed.
			InitializeDefaultFormatters2();
			InitializeGeneralFormatters2();
			InitializeExpressionFormatters2();
			InitializeSchemaFormatters2();
			InitializeQueriesFormatters2();
			InitializeJoinsFormatters2();
			InitializeVariablesFormatters2();
			InitializeValuesFormatters2();
			InitializeCommentsFormatters2();
			InitializeCaseFormatters2();
			InitializeKeywordsFormatters2();
			InitializeParenthesisFormatters2();
			InitializeFlowFormatters2();
			InitializeSmartIndentFormatters2();
		}

		/// <summary>
		/// Registers only process-3 formatters for statement-level constructs. Apart from the
		/// constraint group, they are registered regardless of options, and each formatter reads
		/// m_options itself.
		/// </summary>
		private void InitializeDefaultFormatters2()
		{
			// Formatters
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2677, new SqlFormatterTableSourceWithOption( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1979, new SqlFormatterCreateResourcePool( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1712, new SqlFormatterCreateResourcePool( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2006, new SqlFormatterCreateWorkloadGroup( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1744, new SqlFormatterCreateWorkloadGroup( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2205, new SqlFormatterExecuteStatementAsProcedure( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2204, new SqlFormatterExecuteStatementAsExpression( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2741, new SqlFormatterWithStatement( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1736, new SqlFormatterAlterTableClause( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1739, new SqlFormatterAlterTable( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2002, new SqlFormatterCreateTable( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1826, new SqlFormatterCaseFunction( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2343, new SqlFormatterJoinedTable( m_options, m_logger ), m_grammar ) );
			// One formatter instance is shared by all the symbol indices it handles. So any state
			// it keeps lives across those symbols for the whole run.
			SqlFormatterCreateAlterProcedure createAlterProcedure = new SqlFormatterCreateAlterProcedure( m_options, m_logger );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1974, createAlterProcedure, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1970, createAlterProcedure, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1704, createAlterProcedure, m_grammar ) );
			SqlFormatterCreateAlterTrigger createAlterTrigger = new SqlFormatterCreateAlterTrigger( m_options, m_logger );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1942, createAlterTrigger, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1681, createAlterTrigger, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1940, createAlterTrigger, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1680, createAlterTrigger, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1963, createAlterTrigger, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1699, createAlterTrigger, m_grammar ) );
			SqlFormatterCreateAlterView createAlterView = new SqlFormatterCreateAlterView( m_options, m_logger );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2005, createAlterView, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1743, createAlterView, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1971, createAlterView, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1981, new SqlFormatterCreateAlterRouteStatement( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1714, new SqlFormatterCreateAlterRouteStatement( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2330, new SqlFormatterInsertStatement( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2369, new SqlFormatterInsertStatement( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2131, new SqlFormatterDeleteStatement( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2370, new SqlFormatterMergeStatement( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2435, new SqlFormatterOutputClause( m_options, m_logger ), m_grammar ) );
			// Symbol 2310 ends up with two process-3 entries, this shared begin/end formatter and
			// the If formatter added just after it.
			SqlFormatterBeginEndStatement sqlFormatterBeginEndStatement = new SqlFormatterBeginEndStatement( m_options, m_logger );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1812, sqlFormatterBeginEndStatement, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1802, sqlFormatterBeginEndStatement, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2706, sqlFormatterBeginEndStatement, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2310, sqlFormatterBeginEndStatement, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2731, sqlFormatterBeginEndStatement, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2310, new SqlFormatterIfStatement( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1957, new SqlFormatterCreateAlterFunction( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1695, new SqlFormatterCreateAlterFunction( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2264, new SqlFormatterFunctionImplementation( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1983, new SqlFormatterCreateAlterSchema( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1715, new SqlFormatterCreateAlterSchema( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1921, new SqlFormatterCreateAggregate( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2569, new SqlFormatterUnionSelect( m_options, m_logger ), m_grammar ) );
			SqlFormatterQueryForWrap sqlFormatterQueryForWrap = new SqlFormatterQueryForWrap( m_options, m_logger );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2568, sqlFormatterQueryForWrap, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2486, sqlFormatterQueryForWrap, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2478, sqlFormatterQueryForWrap, m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2271, sqlFormatterQueryForWrap, m_grammar ) );
			// The column-definition and constraint formatters are added only when subsequent
			// column items go on new lines. Otherwise these symbols get no process-3 formatting
			// here.
			if( m_options.ListsColumnsSubsequentItemsOnNewLineEx )
			{
				m_formattersUpDownProcess3.Add( new FormatterEntry( 1895, new SqlFormatterComputedColumnDefinitionForFunction( m_options, m_logger ), m_grammar ) );
				m_formattersUpDownProcess3.Add( new FormatterEntry( 1909, new SqlFormatterConstraintWithOption( m_options, m_logger ), m_grammar ) );
				m_formattersUpDownProcess3.Add( new FormatterEntry( 2652, new SqlFormatterConstraint( m_options, m_logger ), m_grammar ) );
				m_formattersUpDownProcess3.Add( new FormatterEntry( 1856, new SqlFormatterConstraint( m_options, m_logger ), m_grammar ) );
				m_formattersUpDownProcess3.Add( new FormatterEntry( 1896, new SqlFormatterConstraint( m_options, m_logger ), m_grammar ) );
				m_formattersUpDownProcess3.Add( new FormatterEntry( 2646, new SqlFormatterConstraint( m_options, m_logger ), m_grammar ) );
			}
			m_formattersUpDownProcess3.Add( new FormatterEntry( 2010, new SqlFormatterCursorDeclaration( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1493, new SqlFormatterTopKeyword( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1989, new SqlFormatterCreateSequence( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess3.Add( new FormatterEntry( 1721, new SqlFormatterCreateSequence( m_options, m_logger ), m_grammar ) );
		}

		/// <summary>
		/// Registers option-driven cleanup formatters. Bracket, terminator and comment-independent
		/// rewrites go into process 1, so they act before the default layout; column bracketing,
		/// comma spacing and empty-line handling run later in processes 3 and 4.
		/// </summary>
		private void InitializeGeneralFormatters2()
		{
			if( m_options.GeneralAddStatementTerminator )
			{
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2484, new SqlFormatterAddStatementTerminator( m_options, m_logger ), m_grammar ) );
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2485, new SqlFormatterAddStatementTerminator( m_options, m_logger ), m_grammar ) );
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2272, new SqlFormatterAddStatementTerminator( m_options, m_logger ), m_grammar ) );
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2572, new SqlFormatterAddStatementTerminator( m_options, m_logger ), m_grammar ) );
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2310, new SqlFormatterAddStatementTerminator( m_options, m_logger ), m_grammar ) );
			}
			if( m_options.GeneralRemoveUnnecessaryBrackets )
			{
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2398, new SqlFormatterRemoveUnnecessarySquareBrackets( m_options, m_logger ), m_grammar ) );
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2207, new SqlFormatterRemoveRoundParentheses( m_options, m_logger ), m_grammar ) );
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2208, new SqlFormatterRemoveRoundParentheses( m_options, m_logger ), m_grammar ) );
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2264, new SqlFormatterRemoveRoundParentheses( m_options, m_logger ), m_grammar ) );
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2457, new SqlFormatterRemoveRoundParentheses( m_options, m_logger ), m_grammar ) );
			}
			// Removing brackets around system names needs both options, so turning on
			// GeneralRemoveBracketsSystemName alone adds nothing.
			if( m_options.GeneralRemoveBracketsSystemName && m_options.GeneralRemoveUnnecessaryBrackets )
			{
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2398, new SqlFormatterRemoveSquareBracketsSystemName( m_options, m_logger ), m_grammar ) );
			}
			if( m_options.GeneralEncloseIdentifiersInBrackets )
			{
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2398, new SqlFormatterEncloseIdentifiersInBrackets( m_options, m_logger ), m_grammar ) );
			}
			if( m_options.GeneralEncloseColumnsInBrackets )
			{
				// A single instance serves every index in m_tokenColumnsForEncapsulating, and it
				// goes into process 4, unlike the identifier bracketing above, which is in process
				// 1.
				var encloseInBrackets = new SqlFormatterEncloseColumnsInBrackets(m_options, m_logger, ListType.Columns);
				foreach( int symbolIndex in m_tokenColumnsForEncapsulating )
				{
					m_formattersUpDownProcess4.Add( new FormatterEntry( symbolIndex, encloseInBrackets, m_grammar ) );
				}
			}
			// One entry at symbol 20 handles both the before-comma and the after-comma option.
			if( m_options.GeneralAddSpacesBeforeCommas || m_options.GeneralAddSpacesAfterCommas )
			{
				m_formattersUpDownProcess3.Add( new FormatterEntry( 20, new SqlFormatterAddSpaceComma( m_options, m_logger ), m_grammar ) );
			}
			// These use the Add overload that takes a SymbolType instead of an index, so they fire
			// on every block comment, line comment and whitespace token. The same instance is
			// registered for all three types.
			if( m_options.GeneralChangeSeveralEmptyLinesIntoOneEmptyLineEx )
			{
				SqlFormatterChangeSeveralEmptyLineToOne sqlFormatter = new SqlFormatterChangeSeveralEmptyLineToOne( m_options, m_logger );
				m_formattersUpDownProcess4.Add( SymbolType.CommentBlock, sqlFormatter );
				m_formattersUpDownProcess4.Add( SymbolType.CommentLine, sqlFormatter );
				m_formattersUpDownProcess4.Add( SymbolType.WhiteSpace, sqlFormatter );
			}
			if( m_options.GeneralRemoveEmptyLinesEx )
			{
				SqlFormatterRemoveEmptyLines sqlFormatter = new SqlFormatterRemoveEmptyLines( m_options, m_logger );
				m_formattersUpDownProcess4.Add( SymbolType.CommentBlock, sqlFormatter );
				m_formattersUpDownProcess4.Add( SymbolType.CommentLine, sqlFormatter );
				m_formattersUpDownProcess4.Add( SymbolType.WhiteSpace, sqlFormatter );
			}
		}

		/// <summary>
		/// Arithmetic and comparison placement need their master switch plus at least one of the
		/// three sub-options. For example, OperationsArithmeticFormat on with all three sub-options
		/// off adds nothing.
		/// </summary>
		private void InitializeExpressionFormatters2()
		{
			if( m_options.OperationsArithmeticFormat )
			{
				if( m_options.ExpressionsAddSpacesAroundArithmeticOperators || m_options.OperationsArithmeticMoveOperationOnNewLine || m_options.OperationsArithmeticShowOnMultipleLines )
				{
					m_formattersUpDownProcess4.Add( new FormatterEntry( 1638, new SqlFormatterOperatorSpacingAndPlacement( m_options, OperatorType.Arithmetic, m_logger ), m_grammar ) );
					m_formattersUpDownProcess4.Add( new FormatterEntry( 2384, new SqlFormatterOperatorSpacingAndPlacement( m_options, OperatorType.Arithmetic, m_logger ), m_grammar ) );
				}
			}
			if( m_options.OperationsComparisonFormat )
			{
				if( m_options.ExpressionsAddSpacesAroundComparisonOperators || m_options.OperationsComparisonMoveOperationOnNewLine || m_options.OperationsComparisonShowOnMultipleLines )
				{
					m_formattersUpDownProcess4.Add( new FormatterEntry( 1889, new SqlFormatterOperatorSpacingAndPlacement( m_options, OperatorType.Comparison, m_logger ), m_grammar ) );
				}
			}
			// The two logical-operator entries are added whatever the options say; the formatter
			// receives m_options and reads them itself.
			m_formattersUpDownProcess4.Add( new FormatterEntry( 1109, new SqlFormatterOperatorSpacingAndPlacement( m_options, OperatorType.Logical, m_logger ), m_grammar ) );
			m_formattersUpDownProcess4.Add( new FormatterEntry( 139, new SqlFormatterOperatorSpacingAndPlacement( m_options, OperatorType.Logical, m_logger ), m_grammar ) );
			if( m_options.GeneralAddSpacesAroundAssignmentOperators )
			{
				m_formattersUpDownProcess4.Add( new FormatterEntry( 36, new SqlFormatterOperatorSpacingAndPlacement( m_options, OperatorType.Assignment, m_logger ), m_grammar ) );
			}
		}

		/// <summary>
		/// Every schema statement gets a body formatter, even when parameter-list formatting is
		/// off. Only the parameter-list placement below depends on the early return.
		/// </summary>
		private void InitializeSchemaFormatters2()
		{
			foreach( int symbolIndex in m_schemaStatements )
			{
				m_formattersUpDownProcess4.Add( symbolIndex, new SqlFormatterSchemaStatementsBody( m_options, m_logger ), m_grammar );
			}
			// With FormatList off, neither placement option has any effect, whatever its value.
			if( !m_options.ListOptions[ListType.Parameters].FormatList )
			{
				return;
			}
			if( m_options.ListOptions[ListType.Parameters].PlaceListOnNewLine )
			{
				var formatterParameters = new SqlFormatterFirstColumnPlacement(m_options, m_logger, ListType.Parameters);
				foreach( int symbolIndex in m_parametersList )
				{
					m_formattersUpDownProcess4.Add( symbolIndex, formatterParameters, m_grammar );
				}
			}
			if( m_options.ListOptions[ListType.Parameters].PlaceEachItemOnSeparateLine )
			{
				var sqlFormatterSubsequentParameterPlacement = new SqlFormatterSubsequentColumnsPlacement(m_options, m_logger, ListType.Parameters);
				foreach( int symbolIndex in m_parametersList )
				{
					m_formattersUpDownProcess4.Add(symbolIndex, sqlFormatterSubsequentParameterPlacement, m_grammar );
				}
			}
		}

		/// <summary>
		/// Registers query layout formatters in process 4, plus the alias-AS and INSERT INTO
		/// rewrites in process 1. The INSERT INTO rewrite at the end is added unconditionally.
		/// </summary>
		private void InitializeQueriesFormatters2()
		{
			// First-item placement uses m_tokenDataStatementColumns2, while subsequent-item
			// placement below uses m_listsDataStatementColumns2. The two arrays differ, so a
			// symbol can get one kind of placement without the other.
			if( m_options.ListsColumnsFirstItemOnNewLineEx )
			{
				foreach( int symbolIndex in m_tokenDataStatementColumns2 )
				{
					m_formattersUpDownProcess4.Add( symbolIndex,
						new SqlFormatterFirstColumnPlacement( m_options, m_logger, ListType.Columns ),
						m_grammar );
				}
				m_formattersUpDownProcess4.Add( 2433,
					new SqlFormatterOrderByClauseFirstColumnPlacement( m_options, m_logger, ListType.Columns ),
					m_grammar );
			}
			else
			{
				// With first-item placement off, only symbol 2566 gets a placement formatter, a
				// variant specific to that symbol instead of the general one.
				m_formattersUpDownProcess4.Add( 2566,
					new SqlFormatterFirstColumnPlacementSelectDistinct( m_options, m_logger, ListType.Columns ),
					m_grammar );
			}
			if( m_options.ListsColumnsSubsequentItemsOnNewLineEx )
			{
				var sqlFormatterSubsequentColumnPlacement = new SqlFormatterSubsequentColumnsPlacement(m_options, m_logger, ListType.Columns);
				foreach( int symbolIndex in m_listsDataStatementColumns2 )
				{
					m_formattersUpDownProcess4.Add( new FormatterEntry( symbolIndex, sqlFormatterSubsequentColumnPlacement, m_grammar ) );
				}
			}
			if( m_options.QueriesPlaceFromOnNewLineEx )
			{
				m_formattersUpDownProcess4.Add( 2253, new SqlFormatterFromIndent( m_options, m_logger ), m_grammar );
				m_formattersUpDownProcess4.Add( 2709, new SqlFormatterFromIndent( m_options, m_logger ), m_grammar );
			}
			if( m_options.ListOptions[ListType.Tables].FormatList )
			{
				m_formattersUpDownProcess4.Add( 2253, new SqlFormatterFROMListPlacement( m_options, m_logger ), m_grammar );
			}

			if( m_options.ListOptions[ListType.WhereInValues].FormatList )
			{
				m_formattersUpDownProcess4.Add( 2730, new SqlFormatterWhereInValuesListPlacement( m_options, m_logger ), m_grammar );
			}

			// Assignment lists follow the same gate as parameters: FormatList must be on, and each
			// placement option then adds one new formatter per index in m_assignmentLists.
			if( m_options.ListOptions[ListType.Assignments].FormatList )
			{
				if( m_options.ListOptions[ListType.Assignments].PlaceListOnNewLine )
				{
					foreach( var symbolIndex in m_assignmentLists )
					{
						m_formattersUpDownProcess4.Add( symbolIndex, new SqlFormatterFirstColumnPlacement( m_options, m_logger, ListType.Assignments ), m_grammar );
					}
				}
				if( m_options.ListOptions[ListType.Assignments].PlaceEachItemOnSeparateLine )
				{
					foreach( var symbolIndex in m_assignmentLists )
					{
						m_formattersUpDownProcess4.Add( symbolIndex, new SqlFormatterSubsequentColumnsPlacement( m_options, m_logger, ListType.Assignments ), m_grammar );
					}
				}
			}

			// Each of the seven WHERE indices gets its own new SqlFormatterWhereIndent instance
			// instead of a shared one.
			if( m_options.QueriesPlaceWhereOnNewLineEx )
			{
				m_formattersUpDownProcess4.Add( 2730, new SqlFormatterWhereIndent( m_options,
					m_logger ),
					m_grammar );
				m_formattersUpDownProcess4.Add( 2294, new SqlFormatterWhereIndent( m_options,
					m_logger ),
					m_grammar );
				m_formattersUpDownProcess4.Add( 2304, new SqlFormatterWhereIndent( m_options,
					m_logger ),
					m_grammar );
				m_formattersUpDownProcess4.Add( 2406, new SqlFormatterWhereIndent( m_options,
					m_logger ),
					m_grammar );
				m_formattersUpDownProcess4.Add( 1893, new SqlFormatterWhereIndent( m_options,
					m_logger ),
					m_grammar );
				m_formattersUpDownProcess4.Add( 2242, new SqlFormatterWhereIndent( m_options,
					m_logger ),
					m_grammar );
				m_formattersUpDownProcess4.Add( 2709, new SqlFormatterWhereIndent( m_options,
					m_logger ),
					m_grammar );
			}
			if( m_options.QueriesPlaceOrderByOnNewLineEx )
			{
				m_formattersUpDownProcess4.Add( 2431, new SqlFormatterOrderByIndent( m_options,
					m_logger ), m_grammar );
			}
			if( m_options.QueriesPlaceSetOnNewLineEx )
			{
				m_formattersUpDownProcess4.Add( 2713, new SqlFormatterSetIndent( m_options,
					m_logger ), m_grammar );
			}
			if( m_options.QueriesAliasesAlignAllAliasNames )
			{
				m_formattersUpDownProcess4.Add( 2566, new SqlFormatterAlignColumnAlias( m_options, m_logger ), m_grammar );
			}
			if( m_options.QueriesAliasesAlwaysUseAsForAliasesEx )
			{
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2568, new SqlFormatterSelectAs( m_options, m_logger ), m_grammar ) );
			}
			if( m_options.QueriesAliasesPlaceAsOnNewLine )
			{
				m_formattersUpDownProcess4.Add( 1855, new SqlFormatterAsIndent( m_options,
					m_logger ),
					m_grammar );
				m_formattersUpDownProcess4.Add( 2641, new SqlFormatterAsIndent( m_options,
					m_logger ),
					m_grammar );
			}
			// Added for every options set. Because it is in process 1, it runs before the default
			// layout formatter.
			m_formattersDownUpProcess1.Add( new FormatterEntry( 2330, new SqlFormatterInsertInto( m_options, m_logger ), m_grammar ) );
		}

		/// <summary>
		/// When JoinsFormatJoinStatements is off, no join formatter is added, even if the
		/// individual join options are set.
		/// </summary>
		private void InitializeJoinsFormatters2()
		{
			if( !m_options.JoinsFormatJoinStatements )
			{
				return;
			}
			if( m_options.JoinsMoveJoinOperationToNewLine )
			{
				m_formattersUpDownProcess4.Add( 2343, new SqlFormatterJoinStatementPlacement( m_options,
					m_logger ), m_grammar );
			}
			if( m_options.JoinsPlaceJoinObjectOnNewLine2 )
			{
				m_formattersUpDownProcess4.Add( 2343, new SqlFormatterJoinTableOnNewLine( m_options, m_logger ), m_grammar );
			}
			if( m_options.JoinsPlaceJoinKeywordOnNewLine )
			{
				m_formattersUpDownProcess4.Add( 2343, new SqlFormatterJoinKeywordOnNewLine( m_options, m_logger ), m_grammar );
			}
			if( m_options.JoinsPlaceOnKeywordOnNewLine )
			{
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2668, new SqlFormatterJoinOnNewLine( m_options, m_logger ), m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 1959, new SqlFormatterJoinOnNewLine( m_options, m_logger ), m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2149, new SqlFormatterJoinOnNewLine( m_options, m_logger ), m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 1697, new SqlFormatterJoinOnNewLine( m_options, m_logger ), m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 1960, new SqlFormatterJoinOnNewLine( m_options, m_logger ), m_grammar ) );
			}
			if( m_options.JoinsPlaceNestedJoinStatementsOnSeparateLines )
			{
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2343, new SqlFormatterNestedJoinsPlacement( m_options, m_logger ), m_grammar ) );
			}
		}

		/// <summary>
		/// Variables and values use the FormatList / PlaceListOnNewLine /
		/// PlaceEachItemOnSeparateLine pattern. Each enabled option adds a first-item or a
		/// subsequent-item placement formatter for that list type.
		/// </summary>
		private void InitializeVariablesFormatters2()
		{
			if( !m_options.ListOptions[ListType.Variables].FormatList )
			{
				return;
			}
			if( m_options.ListOptions[ListType.Variables].PlaceListOnNewLine )
			{
				m_formattersUpDownProcess4.Add( 2726, new SqlFormatterFirstColumnPlacement( m_options, m_logger, ListType.Variables ), m_grammar );
				m_formattersUpDownProcess4.Add( 2126, new SqlFormatterFirstColumnPlacement( m_options, m_logger, ListType.Variables ), m_grammar );
			}
			if( m_options.ListOptions[ListType.Variables].PlaceEachItemOnSeparateLine )
			{
				m_formattersUpDownProcess4.Add( 2726, new SqlFormatterSubsequentColumnsPlacement( m_options, m_logger, ListType.Variables ), m_grammar );
				m_formattersUpDownProcess4.Add( 2126, new SqlFormatterSubsequentColumnsPlacement( m_options, m_logger, ListType.Variables ), m_grammar );
			}
		}

		private void InitializeValuesFormatters2()
		{
			if( m_options.ListOptions[ListType.Values].FormatList )
			{
				if( m_options.ListOptions[ListType.Values].PlaceListOnNewLine )
				{
					m_formattersUpDownProcess4.Add( 2333, new SqlFormatterFirstColumnPlacement( m_options, m_logger, ListType.Values ), m_grammar );
				}
				if( m_options.ListOptions[ListType.Values].PlaceEachItemOnSeparateLine )
				{
					m_formattersUpDownProcess4.Add( 2333, new SqlFormatterSubsequentColumnsPlacement( m_options, m_logger, ListType.Values ), m_grammar );
				}
			}
		}

		/// <summary>
		/// Comment formatters are keyed by symbols 4 and 5 and spread over three lists. Decoration
		/// goes in process 4, conversion between comment styles in process 1, and removal in
		/// process 2, which walks terminals in text order.
		/// </summary>
		private void InitializeCommentsFormatters2()
		{
			if( m_options.CommentsAddRowOfCharacterToFirstLineEx ||
				m_options.CommentsAddRowOfCharacterToLastLineEx )
			{
				m_formattersUpDownProcess4.Add( new FormatterEntry( 5, new SqlFormatterAddBlockCommentRow( m_options, m_logger ), m_grammar ) );
			}
			if( m_options.IsUseCommentsOptions )
			{
				m_formattersUpDownProcess4.Add( new FormatterEntry( 5, new SqlFormatterInsertEmptyLineBlockComments( m_options, m_logger ), m_grammar ) );
			}
			if( m_options.CommentsAllCommentsToBlockEx )
			{
				m_formattersDownUpProcess1.Add( new FormatterEntry( 4, new SqlFormatterChangeCommentsToBlockComments( m_options, m_logger ), m_grammar ) );
			}
			if( m_options.CommentsAllCommentsToLineEx )
			{
				m_formattersDownUpProcess1.Add( new FormatterEntry( 5, new SqlFormatterChangeCommentsToSingleLineComments( m_options, m_logger ), m_grammar ) );
			}
			// A separate SqlFormatterRemoveAllComments entry is added for each of the two options,
			// one keyed on symbol 4 and one on symbol 5. So either kind can be removed alone.
			if( m_options.CommentsRemoveLineCommentsEx )
			{
				m_formattersSequentialProcess2.Add( new FormatterEntry( 4, new SqlFormatterRemoveAllComments( m_options, m_logger ), m_grammar ) );
			}
			if( m_options.CommentsRemoveBlockCommentsEx )
			{
				m_formattersSequentialProcess2.Add( new FormatterEntry( 5, new SqlFormatterRemoveAllComments( m_options, m_logger ), m_grammar ) );
			}
		}

		/// <summary>
		/// Nothing case-related is registered unless CaseEnforceCapitalization is on. In that case
		/// m_formatterKeywordCase stays null, and the keyword formatters get null too.
		/// </summary>
		private void InitializeCaseFormatters2()
		{
			if( !m_options.CaseEnforceCapitalization )
			{
				return;
			}
			// The keyword formatter is wrapped in a FormatterEntry built without a symbol index
			// and stored in m_formatterKeywordCase, not added to any list. FormatUpDownProcess3
			// runs it on every non-comment terminal.
			if( m_options.CaseModifyKeywordCase )
			{
				var keywordFormatter = new SqlFormatterCaseKeyword( m_options.CaseKeywordCase, m_options.CaseKeywordProperOffset, m_options, m_logger );
				m_formatterKeywordCase = new FormatterEntry( keywordFormatter, m_grammar );
			}
			if( m_options.CaseModifyTypeCase )
			{
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2616, new SqlFormatterCaseType( m_options.CaseTypeCase, m_options.CaseTypeProperOffset, m_options, m_logger ), m_grammar ) );
			}
			if( m_options.CaseModifySystemFunctionCase )
			{
				// Two system-function formatters are built with different terminal types. The
				// first, for TerminalToken.Type.Keyword, serves 2476 and 1825; the second, for
				// TerminalToken.Type.Identifier, serves the remaining indices.
				var sqlFormatterCaseSystemKeyword = new SqlFormatterCaseSystemFunction( m_options.CaseSystemFunctionCase, m_options.CaseSystemFunctionProperOffset, TerminalToken.Type.Keyword , m_options, m_logger );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2476, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 1825, sqlFormatterCaseSystemKeyword, m_grammar ) );
				sqlFormatterCaseSystemKeyword = new SqlFormatterCaseSystemFunction( m_options.CaseSystemFunctionCase, m_options.CaseSystemFunctionProperOffset, TerminalToken.Type.Identifier, m_options, m_logger );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2556, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 1831, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 1916, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2707, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2351, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2548, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2309, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 1847, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2423, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2130, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2437, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2312, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2339, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2447, sqlFormatterCaseSystemKeyword, m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2448, sqlFormatterCaseSystemKeyword, m_grammar ) );
			}
			if( m_options.CaseModifyIdentifierCase )
			{
				// Identifier and variable case are applied in process 1, so they happen before the
				// default layout and before keyword case in process 3.
				m_formattersDownUpProcess1.Add( new FormatterEntry( 829, new SqlFormatterCaseIdentifier( m_options.CaseIdentifierCase, m_options.CaseIdentifierProperOffset, TerminalToken.Type.Identifier, m_options, m_logger ), m_grammar ) );
			}
			if( m_options.CaseModifyVariableCase )
			{
				m_formattersDownUpProcess1.Add( new FormatterEntry( 1570, new SqlFormatterCaseVariable( m_options.CaseVariableCase, m_options.CaseVariableProperOffset, TerminalToken.Type.Variable, m_options, m_logger ), m_grammar ) );
			}
		}

		/// <summary>
		/// IF/ELSE and procedure BEGIN scopes go in process 1 and receive m_formatterKeywordCase,
		/// which may be null. The WHEN/THEN/ELSE placement entries go in process 4.
		/// </summary>
		private void InitializeKeywordsFormatters2()
		{
			if( m_options.KeywordsBeginScopeOnIfStatementEx )
			{
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2310,
					new SqlFormatterIfBegin( m_formatterKeywordCase, m_options,
					m_logger ), m_grammar ) );
				m_formattersDownUpProcess1.Add( new FormatterEntry( 2310,
					new SqlFormatterElseBegin( m_formatterKeywordCase, m_options,
					m_logger ), m_grammar ) );
			}

			if( m_options.KeywordsBeginScopeOnCreateProcEx )
			{
				m_formattersDownUpProcess1.Add( new FormatterEntry( 1974,
					new SqlFormatterProcBegin( m_formatterKeywordCase, m_options,
					m_logger ), m_grammar ) );
				m_formattersDownUpProcess1.Add( new FormatterEntry( 1704,
					new SqlFormatterProcBegin( m_formatterKeywordCase, m_options,
					m_logger ), m_grammar ) );
			}

			if( m_options.KeywordsPlaceWhenOnNewLineEx )
			{
				m_formattersUpDownProcess4.Add( new FormatterEntry( 1589,
					new SqlFormatterCaseKeywords( m_options, m_logger ), m_grammar ) );
			}

			if( m_options.KeywordsPlaceThenOnNewLineEx )
			{
				m_formattersUpDownProcess4.Add( new FormatterEntry( 1485,
					new SqlFormatterCaseKeywords( m_options, m_logger ), m_grammar ) );
			}

			if( m_options.KeywordsPlaceElseOnNewLineEx )
			{
				m_formattersUpDownProcess4.Add( new FormatterEntry( 665,
					new SqlFormatterCaseKeywords( m_options, m_logger ), m_grammar ) );
				m_formattersUpDownProcess4.Add( new FormatterEntry( 2310,
					new SqlFormatterCaseKeywords( m_options, m_logger ), m_grammar ) );
			}

			// A shared entry for symbol 677, the same index that InitializeParser caches as
			// s_endSymbol, is added once if any of the three placement options is on.
			if( m_options.KeywordsPlaceWhenOnNewLineEx ||
				m_options.KeywordsPlaceThenOnNewLineEx ||
				m_options.KeywordsPlaceElseOnNewLineEx )
			{
				m_formattersUpDownProcess4.Add( new FormatterEntry( 677,
					new SqlFormatterCaseKeywords( m_options, m_logger ), m_grammar ) );
			}
		}

		/// <summary>
		/// Parenthesis spacing and placement are registered for symbols 16 and 17 regardless of
		/// options. The spacing entries are added before the placement entries.
		/// </summary>
		private void InitializeParenthesisFormatters2()
		{
			m_formattersUpDownProcess4.Add( new FormatterEntry( 16, new SqlFormatterAddSpaceParenthesis( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess4.Add( new FormatterEntry( 17, new SqlFormatterAddSpaceParenthesis( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess4.Add( new FormatterEntry( 16, new SqlFormatterOpeningParenthesisPlacement( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess4.Add( new FormatterEntry( 17, new SqlFormatterClosingParenthesisPlacement( m_options, m_logger ), m_grammar ) );
		}

		/// <summary>
		/// Both condition-flow entries are always present. The formatter itself decides from
		/// m_options what to change.
		/// </summary>
		private void InitializeFlowFormatters2()
		{
			m_formattersUpDownProcess4.Add( new FormatterEntry( 2310,
				new SqlFormatterConditionFlow( m_options, m_logger ), m_grammar ) );
			m_formattersUpDownProcess4.Add( new FormatterEntry( 2731,
				new SqlFormatterConditionFlow( m_options, m_logger ), m_grammar ) );
		}

		/// <summary>
		/// When SmartIndent is on, four statement symbols each get their own
		/// SqlFormatterSmartIndent instance in process 4.
		/// </summary>
		private void InitializeSmartIndentFormatters2()
		{
			if (m_options.SmartIndent)
            {
				m_formattersUpDownProcess4.Add(new FormatterEntry(2568,
					new SqlFormatterSmartIndent(m_options, m_logger), m_grammar));
				m_formattersUpDownProcess4.Add(new FormatterEntry(2330,
					new SqlFormatterSmartIndent(m_options, m_logger), m_grammar));
				m_formattersUpDownProcess4.Add(new FormatterEntry(2131,
					new SqlFormatterSmartIndent(m_options, m_logger), m_grammar));
				m_formattersUpDownProcess4.Add(new FormatterEntry(2713,
					new SqlFormatterSmartIndent(m_options, m_logger), m_grammar));
			}
		}

		/// <summary>
		/// Options go back to defaults here, so calling Clear alone leaves default settings with no
		/// formatters registered. It also nulls m_formattedText, so FormattedText can be read again
		/// only after another run.
		/// </summary>
		public void Clear()
		{
			m_options.LoadDefaultSettings();
			m_formattersUpDownProcess4.Clear();
			m_formattersUpDownProcess3.Clear();
			m_formattersSequentialProcess2.Clear();
			m_formattersDownUpProcess1.Clear();
			m_formatterKeywordCase = null;
			m_formattedText = null;
		}

		/// <summary>
		/// It has no effect unless IsUnloadParser was set. RunFormatting calls it from its finally
		/// block, so an unloading instance builds a new parser on its next run.
		/// </summary>
		public void UnloadParser()
		{
			if( !m_isUnloadParser )
			{
				return;
			}

			m_parser = null;

			GrammarLoader.UnloadGrammar();

			// The collection is forced right after the grammar is unloaded and the parser
			// reference is dropped.
			GC.Collect();
		}

		/// <summary>
		/// Runs a formatting rule.
		/// </summary>
		/// <param name="text">Original sql text that needs to be parsed.</param>
		/// <param name="inProcessMode">In process mode.</param>
		[EnvironmentPermission( SecurityAction.LinkDemand, Unrestricted = true )]
		public void RunFormatting( string text, ParserProcessMode inProcessMode )
		{
			// The null check comes before any state is touched, so a null text leaves the warnings
			// and output of the previous run in place.
			if( text == null )
			{
				throw new ArgumentNullException( nameof( text ) );
			}
			// Only ApplicationException is caught and logged. Any other exception propagates to
			// the caller, but the finally block still resets progress and unloads the parser.
			try
			{
				m_warnings.Clear();

				InitializeParser( inProcessMode );

				m_timerHelper.Start();
				// The capacity is sized at one fifth above the input. For example, 1000 characters
				// reserve 1200. In AllText mode this builder is replaced once formatting finishes.
				m_formattedText = new StringBuilder( text.Length + ( text.Length / 5 ) );
				// The worker threads must exist before the parser runs, because the statement
				// combiner hands statements to them during Run.
				if( m_processMode == ParserProcessMode.ParseAndFormatInBackground )
				{
					InitializeFormattingThreads();
				}
				// In SingleStatement and ParseInBackground modes, formatting happens inside this
				// call through OnProcessStatementHandler. In AllText mode the whole tree is
				// formatted after this returns.
				m_parser.Run( text, Tokenizer.DataSource.String );

				FinishParsing();

				// Finish on the thread helper runs before its results are read. Each
				// StatementResult's text is then appended in the order the collection yields.
				if( m_processMode == ParserProcessMode.ParseAndFormatInBackground )
				{
					m_threadHelper.Finish();
					// Each background failure becomes a High severity warning and is also traced
					// as one block.
					if( m_backgroundErrors.Count > 0 )
					{
						var errorText = new StringBuilder();
						foreach( var error in m_backgroundErrors )
						{
							m_warnings.Add( new Warning( error, Warning.MessageSeverity.High ) );
							errorText.AppendLine(error);
						};
						m_logger.TraceAlways( "Errors [{0}]:{1}{2}{0}", m_backgroundErrors.Count, Environment.NewLine, errorText.ToString() );
					}
					foreach( StatementResult result in m_threadHelper.StatementResults )
					{
						m_formattedText.Append( result.Text );
					}
				}

				// The parse error count decides between formatting and reporting. With errors, the
				// AllText path formats nothing, and the statement modes keep whatever was already
				// appended.
				if( m_parser.Errors.Count == 0 )
				{
					if( m_processMode == ParserProcessMode.AllText )
					{
						string logFormat = string.Format( CultureInfo.InvariantCulture, "Text parsed. Time {0} ms", m_timerHelper.ElapsedTime );
						if( !m_logger.IsEnabled )
						{
							Log( LoggerHelper.GetFormattedMessage( logFormat ) );
							Log( LoggerHelper.GetFormattedMessage( "Start formatting of all input ..." ) );
						}
						// Below the size limit, formatting works on a clone, so ParsedTree still
						// shows the unformatted tree. Above it, the parser's own root is formatted
						// in place and neither tree is stored.
						if( text.Length < MAX_TEXT_LENGTH_TO_SAVE_TREE )
						{
							m_parsedTree = m_parser.RootToken;
							m_formattedTree = (NonterminalToken)m_parsedTree.Clone();

							// The two-argument Format passes true as the first-statement flag,
							// because the whole text is one root.
							Format( m_formattedTree, false );

							m_formattedText = new StringBuilder( m_formattedTree.TextWithGarbage );
						}
						else
						{
							NonterminalToken rootToken = m_parser.RootToken;

							Format( rootToken, false );

							m_formattedText = new StringBuilder( rootToken.TextWithGarbage );
						}
					}

					string logMessage = string.Format( CultureInfo.InvariantCulture, "Text formatted. Time {0} ms", m_timerHelper.ElapsedTime );
					if( !m_logger.IsEnabled )
					{
						Log( LoggerHelper.GetFormattedMessage( logMessage ) );
					}
				}
				else
				{
					// Parse errors are traced as one block and each is also added as a warning
					// through Warning's ParserError constructor.
					m_logger.TraceAlways( "Errors [{0}]:{1}{2}{0}", m_parser.Errors.Count, Environment.NewLine, m_parser.Errors.ToString() );
					foreach( ParserError error in m_parser.Errors )
					{
						m_warnings.Add( new Warning( error ) );
					}
				}
			}
			catch( ApplicationException exception )
			{
				m_logger.TraceAlways( exception.Message );
			}
			finally
			{
				// Progress is reset to 0 however the run ended, including when an exception passes
				// through.
				if( m_progressInfo != null )
				{
					m_progressInfo.SetTo( 0 );
				}
				UnloadParser();
			}
		}

		/// <summary>
		/// This must run before every parser run. Because the parser is reused, every callback is
		/// reset and every option reapplied here, so nothing from an earlier run or from ParseSql
		/// carries over.
		/// </summary>
		public void InitializeParser( ParserProcessMode inProcessMode )
		{
			InitializeParser();

			m_processMode = inProcessMode;
			m_parser.Mode = Parser.TokenMode.TokensAndCommentsAndGarbages;
			m_parser.States = Parser.OptionStates.None;
			m_parser.MaxErrorNumber = m_maxParsingError;
			m_parser.TokenAction = null;
			m_parser.ReductionAction = null;
			m_parser.ErrorAction = null;
			m_parser.StatementAction = null;
			// Every mode other than AllText splits by statement and gets a new
			// SemicolonsStatementCombiner. Only SingleStatement and ParseInBackground subscribe
			// the handler; in ParseAndFormatInBackground, the combiner is passed to ThreadHelper
			// instead.
			if( m_processMode != ParserProcessMode.AllText )
			{
				m_parser.States |= Parser.OptionStates.SplitByStatement;
				m_statementCombiner = new SemicolonsStatementCombiner(m_parser);
				if( m_processMode != ParserProcessMode.ParseAndFormatInBackground )
				{
					m_statementCombiner.ProcessStatement += OnProcessStatementHandler;
				}
			}
			// This bit test is true for ParseInBackground (4) and ParseAndFormatInBackground (12 =
			// 4 | 8), and false for AllText (1) and SingleStatement (2).
			if( ( m_processMode & ParserProcessMode.ParseInBackground ) > 0 )
			{
				m_parser.States |= Parser.OptionStates.ParseInBackground;
			}
			if( m_progressInfo != null )
			{
				m_progressInfo.SetMin( 0 );
				m_progressInfo.SetMax( 100 );
				m_progressInfo.SetTo( 0 );
			}
			// Clearing the trees here means a failed or statement-mode run never exposes trees
			// from an earlier AllText run.
			m_parsedTree = null;
			m_formattedTree = null;
			m_backgroundErrors = new List<string>();
		}

		/// <summary>
		/// It must follow the parser run. Finish on the combiner is called before the handler is
		/// detached, so any statement raised during Finish still reaches OnProcessStatementHandler.
		/// The detach pairs with the subscribe in InitializeParser(mode).
		/// </summary>
		public void FinishParsing()
		{
			if( m_processMode != ParserProcessMode.AllText )
			{
				m_statementCombiner.Finish();
				if( m_processMode != ParserProcessMode.ParseAndFormatInBackground )
				{
					m_statementCombiner.ProcessStatement -= OnProcessStatementHandler;
				}
			}
		}

		/// <summary>
		/// This is a one-off entry point that builds a fresh instance, configures it, formats, and
		/// returns the text along with both trees and a warnings report. The input must be
		/// non-null, because its Length is read before RunFormatting's own null check.
		/// </summary>
		public static string FormatSql( string input, FormattingOptions formattingOptions, IProgressInfo progressInfo, ParserProcessMode processMode, bool unloadParser, bool formatterDebugging, int maxParsingError, out NonterminalToken parsedTree, out NonterminalToken formattedTree, out string warnings )
		{
			parsedTree = null;
			formattedTree = null;
			warnings = null;
			var formattingRules = new FormattingRules();
			// The check uses >, while RunFormatting keeps trees only below the limit with <. So an
			// AllText input exactly MAX_TEXT_LENGTH_TO_SAVE_TREE long is formatted, but both out
			// trees come back null.
			if( processMode == ParserProcessMode.AllText && input.Length > MAX_TEXT_LENGTH_TO_SAVE_TREE )
			{
				formattingRules.Log( "Formatting of input disabled in 'Whole input' mode (input length > " + MAX_TEXT_LENGTH_TO_SAVE_TREE + ")" );
				return null;
			}
			formattingRules.ProgressInfo = progressInfo;
			formattingRules.IsUnloadParser = unloadParser;
			formattingRules.IsUseInternalLogger = formatterDebugging;
			formattingRules.MaxParsingError = maxParsingError;
			// Progress, unloading, logging and the error limit are set before
			// InitializeFormatters2 and RunFormatting, because InitializeParser reads
			// m_maxParsingError and m_progressInfo.
			formattingRules.InitializeFormatters2( formattingOptions );
			formattingRules.RunFormatting( input, processMode );
			parsedTree = formattingRules.ParsedTree;
			formattedTree = formattingRules.FormattedTree;
			// The trees and warnings are read after the run. With IsUnloadParser true, the parser
			// is gone by then, but these values are held by this instance.
			warnings = GenerateWarnings(formattingRules);
			return formattingRules.FormattedText;
		}

		/// <summary>
		/// Synchronize runnning formatter over input string.
		/// </summary>
		/// <param name="input">The input string.</param>
		/// <param name="formattingOptions">The formatting options.</param>
		/// <returns>Formatted text.</returns>
		public static string FormatSql( string input, FormattingOptions formattingOptions )
		{
			// The syntax errors are discarded, so this overload returns only the formatted text.
			IList<SyntaxError> errors;
			return FormatSql(input, formattingOptions, out errors);
		}

		/// <summary>
		/// Synchronize runnning formatter over input string.
		/// </summary>
		/// <param name="input">The input string.</param>
		/// <param name="formattingOptions">The formatting options.</param>
		/// <param name="errors">list off parsing errors.</param>
		/// <returns>Formatted text.</returns>
		public static string FormatSql(string input, FormattingOptions formattingOptions, out IList<SyntaxError> errors)
		{
			// This overload always uses ParseAndFormatInBackground and leaves IsUnloadParser at
			// its default of false. So the Parser property below still returns the parser that
			// ran, with its errors, instead of building a new one.
			var formattingRules = new FormattingRules();
			formattingRules.IsUseInternalLogger = false;
			formattingRules.InitializeFormatters2(formattingOptions);
			formattingRules.RunFormatting(input, ParserProcessMode.ParseAndFormatInBackground);
			errors = SqlHelper.ParseToSyntaxErrors(formattingRules.Parser.Errors, input);
			return formattingRules.FormattedText;
		}

		/// <summary>
		/// The report is built as SQL line comments. An empty list produces "-- No warnings."
		/// followed by the "-- Warnings:" header. Each warning adds one line starting with its
		/// severity label.
		/// </summary>
		private static string GenerateWarnings(FormattingRules formattingRules)
		{
			var warnings = new StringBuilder();
			if( formattingRules.Warnings.Count == 0 )
			{
				warnings.AppendLine( "-- No warnings." );
			}
			warnings.AppendLine( "-- Warnings:" );
			foreach( Warning warning in formattingRules.Warnings )
			{
				switch( warning.Severity )
				{
					case Warning.MessageSeverity.High:
						warnings.Append( "-- High: " );
						break;
					case Warning.MessageSeverity.Medium:
						warnings.Append( "-- Medium: " );
						break;
					case Warning.MessageSeverity.Low:
						warnings.Append( "-- Low: " );
						break;
					case Warning.MessageSeverity.None:
						warnings.Append( "-- None: " );
						break;

					default:
						warnings.Append( "-- Unknown: " );
						break;
				}
				// A line or column equal to int.MinValue prints as "Unknown". For example, a Low
				// warning with line int.MinValue and column 7 gives "-- Low: <description> at
				// Line: Unknown;Column: 7".
				warnings.AppendFormat( "{0} at Line: {1};Column: {2}\r\n",
					warning.Description,
					warning.ErrorLine == int.MinValue ? "Unknown" : warning.ErrorLine.ToString(),
					warning.ErrorColumn == int.MinValue ? "Unknown" : warning.ErrorColumn.ToString() );
			}
			return warnings.ToString();
		}

		/// <summary>
		/// This uses its own parser over a newly built MsSql grammar instead of the shared one from
		/// GrammarLoader, and applies no formatting. The returned root is whatever the parser
		/// produced, even when it reported errors.
		/// </summary>
		public static NonterminalToken ParseSql( string input )
		{
			var parser = new Parser( new Tokenizer( new Grammar( GrammarType.MsSql, false ) ) ) { Mode = Parser.TokenMode.TokensAndCommentsAndGarbages };
			parser.Run( input, Tokenizer.DataSource.String );
			return parser.RootToken;
		}

		/// <summary>
		/// This parses without formatting. processMode is used only for the size check and to
		/// decide whether the statement callback is attached; InitializeParser(mode) is not called,
		/// so the states argument is applied to the parser as given.
		/// </summary>
		public static void ParseSql( string input, ParserProcessMode processMode, Parser.OptionStates states, bool logActions, int maxParsingError, IProgressInfo progressInfo, TokenActionHandler tokenAction, ReductionActionHandler reductionAction, ErrorActionHandler errorAction, StatementActionHandler statementAction, out NonterminalToken parsedTree )

		{
			var formattingRules = new FormattingRules();
			parsedTree = null;
			formattingRules.ProgressInfo = progressInfo;
			if( processMode == ParserProcessMode.AllText && input.Length > MAX_TEXT_LENGTH_TO_SAVE_TREE )
			{
				formattingRules.Log( "Parsing of input disabled in 'Whole input' mode (input length > " + MAX_TEXT_LENGTH_TO_SAVE_TREE + ")" );
				return;
			}
			int inputLength = input.Length;
			// The Parser getter builds the parser on first access, which also fills the static
			// symbol fields.
			formattingRules.Parser.Mode = Parser.TokenMode.TokensAndCommentsAndGarbages;
			formattingRules.Parser.States = states;
			formattingRules.Parser.MaxErrorNumber = maxParsingError;
			formattingRules.Parser.TokenAction = null;
			formattingRules.Parser.ReductionAction = null;
			formattingRules.Parser.ErrorAction = null;
			formattingRules.Parser.StatementAction = null;

			// Token, reduction and error callbacks are attached only when logging is requested and
			// the input is below the size limit. Otherwise they stay null, and the skip is
			// reported through Log.
			if( logActions )
			{
				if( inputLength < MAX_TEXT_LENGTH_TO_SAVE_TREE )
				{
					formattingRules.Parser.TokenAction = tokenAction;
					formattingRules.Parser.ReductionAction = reductionAction;
					formattingRules.Parser.ErrorAction = errorAction;
				}
				else
				{
					formattingRules.Log( "Logging of grammar parser actions is disabled (input length > " + MAX_TEXT_LENGTH_TO_SAVE_TREE + ")" );
				}
			}
			// The statement callback is attached only for the two background modes. In AllText and
			// SingleStatement it stays null even when a handler is supplied.
			if( processMode == ParserProcessMode.ParseInBackground || processMode == ParserProcessMode.ParseAndFormatInBackground )
			{
				formattingRules.Parser.StatementAction = statementAction;
			}

			TimerHelper timerHelper = formattingRules.TimerHelper;
			timerHelper.Start();
			formattingRules.Log( "Start parsing of input ..." );
			formattingRules.Parser.Run( input, Tokenizer.DataSource.String );
			// The tree is returned only for error-free input below the size limit. A canceled
			// parse with no errors still returns the tree when the size allows.
			if( formattingRules.Parser.Errors.Count == 0 )
			{
				if( inputLength < MAX_TEXT_LENGTH_TO_SAVE_TREE )
				{
					parsedTree = formattingRules.Parser.RootToken;
				}
				else
				{
					formattingRules.Log( "Building of parsed tree disabled (input length > " + MAX_TEXT_LENGTH_TO_SAVE_TREE + ")" );
				}
				if( formattingRules.Parser.IsCanceled )
				{
					formattingRules.Log( "Text parsing canceled" );
				}
			}
			else
			{
				formattingRules.Log( "Errors [" + formattingRules.Parser.Errors.Count + "]:" + Environment.NewLine + formattingRules.Parser.Errors.ToString() );
			}
			formattingRules.Log( "Text parsed. Time " + timerHelper.ElapsedTime + " ms" );
		}

		/// <summary>
		/// Internal class describing parse and format statement task objects
		/// </summary>
		internal class FormatterStatementTask : StatementTask
		{
			/// <summary>
			/// These flags are fixed when the task is created on the parsing side, so a worker
			/// formatting the task never reads the instance fields, which keep changing as later
			/// statements arrive.
			/// </summary>
			private readonly bool isPreviousStatementSemicolon;
			private readonly bool isFirstStatement;

			public FormatterStatementTask(int index, NonterminalToken root, bool isPreviousStatementSemicolon, bool isFirstStatement) : base(
				index, root)
			{
				this.isPreviousStatementSemicolon = isPreviousStatementSemicolon;
				this.isFirstStatement = isFirstStatement;
			}

			internal bool IsPreviousStatementSemicolon
			{
				get
				{
					return this.isPreviousStatementSemicolon;
				}
			}

			/// <summary>
			/// Value indicating if this statement is first in statement series
			/// </summary>
			public bool IsFirstStatement
			{
				get
				{
					return this.isFirstStatement;
				}
			}
		}

		/// <summary>
		/// The helper receives the combiner, so statements produced during the parser run are
		/// turned into tasks by CreateStatementTask and formatted by ProcessStatementTask.
		/// </summary>
		private void InitializeFormattingThreads()
		{
			this.m_threadHelper = new ThreadHelper(this.m_logger, this.m_statementCombiner, this.ProcessStatementTask, this.CreateStatementTask);
		}

		/// <summary>
		/// This may run on several threads at once, as the lock on m_backgroundErrors shows. A
		/// formatting failure is recorded rather than thrown, and the statement's text is still
		/// returned, in whatever state formatting left it.
		/// </summary>
		private StatementResult ProcessStatementTask(StatementTask task)
		{
			try
			{
				FormatterStatementTask formatterTask = (FormatterStatementTask)task;
				this.Format(formatterTask.Root, formatterTask.IsPreviousStatementSemicolon, formatterTask.IsFirstStatement);
			}
			catch (Exception exception)
			{
				lock (this.m_backgroundErrors)
				{
					this.m_backgroundErrors.Add(string.Format(CultureInfo.InvariantCulture, "Error in Background formatter [{0}]. Task [{1}]. Statement '{2}' at {3}. Error {4}", Thread.CurrentThread.ManagedThreadId, task.Index , task.Root.LeftmostTerminalNonComment, task.Root.LeftmostTerminalNonComment.Location , exception));
				}
			}
			// If reading the text fails as well, the result carries null text for this index
			// instead of failing the whole run.
			string formattedText = null;
			try
			{
				formattedText = task.Root.TextWithGarbage;
			}
			catch (Exception)
			{
			}
			StatementResult returnValue = new StatementResult(task.Index, formattedText);
			return returnValue;
		}

		private StatementTask CreateStatementTask(int statementCount, NonterminalToken statementRoot)
		{
			// The task gets the flags as they stood before this statement. For the first statement
			// after InitializeFormatters2, that is first = true and previous-semicolon = false.
			// The fields are then updated for the next statement.
			FormatterStatementTask statementTask = new FormatterStatementTask(statementCount, statementRoot, this.m_isPreviousStatementSemicolon, this.m_isFirstStatement);
			// The flag becomes true when this statement's leftmost terminal has symbol index 25,
			// and the next statement's task sees that value.
			this.m_isPreviousStatementSemicolon = statementRoot.LeftmostTerminal.Symbol.Index == 25;
			this.m_isFirstStatement = false;
			return statementTask;
		}

		/// <summary>
		/// It acts only in SingleStatement and ParseInBackground. Each statement is formatted and
		/// appended to m_formattedText in the order the combiner raises it.
		/// </summary>
		private void OnProcessStatementHandler(NonterminalToken statementRoot, string errorStatement)
		{
			switch (this.m_processMode)
			{
			case ParserProcessMode.SingleStatement:
			case ParserProcessMode.ParseInBackground:
				{
					// A null root means the combiner had no tree for this statement. Its raw
					// errorStatement text is appended unchanged, and the statement flags are left
					// as they were.
					if (statementRoot != null)
					{
						this.Format(statementRoot, this.m_isPreviousStatementSemicolon, this.m_isFirstStatement);
						this.m_formattedText.Append(statementRoot.TextWithGarbage);
						// Unlike CreateStatementTask, a null leftmost terminal is tolerated here;
						// the previous-semicolon flag then keeps its old value.
						TerminalToken leftmostTerminal = statementRoot.LeftmostTerminal;
						if (leftmostTerminal != null)
						{
							this.m_isPreviousStatementSemicolon = leftmostTerminal.Symbol.Index == 25;
						}
						this.m_isFirstStatement = false;
					}
					else
					{
						this.m_formattedText.Append(errorStatement);
					}
					break;
				}
			}
		}

		/// <summary>
		/// The parser reports progress as a long; it is cast to int for the progress sink, which
		/// InitializeParser(mode) sets to a 0–100 range.
		/// </summary>
		private void OnProgressInfoActionHandler( long progress )
		{
			if( m_progressInfo == null )
			{
				return;
			}
			m_progressInfo.SetTo( (int)progress );
		}

		/// <summary>
		/// Stopping depends on the mode of the last run. SingleStatement only raises a flag for the
		/// parser to check, both background modes call Stop, and AllText does nothing.
		/// </summary>
		public void StopParser()
		{
			if( m_parser == null )
			{
				return;
			}
			switch( m_processMode )
			{
				case ParserProcessMode.SingleStatement:
					m_parser.IsStopRequired = true;
					break;

				case ParserProcessMode.ParseInBackground:
				case ParserProcessMode.ParseAndFormatInBackground:
					m_parser.Stop();
					break;
			}
		}

		/// <summary>
		/// This does nothing if a parser already exists. Otherwise it builds one, wires progress
		/// reporting and, on each build, refreshes the static symbol fields and the helper's
		/// statement array from this instance's grammar.
		/// </summary>
		private void InitializeParser()
		{
			if( m_parser != null )
			{
				return;
			}
			m_parser = new Parser( new Tokenizer( m_grammar ), m_progressInfo );
			m_parser.ProgressInfoAction = OnProgressInfoActionHandler;

			// These fields are static, so each rebuild overwrites them for all instances with
			// symbols taken from this instance's m_grammar.
			s_beginSymbol = m_grammar.GetSymbolTable()[234];
			s_endSymbol = m_grammar.GetSymbolTable()[677];
			s_beginEndStatementSymbol = m_grammar.GetSymbolTable()[1812];
			s_queryStatementSymbol = m_grammar.GetSymbolTable()[2478];
			s_queryListStatementSymbol = m_grammar.GetSymbolTable()[2484];
			s_asSymbol = m_grammar.GetSymbolTable()[156];
			s_intoSymbol = m_grammar.GetSymbolTable()[868];

			SqlFormatterHelper.InitializeStatementArray( m_grammar );
		}

		/// <summary>
		/// Used by the AllText path, where the single root always counts as the first statement.
		/// </summary>
		private void Format( Token root, bool isPreviousStatementSemicolonLocal )
		{
			Format(root, isPreviousStatementSemicolonLocal, true);
		}

		/// <summary>
		/// This applies every pass in a fixed order: process 1 bottom-up, tab replacement, the
		/// default layout formatter, process 2 over terminals, process 3 and process 4 top-down,
		/// then indents and optional empty lines. One FormattingContext is shared by all passes of
		/// this call.
		/// </summary>
		internal void Format(Token root, bool isPreviousStatementSemicolonLocal, bool isFirstStatementLocal)
		{
			FormattingContext formattingContext = new FormattingContext(isFirstStatementLocal);
			// Process 1 also runs when its list is empty but a keyword-case entry exists, even
			// though that entry is applied only in FormatUpDownProcess3.
			if( !m_formattersDownUpProcess1.IsEmpty || m_formatterKeywordCase != null )
			{
				FormatDownUp( root, formattingContext );
			}
			if( m_options.GeneralReplaceTabsWithSpaces )
			{
				IFormatter formatterReplaceTabsWithSpaces = new SqlFormatterReplaceTabsWithSpaces( m_options, m_logger );
				formatterReplaceTabsWithSpaces.RunFormat( root, formattingContext );
			}
			// The default formatter is told whether formatting is per statement (any mode other
			// than AllText), along with the two statement flags. Later passes then adjust the
			// layout it produces.
			SqlFormatterDefault sqlFormatterText = new SqlFormatterDefault( m_processMode != ParserProcessMode.AllText, isPreviousStatementSemicolonLocal, isFirstStatementLocal, m_options, m_logger );
			IFormatter formatterText = sqlFormatterText;
			formatterText.RunFormat( root, formattingContext );
			if( !m_formattersSequentialProcess2.IsEmpty )
			{
				FormatSequentialProcess2( root, formattingContext );
			}
			if( !m_formattersUpDownProcess3.IsEmpty )
			{
				FormatUpDownProcess3( root, formattingContext );
			}
			if( !m_formattersUpDownProcess4.IsEmpty )
			{
				FormatUpDown2( root, formattingContext );
			}
			// Indents are applied after all list passes, so formatters in processes 3 and 4 can
			// change indentation that this formatter then writes out.
			ApplyIndentsFormatter applyIndentsFormatter = new ApplyIndentsFormatter( m_options, m_logger );
			applyIndentsFormatter.RunFormat( root, formattingContext );
			if( m_options.GeneralInsertEmptyLineBeforeEachStatement )
			{
				new AddEmptyLineBeforeEachStatement( m_options, m_logger ).Format( root, formattingContext );
			}
		}

		/// <summary>
		/// This walks the tree iteratively in post-order, with an explicit parent stack: each
		/// node's children are formatted before the node itself. That lets process-1 formatters
		/// replace or remove the node they are given without losing the walk.
		/// </summary>
		private void FormatDownUp( Token token, FormattingContext formattingContext )
		{
			Token current = token;
			var parentStack = new Stack<Token>();
			var childStorage = new SimpleArray<Token>();
			parentStack.Push( current );

			while( true )
			{
				// If the stack top is the current node, this is a first visit, and the walk
				// descends to the first child. Otherwise the current node was just finished, and
				// the walk moves to the next sibling under the stack top.
				Token parent = parentStack.Peek();
				if( parent == current )
				{
					// Call from root:
					if( current.IsNonterminal && !current.AsNonterminal.Empty )
					{
						current = current.AsNonterminal.Tokens[ 0 ];
						parentStack.Push( current );
						continue;
					}
				}
				else
				{
					// Iteration through childs, parent has more than two childs:
					current = FindNextItemAfterForward( current, parent.AsNonterminal, childStorage );
					// The sibling snapshot is needed only by the FindNextItemAfterForward call
					// above, so it is emptied right after.
					childStorage.QuickClear();
					if( current == null )
					{
						current = parent;
					}
					else
					{
						parentStack.Push( current );
						continue;
					}
				}

				// Call leaf/finish node or if parent has at least two childs:
				if( current.Parent != null )
				{
					// The parent's children are copied before the formatters run. If a formatter
					// replaces or removes the current node, FindNextItemAfterForward can still
					// find where to continue.
					childStorage.Initialize( current.Parent.Tokens );
				}
				m_formattersDownUpProcess1.RunFormatters( current, formattingContext );

				// Up and back:
				current = parentStack.Pop();
				// The root is the last node popped. Once it has been formatted the stack is empty
				// and the walk ends.
				if( parentStack.Count == 0 )
				{
					break;
				}
			}
		}

		/// <summary>
		/// This finds the sibling to visit after token. Normally that is the next item in the
		/// parent's current list. If a formatter removed or replaced token, it falls back to the
		/// snapshot taken before formatting.
		/// </summary>
		private static Token FindNextItemAfterForward( Token token, NonterminalToken parent, SimpleArray<Token> childStorage )
		{
			if( parent.Tokens.Length == 0 )
			{
				return null;
			}
			SimpleArray<Token> parentTokens = parent.Tokens;
			for( int index = 0; index < parentTokens.Length; index++ )
			{
				Token current = parentTokens[ index ];
				if( token == current )
				{
					index++;
					if( index >= parent.Tokens.Length )
					{
						return null;
					}
					return parentTokens[ index ];
				}
			}
			// Without a snapshot there is nothing to compare against, so the walk ends at this
			// parent.
			if( childStorage.Length == 0 )
			{
				return null;
			}
			int parentTokenIndex = parent.Tokens.Length - 1;

			// The snapshot and the live list are compared from their ends. The first mismatch
			// marks the changed spot, and the item after it is returned. For example, snapshot
			// [A,B,C] and live [A,B',C] match at C, differ at B, and C is returned. Live [A,C]
			// works the same way and also yields C.
			for( int childStorageIndex = childStorage.Length - 1; childStorageIndex >= 0; childStorageIndex-- )
			{
				if( parentTokenIndex < 0 || childStorage[ childStorageIndex ] != parentTokens[ parentTokenIndex ] )
				{
					parentTokenIndex++;
					if( parentTokenIndex >= parentTokens.Length )
					{
						return null;
					}
					return parentTokens[ parentTokenIndex ];
				}
				parentTokenIndex--;
			}
			return null;
		}

		/// <summary>
		/// Walks every terminal in text order from the first terminal under token, running the
		/// process-2 formatters on each.
		/// </summary>
		internal void FormatSequentialProcess2( Token token, FormattingContext formattingContext )
		{
			TerminalToken currentTerminalToken = SqlFormatterHelper.GetFirstTerminal( token, false );
			while( currentTerminalToken != null )
			{
				// The next terminal is read before the formatters run, so a formatter that removes
				// the current terminal, such as comment removal, does not break the walk.
				TerminalToken nextTerminal = currentTerminalToken.NextTerminal;
				m_formattersSequentialProcess2.RunFormatters( currentTerminalToken, formattingContext );
				currentTerminalToken = nextTerminal;
			}
		}

		/// <summary>
		/// Pre-order: the process-3 formatters see a node before its children. Because
		/// Tokens.Length is re-read on every iteration, children inserted during the walk are also
		/// visited.
		/// </summary>
		internal void FormatUpDownProcess3( Token token, FormattingContext formattingContext )
		{
			m_formattersUpDownProcess3.RunFormatters( token, formattingContext );
			if( token.IsNonterminal )
			{
				if( token.AsNonterminal.Empty )
				{
					return;
				}
				for( int index = 0; index < token.AsNonterminal.Tokens.Length; index++ )
				{
					FormatUpDownProcess3( token.AsNonterminal.Tokens[ index ], formattingContext );
				}
			}

			// Moved here so that Keywords in UDFs do not get formated by CaseFunctions, also fixes KeywordsCase issue
			if( m_formatterKeywordCase != null && token.IsTerminal && !token.IsComment )
			{
				IFormatter formatter = m_formatterKeywordCase.Formatter;
				formatter.RunFormat( token, formattingContext );
			}
		}

		/// <summary>
		/// This is the same pre-order walk as FormatUpDownProcess3, for process-4 formatters,
		/// without the keyword-case step.
		/// </summary>
		internal void FormatUpDown2( Token token, FormattingContext formattingContext )
		{
			m_formattersUpDownProcess4.RunFormatters( token, formattingContext );
			if( token.IsNonterminal )
			{
				if( token.AsNonterminal.Empty )
				{
					return;
				}
				for( int index = 0; index < token.AsNonterminal.Tokens.Length; index++ )
				{
					FormatUpDown2( token.AsNonterminal.Tokens[ index ], formattingContext );
				}
			}
		}

		/// <summary>
		/// Messages go only to the progress sink as its text. With no ProgressInfo set, they are
		/// dropped.
		/// </summary>
		private void Log( string message )
		{
			if( m_progressInfo != null )
			{
				m_progressInfo.SetText( message );
			}
		}

		#region IDisposable implementation

		/// <summary>
		/// Only the parser is released; the grammar loader is not touched here, unlike in
		/// UnloadParser.
		/// </summary>
		public void Dispose()
		{
			if( m_parser != null )
			{
				m_parser.Dispose();
				m_parser = null;
			}

			GC.SuppressFinalize( this );
		}

		#endregion

		#region Properties

		[ CLSCompliant( false ) ]
		public IProgressInfo ProgressInfo
		{
			get
			{
				return m_progressInfo;
			}
			// The logger gets the same sink, so its messages and Log's messages go to one place.
			set
			{
				m_progressInfo = value;
				m_logger.ProgressInfo = m_progressInfo;
			}
		}

		public TimerHelper TimerHelper
		{
			get
			{
				return m_timerHelper;
			}
		}

		/// <summary>
		/// This maps directly onto the logger's IsEnabled. RunFormatting writes its own timing text
		/// through Log only when this is false.
		/// </summary>
		public bool IsUseInternalLogger
		{
			get
			{
				return m_logger.IsEnabled;
			}
			set
			{
				m_logger.IsEnabled = value;
			}
		}

		/// <summary>
		/// Reading this property builds a parser if none exists. After an unloading run, it
		/// therefore returns a new parser, not the one that produced the last errors.
		/// </summary>
		public Parser Parser
		{
			get
			{
				if( m_parser == null )
				{
					InitializeParser();
				}
				return m_parser;
			}
		}

		public int MaxParsingError
		{
			get
			{
				return m_maxParsingError;
			}
			set
			{
				m_maxParsingError = value;
			}
		}

		public bool IsUnloadParser
		{
			get
			{
				return m_isUnloadParser;
			}
			set
			{
				m_isUnloadParser = value;
			}
		}

		/// <summary>
		/// These return the static symbols cached by InitializeParser, and they are null until some
		/// instance has built a parser.
		/// </summary>
		internal static Symbol EndSymbol
		{
			get
			{
				return s_endSymbol;
			}
		}

		internal static Symbol BeginSymbol
		{
			get
			{
				return s_beginSymbol;
			}
		}

		internal static Symbol BeginEndStatementSymbol
		{
			get
			{
				return s_beginEndStatementSymbol;
			}
		}

		internal static Symbol QueryStatementSymbol
		{
			get
			{
				return s_queryStatementSymbol;
			}
		}

		internal static Symbol QueryListStatementSymbol
		{
			get
			{
				return s_queryListStatementSymbol;
			}
		}

		internal static Symbol AsSymbol
		{
			get
			{
				return s_asSymbol;
			}
		}

		internal static Symbol IntoSymbol
		{
			get
			{
				return s_intoSymbol;
			}
		}

		/// <summary>
		/// Null unless the last run was AllText, error-free and below the size limit. The tree
		/// returned is the unformatted one.
		/// </summary>
		public NonterminalToken ParsedTree
		{
			get
			{
				return m_parsedTree;
			}
		}

		public NonterminalToken FormattedTree
		{
			get
			{
				return m_formattedTree;
			}
		}

		/// <summary>
		/// m_formattedText must have been set by a run, since Clear sets it to null. When
		/// GeneralKeepEmptyLinesBeforeAfterScript is true, leading and trailing whitespace is
		/// trimmed.
		/// </summary>
		public string FormattedText
		{
			get
			{
				if( m_options.GeneralKeepEmptyLinesBeforeAfterScript )
				{
					return m_formattedText.ToString().Trim();
				}
				else
				{
					return m_formattedText.ToString();
				}
			}
		}

		/// <summary>
		/// Holds the warnings of the last RunFormatting call, which clears the list at its start.
		/// </summary>
		public System.Collections.ObjectModel.ReadOnlyCollection<Warning> Warnings
		{
			get
			{
				return m_warnings.AsReadOnly();
			}
		}

		#endregion
	}
}

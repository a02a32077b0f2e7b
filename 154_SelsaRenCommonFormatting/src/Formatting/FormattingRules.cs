/*
 * Parses SQL text with the grammar parser and rewrites the resulting token tree through a fixed
 * sequence of formatting passes, producing formatted text, optional parsed and formatted trees,
 * and warnings. InitializeFormatters2 must run before RunFormatting: it resets and copies the
 * options and registers formatter instances into four lists keyed by grammar symbol index or
 * symbol type, plus a standalone keyword-case entry. RunFormatting then configures the parser for
 * a ParserProcessMode. In AllText the whole tree is formatted after parsing. In SingleStatement
 * and ParseInBackground a statement combiner raises an event that formats and appends each
 * statement as it is parsed, and in ParseAndFormatInBackground statements become ThreadHelper
 * tasks whose texts are appended at the end. Two flags (first statement, previous statement) carry
 * state from one statement to the next, and the static FormatSql and ParseSql overloads wrap
 * one-shot use of a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters;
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
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting
{
    /// <summary>
    /// FormattingRules class is responsible for all data body formatting and contains all formatter’s data.
    /// </summary>
    public sealed class FormattingRules : IDisposable
    {
        #region Constants
        private const int MAX_PAGE_WIDTH = 999;
        private const int MIN_PAGE_WIDTH = 20;
        public const int MAX_TEXT_LENGTH_TO_SAVE_TREE = 52428800;// 50MB
        #endregion
        #region Private fields
        /// <summary>
        /// Read once from GrammarLoader in the constructor; every parser this instance builds
        /// tokenizes with it, and each formatter registration passes it along with its symbol
        /// index.
        /// </summary>
        private readonly SelsaRen.Common.GrammarParser.Grammar m_grammar;
        /// <summary>
        /// Messages from background formatting tasks that threw; recreated by
        /// InitializeParser(mode), appended under a lock by ProcessStatementTask, and turned into
        /// High-severity warnings once the thread helper has finished.
        /// </summary>
        private List<string> m_backgroundErrors;
        /// <summary>
        /// Output buffer: Clear sets it to null and RunFormatting allocates it, after which it is
        /// either appended to statement by statement or replaced with the text of the formatted
        /// tree, depending on the mode.
        /// </summary>
        private StringBuilder m_formattedText;
        /// <summary>
        /// Keyword-case formatter kept outside the four lists; FormatUpDownProcess3 applies it to
        /// terminal, non-comment tokens, and the keyword formatters receive it when they are built.
        /// </summary>
        private FormatterEntry m_formatterKeywordCase;
        /// <summary>
        /// True until the first statement has been formatted or queued; reset by
        /// InitializeFormatters2 and cleared by OnProcessStatementHandler or CreateStatementTask.
        /// </summary>
        private bool m_isFirstStatement;
        /// <summary>
        /// Result of the symbol-index test on the last handled statement, passed into the default
        /// formatter for the next statement; reset to false by InitializeFormatters2.
        /// </summary>
        private bool m_isPreviousStatementSemicolon;
        private Parser m_parser;
        /// <summary>
        /// Optional progress sink; every use goes through a null-conditional call, so null is
        /// allowed.
        /// </summary>
        private IProgressInfo m_progressInfo;
        /// <summary>
        /// Exists only in modes other than AllText, where InitializeParser(mode) creates a
        /// SemicolonsStatementCombiner over the current parser.
        /// </summary>
        private StatementCombiner m_statementCombiner;
        /// <summary>
        /// Created by InitializeFormattingThreads only in ParseAndFormatInBackground mode;
        /// RunFormatting calls Finish on it and then reads its StatementResults.
        /// </summary>
        private ThreadHelper m_threadHelper;

        /// <summary>
        /// Symbol indices of assignment lists; InitializeQueriesFormatters2 registers first-item
        /// and each-item placement formatters on each index, following the Assignments list
        /// options.
        /// </summary>
        private readonly int[] m_assignmentLists = { 2712, 2711, 2202, 2037 };
        /// <summary>
        /// Run by FormatDownUp, which visits a node only after all of its children have been
        /// visited.
        /// </summary>
        private readonly FormatterEntryList m_formattersDownUpProcess1 = new FormatterEntryList();
        /// <summary>
        /// Run by FormatSequentialProcess2 once per terminal, following the NextTerminal chain from
        /// the first terminal.
        /// </summary>
        private readonly FormatterEntryList m_formattersSequentialProcess2 = new FormatterEntryList();
        /// <summary>
        /// Run by FormatUpDownProcess3 on a parent before its children;
        /// InitializeDefaultFormatters2 always fills it, so this pass never has an empty list.
        /// </summary>
        private readonly FormatterEntryList m_formattersUpDownProcess3 = new FormatterEntryList();
        /// <summary>
        /// Run by FormatUpDown2 in parent-before-children order, after the process-3 pass; most
        /// option-driven formatters are registered here.
        /// </summary>
        private readonly FormatterEntryList m_formattersUpDownProcess4 = new FormatterEntryList();
        /// <summary>
        /// Indices that share one subsequent-columns placement formatter when
        /// ListsColumnsSubsequentItemsOnNewLineEx is set.
        /// </summary>
        private readonly int[] m_listsDataStatementColumns2 = {
            1653,
            2136,
            2293,
            2402,
            2433,
            2566,
            2477,
            1735
        };
        /// <summary>
        /// One logger passed to every formatter this class builds; IsUseInternalLogger toggles its
        /// IsEnabled flag.
        /// </summary>
        private readonly FormattingLogger m_logger = new FormattingLogger();
        /// <summary>
        /// Working copy of the settings; every formatter is given this same instance, and
        /// InitializeFormatters2 copies the caller's settings into it before building any
        /// formatter.
        /// </summary>
        private readonly FormattingOptions m_options = new FormattingOptions();
        /// <summary>
        /// AllText until InitializeParser(mode) stores the mode of the current run; StopParser,
        /// FinishParsing and the event handler branch on it.
        /// </summary>
        private ParserProcessMode m_processMode = ParserProcessMode.AllText;
        /// <summary>
        /// Indices of parameter lists; InitializeSchemaFormatters2 places one shared formatter per
        /// option on all of them when the Parameters list is formatted.
        /// </summary>
        private readonly int[] m_parametersList = {
            1935,
            1945,
            1961,
            1977,
            1984,
            1991,
            1993,
            2464,
            2269,
            2648,
            2685
        };
        /// <summary>
        /// Schema statement indices taken from SqlFormatterHelper; each one gets its own
        /// schema-body formatter on every initialization.
        /// </summary>
        private readonly int[] m_schemaStatements = SqlFormatterHelper.SchemaStatements;
        /// <summary>
        /// Indices that share one enclose-columns-in-brackets formatter when
        /// GeneralEncloseColumnsInBrackets is set.
        /// </summary>
        private readonly int[] m_tokenColumnsForEncapsulating =
        {
            2712,
            2648,
            2685,
            2711,
            2338,
            2566,
            2402,
            2433,
            2136,
            2709,
            2294,
            2483,
            2242,
            1735,
            2477,
            1891,
            2730
        };
        /// <summary>
        /// Indices given a separate first-column placement formatter each when
        /// ListsColumnsFirstItemOnNewLineEx is set.
        /// </summary>
        private readonly int[] m_tokenDataStatementColumns2 = {
            2338,
            2566,
            2402,
            2136,
            2709,
            2294,
            2483,
            2242,
            1735,
            2477,
            1891
        };
        /// <summary>
        /// Cleared at the start of every RunFormatting and filled from parser errors or from
        /// background task errors.
        /// </summary>
        private readonly List<Warning> m_warnings = new List<Warning>();
        #endregion

        #region Public properties
        /// <summary>
        /// Parser helper.
        /// </summary>
        public TimerHelper TimerHelper { get; } = new TimerHelper();

        /// <summary>
        /// Initializes a new instance of <see cref="FormattingRules" /> class.
        /// </summary>
        public FormattingRules()
        {
            // Only the grammar is fetched here; the parser is built later, on first use of Parser
            // or of InitializeParser.
            m_grammar = GrammarLoader.Grammar;
        }

        #endregion

        #region Private and Internal properties
        /// <summary>
        /// These symbols are static, so all instances share them; each time an instance builds its
        /// parser they are overwritten from fixed symbol-table indices, and they stay null until
        /// that first happens.
        /// </summary>
        internal static Symbol AsSymbol { get; private set; }

        internal static Symbol BeginEndStatementSymbol { get; private set; }

        internal static Symbol BeginSymbol { get; private set; }

        internal static Symbol EndSymbol { get; private set; }

        /// <summary>
        /// Formatted text; empty lines at the beginning and end are removed when GeneralKeepEmptyLinesBeforeAfterScript is set.
        /// </summary>
        public string FormattedText
        {
            // RunFormatting must have run since the last Clear, because Clear sets the buffer to
            // null and ToString is then called on it.
            get
            {
                if (m_options.GeneralKeepEmptyLinesBeforeAfterScript)
                {
                    return m_formattedText.ToString().Trim();
                }

                return m_formattedText.ToString();
            }
        }

        /// <summary>
        /// Formatted tree. Available in formatting "All text" mode and if total text length less than <see cref="MAX_TEXT_LENGTH_TO_SAVE_TREE"/>.
        /// </summary>
        public NonterminalToken FormattedTree { get; private set; }

        internal static Symbol IntoSymbol { get; private set; }

        /// <summary>
        /// When true, UnloadParser at the end of RunFormatting drops the parser and unloads the
        /// shared grammar; the default is false.
        /// </summary>
        public bool IsUnloadParser { get; set; }

        public bool IsUseInternalLogger
        {
            get => m_logger.IsEnabled;
            set => m_logger.IsEnabled = value;
        }

        /// <summary>
        /// Copied into the parser's MaxErrorNumber by InitializeParser(mode); it stays 0 unless
        /// set.
        /// </summary>
        public int MaxParsingError { get; set; }

        /// <summary>
        /// Parser tree. Available in formatting "All text" mode and if total text length less than <see cref="MAX_TEXT_LENGTH_TO_SAVE_TREE"/>.
        /// </summary>
        public NonterminalToken ParsedTree { get; private set; }

        /// <summary>
        /// Parser.
        /// </summary>
        public Parser Parser
        {
            // Builds the parser lazily, so after UnloadParser has cleared it, reading this
            // property creates a new parser rather than returning the one that ran.
            get
            {
                if (m_parser == null)
                {
                    InitializeParser();
                }

                return m_parser;
            }
        }

        [CLSCompliant(false)]
        public IProgressInfo ProgressInfo
        {
            get => m_progressInfo;
            // The logger gets the same sink, so logger output and Log messages go to one place.
            set
            {
                m_progressInfo = value;
                
                m_logger.ProgressInfo = m_progressInfo;
            }
        }

        internal static Symbol QueryListStatementSymbol { get; private set; }

        internal static Symbol QueryStatementSymbol { get; private set; }

        /// <summary>
        /// AsReadOnly wraps the live list, so the collection reflects later clears and adds made by
        /// the next RunFormatting.
        /// </summary>
        public ReadOnlyCollection<Warning> Warnings => m_warnings.AsReadOnly();
        #endregion
        #region Public methods
        /// <summary>
        /// Disposes the parser only if one was built; the grammar and the formatters are left
        /// alone.
        /// </summary>
        public void Dispose()
        {
            if (m_parser != null)
            {
                m_parser.Dispose();
                m_parser = null;
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clear all lists of formatters and result text.
        /// </summary>
        public void Clear()
        {
            // Options are reset to defaults first; InitializeFormatters2 then copies the caller's
            // settings over them, so calling Clear on its own leaves default options and no
            // formatters.
            m_options.LoadDefaultSettings();
            m_formattersUpDownProcess4.Clear();
            m_formattersUpDownProcess3.Clear();
            m_formattersSequentialProcess2.Clear();
            m_formattersDownUpProcess1.Clear();
            m_formatterKeywordCase = null;
            m_formattedText = null;
        }

        /// <summary>
        /// AllText runs have no statement combiner, so there is nothing to finish.
        /// </summary>
        public void FinishParsing()
        {
            if (m_processMode == ParserProcessMode.AllText)
            {
                return;
            }

            // Every mode other than AllText has a combiner, created in InitializeParser(mode), so
            // this call always has a target.
            m_statementCombiner.Finish();

            // Unsubscribes only in the modes where InitializeParser(mode) subscribed the handler,
            // keeping subscribe and unsubscribe paired.
            if (m_processMode != ParserProcessMode.ParseAndFormatInBackground)
            {
                m_statementCombiner.ProcessStatement -= OnProcessStatementHandler;
            }
        }

        /// <summary>
        /// One-shot entry point on a fresh instance. It returns null only when AllText input is
        /// over the size limit; otherwise it returns the formatted text, even when parsing failed.
        /// </summary>
        public static string FormatSql(string input,
                                       FormattingOptions formattingOptions,
                                       IProgressInfo progressInfo,
                                       ParserProcessMode processMode,
                                       bool unloadParser,
                                       bool formatterDebugging,
                                       int maxParsingError,
                                       out NonterminalToken parsedTree,
                                       out NonterminalToken formattedTree,
                                       out string warnings)
        {
            // The out values are set before the size check, so callers get nulls on the early
            // return.
            parsedTree = null;
            formattedTree = null;
            warnings = null;

            var formattingRules = new FormattingRules();

            // Only AllText is limited: an input of 52428801 characters returns null here, while
            // the same input in a statement mode goes on to be formatted.
            if (processMode == ParserProcessMode.AllText && input.Length > MAX_TEXT_LENGTH_TO_SAVE_TREE)
            {
                formattingRules.Log("Formatting of input disabled in 'Whole input' mode (input length > " + MAX_TEXT_LENGTH_TO_SAVE_TREE + ")");
                return null;
            }

            formattingRules.ProgressInfo = progressInfo;
            formattingRules.IsUnloadParser = unloadParser;
            formattingRules.IsUseInternalLogger = formatterDebugging;
            formattingRules.MaxParsingError = maxParsingError;

            // The formatters must exist before RunFormatting, because Format reads the registered
            // lists.
            formattingRules.InitializeFormatters2(formattingOptions);
            formattingRules.RunFormatting(input, processMode);

            parsedTree = formattingRules.ParsedTree;
            formattedTree = formattingRules.FormattedTree;
            // Built from the instance's warnings after the run, as comment-prefixed text.
            warnings = GenerateWarnings(formattingRules);

            return formattingRules.FormattedText;
        }

        /// <summary>
        /// Discards the syntax errors returned by the three-argument overload.
        /// </summary>
        public static string FormatSql(string input, FormattingOptions formattingOptions)
        {
            return FormatSql(input, formattingOptions, out _);
        }

        /// <summary>
        /// Always formats in ParseAndFormatInBackground mode, with the internal logger off and no
        /// progress sink.
        /// </summary>
        public static string FormatSql(string input,
                                       FormattingOptions formattingOptions,
                                       out IList<SyntaxError> errors)
        {
            var formattingRules = new FormattingRules();
            formattingRules.IsUseInternalLogger = false;
            formattingRules.InitializeFormatters2(formattingOptions);
            formattingRules.RunFormatting(input, ParserProcessMode.ParseAndFormatInBackground);

            // IsUnloadParser is left false on this instance, so the parser that ran is still held
            // here and its Errors are the ones from this input.
            errors = SqlHelper.ParseToSyntaxErrors(formattingRules.Parser.Errors, input);

            return formattingRules.FormattedText;
        }

        /// <summary>
        /// Initialize formatters by <paramref name="inOptions"/> settings.
        /// </summary>
        public void InitializeFormatters2(FormattingOptions inOptions)
        {
            // The statement flags restart so that the first statement of the next run is treated
            // as first.
            m_isPreviousStatementSemicolon = false;
            m_isFirstStatement = true;

            // Clear also resets options to defaults, so copying the caller's settings has to come
            // after it.
            Clear();
            m_options.CopySettings(inOptions);

            // Case formatters are built before keyword formatters, because the keyword formatters
            // take m_formatterKeywordCase, which InitializeCaseFormatters2 sets.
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
        /// Prepares the parser for one run: it reuses or builds the parser, stores the mode, resets
        /// handlers and option states, and clears the trees and background errors from the previous
        /// run.
        /// </summary>
        public void InitializeParser(ParserProcessMode inProcessMode)
        {
            InitializeParser();

            m_processMode = inProcessMode;

            // Handlers from an earlier run are dropped, so only what this method sets is active.
            m_parser.Mode = Parser.TokenMode.ParseUsingSymbolIndices;
            m_parser.States = Parser.OptionStates.ReductionAction | Parser.OptionStates.TokenAction;
            m_parser.MaxErrorNumber = MaxParsingError;

            m_parser.TokenAction = null;
            m_parser.ReductionAction = null;
            m_parser.ErrorAction = null;

            m_parser.StatementAction = null;

            // Statement modes need the accept and statement actions so that the combiner can split
            // the input into statements.
            if (m_processMode != ParserProcessMode.AllText)
            {
                m_parser.States |= Parser.OptionStates.AcceptAction | Parser.OptionStates.StatementAction;

                m_statementCombiner = new SemicolonsStatementCombiner(m_parser);

                // In ParseAndFormatInBackground the thread helper takes the statements, so the
                // direct formatting handler is not attached.
                if (m_processMode != ParserProcessMode.ParseAndFormatInBackground)
                {
                    m_statementCombiner.ProcessStatement += OnProcessStatementHandler;
                }
            }

            // ParseAndFormatInBackground is 0x0008 | 0x0004 = 0x000C, so masking with
            // ParseInBackground (0x0004) gives 4 for both background modes and 0 for AllText (1)
            // and SingleStatement (2).
            if (((int) m_processMode & (int) ParserProcessMode.ParseInBackground) > 0)
            {
                m_parser.States |= Parser.OptionStates.ProgressInfoAction;
            }

            // The progress range is fixed at 0 to 100 and reset to 0 before parsing starts.
            m_progressInfo?.SetMin(0);
            m_progressInfo?.SetMax(100);
            m_progressInfo?.SetTo(0);

            // The trees are cleared so that a run which ends without an error-free AllText parse
            // leaves no tree from an earlier run.
            ParsedTree = null;
            FormattedTree = null;
            m_backgroundErrors = new List<string>();
        }

        /// <summary>
        /// Minimal parse with a new Grammar, default parser options and no formatting; it returns
        /// RootToken without checking Errors.
        /// </summary>
        public static NonterminalToken ParseSql(string input)
        {
            var parser = new Parser(new Tokenizer(new Grammar()))
            {
                Mode = Parser.TokenMode.ParseUsingSymbolIndices,
            };

            parser.Run(input);

            return parser.RootToken;
        }

        /// <summary>
        /// Parse-only variant on a fresh instance: caller-supplied states and handlers are attached
        /// to its parser, and a tree is returned only for an error-free parse under the size limit.
        /// </summary>
        public static void ParseSql(string input,
                                    ParserProcessMode processMode,
                                    Parser.OptionStates states,
                                    bool logActions,
                                    int maxParsingError,
                                    IProgressInfo progressInfo,
                                    TokenActionHandler tokenAction,
                                    ReductionActionHandler reductionAction,
                                    ErrorActionHandler errorAction,
                                    StatementActionHandler statementAction,
                                    out NonterminalToken parsedTree)
        {
            var formattngRules = new FormattingRules();
            parsedTree = null;

            formattngRules.ProgressInfo = progressInfo;

            // Same AllText size guard as FormatSql; parsedTree is already null when this returns.
            if (processMode == ParserProcessMode.AllText && input.Length > MAX_TEXT_LENGTH_TO_SAVE_TREE)
            {
                formattngRules.Log("Parsing of input disabled in 'Whole input' mode (input length > " + MAX_TEXT_LENGTH_TO_SAVE_TREE + ")");
                return;
            }

            int length = input.Length;

            formattngRules.Parser.Mode = Parser.TokenMode.ParseUsingSymbolIndices;
            formattngRules.Parser.States = states;
            formattngRules.Parser.MaxErrorNumber = maxParsingError;

            formattngRules.Parser.TokenAction = null;
            formattngRules.Parser.ReductionAction = null;
            formattngRules.Parser.ErrorAction = null;
            formattngRules.Parser.StatementAction = null;

            // Token, reduction and error handlers are attached only when logging is requested and
            // the input is below the size limit.
            if (logActions)
            {
                if (length < MAX_TEXT_LENGTH_TO_SAVE_TREE)
                {
                    formattngRules.Parser.TokenAction = tokenAction;
                    formattngRules.Parser.ReductionAction = reductionAction;
                    formattngRules.Parser.ErrorAction = errorAction;
                }
                else
                {
                    formattngRules.Log("Logging of grammar parser actions is disabled (input length > " +
                                   MAX_TEXT_LENGTH_TO_SAVE_TREE + ")");
                }
            }

            // The statement handler is attached only in the two background modes.
            if (processMode == ParserProcessMode.ParseInBackground ||
                processMode == ParserProcessMode.ParseAndFormatInBackground)
            {
                formattngRules.Parser.StatementAction = statementAction;
            }

            formattngRules.TimerHelper.Start();
            formattngRules.Log("Start parsing of input ...");
            formattngRules.Parser.Run(input);

            // The tree needs zero errors and length strictly below the limit. An AllText input of
            // exactly 52428800 characters passes the earlier guard, which uses >, but gets no tree
            // here.
            if (formattngRules.Parser.Errors.Count == 0)
            {
                if (input.Length < MAX_TEXT_LENGTH_TO_SAVE_TREE)
                {
                    parsedTree = formattngRules.Parser.RootToken;
                }
                else
                {
                    formattngRules.Log("Building of parsed tree disabled (input length > " + MAX_TEXT_LENGTH_TO_SAVE_TREE +
                                  ")");
                }

                if (formattngRules.Parser.IsCanceled)
                {
                    formattngRules.Log("Text parsing canceled");
                }
            }
            else
            {
                formattngRules.Log("Errors [" + formattngRules.Parser.Errors.Count + "]:" + Environment.NewLine +
                              formattngRules.Parser.Errors);
            }

            formattngRules.Log("Text parsed. Time " + formattngRules.TimerHelper.ElapsedTime + " ms");
        }

        /// <summary>
        /// Execute parsing and formatting of input string. Result is available in property <see cref="FormattedText"/>.
        /// </summary>
        public void RunFormatting(string text,
                                  ParserProcessMode inProcessMode)
        {
            // Null input is rejected before any state is reset, so warnings and output from the
            // previous run remain.
            if (text == null) throw new ArgumentNullException(nameof(text));

            try
            {
                // Warnings belong to a single run.
                m_warnings.Clear();

                InitializeParser(inProcessMode);

                TimerHelper.Start();

                // Capacity of input length plus 20%; for 1000 characters, 1000 + 1000 / 5 = 1200.
                m_formattedText = new StringBuilder(text.Length + text.Length / 5);

                // The thread helper must exist before parsing starts, because it is built over the
                // combiner that receives statements during Run.
                if (m_processMode == ParserProcessMode.ParseAndFormatInBackground)
                {
                    InitializeFormattingThreads();
                }

                // In SingleStatement and ParseInBackground, formatting happens inside this call
                // through OnProcessStatementHandler; in AllText only parsing happens here.
                m_parser.Run(text);

                // FinishParsing returns at once in AllText, and in the other modes it finishes the
                // combiner and detaches the handler where one was attached.
                FinishParsing();

                if (m_processMode == ParserProcessMode.ParseAndFormatInBackground)
                {
                    // Finish is called before background errors and results are read, which are
                    // then complete for the run.
                    m_threadHelper.Finish();

                    if (m_backgroundErrors.Count > 0)
                    {
                        var errors = new StringBuilder();

                        foreach (var e in m_backgroundErrors)
                        {
                            m_warnings.Add(new Warning(e, Warning.MessageSeverity.High));
                            errors.AppendLine(e);
                        }

                        m_logger.TraceAlways("Errors [{0}]:{1}{2}{0}", m_backgroundErrors.Count, Environment.NewLine, errors.ToString());
                    }

                    // Background output is built only from the task results, appended in the order
                    // StatementResults yields them; each result text is null when reading the
                    // statement text failed.
                    foreach (StatementResult result in m_threadHelper.StatementResults)
                    {
                        m_formattedText.Append(result.Text);
                    }
                }

                // Any parser error skips whole-text formatting and becomes warnings instead, so
                // FormattedText then keeps only what the statement handlers appended.
                if (m_parser.Errors.Count == 0)
                {
                    if (m_processMode == ParserProcessMode.AllText)
                    {
                        var message = string.Format("Text parsed. Time {0} ms", TimerHelper.ElapsedTime);
                        if (!m_logger.IsEnabled)
                        {
                            Log(Helpers.LoggerHelper.GetFormattedMessage(message));
                            Log(Helpers.LoggerHelper.GetFormattedMessage("Start formatting of all input ..."));
                        }

                        // Below the limit the parsed tree is cloned, so ParsedTree keeps the
                        // unformatted structure while FormattedTree holds the formatted one.
                        if (text.Length < MAX_TEXT_LENGTH_TO_SAVE_TREE)
                        {
                            ParsedTree = m_parser.RootToken;
                            FormattedTree = (NonterminalToken) ParsedTree.Clone();

                            Format(FormattedTree, false);

                            m_formattedText = new StringBuilder(FormattedTree.TextWithGarbage);
                        }
                        else
                        {
                            // At or above the limit the parser's own tree is formatted in place
                            // and no tree is kept.
                            NonterminalToken token = m_parser.RootToken;
                            Format(token, false);
                            m_formattedText = new StringBuilder(token.TextWithGarbage);
                        }
                    }

                    // Uses the invariant culture, while the parse-time message above uses the
                    // current culture.
                    string messageFormatted = String.Format(CultureInfo.InvariantCulture, "Text formatted. Time {0} ms", TimerHelper.ElapsedTime);
                    if (!m_logger.IsEnabled)
                    {
                        Log(Helpers.LoggerHelper.GetFormattedMessage(messageFormatted));
                    }
                }
                else
                {
                    // Each parser error is logged in one trace and also becomes a warning.
                    m_logger.TraceAlways("Errors [{0}]:{1}{2}{0}", m_parser.Errors.Count, Environment.NewLine, m_parser.Errors.ToString());

                    foreach (ParserError e in m_parser.Errors)
                    {
                        m_warnings.Add(new Warning(e));
                    }
                }
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is caught and traced; any other exception still runs
                // the finally block and then propagates.
                m_logger.TraceAlways(ex.Message);
            }
            finally
            {
                // The progress is reset and the parser optionally unloaded on every exit path.
                m_progressInfo?.SetTo(0);

                UnloadParser();
            }
        }

        /// <summary>
        /// SingleStatement only raises a flag on the parser, the background modes call Stop, and
        /// AllText is left running.
        /// </summary>
        public void StopParser()
        {
            if (m_parser == null)
            {
                return;
            }

            switch (m_processMode)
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
        /// Drops the parser reference without disposing it, unloads the shared grammar through
        /// GrammarLoader and forces a collection; this does nothing unless IsUnloadParser is set.
        /// </summary>
        public void UnloadParser()
        {
            if (!IsUnloadParser)
            {
                return;
            }

            m_parser = null;
            GrammarLoader.UnloadGrammar();

            GC.Collect();
        }

        #endregion
        #region Internal methods and delegates
        /// <summary>
        /// Formats one tree in a fixed order: children-first pass, optional tab replacement,
        /// default formatter, terminal-sequence pass, the two parent-first passes, indent
        /// application, and optional empty lines. Later passes see the edits made by earlier ones.
        /// </summary>
        internal void Format(Token root, bool isPreviousStatementSemicolonLocal, bool isFirstStatementLocal)
        {
            // Each call gets its own context, so state kept in the context does not carry from one
            // statement to the next.
            var formattingContext = new FormattingContext(isFirstStatementLocal);

            // The children-first pass also runs when only the keyword-case entry is set, even
            // though FormatDownUp itself runs only the process-1 list.
            if (!m_formattersDownUpProcess1.IsEmpty || m_formatterKeywordCase != null)
            {
                FormatDownUp(root, formattingContext);
            }

            if (m_options.GeneralReplaceTabsWithSpaces)
            {
                IFormatter replaceTabsFormatter = new SqlFormatterReplaceTabsWithSpaces(m_options, m_logger);
                replaceTabsFormatter.RunFormat(root, formattingContext);
            }

            // The first argument is true in every mode but AllText, and the two statement flags
            // come from the caller.
            IFormatter defaultFormatter = new SqlFormatterDefault(m_processMode != ParserProcessMode.AllText, isPreviousStatementSemicolonLocal, isFirstStatementLocal, m_options, m_logger);
            defaultFormatter.RunFormat(root, formattingContext);

            if (!m_formattersSequentialProcess2.IsEmpty)
            {
                FormatSequentialProcess2(root, formattingContext);
            }

            if (!m_formattersUpDownProcess3.IsEmpty)
            {
                FormatUpDownProcess3(root, formattingContext);
            }

            if (!m_formattersUpDownProcess4.IsEmpty)
            {
                FormatUpDown2(root, formattingContext);
            }

            // Indents are applied after all placement passes, so they reflect the final layout.
            new ApplyIndentsFormatter(m_options, m_logger).RunFormat(root, formattingContext);

            if (m_options.GeneralInsertEmptyLineBeforeEachStatement)
            {
                new AddEmptyLineBeforeEachStatement(m_options, m_logger).Format(root, formattingContext);
            }
        }

        /// <summary>
        /// Walks terminals in text order, starting from the first terminal of the given token.
        /// </summary>
        internal void FormatSequentialProcess2(Token token, FormattingContext formattingContext)
        {
            TerminalToken term = SqlFormatterHelper.GetFirstTerminal(token);
            while (term != null)
            {
                // The next link is read before the formatters run, so changes a formatter makes to
                // the current terminal's links do not redirect the walk.
                TerminalToken next = term.NextTerminal;

                m_formattersSequentialProcess2.RunFormatters(term, formattingContext);

                term = next;
            }
        }

        /// <summary>
        /// Pre-order recursion over the process-4 list: the parent runs first, then each child,
        /// with the child count read again on every loop iteration.
        /// </summary>
        internal void FormatUpDown2(Token token, FormattingContext formattingContext)
        {
            m_formattersUpDownProcess4.RunFormatters(token, formattingContext);

            // Terminals and empty nonterminals have no children to visit.
            if (token.IsNonterminal)
            {
                if (((NonterminalToken) token).Empty)
                {
                    return;
                }

                for (int i = 0; i < ((NonterminalToken) token).Tokens.Length; ++i)
                {
                    FormatUpDown2(((NonterminalToken) token).Tokens[i], formattingContext);
                }
            }
        }

        /// <summary>
        /// Same pre-order walk for the process-3 list, with keyword case applied on the way back
        /// out.
        /// </summary>
        internal void FormatUpDownProcess3(Token token, FormattingContext formattingContext)
        {
            m_formattersUpDownProcess3.RunFormatters(token, formattingContext);

            if (token.IsNonterminal)
            {
                if (((NonterminalToken) token).Empty)
                {
                    return;
                }

                for (int i = 0; i < ((NonterminalToken) token).Tokens.Length; ++i)
                {
                    FormatUpDownProcess3(((NonterminalToken) token).Tokens[i], formattingContext);
                }
            }

            // Only terminal, non-comment tokens get keyword case; a terminal has no children, so
            // in practice this runs right after the process-3 formatters for that terminal.
            if (m_formatterKeywordCase != null && token.IsTerminal && !token.IsComment)
            {
                m_formatterKeywordCase.Formatter.RunFormat(token, formattingContext);
            }
        }
        #endregion
        #region Private methods and delegates
        /// <summary>
        /// Factory given to ThreadHelper: the task captures the current statement flags, and the
        /// flags are then updated for the next statement, so each task holds the state left by the
        /// statement before it.
        /// </summary>
        private StatementTask CreateStatementTask(int statementCount, NonterminalToken statementRoot)
        {
            var result = new FormatterStatementTask(statementCount, statementRoot, m_isPreviousStatementSemicolon, m_isFirstStatement);

            // The flag becomes whether the statement's leftmost terminal has symbol index 25.
            m_isPreviousStatementSemicolon = statementRoot.LeftmostTerminal.Symbol.Index == 25;
            m_isFirstStatement = false;

            return result;
        }

        /// <summary>
        /// Finds the token after the given one among the parent's children. If a formatter has
        /// removed or replaced that token, a snapshot of the siblings is used to locate the
        /// position. Example: snapshot [A,B,C] and current [A,B2,C]: C matches C, so iR becomes 1;
        /// B differs from B2, so iR goes back to 2 and C is returned.
        /// </summary>
        private static Token FindNextItemAfterForward(Token token, NonterminalToken parent, SimpleArray<Token> childStorage)
        {
            if (parent.Tokens.Length == 0)
            {
                return null;
            }

            // The normal case: the token is still a direct child, and the token right after it is
            // returned, or null when it was the last child.
            SimpleArray<Token> rhsLeafs = parent.Tokens;
            for (int index = 0; index < rhsLeafs.Length; ++index)
            {
                Token rhsLeaf = rhsLeafs[index];

                if (ReferenceEquals(token, rhsLeaf))
                {
                    ++index;
                    return index >= parent.Tokens.Length ? null : rhsLeafs[index];
                }
            }

            // Without a snapshot there is nothing to align against.
            if (childStorage.Length == 0)
            {
                return null;
            }

            // Walks the snapshot and the current children backwards while they match by reference.
            // At the first mismatch it steps forward one place, which gives the first token of the
            // unchanged tail. Example: B removed, [A,B,C] and [A,C]: C matches, B differs from A,
            // and C is returned.
            int iR = parent.Tokens.Length - 1;
            for (int iC = childStorage.Length - 1; iC >= 0; iC--)
            {
                if (iR >= 0 && ReferenceEquals(childStorage[iC], rhsLeafs[iR]))
                {
                    iR--;
                    continue;
                }

                iR++;

                if (iR >= rhsLeafs.Length)
                {
                    return null;
                }

                return rhsLeafs[iR];
            }

            return null;
        }

        /// <summary>
        /// Whole-text formatting always treats its root as the first statement.
        /// </summary>
        private void Format(Token root, bool isPreviousStatementSemicolonLocal)
        {
            Format(root, isPreviousStatementSemicolonLocal, true);
        }

        /// <summary>
        /// Iterative children-first traversal. The stack holds the path from the root, a node is
        /// formatted only after all its children, and sibling order is found through
        /// FindNextItemAfterForward, so formatters can edit sibling lists during the walk.
        /// </summary>
        private void FormatDownUp(Token token, FormattingContext formattingContext)
        {
            Token node = token;
            var stack = new Stack<Token>();
            var reusableArray = new SimpleArray<Token>();

            stack.Push(node);
            while (true)
            {
                Token item = stack.Peek();
                // The top equals the current node only when it has just been pushed; a non-empty
                // nonterminal then descends into its first child.
                if (ReferenceEquals(item, node))
                {
                    if (node.IsNonterminal && !((NonterminalToken) node).Empty)
                    {
                        node = ((NonterminalToken) node).Tokens[0];
                        stack.Push(node);
                        continue;
                    }
                }
                else
                {
                    // Otherwise a child of the top node has just been formatted and popped, so the
                    // next sibling is pushed, or the parent itself is formatted when no siblings
                    // remain.
                    node = FindNextItemAfterForward(node, item.AsNonterminal, reusableArray);
                    reusableArray.QuickClear();
                    if (node == null)
                    {
                        node = item;
                    }
                    else
                    {
                        stack.Push(node);
                        continue;
                    }
                }

                // The sibling list is copied before the formatters run, keeping a record of the
                // pre-edit order for finding the next sibling afterwards.
                if (node.Parent != null)
                {
                    reusableArray.Initialize(node.Parent.Tokens);
                }

                m_formattersDownUpProcess1.RunFormatters(node, formattingContext);

                // When the popped node is the root, the stack is empty and the walk ends once the
                // root has been formatted.
                node = stack.Pop();
                if (stack.Count == 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Renders warnings as SQL line comments, one per warning, with a severity prefix and the
        /// line and column.
        /// </summary>
        private static string GenerateWarnings(FormattingRules formattingRules)
        {
            var builder = new StringBuilder();

            if (formattingRules.Warnings.Count == 0)
            {
                builder.AppendLine("-- No warnings.");
            }

            builder.AppendLine("-- Warnings:");

            foreach (var warning in formattingRules.Warnings)
            {
                switch (warning.Severity)
                {
                    case Warning.MessageSeverity.High:
                        builder.Append("-- High: ");
                        break;
                    case Warning.MessageSeverity.Medium:
                        builder.Append("-- Medium: ");
                        break;
                    case Warning.MessageSeverity.Low:
                        builder.Append("-- Low: ");
                        break;
                    case Warning.MessageSeverity.None:
                        builder.Append("-- None: ");
                        break;
                    default:
                        builder.Append("-- Unknown: ");
                        break;
                }

                // Int32.MinValue in a line or column prints as "Unknown"; each entry ends with an
                // explicit \r\n, while the header lines use AppendLine.
                builder.AppendFormat(
                    "{0} at Line: {1};Column: {2}\r\n",
                    warning.Description,
                    warning.ErrorLine == Int32.MinValue ? "Unknown" : warning.ErrorLine.ToString(),
                    warning.ErrorColumn == Int32.MinValue ? "Unknown" : warning.ErrorColumn.ToString()
                );
            }

            return builder.ToString();
        }
        #endregion

        #region Initializers
        /// <summary>
        /// Nothing is registered unless CaseEnforceCapitalization is set; each kind of token then
        /// has its own switch and case settings.
        /// </summary>
        private void InitializeCaseFormatters2()
        {
            if (!m_options.CaseEnforceCapitalization)
            {
                return;
            }

            if (m_options.CaseModifyKeywordCase)
            {
                // Stored outside the lists; when CaseModifyKeywordCase is off it stays null, and
                // the keyword formatters built later get null.
                m_formatterKeywordCase =
                    new FormatterEntry(new SqlFormatterCaseKeyword(m_options.CaseKeywordCase, m_options.CaseKeywordProperOffset, m_options, m_logger), m_grammar);
            }

            if (m_options.CaseModifyTypeCase)
            {
                m_formattersUpDownProcess4.Add(2616, new SqlFormatterCaseType(m_options.CaseTypeCase, m_options.CaseTypeProperOffset, m_options, m_logger), m_grammar);
            }
            if (m_options.CaseModifySystemFunctionCase)
            {
                // One system-function instance serves two indices, and a second instance built
                // with TerminalToken.Type.Keyword serves the fifteen indices below.
                var formatter = new SqlFormatterCaseSystemFunction(
                    m_options.CaseSystemFunctionCase,
                    m_options.CaseSystemFunctionProperOffset,
                    TerminalToken.Type.SystemFunction,
                    m_options, m_logger);

                m_formattersUpDownProcess4.Add(2476, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(1825, formatter, m_grammar);

                formatter = new SqlFormatterCaseSystemFunction(
                    m_options.CaseSystemFunctionCase,
                    m_options.CaseSystemFunctionProperOffset,
                    TerminalToken.Type.Keyword,
                    m_options, m_logger);

                m_formattersUpDownProcess4.Add(2556, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(1831, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(1916, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(2707, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(2351, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(2548, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(2309, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(1847, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(2423, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(2130, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(2437, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(2312, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(2339, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(2447, formatter, m_grammar);
                m_formattersUpDownProcess4.Add(2448, formatter, m_grammar);
            }
            // Identifier and variable case run in the children-first pass, unlike the other case
            // formatters, which run in process 4.
            if (m_options.CaseModifyIdentifierCase)
            {
                m_formattersDownUpProcess1.Add(829, new SqlFormatterCaseIdentifier(m_options.CaseIdentifierCase, m_options.CaseIdentifierProperOffset, TerminalToken.Type.Identifier, m_options, m_logger), m_grammar);
            }
            if (m_options.CaseModifyVariableCase)
            {
                m_formattersDownUpProcess1.Add(1570, new SqlFormatterCaseVariable(m_options.CaseVariableCase, m_options.CaseVariableProperOffset, TerminalToken.Type.Variable, m_options, m_logger), m_grammar);
            }
        }

        /// <summary>
        /// Comment row, empty-line, conversion and removal formatters, each controlled by its own
        /// option and placed in different passes.
        /// </summary>
        private void InitializeCommentsFormatters2()
        {
            if (m_options.CommentsAddRowOfCharacterToFirstLineEx || m_options.CommentsAddRowOfCharacterToLastLineEx)
            {
                m_formattersUpDownProcess4.Add(5, new SqlFormatterAddBlockCommentRow(m_options, m_logger), m_grammar);
            }

            if (m_options.IsUseCommentsOptions)
            {
                m_formattersUpDownProcess4.Add(5, new SqlFormatterInsertEmptyLineBlockComments(m_options, m_logger), m_grammar);
            }

            if (m_options.CommentsAllCommentsToBlockEx)
            {
                m_formattersDownUpProcess1.Add(4, new SqlFormatterChangeCommentsToBlockComments(m_options, m_logger), m_grammar);
            }
            if (m_options.CommentsAllCommentsToLineEx)
            {
                m_formattersDownUpProcess1.Add(5, new SqlFormatterChangeCommentsToSingleLineComments(m_options, m_logger), m_grammar);
            }

            if (m_options.CommentsRemoveLineCommentsEx)
            {
                // Two separate remover instances are registered, one for each of the two indices,
                // each under its own option.
                m_formattersSequentialProcess2.Add(4, new SqlFormatterRemoveAllComments(m_options, m_logger), m_grammar);
            }
            if (m_options.CommentsRemoveBlockCommentsEx)
            {
                m_formattersSequentialProcess2.Add(5, new SqlFormatterRemoveAllComments(m_options, m_logger), m_grammar);
            }
        }

        /// <summary>
        /// Statement-level structure formatters registered on every initialization. Several indices
        /// share a single instance, and only the constraint group depends on an option.
        /// </summary>
        private void InitializeDefaultFormatters2()
        {
            m_formattersUpDownProcess3.Add(2677, new SqlFormatterTableSourceWithOption(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1979, new SqlFormatterCreateResourcePool(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1712, new SqlFormatterCreateResourcePool(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(2006, new SqlFormatterCreateWorkloadGroup(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1744, new SqlFormatterCreateWorkloadGroup(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(2205, new SqlFormatterExecuteStatementAsProcedure(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(2204, new SqlFormatterExecuteStatementAsExpression(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(2741, new SqlFormatterWithStatement(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1736, new SqlFormatterAlterTableClause(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1739, new SqlFormatterAlterTable(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(2002, new SqlFormatterCreateTable(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1826, new SqlFormatterCaseFunction(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(2343, new SqlFormatterJoinedTable(m_options, m_logger), m_grammar);
            var formatter = new SqlFormatterCreateAlterProcedure(m_options, m_logger);
            m_formattersUpDownProcess3.Add(1974, formatter, m_grammar);
            m_formattersUpDownProcess3.Add(1970, formatter, m_grammar);
            m_formattersUpDownProcess3.Add(1704, formatter, m_grammar);
            var formatter2 = new SqlFormatterCreateAlterTrigger(m_options, m_logger);
            m_formattersUpDownProcess3.Add(1942, formatter2, m_grammar);
            m_formattersUpDownProcess3.Add(1681, formatter2, m_grammar);
            m_formattersUpDownProcess3.Add(1940, formatter2, m_grammar);
            m_formattersUpDownProcess3.Add(1680, formatter2, m_grammar);
            m_formattersUpDownProcess3.Add(1963, formatter2, m_grammar);
            m_formattersUpDownProcess3.Add(1699, formatter2, m_grammar);
            var formatter3 = new SqlFormatterCreateAlterView(m_options, m_logger);
            m_formattersUpDownProcess3.Add(2005, formatter3, m_grammar);
            m_formattersUpDownProcess3.Add(1743, formatter3, m_grammar);
            m_formattersUpDownProcess3.Add(1971, formatter3, m_grammar);
            m_formattersUpDownProcess3.Add(1981, new SqlFormatterCreateAlterRouteStatement(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1714, new SqlFormatterCreateAlterRouteStatement(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(2330, new SqlFormatterInsertStatement(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(2369, new SqlFormatterInsertStatement(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(2131, new SqlFormatterDeleteStatement(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(2370, new SqlFormatterMergeStatement(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(2435, new SqlFormatterOutputClause(m_options, m_logger), m_grammar);
            var formatter4 = new SqlFormatterBeginEndStatement(m_options, m_logger);
            m_formattersUpDownProcess3.Add(1812, formatter4, m_grammar);
            m_formattersUpDownProcess3.Add(1802, formatter4, m_grammar);
            m_formattersUpDownProcess3.Add(2706, formatter4, m_grammar);
            m_formattersUpDownProcess3.Add(2310, formatter4, m_grammar);
            m_formattersUpDownProcess3.Add(2731, formatter4, m_grammar);
            // Index 2310 gets both the begin/end formatter above and this if-statement formatter
            // in the same list.
            m_formattersUpDownProcess3.Add(2310, new SqlFormatterIfStatement(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1957, new SqlFormatterCreateAlterFunction(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1695, new SqlFormatterCreateAlterFunction(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(2264, new SqlFormatterFunctionImplementation(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1983, new SqlFormatterCreateAlterSchema(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1715, new SqlFormatterCreateAlterSchema(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1921, new SqlFormatterCreateAggregate(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(2569, new SqlFormatterUnionSelect(m_options, m_logger), m_grammar);
            var formatter8 = new SqlFormatterQueryForWrap(m_options, m_logger);
            m_formattersUpDownProcess3.Add(2568, formatter8, m_grammar);
            m_formattersUpDownProcess3.Add(2486, formatter8, m_grammar);
            m_formattersUpDownProcess3.Add(2478, formatter8, m_grammar);
            m_formattersUpDownProcess3.Add(2271, formatter8, m_grammar);
            // The constraint and computed-column formatters depend on the subsequent-items option
            // for column lists.
            if (m_options.ListsColumnsSubsequentItemsOnNewLineEx)
            {
                m_formattersUpDownProcess3.Add(1895, new SqlFormatterComputedColumnDefinitionForFunction(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess3.Add(1909, new SqlFormatterConstraintWithOption(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess3.Add(2652, new SqlFormatterConstraint(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess3.Add(1856, new SqlFormatterConstraint(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess3.Add(1896, new SqlFormatterConstraint(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess3.Add(2646, new SqlFormatterConstraint(m_options, m_logger), m_grammar);
            }
            m_formattersUpDownProcess3.Add(2010, new SqlFormatterCursorDeclaration(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1493, new SqlFormatterTopKeyword(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1989, new SqlFormatterCreateSequence(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess3.Add(1721, new SqlFormatterCreateSequence(m_options, m_logger), m_grammar);
        }

        /// <summary>
        /// Arithmetic and comparison formatters need both their Format switch and at least one
        /// spacing or placement option; the logical ones are always registered.
        /// </summary>
        private void InitializeExpressionFormatters2()
        {
            if (m_options.OperationsArithmeticFormat)
            {
                if (m_options.ExpressionsAddSpacesAroundArithmeticOperators || m_options.OperationsArithmeticMoveOperationOnNewLine || m_options.OperationsArithmeticShowOnMultipleLines)
                {
                    m_formattersUpDownProcess4.Add(1638, new SqlFormatterOperatorSpacingAndPlacement(m_options, OperatorType.Arithmetic, m_logger), m_grammar);
                    m_formattersUpDownProcess4.Add(2384, new SqlFormatterOperatorSpacingAndPlacement(m_options, OperatorType.Arithmetic, m_logger), m_grammar);
                }
            }

            if (m_options.OperationsComparisonFormat)
            {
                if (m_options.ExpressionsAddSpacesAroundComparisonOperators || m_options.OperationsComparisonMoveOperationOnNewLine || m_options.OperationsComparisonShowOnMultipleLines)
                {
                    m_formattersUpDownProcess4.Add(1889, new SqlFormatterOperatorSpacingAndPlacement(m_options, OperatorType.Comparison, m_logger), m_grammar);
                }
            }

            // Logical operators are registered under two indices with no option check.
            m_formattersUpDownProcess4.Add(1109, new SqlFormatterOperatorSpacingAndPlacement(m_options, OperatorType.Logical, m_logger), m_grammar);
            m_formattersUpDownProcess4.Add(139, new SqlFormatterOperatorSpacingAndPlacement(m_options, OperatorType.Logical, m_logger), m_grammar);

            if (m_options.GeneralAddSpacesAroundAssignmentOperators)
            {
                m_formattersUpDownProcess4.Add(36, new SqlFormatterOperatorSpacingAndPlacement(m_options, OperatorType.Assignment, m_logger), m_grammar);
            }
        }

        /// <summary>
        /// Condition-flow formatting is always registered, in the last parent-first pass.
        /// </summary>
        private void InitializeFlowFormatters2()
        {
            m_formattersUpDownProcess4.Add(2310, new SqlFormatterConditionFlow(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess4.Add(2731, new SqlFormatterConditionFlow(m_options, m_logger), m_grammar);
        }

        /// <summary>
        /// Initialize helper for formatting in background.
        /// </summary>
        private void InitializeFormattingThreads()
        {
            // The helper receives the combiner plus ProcessStatementTask and CreateStatementTask
            // as callbacks; this class later calls Finish and reads StatementResults.
            m_threadHelper = new ThreadHelper(m_logger, m_statementCombiner, ProcessStatementTask, CreateStatementTask);
        }

        /// <summary>
        /// Terminators and bracket removal go in the children-first pass, column bracketing and
        /// empty-line handling in process 4, and comma spacing in process 3.
        /// </summary>
        private void InitializeGeneralFormatters2()
        {
            #region Initialize MyFormattersUpDownProcess_Separate
            if (m_options.GeneralAddStatementTerminator)
            {
                m_formattersDownUpProcess1.Add(2484, new SqlFormatterAddStatementTerminator(m_options, m_logger), m_grammar);
                m_formattersDownUpProcess1.Add(2485, new SqlFormatterAddStatementTerminator(m_options, m_logger), m_grammar);
                m_formattersDownUpProcess1.Add(2272, new SqlFormatterAddStatementTerminator(m_options, m_logger), m_grammar);
                m_formattersDownUpProcess1.Add(2572, new SqlFormatterAddStatementTerminator(m_options, m_logger), m_grammar);
                m_formattersDownUpProcess1.Add(2310, new SqlFormatterAddStatementTerminator(m_options, m_logger), m_grammar);
            }

            if (m_options.GeneralRemoveUnnecessaryBrackets)
            {
                m_formattersDownUpProcess1.Add(2398, new SqlFormatterRemoveUnnecessarySquareBrackets(m_options, m_logger), m_grammar);
                m_formattersDownUpProcess1.Add(2207, new SqlFormatterRemoveRoundParentheses(m_options, m_logger), m_grammar);
                m_formattersDownUpProcess1.Add(2208, new SqlFormatterRemoveRoundParentheses(m_options, m_logger), m_grammar);
                m_formattersDownUpProcess1.Add(2264, new SqlFormatterRemoveRoundParentheses(m_options, m_logger), m_grammar);
                m_formattersDownUpProcess1.Add(2457, new SqlFormatterRemoveRoundParentheses(m_options, m_logger), m_grammar);
            }

            // System-name bracket removal is added only when general bracket removal is also
            // enabled.
            if (m_options.GeneralRemoveBracketsSystemName && m_options.GeneralRemoveUnnecessaryBrackets)
            {
                m_formattersDownUpProcess1.Add(2398, new SqlFormatterRemoveSquareBracketsSystemName(m_options, m_logger), m_grammar);
            }

            if (m_options.GeneralEncloseIdentifiersInBrackets)
            {
                m_formattersDownUpProcess1.Add(2398, new SqlFormatterEncloseIdentifiersInBrackets(m_options, m_logger), m_grammar);
            }

            if (m_options.GeneralEncloseColumnsInBrackets)
            {
                var formatter = new SqlFormatterEncloseColumnsInBrackets(m_options, m_logger, ListType.Columns);

                foreach (var symbol in m_tokenColumnsForEncapsulating)
                {
                    m_formattersUpDownProcess4.Add(symbol, formatter, m_grammar);
                }
            }

            if (m_options.GeneralAddSpacesBeforeCommas || m_options.GeneralAddSpacesAfterCommas)
            {
                m_formattersUpDownProcess3.Add(20, new SqlFormatterAddSpaceComma(m_options, m_logger), m_grammar);
            }

            // These entries are keyed by symbol type rather than index, so they apply to every
            // terminal, line comment and comment start; one instance covers all three.
            if (m_options.GeneralChangeSeveralEmptyLinesIntoOneEmptyLineEx)
            {
                var formatter = new SqlFormatterChangeSeveralEmptyLineToOne(m_options, m_logger);
                m_formattersUpDownProcess4.Add(SymbolType.Terminal, formatter);
                m_formattersUpDownProcess4.Add(SymbolType.CommentLine, formatter);
                m_formattersUpDownProcess4.Add(SymbolType.CommentStart, formatter);
            }

            if (m_options.GeneralRemoveEmptyLinesEx)
            {
                var formatter = new SqlFormatterRemoveEmptyLines(m_options, m_logger);
                m_formattersUpDownProcess4.Add(SymbolType.Terminal, formatter);
                m_formattersUpDownProcess4.Add(SymbolType.CommentLine, formatter);
                m_formattersUpDownProcess4.Add(SymbolType.CommentStart, formatter);
            }
            #endregion
        }

        /// <summary>
        /// Nothing is registered unless JoinsFormatJoinStatements is set; several join formatters
        /// then share index 2343 in process 4.
        /// </summary>
        private void InitializeJoinsFormatters2()
        {
            if (!m_options.JoinsFormatJoinStatements)
            {
                return;
            }

            if (m_options.JoinsMoveJoinOperationToNewLine)
            {
                m_formattersUpDownProcess4.Add(2343, new SqlFormatterJoinStatementPlacement(m_options, m_logger), m_grammar);
            }

            if (m_options.JoinsPlaceJoinObjectOnNewLine2)
            {
                m_formattersUpDownProcess4.Add(2343, new SqlFormatterJoinTableOnNewLine(m_options, m_logger), m_grammar);
            }
            
            if (m_options.JoinsPlaceJoinKeywordOnNewLine)
            {
                m_formattersUpDownProcess4.Add(2343, new SqlFormatterJoinKeywordOnNewLine(m_options, m_logger), m_grammar);
            }
            
            if (m_options.JoinsPlaceOnKeywordOnNewLine)
            {
                m_formattersUpDownProcess4.Add(2668, new SqlFormatterJoinOnNewLine(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(1959, new SqlFormatterJoinOnNewLine(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(2149, new SqlFormatterJoinOnNewLine(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(1697, new SqlFormatterJoinOnNewLine(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(1960, new SqlFormatterJoinOnNewLine(m_options, m_logger), m_grammar);
            }

            if (m_options.JoinsPlaceNestedJoinStatementsOnSeparateLines)
            {
                m_formattersUpDownProcess4.Add(2343, new SqlFormatterNestedJoinsPlacement(m_options, m_logger), m_grammar);
            }
        }

        /// <summary>
        /// Begin-scope formatters run in the children-first pass and get the keyword-case entry,
        /// which is null when keyword case is off; the CASE keyword placements run in process 4.
        /// </summary>
        private void InitializeKeywordsFormatters2()
        {
            if (m_options.KeywordsBeginScopeOnIfStatementEx)
            {
                m_formattersDownUpProcess1.Add(2310, new SqlFormatterIfBegin(m_formatterKeywordCase, m_options, m_logger), m_grammar);
                m_formattersDownUpProcess1.Add(2310, new SqlFormatterElseBegin(m_formatterKeywordCase, m_options, m_logger), m_grammar);
            }

            if (m_options.KeywordsBeginScopeOnCreateProcEx)
            {
                m_formattersDownUpProcess1.Add(1974, new SqlFormatterProcBegin(m_formatterKeywordCase, m_options, m_logger), m_grammar);
                m_formattersDownUpProcess1.Add(1704, new SqlFormatterProcBegin(m_formatterKeywordCase, m_options, m_logger), m_grammar);
            }

            if (m_options.KeywordsPlaceWhenOnNewLineEx)
            {
                m_formattersUpDownProcess4.Add(1589, new SqlFormatterCaseKeywords(m_options, m_logger), m_grammar);
            }

            if (m_options.KeywordsPlaceThenOnNewLineEx)
            {
                m_formattersUpDownProcess4.Add(1485, new SqlFormatterCaseKeywords(m_options, m_logger), m_grammar);
            }

            if (m_options.KeywordsPlaceElseOnNewLineEx)
            {
                m_formattersUpDownProcess4.Add(665, new SqlFormatterCaseKeywords(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(2310, new SqlFormatterCaseKeywords(m_options, m_logger), m_grammar);
            }

            // Index 677 is registered when any of the three placement options is on.
            if (m_options.KeywordsPlaceWhenOnNewLineEx || m_options.KeywordsPlaceThenOnNewLineEx || m_options.KeywordsPlaceElseOnNewLineEx)
            {
                m_formattersUpDownProcess4.Add(677, new SqlFormatterCaseKeywords(m_options, m_logger), m_grammar);
            }
        }

        /// <summary>
        /// Spacing and placement formatters for parentheses are always registered, two per
        /// parenthesis index.
        /// </summary>
        private void InitializeParenthesisFormatters2()
        {
            m_formattersUpDownProcess4.Add(16, new SqlFormatterAddSpaceParenthesis(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess4.Add(17, new SqlFormatterAddSpaceParenthesis(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess4.Add(16, new SqlFormatterOpeningParenthesisPlacement(m_options, m_logger), m_grammar);
            m_formattersUpDownProcess4.Add(17, new SqlFormatterClosingParenthesisPlacement(m_options, m_logger), m_grammar);
        }

        /// <summary>
        /// Builds the parser once per instance and wires progress reporting. It also refreshes the
        /// shared static symbols and the helper's statement array from this grammar.
        /// </summary>
        private void InitializeParser()
        {
            if (m_parser != null)
            {
                return;
            }

            m_parser = new Parser(new Tokenizer(m_grammar), m_progressInfo);
            m_parser.ProgressInfoAction = OnProgressInfoActionHandler;

            // Symbols are looked up by fixed positions in the grammar's symbol table and stored in
            // the static properties.
            BeginSymbol = m_grammar.GetSymbolTable()[234];
            EndSymbol = m_grammar.GetSymbolTable()[677];
            BeginEndStatementSymbol =
                m_grammar.GetSymbolTable()[1812];

            QueryStatementSymbol =
                m_grammar.GetSymbolTable()[2478];
            QueryListStatementSymbol =
                m_grammar.GetSymbolTable()[2484];
            AsSymbol =
                m_grammar.GetSymbolTable()[156];
            IntoSymbol =
                m_grammar.GetSymbolTable()[868];

            SqlFormatterHelper.InitializeStatementArray(m_grammar);
        }

        /// <summary>
        /// Column, FROM, WHERE-IN, assignment, clause-placement and alias formatters, each governed
        /// by its option or list setting.
        /// </summary>
        private void InitializeQueriesFormatters2()
        {
            if (m_options.ListsColumnsFirstItemOnNewLineEx)
            {
                foreach (int token in m_tokenDataStatementColumns2)
                {
                    m_formattersUpDownProcess4.Add(
                        token,
                        new SqlFormatterFirstColumnPlacement(m_options, m_logger, ListType.Columns),
                        m_grammar);
                }

                m_formattersUpDownProcess4.Add(
                    2433,
                    new SqlFormatterOrderByClauseFirstColumnPlacement(m_options, m_logger, ListType.Columns),
                    m_grammar);
            }
            else
            {
                // When first-column placement is off, only the DISTINCT-specific placement
                // formatter is registered, on index 2566.
                m_formattersUpDownProcess4.Add(
                    2566,
                    new SqlFormatterFirstColumnPlacementSelectDistinct(m_options, m_logger, ListType.Columns),
                    m_grammar);
            }

            if (m_options.ListsColumnsSubsequentItemsOnNewLineEx)
            {
                var formatter = new SqlFormatterSubsequentColumnsPlacement(m_options, m_logger, ListType.Columns);

                foreach (int token in m_listsDataStatementColumns2)
                {
                    m_formattersUpDownProcess4.Add(token, formatter, m_grammar);
                }
            }

            if (m_options.QueriesPlaceFromOnNewLineEx)
            {
                m_formattersUpDownProcess4.Add(2253, new SqlFormatterFromIndent(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(2709, new SqlFormatterFromIndent(m_options, m_logger), m_grammar);
            }

            if (m_options.ListOptions[ListType.Tables].FormatList)
            {
                m_formattersUpDownProcess4.Add(
                    2253,
                    new SqlFormatterFROMListPlacement(m_options, m_logger),
                    m_grammar);
            }

            if (m_options.ListOptions[ListType.WhereInValues].FormatList)
            {
                m_formattersUpDownProcess4.Add(
                    2730,
                    new SqlFormatterWhereInValuesListPlacement(m_options, m_logger),
                    m_grammar);
            }

            // The two assignment placements are independent, and each gets a new instance per
            // index.
            if (m_options.ListOptions[ListType.Assignments].FormatList)
            {
                if (m_options.ListOptions[ListType.Assignments].PlaceListOnNewLine)
                {
                    foreach (int token in m_assignmentLists)
                    {
                        m_formattersUpDownProcess4.Add(token, new SqlFormatterFirstColumnPlacement(m_options, m_logger, ListType.Assignments), m_grammar);
                    }
                }

                if (m_options.ListOptions[ListType.Assignments].PlaceEachItemOnSeparateLine)
                {
                    foreach (int token in m_assignmentLists)
                    {
                        m_formattersUpDownProcess4.Add(token, new SqlFormatterSubsequentColumnsPlacement(m_options, m_logger, ListType.Assignments), m_grammar);
                    }
                }
            }

            if (m_options.QueriesPlaceWhereOnNewLineEx)
            {
                m_formattersUpDownProcess4.Add(2730, new SqlFormatterWhereIndent(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(2294, new SqlFormatterWhereIndent(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(2304, new SqlFormatterWhereIndent(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(2406, new SqlFormatterWhereIndent(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(1893, new SqlFormatterWhereIndent(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(2242, new SqlFormatterWhereIndent(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(2709, new SqlFormatterWhereIndent(m_options, m_logger), m_grammar);
            }

            if (m_options.QueriesPlaceOrderByOnNewLineEx)
            {
                m_formattersUpDownProcess4.Add(2431, new SqlFormatterOrderByIndent(m_options, m_logger), m_grammar);
            }

            if (m_options.QueriesPlaceSetOnNewLineEx)
            {
                m_formattersUpDownProcess4.Add(2713, new SqlFormatterSetIndent(m_options, m_logger), m_grammar);
            }
            
            if (m_options.QueriesAliasesAlignAllAliasNames)
            {
                m_formattersUpDownProcess4.Add(2566, new SqlFormatterAlignColumnAlias(m_options, m_logger), m_grammar);
            }

            if (m_options.QueriesAliasesAlwaysUseAsForAliasesEx)
            {
                m_formattersDownUpProcess1.Add(
                    2568,
                    new SqlFormatterSelectAs(m_options, m_logger),
                    m_grammar);
            }
            
            if (m_options.QueriesAliasesPlaceAsOnNewLine)
            {
                m_formattersUpDownProcess4.Add(1855, new SqlFormatterAsIndent(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(2641, new SqlFormatterAsIndent(m_options, m_logger), m_grammar);
            }

            // The INSERT INTO formatter is always added to the children-first pass.
            m_formattersDownUpProcess1.Add(
                2330,
                new SqlFormatterInsertInto(m_options, m_logger),
                m_grammar);
        }

        /// <summary>
        /// The schema-body formatters are added before the parameter-list check, so they are
        /// present even when parameter lists are not formatted.
        /// </summary>
        private void InitializeSchemaFormatters2()
        {
            foreach (int statement in m_schemaStatements)
            {
                m_formattersUpDownProcess4.Add(statement, new SqlFormatterSchemaStatementsBody(m_options, m_logger), m_grammar);
            }

            if (!m_options.ListOptions[ListType.Parameters].FormatList)
            {
                return;
            }

            if (m_options.ListOptions[ListType.Parameters].PlaceListOnNewLine)
            {
                var formatter = new SqlFormatterFirstColumnPlacement(m_options, m_logger, ListType.Parameters);

                foreach (int token in m_parametersList)
                {
                    m_formattersUpDownProcess4.Add(token, formatter, m_grammar);
                }
            }

            if (m_options.ListOptions[ListType.Parameters].PlaceEachItemOnSeparateLine)
            {
                var formatter = new SqlFormatterSubsequentColumnsPlacement(m_options, m_logger, ListType.Parameters);

                foreach (int token in m_parametersList)
                {
                    m_formattersUpDownProcess4.Add(token, formatter, m_grammar);
                }
            }
        }

        /// <summary>
        /// Smart indent is registered on four statement indices, with a new instance for each.
        /// </summary>
        private void InitializeSmartIndentFormatters2()
        {
            if (m_options.SmartIndent)
            {
                m_formattersUpDownProcess4.Add(2568, new SqlFormatterSmartIndent(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(2330, new SqlFormatterSmartIndent(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(2131, new SqlFormatterSmartIndent(m_options, m_logger), m_grammar);
                m_formattersUpDownProcess4.Add(2713, new SqlFormatterSmartIndent(m_options, m_logger), m_grammar);
            }
        }

        /// <summary>
        /// Values lists have first-item and each-item placements on index 2333, each behind its own
        /// option.
        /// </summary>
        private void InitializeValuesFormatters2()
        {
            if (m_options.ListOptions[ListType.Values].FormatList)
            {
                if (m_options.ListOptions[ListType.Values].PlaceListOnNewLine)
                {
                    m_formattersUpDownProcess4.Add(
                        2333,
                        new SqlFormatterFirstColumnPlacement(m_options, m_logger, ListType.Values),
                        m_grammar);
                }

                if (m_options.ListOptions[ListType.Values].PlaceEachItemOnSeparateLine)
                {
                    m_formattersUpDownProcess4.Add(
                        2333,
                        new SqlFormatterSubsequentColumnsPlacement(m_options, m_logger, ListType.Values),
                        m_grammar);
                }
            }
        }

        /// <summary>
        /// Variable lists are handled like values but on two indices; nothing is added unless
        /// FormatList is set.
        /// </summary>
        private void InitializeVariablesFormatters2()
        {
            if (!m_options.ListOptions[ListType.Variables].FormatList)
            {
                return;
            }

            if (m_options.ListOptions[ListType.Variables].PlaceListOnNewLine)
            {
                m_formattersUpDownProcess4.Add(2726, new SqlFormatterFirstColumnPlacement(m_options, m_logger, ListType.Variables), m_grammar);
                m_formattersUpDownProcess4.Add(2126, new SqlFormatterFirstColumnPlacement(m_options, m_logger, ListType.Variables), m_grammar);
            }

            if (m_options.ListOptions[ListType.Variables].PlaceEachItemOnSeparateLine)
            {
                m_formattersUpDownProcess4.Add(2726, new SqlFormatterSubsequentColumnsPlacement(m_options, m_logger, ListType.Variables), m_grammar);
                m_formattersUpDownProcess4.Add(2126, new SqlFormatterSubsequentColumnsPlacement(m_options, m_logger, ListType.Variables), m_grammar);
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Messages go only to the progress sink; with no sink they are dropped.
        /// </summary>
        private void Log(string message)
        {
            m_progressInfo?.SetText(message);
        }

        /// <summary>
        /// Handles combiner statements in SingleStatement and ParseInBackground modes and ignores
        /// any other mode. A parsed statement is formatted and appended, while a statement the
        /// combiner could not parse is appended as raw text.
        /// </summary>
        private void OnProcessStatementHandler(NonterminalToken statementRoot, string errorStatement)
        {
            switch (m_processMode)
            {
                case ParserProcessMode.SingleStatement:
                case ParserProcessMode.ParseInBackground:
                    if (statementRoot != null)
                    {
                        Format(statementRoot, m_isPreviousStatementSemicolon, m_isFirstStatement);

                        m_formattedText.Append(statementRoot.TextWithGarbage);

                        // The statement's LeftmostTerminal is compared with symbol index 25; when
                        // it is null the previous flag value is kept.
                        TerminalToken lastNonemptyTerm = statementRoot.LeftmostTerminal;
                        if (lastNonemptyTerm != null)
                        {
                            m_isPreviousStatementSemicolon = lastNonemptyTerm.Symbol.Index == 25;
                        }
                        m_isFirstStatement = false;
                    }
                    else
                    {
                        // The unparsed text goes into the output unchanged, and the statement
                        // flags are not updated.
                        m_formattedText.Append(errorStatement);
                    }

                    break;
            }
        }

        /// <summary>
        /// The parser's long progress is narrowed to int for the sink.
        /// </summary>
        private void OnProgressInfoActionHandler(long progress)
        {
            m_progressInfo?.SetTo((int) progress);
        }

        /// <summary>
        /// Task body run through ThreadHelper: it formats the statement with the flags stored in
        /// the task and returns its text under the task's index.
        /// </summary>
        private StatementResult ProcessStatementTask(StatementTask task)
        {
            string result;

            try
            {
                var formatterTask = (FormatterStatementTask)task;
                Format(formatterTask.Root, formatterTask.IsPreviousStatementSemicolon, formatterTask.IsFirstStatement);
            }
            catch (Exception e)
            {
                // The lock serializes additions from concurrent tasks; the message records the
                // thread id, task index, first non-comment terminal, its location and the
                // exception.
                lock (m_backgroundErrors)
                {
                    m_backgroundErrors.Add(string.Format(CultureInfo.InvariantCulture, "Error in Background formatter [{0}]. Task [{1}]. Statement '{2}' at {3}. Error {4}", Thread.CurrentThread.ManagedThreadId, task.Index, task.Root.LeftmostTerminalNonComment, task.Root.LeftmostTerminalNonComment.Location, e));
                }
            }

            result = null;

            // A failure while reading the text is swallowed, leaving the result null.
            try
            {
                result = task.Root.TextWithGarbage;
            }
            catch (Exception)
            {
            }

            // Even a failed format returns a result, holding whatever text the tree has, so every
            // task index gets a result entry.
            return new StatementResult(task.Index, result);
        }
        #endregion

        #region Constants
        /// <summary>
        /// Flag values, so membership can be tested with bit masks, as InitializeParser does for
        /// ParseInBackground.
        /// </summary>
        [Flags]
        public enum ParserProcessMode
        {
            AllText = 0x0001,
            SingleStatement = 0x0002,
            ParseInBackground = 0x0004,
            /// <summary>
            /// Includes the ParseInBackground bit, so any test for background parsing is also true
            /// in this mode.
            /// </summary>
            ParseAndFormatInBackground = 0x0008 | ParseInBackground,
        }
        #endregion

        #region Nested types

        /// <summary>
        /// Statement task that carries the two statement flags as they stood when the task was
        /// created; formatting reads these stored values, not the fields CreateStatementTask goes
        /// on to change.
        /// </summary>
        internal class FormatterStatementTask : StatementTask
        {
            public FormatterStatementTask(int index, NonterminalToken root,
                bool isPreviousStatementSemicolon, bool isFirstStatement)
                : base(index, root)
            {
                IsPreviousStatementSemicolon = isPreviousStatementSemicolon;
                IsFirstStatement = isFirstStatement;
            }

            public bool IsFirstStatement { get; }

            internal bool IsPreviousStatementSemicolon { get; }
        }
        #endregion
    }
}

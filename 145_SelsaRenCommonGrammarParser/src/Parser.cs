/*
 * Drives a table-driven LR parser over tokens from a Tokenizer and its Grammar, building a
 * NonterminalToken syntax tree or, with SplitByStatement, handing each completed statement to
 * StatementAction. Run initialises the tokenizer and LR stack, then loops on the ParserState
 * getter, which reads a token when one is expected, asks StateAction for the table action and
 * shifts or reduces through ParseToken. Reductions are applied lazily: m_reductionCount tells
 * later steps where the rule's children still sit on m_lrStack. Semantic checks keyed by
 * nonterminal index can reject a reduction, and errors either stop parsing or, for MsSql grammars
 * in statement mode, start recovery that closes the stack as if input ended, skips to a restart
 * token and reports the skipped text. With ParseInBackground the loop runs on a worker thread, and
 * statements reach the calling thread through a bounded ring buffer guarded by m_thisLock and two
 * ManualResetEvents.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Properties;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.GrammarParser
{

    /// <summary>
    /// This class extracts syntax tree from input data using language grammar.
    /// </summary>
    public sealed class Parser : IDisposable
    {
        /// <summary>
        /// Capacity of the m_parsedStatements ring buffer used with ParseInBackground; when the
        /// queued count reaches it, EnqueueParsedStatement resets m_allowedParsingEvent so the
        /// parser thread blocks before its next enqueue.
        /// </summary>
        private const int MAX_QUEUE_SIZE = 10;
        /// <summary>
        /// Resume threshold for the background parser: DequeueParsedStatement sets
        /// m_allowedParsingEvent when fewer than this many statements remain, so a full queue of 10
        /// must drain to 1 before parsing continues.
        /// </summary>
        private const int LOW_QUEUE_SIZE = 2;
        /// <summary>
        /// Initial length of m_lrStack after Reset, and the step by which AddToLrStack enlarges it;
        /// a full 256-item array grows to 512 on the next push.
        /// </summary>
        private const int MINIMUM_LR_STACK_SIZE = 256;
        /// <summary>
        /// Marks m_reductionCount as having no pending reduction; in that state TokenSyntaxNode and
        /// SetTokenComments act on the tokenizer's current token rather than on the top of
        /// m_lrStack.
        /// </summary>
        private const int UNDEFINED = -1;
        /// <summary>
        /// Result of one ParseToken step. The ParserState getter converts it to the public
        /// ParserState, mapping Shift to TokenRead and every unlisted value, InternalError
        /// included, to ParserState.InternalError.
        /// </summary>
        private enum TokenParseResult
        {
            /// <summary>
            /// Accepted input
            /// </summary>
            Accept = 1,

            /// <summary>
            /// Shifted input
            /// </summary>
            Shift = 2,

            /// <summary>
            /// Produced normal reduction
            /// </summary>
            ReduceNormal = 3,

            /// <summary>
            /// Eliminated reduction
            /// </summary>
            ReduceEliminated = 4,

            /// <summary>
            /// Syntax error
            /// </summary>
            SyntaxError = 5,

            /// <summary>
            /// Internal error
            /// </summary>
            InternalError = 6
        }

        /// <summary>
        /// Mode for tokenizing
        /// </summary>
        public enum TokenMode
        {
            /// <summary>
            /// Default mode, do not process comments and whitespaces
            /// </summary>
            TokensOnly = 0,

            /// <summary>
            /// Process comments, but not whitespaces
            /// </summary>
            TokensAndComments = 1,

            /// <summary>
            /// Process comments and whitespaces
            /// </summary>
            TokensAndCommentsAndGarbages = 2,
        }

        /// <summary>
        /// Flags combined in m_states and tested by IsInState, which demands every bit of the
        /// tested value. ParseInBackground is 0x50, which contains the SplitByStatement bit 0x10,
        /// so turning it on also makes IsInState(SplitByStatement) true.
        /// </summary>
        [Flags]
        public enum OptionStates
        {
            None = 0,

            /// <summary>
            /// Eliminates productions with a single token on the right side
            /// </summary>
            TrimReductions = 0x01,

            /// <summary>
            /// Remove all left recursion in syntax tree
            /// </summary>
            EliminateRecursion = 0x02,

            /// <summary>
            /// Remove epsilon productions in syntax tree
            /// </summary>
            EliminateEmptyTokens = 0x04,

            /// <summary>
            /// Lightweight parsing algorithm; instead of syntax tree, returns only token number
            /// </summary>
            DoNotBuildParseTree = 0x08,

            /// <summary>
            /// Returns syntax tree for each single statement
            /// </summary>
            SplitByStatement = 0x10,

            /// <summary>
            /// Returns the text of statements that could not be parsed
            /// </summary>
            BuildErrorStatement = 0x20,

            /// <summary>
            /// All actions are called in separatethread; method Run is returned immediately
            /// </summary>
            ParseInBackground = 0x50,

            /// <summary>
            /// Smart error recovery procedure as separate statement
            /// </summary>
            RecoveryErrorInProcedures = 0x80,
            /// <summary>
            /// Turns off CheckSemanticErrors in ProcessReduction and TryReduceStackByEndOfFile, the
            /// "[]" test on symbol 829 in the ParserState getter, and the tracking done by
            /// SetPreviousStatementLastToken.
            /// </summary>
            NotCheckSemanticError = 0x100,
        }

        /// <summary>
        /// One LR stack entry: the tokenizer token with its syntax node and comment tokens, the LR
        /// state entered after pushing it, and the Rule for entries made by a normal reduction. As
        /// a struct, an entry read out of m_lrStack is a copy, so edits must be stored back into
        /// the array slot, as ProcessReduceLrAction does for eliminated reductions.
        /// </summary>
        private struct LRStackItem
        {
            internal Tokenizer.Token Token;

            private LRState m_state;
            public LRState State
            {
                get { return m_state; }
                set { m_state = value; }
            }

            private Rule m_rule;
            public Rule Rule
            {
                get { return m_rule; }
                set { m_rule = value; }
            }

            /// <summary>
            /// Both operators defer to Equals, so equality covers rule, state and token together.
            /// </summary>
            public static bool operator ==(LRStackItem item1, LRStackItem item2)
            {
                return item1.Equals(item2);
            }

            public static bool operator !=(LRStackItem item1, LRStackItem item2)
            {
                return !(item1.Equals(item2));
            }

            /// <summary>
            /// Two entries match when their Rules are equal or both null, their States are equal or
            /// both null, and their tokens are equal; an object that is not an LRStackItem never
            /// matches.
            /// </summary>
            public override bool Equals(Object obj)
            {
                if (!(obj is LRStackItem))
                {
                    return false;
                }
                LRStackItem other = (LRStackItem)obj;

                if (m_rule != null)
                {
                    if (!m_rule.Equals(other.m_rule))
                    {
                        return false;
                    }
                }
                else if (other.m_rule != null)
                {
                    return false;
                }

                if (m_state != null)
                {
                    if (!m_state.Equals(other.m_state))
                    {
                        return false;
                    }
                }
                else if (other.m_state != null)
                {
                    return false;
                }

                return Token.Equals(other.Token);
            }

            /// <summary>
            /// XORs the token hash with the hashes of any non-null Rule and State, the same fields
            /// Equals compares, so equal entries hash alike.
            /// </summary>
            public override int GetHashCode()
            {
                int hashCode = Token.GetHashCode();
                if (m_rule != null)
                {
                    hashCode ^= m_rule.GetHashCode();
                }
                if (m_state != null)
                {
                    hashCode ^= m_state.GetHashCode();
                }
                return hashCode;
            }
        }

        /// <summary>
        /// Outcome of TryReduceStackByEndOfFile. IsRecovered becomes true only when the simulated
        /// end-of-input reductions produced a 2478 or 2271 node, which is then held in
        /// StatementResult, while Stack holds the reduced list that UpdateLrStack can install.
        /// </summary>
        private class LexicalErrorRecoveryResult
        {
            private bool isRecovered;
            public bool IsRecovered
            {
                get { return isRecovered; }
                set { isRecovered = value; }
            }

            private NonterminalToken statementResult;
            public NonterminalToken StatementResult
            {
                get { return statementResult; }
                set { statementResult = value; }
            }

            private List<LRStackItem> stack;
            public List<LRStackItem> Stack
            {
                get { return stack; }
                set { stack = value; }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parser"></see> class.
        /// </summary>
        /// <param name="tokenizer">The tokenizer.</param>
        public Parser(Tokenizer tokenizer)
            : this(tokenizer, null)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parser"></see> class.
        /// </summary>
        /// <param name="tokenizer">The tokenizer.</param>
        /// <param name="progressInfo">The <see cref="IProgressInfo"/>.</param>
        [CLSCompliant(false)]
        public Parser(Tokenizer tokenizer, IProgressInfo progressInfo)
        {
            // The parser reaches its grammar, LR tables and input only through the tokenizer, so a
            // null one is rejected before anything else.
            if (tokenizer == null)
            {
                throw new ArgumentNullException("tokenizer");
            }

            m_tokenizer = tokenizer;
            m_progressInfo = progressInfo;

            // Loads the default TrimReductions exclusions; this must follow the assignment of
            // m_tokenizer because it reads the grammar type.
            ResetTokenTrimList();

            // Only MsSql grammars have their actions adjusted by AzureHelper.FillMsSqlActions; any
            // other grammar is used as it is.
            if (tokenizer.Grammar.GrammarType != GrammarType.MsSql)
            {
                return;
            }

            AzureHelper.FillMsSqlActions(m_tokenizer.Grammar);
        }

        /// <summary>
        /// Serialises the rebuilding of the static lists returned by Keywords, RecoverySymbols and
        /// AllowedReplaceOnIdentifier across parser instances and threads.
        /// </summary>
        private static readonly object s_staticLock = new object();

        private readonly Tokenizer m_tokenizer;
        private readonly IProgressInfo m_progressInfo;
        /// <summary>
        /// Each of these static fields is reassigned with a freshly built list by the matching
        /// property getter on every access.
        /// </summary>
        private static List<int> s_keywords = null;
        private static List<int> s_recoverySymbols = null;
        private static List<int> s_allowedReplaceOnIdentifier = null;

        /// <summary>
        /// Worker thread for ParseInBackground; non-null while a background run is active, which
        /// makes a second InternalRun call return at once. Run's finally block and Stop set it back
        /// to null.
        /// </summary>
        private Thread m_parserThread;
        /// <summary>
        /// Polled at the top of each Run loop iteration; when true the loop ends with m_isCanceled
        /// set. InternalRun and Run's finally block clear it.
        /// </summary>
        private bool m_isStopRequired;
        /// <summary>
        /// True when the last run ended through a stop request, a thread interrupt or an abort;
        /// Initialize resets it at the start of each run.
        /// </summary>
        private bool m_isCanceled;
        /// <summary>
        /// Set once the background worker has finished or been stopped; DequeueParsedStatement
        /// combines it with an empty queue to tell the consumer loop to end.
        /// </summary>
        private bool m_isStopped;

        /// <summary>
        /// Read position, write position and fill count of the m_parsedStatements ring buffer; all
        /// three change only under m_thisLock.
        /// </summary>
        private int m_getPointer;
        private int m_putPointer;
        private int m_parsedStatementsCount;

        /// <summary>
        /// Zero or less means no limit; otherwise both statement-recovery methods return false,
        /// ending parsing, once m_errors holds this many entries.
        /// </summary>
        private int m_maxErrorNumber;
        private OptionStates m_states;
        /// <summary>
        /// Read by ParseToken and IsAllowSymbols, which reject actions whose AzureAction is None
        /// only when this is SqlAzure, and by ResolveStatementError, which gives up recovery under
        /// SqlAzure.
        /// </summary>
        private ParserCompatibilityLevel m_compatibilityLevel = ParserCompatibilityLevel.Sql2018;
        private string m_inputData;
        private Tokenizer.DataSource m_inputDataSource;
        /// <summary>
        /// When non-null, Initialize feeds the tokenizer from this enumerator instead of
        /// m_inputData; Run(string) sets it to null so that overload always tokenises text.
        /// </summary>
        private IEnumerator<TerminalToken> m_inputTerminals;
        /// <summary>
        /// LR state current when StateAction last looked up symbol 162;
        /// ResolveAtTimeZoneAtIdentifierConflict rewinds to it, and a delivered statement clears
        /// it.
        /// </summary>
        private LRState m_atRestoreState;
        /// <summary>
        /// Symbol index of the rightmost terminal of the last completed 2271 or 2478 node, or 0
        /// when none has been recorded since the run began or since a 2278 node; read by
        /// CheckSemanticWithStatement.
        /// </summary>
        private int m_previousStatementLastToken = 0;
        /// <summary>
        /// Most recent non-end terminal created by ProcessTokenRead; FinalizeLastTerminalToken
        /// attaches end-of-input comments and garbage next to it.
        /// </summary>
        private TerminalToken m_lastTerminalToken;

        /// <summary>
        /// Entries 0 to m_lrStackIndex are live and the top holds the current state; after Reset
        /// slot 0 holds the start symbol with the initial state.
        /// </summary>
        private LRStackItem[] m_lrStack;
        private int m_lrStackIndex;
        /// <summary>
        /// State used to look up the next table action; shifts, reductions and rollbacks set it to
        /// the state of the entry they leave on top.
        /// </summary>
        private LRState m_lrState;
        /// <summary>
        /// How many rule symbols still lie beneath the reduced entry just pushed: the rule length
        /// after a normal reduction, 0 after Accept, and UNDEFINED once ProcessReductionOnLrStack
        /// has removed them.
        /// </summary>
        private int m_reductionCount;
        /// <summary>
        /// When true the ParserState getter reads a new token before parsing; a shift sets it, and
        /// reading a regular token clears it, so that same lookahead drives every reduction until
        /// it is shifted.
        /// </summary>
        private bool m_isTokenExpected;

        /// <summary>
        /// Handler for intercepting token read, comments and whitespaces during parsing
        /// </summary>
        public TokenActionHandler TokenAction
        {
            get { return m_tokenAction; }
            set { m_tokenAction = value; }
        }
        private TokenActionHandler m_tokenAction;

        /// <summary>
        /// Handler for intercepting reduction event
        /// </summary>
        public ReductionActionHandler ReductionAction
        {
            get { return m_reductionAction; }
            set { m_reductionAction = value; }
        }
        private ReductionActionHandler m_reductionAction;

        /// <summary>
        /// Handler for intercepting errors during parsing
        /// </summary>
        public ErrorActionHandler ErrorAction
        {
            get { return m_errorAction; }
            set { m_errorAction = value; }
        }
        private ErrorActionHandler m_errorAction;

        /// <summary>
        /// Handler for intercepting single statement as result of parsing
        /// </summary>
        public StatementActionHandler StatementAction
        {
            get { return m_statementAction; }
            set { m_statementAction = value; }
        }
        private StatementActionHandler m_statementAction;

        /// <summary>
        /// Handler for intercepting progress information of the tokenizer
        /// </summary>
        public ProgressInfoActionHandler ProgressInfoAction
        {
            // Stored on the tokenizer rather than the parser, so progress notifications come from
            // the tokenizer while it reads input.
            get { return m_tokenizer.ProgressInfoAction; }
            set { m_tokenizer.ProgressInfoAction = value; }
        }

        /// <summary>
        /// Gets errors <see cref="Errors"></see> occurred during parsing.
        /// </summary>
        /// <value><see cref="Errors"></see> array.</value>
        public IList<ParserError> Errors
        {
            get { return m_errors; }
        }
        private readonly ParserErrorCollection m_errors = new ParserErrorCollection();

        /// <summary>
        /// Gets or sets the maximum number of errors.
        /// </summary>
        /// <value>The maximum number of errors.</value>
        public int MaxErrorNumber
        {
            get { return m_maxErrorNumber; }
            set { m_maxErrorNumber = value; }
        }

        /// <summary>
        /// Actions during syntax tree composition
        /// </summary>
        public OptionStates States
        {
            get { return m_states; }
            set { m_states = value; }
        }

        /// <summary>
        /// Target database version; affects to grammar
        /// </summary>
        public ParserCompatibilityLevel CompatibilityLevel
        {
            get { return m_compatibilityLevel; }
            // Choosing SqlAzure calls AzureHelper.FillAzureActions on the tokenizer's grammar;
            // ParseToken and IsAllowSymbols then reject actions whose AzureAction is None. Any
            // other value only changes the field.
            set
            {
                m_compatibilityLevel = value;
                if (m_compatibilityLevel == ParserCompatibilityLevel.SqlAzure)
                {
                    AzureHelper.FillAzureActions(m_tokenizer.Grammar);
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="NonterminalToken">root nonterminal token</see>.
        /// </summary>
        /// <value>The root nonterminal token.</value>
        public NonterminalToken RootToken
        {
            // Set only by ProcessAccept when neither SplitByStatement nor ParseInBackground is on;
            // Initialize resets it to null at the start of each run.
            get { return m_rootNonterminalToken; }
        }
        private NonterminalToken m_rootNonterminalToken;

        /// <summary>
        /// Mode of comments and whitespaces processing
        /// </summary>
        public TokenMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }
        private TokenMode m_mode;

        /// <summary>
        /// Gets the not trimmed terminal token names.
        /// </summary>
        /// <value>The not trimmed terminal token names.</value>
        public SimpleArray<string> NotTrimmedTokensNames
        {
            // Builds a new array on every call, looking up the grammar symbol for each set bit of
            // m_notTrimmedTokens in the order GetCheckedValues yields them.
            get
            {
                SimpleArray<string> names = new SimpleArray<string>();

                foreach (int bitIndex in m_notTrimmedTokens.GetCheckedValues())
                {
                    names.Add(m_tokenizer.Grammar.GetSymbolTable()[bitIndex].Name);
                }
                return names;
            }
        }
        /// <summary>
        /// Nonterminal indexes that TrimReductions must not collapse; filled by ResetTokenTrimList
        /// and DisableTrimForToken and read by both reduction paths.
        /// </summary>
        private readonly BitSet m_notTrimmedTokens = new BitSet();

        /// <summary>
        /// Gets a value indicating whether the last parsing was canceled.
        /// </summary>
        public bool IsCanceled
        {
            get { return m_isCanceled; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether stopping of parsing is required.
        /// </summary>
        public bool IsStopRequired
        {
            get { return m_isStopRequired; }
            // Only sets the flag; the Run loop notices it before its next step, whereas Stop also
            // interrupts a background thread.
            set { m_isStopRequired = value; }
        }

        /// <summary>
        /// Symbol indexes searched by StateAction. The list is rebuilt, stored in s_keywords and
        /// sorted on every access under s_staticLock, so each caller gets its own list. StateAction
        /// turns a letter-named symbol into an identifier only when its index is absent from this
        /// list.
        /// </summary>
        private static List<int> Keywords
        {
            get
            {
                lock (s_staticLock)
                {
                    s_keywords = new List<int>();
                    s_keywords.Add(51);
                    s_keywords.Add(67); /*on*/
                    s_keywords.Add(82);
                    s_keywords.Add(139);
                    s_keywords.Add(148); /*off*/
                    s_keywords.Add(156);
                    s_keywords.Add(157);
                    s_keywords.Add(210);
                    s_keywords.Add(222);
                    s_keywords.Add(234);
                    s_keywords.Add(236);
                    s_keywords.Add(247);
                    s_keywords.Add(253);
                    s_keywords.Add(257);
                    s_keywords.Add(259);
                    s_keywords.Add(264);
                    s_keywords.Add(265);
                    s_keywords.Add(283);
                    s_keywords.Add(293);
                    s_keywords.Add(303);
                    s_keywords.Add(305);
                    s_keywords.Add(307);
                    s_keywords.Add(309);
                    s_keywords.Add(316);
                    s_keywords.Add(323);
                    s_keywords.Add(330);
                    s_keywords.Add(333);
                    s_keywords.Add(334);
                    s_keywords.Add(338);
                    s_keywords.Add(346);
                    s_keywords.Add(353);
                    s_keywords.Add(416);
                    s_keywords.Add(419);
                    s_keywords.Add(420);
                    s_keywords.Add(434);
                    s_keywords.Add(464);
                    s_keywords.Add(542);
                    s_keywords.Add(543);
                    s_keywords.Add(547);
                    s_keywords.Add(557);
                    s_keywords.Add(560);
                    s_keywords.Add(567);
                    s_keywords.Add(582);
                    s_keywords.Add(583);
                    s_keywords.Add(587);
                    s_keywords.Add(588);
                    s_keywords.Add(665);
                    s_keywords.Add(677);
                    s_keywords.Add(685);
                    s_keywords.Add(690);
                    s_keywords.Add(693);
                    s_keywords.Add(695);
                    s_keywords.Add(698);
                    s_keywords.Add(705);
                    s_keywords.Add(722);
                    s_keywords.Add(726);
                    s_keywords.Add(743);
                    s_keywords.Add(754);
                    s_keywords.Add(762);
                    s_keywords.Add(773);
                    s_keywords.Add(774);
                    s_keywords.Add(775);
                    s_keywords.Add(779);
                    s_keywords.Add(782);
                    s_keywords.Add(793);
                    s_keywords.Add(796);
                    s_keywords.Add(800);
                    s_keywords.Add(809);
                    s_keywords.Add(823);
                    s_keywords.Add(830);
                    s_keywords.Add(832);
                    s_keywords.Add(834);
                    s_keywords.Add(844);
                    s_keywords.Add(850);
                    s_keywords.Add(857);
                    s_keywords.Add(861);
                    s_keywords.Add(866);
                    s_keywords.Add(868);
                    s_keywords.Add(871);
                    s_keywords.Add(876);
                    s_keywords.Add(888);
                    s_keywords.Add(894);
                    s_keywords.Add(905);
                    s_keywords.Add(915); /*output*/
                    s_keywords.Add(986);
                    s_keywords.Add(1022);
                    s_keywords.Add(1043);
                    s_keywords.Add(1053);
                    s_keywords.Add(1061);
                    s_keywords.Add(1069);
                    s_keywords.Add(1077);
                    s_keywords.Add(1078);
                    s_keywords.Add(1081);
                    s_keywords.Add(1090);
                    s_keywords.Add(1094);
                    s_keywords.Add(1096);
                    s_keywords.Add(1098);
                    s_keywords.Add(1099);
                    s_keywords.Add(1101);
                    s_keywords.Add(1108);
                    s_keywords.Add(1109);
                    s_keywords.Add(1111);
                    s_keywords.Add(1114);
                    s_keywords.Add(1117);
                    s_keywords.Add(1143);
                    s_keywords.Add(1152);
                    s_keywords.Add(1153);
                    s_keywords.Add(1165);
                    s_keywords.Add(1167);
                    s_keywords.Add(1173);
                    s_keywords.Add(1175);
                    s_keywords.Add(1204);
                    s_keywords.Add(1213);
                    s_keywords.Add(1224);
                    s_keywords.Add(1233);
                    s_keywords.Add(1236);
                    s_keywords.Add(1259); //repeatable
                    s_keywords.Add(1273);
                    s_keywords.Add(1281);
                    s_keywords.Add(1283);
                    s_keywords.Add(1284);
                    s_keywords.Add(1289);
                    s_keywords.Add(1292);
                    s_keywords.Add(1299);
                    s_keywords.Add(1311);
                    s_keywords.Add(1316);
                    s_keywords.Add(1318);
                    s_keywords.Add(1341);
                    s_keywords.Add(1368);
                    s_keywords.Add(1372);
                    s_keywords.Add(1387);
                    s_keywords.Add(1403);
                    s_keywords.Add(1439);
                    s_keywords.Add(1470);
                    s_keywords.Add(1472);
                    s_keywords.Add(1484);
                    s_keywords.Add(1485);
                    s_keywords.Add(1491);
                    s_keywords.Add(1493);
                    s_keywords.Add(1506);
                    s_keywords.Add(1507);
                    s_keywords.Add(1510);
                    s_keywords.Add(1514);
                    s_keywords.Add(1520);
                    s_keywords.Add(1534);//serializable
                    s_keywords.Add(1541); //target
                    s_keywords.Add(1535);//shared
                    s_keywords.Add(1543);//timestamp
                    s_keywords.Add(1545);
                    s_keywords.Add(1549);
                    s_keywords.Add(1569);
                    s_keywords.Add(1571);
                    s_keywords.Add(1576);
                    s_keywords.Add(1583);
                    s_keywords.Add(1589);
                    s_keywords.Add(1591);
                    s_keywords.Add(1592);
                    s_keywords.Add(1594);
                    s_keywords.Add(1603);
                    s_keywords.Add(40);
                    // Sorting is what makes the BinarySearch calls valid, since entries such as 40
                    // and 1541 were added out of order.
                    s_keywords.Sort();
                    return s_keywords;
                }
            }
        }

        /// <summary>
        /// Symbol indexes at which error recovery with smart recovery stops skipping tokens.
        /// Rebuilt and sorted on each access under s_staticLock for the BinarySearch in
        /// IsRecoverySymbol; values added twice stay duplicated, which does not change whether a
        /// search finds them.
        /// </summary>
        private static List<int> RecoverySymbols
        {
            get
            {
                lock (s_staticLock)
                {
                    s_recoverySymbols = new List<int>();
                    s_recoverySymbols.Add(464);
                    s_recoverySymbols.Add(1549);
                    s_recoverySymbols.Add(1368);
                    s_recoverySymbols.Add(1372);
                    s_recoverySymbols.Add(1233);
                    s_recoverySymbols.Add(1387);
                    s_recoverySymbols.Add(894);
                    s_recoverySymbols.Add(1224);
                    s_recoverySymbols.Add(1603); /*go*/
                    s_recoverySymbols.Add(1545);
                    s_recoverySymbols.Add(543);
                    s_recoverySymbols.Add(1167);
                    s_recoverySymbols.Add(796);
                    s_recoverySymbols.Add(1284);
                    s_recoverySymbols.Add(560);
                    s_recoverySymbols.Add(234);
                    s_recoverySymbols.Add(1316);
                    s_recoverySymbols.Add(1292);
                    s_recoverySymbols.Add(316);
                    s_recoverySymbols.Add(1094);
                    s_recoverySymbols.Add(303);
                    s_recoverySymbols.Add(542);
                    s_recoverySymbols.Add(722);
                    s_recoverySymbols.Add(293);
                    s_recoverySymbols.Add(222);
                    s_recoverySymbols.Add(1273);
                    s_recoverySymbols.Add(693);
                    s_recoverySymbols.Add(695);
                    s_recoverySymbols.Add(1283);
                    s_recoverySymbols.Add(257);
                    s_recoverySymbols.Add(861);
                    s_recoverySymbols.Add(1543); /*timestamp*/
                    s_recoverySymbols.Add(557); /*if*/
                    s_recoverySymbols.Add(986);
                    s_recoverySymbols.Add(1594);
                    s_recoverySymbols.Add(794);
                    s_recoverySymbols.Add(793);
                    s_recoverySymbols.Add(247);
                    s_recoverySymbols.Add(338);
                    s_recoverySymbols.Add(1204); /*output*/
                    s_recoverySymbols.Add(234);
                    s_recoverySymbols.Add(1281);
                    s_recoverySymbols.Add(834);
                    s_recoverySymbols.Add(1592);
                    s_recoverySymbols.Add(265);
                    s_recoverySymbols.Add(353);
                    s_recoverySymbols.Add(82);
                    s_recoverySymbols.Add(1094);
                    s_recoverySymbols.Add(303);
                    s_recoverySymbols.Add(669); //Sequence
                    s_recoverySymbols.Add(577);//Order
                    s_recoverySymbols.Add(1344);//Statistics
                    s_recoverySymbols.Add(1231);//Offset
                    s_recoverySymbols.Add(789);//Option
                    s_recoverySymbols.Add(1013);//Schema
                    s_recoverySymbols.Add(677);
                    s_recoverySymbols.Add(1583);
                    s_recoverySymbols.Add(1514);
                    s_recoverySymbols.Add(51);
                    s_recoverySymbols.Add(588);
                    s_recoverySymbols.Add(1341);
                    s_recoverySymbols.Sort();
                    return s_recoverySymbols;
                }
            }
        }

        private static List<int> AllowedReplaceOnIdentifier
        {
            get
            {
                lock (s_staticLock)
                {
                    s_allowedReplaceOnIdentifier = new List<int>();
                    s_allowedReplaceOnIdentifier.Add(669); //Sequence
                    s_allowedReplaceOnIdentifier.Add(577);//Order
                    s_allowedReplaceOnIdentifier.Add(1344);//Statistics
                    s_allowedReplaceOnIdentifier.Add(1231);//Offset
                    s_allowedReplaceOnIdentifier.Add(789);//Option
                    s_allowedReplaceOnIdentifier.Add(1013);//Schema
                    s_allowedReplaceOnIdentifier.Sort();
                    return s_allowedReplaceOnIdentifier;
                }
            }
        }

        /// <summary>
        /// Builds a List copy of m_lrStack from slot 0 to the top, field by field, so
        /// TryReduceStackByEndOfFile can push and pop while simulating; m_lrStack itself changes
        /// only if UpdateLrStack later copies the list back. Syntax nodes and comment arrays are
        /// carried over as the same references.
        /// </summary>
        private List<LRStackItem> TempStack
        {
            get
            {
                List<LRStackItem> tempStack = new List<LRStackItem>(m_lrStackIndex);
                for (int i = 0; i <= m_lrStackIndex; i++)
                {
                    LRStackItem stackItem = new LRStackItem();
                    stackItem.State = m_lrStack[i].State;
                    stackItem.Token.Symbol = m_lrStack[i].Token.Symbol;
                    stackItem.Token.SyntaxNode = m_lrStack[i].Token.SyntaxNode;
                    stackItem.Token.Text = m_lrStack[i].Token.Text;
                    stackItem.Token.Location = m_lrStack[i].Token.Location;
                    stackItem.Token.CommentTokens = m_lrStack[i].Token.CommentTokens;
                    stackItem.Rule = m_lrStack[i].Rule;
                    tempStack.Add(stackItem);
                }
                return tempStack;
            }
        }

        /// <summary>
        /// Performs one parser step and reports what happened, so reading it has side effects and
        /// Run reads it exactly once per loop iteration. It reads a token first when one is
        /// expected, then, for a regular token, runs ParseToken on the tokenizer's current token.
        /// </summary>
        private ParserState ParserState
        {
            get
            {
                Symbol symbol = m_tokenizer.CurrentToken.Symbol;
                if (m_isTokenExpected && symbol != m_tokenizer.Grammar.EndSymbol)
                {
                    // Reading happens only while a token is expected and the current token is not
                    // the end symbol, so the parser never reads past end of input and keeps
                    // parsing the end token until Accept or an error.
                    symbol = m_tokenizer.ReadToken();
                    switch (symbol.SymbolType)
                    {
                        // Whitespace and comments leave m_isTokenExpected set and the LR stack
                        // untouched; Run ignores the states returned for them, so the next
                        // iteration reads again.
                        case SymbolType.WhiteSpace://whitespace
                            break;
                        case SymbolType.CommentLine: //line comment
                            if (m_tokenAction != null)
                            {
                                m_tokenAction(ParserState.CommentLineRead, m_tokenizer.CurrentToken.Location, m_tokenizer.CurrentToken.Symbol, m_tokenizer.CurrentToken.Text);
                            }
                            break;
                        case SymbolType.CommentBlock: //block comment
                            if (m_tokenAction != null)
                            {
                                m_tokenAction(ParserState.CommentBlockRead, m_tokenizer.CurrentToken.Location, m_tokenizer.CurrentToken.Symbol, m_tokenizer.CurrentToken.Text);
                            }
                            break;
                        default: //regular token
                            // A regular token becomes a TerminalToken; clearing the flag makes
                            // later iterations reuse it as lookahead through all reductions until
                            // ParseToken shifts it.
                            ProcessTokenRead();
                            m_isTokenExpected = false;
                            break;
                    }
                }
                switch (symbol.SymbolType)
                {
                    case SymbolType.WhiteSpace: //whitespace
                        return ParserState.WhiteSpaceRead;
                    case SymbolType.CommentLine: //line comment
                        return ParserState.CommentLineRead;
                    case SymbolType.CommentBlock: //block comment
                        return ParserState.CommentBlockRead;
                    case SymbolType.Error: //lexical error
                        if (m_tokenizer.IsBlockCommentError)
                        {
                            return ParserState.BlockCommentError;
                        }
                        return ParserState.LexicalError;
                    default: //regular token
                        // Unless NotCheckSemanticError is set, a symbol 829 token whose syntax
                        // node is a terminal with text exactly [] is reported as a lexical error
                        // instead of being parsed.
                        if (symbol.Index == 829 && !IsInState(OptionStates.NotCheckSemanticError))
                        {
                            TerminalToken terminal = TokenSyntaxNode as TerminalToken;
                            if (terminal != null && String.Equals(terminal.Text, "[]", StringComparison.Ordinal))
                            {
                                return ParserState.LexicalError;
                            }
                        }
                        switch (ParseToken())
                        {
                            case TokenParseResult.Accept:
                                return ParserState.Accept;
                            case TokenParseResult.Shift:
                                return ParserState.TokenRead;
                            case TokenParseResult.ReduceNormal:
                                return ParserState.Reduction;
                            case TokenParseResult.ReduceEliminated:
                                return ParserState.ReductionEliminated;
                            case TokenParseResult.SyntaxError:
                                return ParserState.SyntaxError;
                            default:
                                return ParserState.InternalError;
                        }
                }
            }
        }

        /// <summary>
        /// Looks up the action for the current token in m_lrState and may rewrite that token's
        /// symbol to the grammar's IdentifierSymbol, returning the identifier column's action
        /// instead. Each read can therefore change the tokenizer's current token and
        /// m_atRestoreState, not just return a value.
        /// </summary>
        private LRStateAction StateAction
        {
            get
            {
                LRStateAction action = m_lrState[m_tokenizer.CurrentToken.Symbol.Index];
                //select with: rollback to this state 
                if (162 == m_tokenizer.CurrentToken.Symbol.Index)
                {
                    m_atRestoreState = m_lrState;
                }

                // Symbol 948 is turned into an identifier unless the top stack entry carries 1591;
                // the bounds check keeps the stack read inside the array.
                if (m_tokenizer.CurrentToken.Symbol.Index == 948 && m_lrStackIndex >= 0 && m_lrStackIndex < m_lrStack.Length)
                {
                    if (m_lrStack[m_lrStackIndex].Token.Symbol.Index != 1591) //Not for create command
                    {
                        action = m_lrState[m_tokenizer.Grammar.IdentifierSymbol.Index];
                        m_tokenizer.CurrentToken.SetSymbol(m_tokenizer.Grammar.IdentifierSymbol);
                    }
                }

                // The local is true when the index is absent from the sorted Keywords list; only
                // such symbols are replaced by identifiers below.
                bool isKeyword = (Keywords.BinarySearch(m_tokenizer.CurrentToken.Symbol.Index) < 0);

                if(!isKeyword)
                {                   
                    // A 1514 token directly after a 752 token is treated as replaceable even
                    // though 1514 is in Keywords.
                    if (m_tokenizer.CurrentToken.Symbol.Index == 1514) //@@error
                    {
                        Tokenizer.Token tok = m_tokenizer.PreviousToken;
                        if (tok.Symbol != null && tok.Symbol.Index == 752) //'.'
                        {
                            isKeyword = true;
                        }
                    }
                }

                // With no action for the token, a replaceable symbol whose name starts with a
                // letter, and which is not the comment-end, end or error symbol, is retried as the
                // grammar identifier.
                if (action.Action == LRAction.None &&
                      m_tokenizer.CurrentToken.Symbol != m_tokenizer.Grammar.CommentEndSymbol &&
                      m_tokenizer.CurrentToken.Symbol != m_tokenizer.Grammar.EndSymbol &&
                      m_tokenizer.CurrentToken.Symbol != m_tokenizer.Grammar.ErrorSymbol &&
                      m_tokenizer.CurrentToken.Symbol.Name != null &&
                      Char.IsLetter(m_tokenizer.CurrentToken.Symbol.Name, 0) &&
                      isKeyword)
                {                 
                    action = m_lrState[m_tokenizer.Grammar.IdentifierSymbol.Index];
                    m_tokenizer.CurrentToken.SetSymbol(m_tokenizer.Grammar.IdentifierSymbol);
                }
               
                else if (action.Action == LRAction.Reduce)
                {
                    // When the action reduces by a rule for nonterminal 2674, the same replacement
                    // applies, except for symbols 794 and 792, so the identifier column's action
                    // is used instead of that reduction.
                    Rule reduceRule = m_tokenizer.Grammar.GetRuleTable()[action.Value];

                    if (reduceRule != null && reduceRule.Nonterminal.Index == 2674 && //KeyWord
                        m_tokenizer.CurrentToken.Symbol != m_tokenizer.Grammar.CommentEndSymbol &&
                        m_tokenizer.CurrentToken.Symbol != m_tokenizer.Grammar.EndSymbol &&
                        m_tokenizer.CurrentToken.Symbol != m_tokenizer.Grammar.ErrorSymbol &&
                        m_tokenizer.CurrentToken.Symbol.Name != null &&
                        m_tokenizer.CurrentToken.Symbol.Index != 794 && //Service
                        m_tokenizer.CurrentToken.Symbol.Index != 792 && //Service
                        Char.IsLetter(m_tokenizer.CurrentToken.Symbol.Name, 0) &&
                        isKeyword)
                    {                      
                        action = m_lrState[m_tokenizer.Grammar.IdentifierSymbol.Index];
                        m_tokenizer.CurrentToken.SetSymbol(m_tokenizer.Grammar.IdentifierSymbol);
                    }
                }
                else if (action.Action == LRAction.Reduce)
                {
                    if(AllowedReplaceOnIdentifier.BinarySearch(m_tokenizer.CurrentToken.Symbol.Index) >=0)
                    {
                        LRStateAction tempAction = m_lrState[m_tokenizer.Grammar.IdentifierSymbol.Index];
                        if (tempAction.Action == LRAction.Shift)
                        {
                            m_tokenizer.CurrentToken.SetSymbol(m_tokenizer.Grammar.IdentifierSymbol);
                            return tempAction;
                        }
                    }
                }

                return action;
            }
        }

        /// <summary>
        /// Rule of the top stack entry; meaningful right after a normal reduction pushed that
        /// entry, and after Accept.
        /// </summary>
        private Rule ReductionRule
        {
            get { return m_lrStack[m_lrStackIndex].Rule; }
        }

        /// <summary>
        /// Syntax node of the token being processed: the reduced entry on top of m_lrStack while
        /// m_reductionCount is not UNDEFINED, otherwise the tokenizer's current token. The setter
        /// picks its target the same way, which lets ProcessReduction store a new NonterminalToken
        /// on its own stack entry.
        /// </summary>
        private object TokenSyntaxNode
        {
            get
            {
                if (m_reductionCount != UNDEFINED)
                {
                    return m_lrStack[m_lrStackIndex].Token.SyntaxNode;
                }
                else
                {
                    return m_tokenizer.CurrentToken.SyntaxNode;
                }
            }
            set
            {
                if (m_reductionCount == UNDEFINED)
                {
                    m_tokenizer.SetTokenSyntaxNode(value);
                }
                else
                {
                    m_lrStack[m_lrStackIndex].Token.SyntaxNode = value;
                }
            }
        }

        /// <summary>
        /// Ring buffer of statements produced by the background thread and consumed by InternalRun;
        /// positions wrap modulo MAX_QUEUE_SIZE through IncrementIndex.
        /// </summary>
        private readonly ParsedStatement[] m_parsedStatements = new ParsedStatement[MAX_QUEUE_SIZE];
        /// <summary>
        /// Guards the ring buffer's positions and count between the parser thread and the consuming
        /// thread.
        /// </summary>
        private readonly object m_thisLock = new object();
        /// <summary>
        /// Signalled when the queue goes from empty to one entry and when the background run ends;
        /// reset by the consumer when it empties the queue while parsing continues.
        /// </summary>
        private readonly ManualResetEvent m_statementReadyEvent = new ManualResetEvent(false);
        /// <summary>
        /// Open while the producer may enqueue; reset when the queue fills and set again when it
        /// drops below LOW_QUEUE_SIZE.
        /// </summary>
        private readonly ManualResetEvent m_allowedParsingEvent = new ManualResetEvent(false);

        /// <summary>
        /// Gets the current parser stack.
        /// </summary>
        public System.Collections.Generic.Stack<ParserStackItem> ParserStack
        {
            // Pushes slot 0 first, so Peek on the result returns the current top; Token is filled
            // only when the entry's syntax node is a Token.
            get
            {
                System.Collections.Generic.Stack<ParserStackItem> stackItems = new System.Collections.Generic.Stack<ParserStackItem>(m_lrStackIndex + 1);
                for (int i = 0; i <= m_lrStackIndex; i++)
                {
                    LRStackItem stackItem = m_lrStack[i];
                    ParserStackItem item = new ParserStackItem();
                    item.Rule = stackItem.Rule;
                    item.State = stackItem.State;
                    item.Symbol = stackItem.Token.Symbol;
                    item.Token = stackItem.Token.SyntaxNode as Token;
                    stackItems.Push(item);
                }
                return stackItems;
            }
        }

        /// <summary>
        /// Gets next tokens that are allowed on current state. Considered state is determined with 
        /// parameter <paramref name="stack" />. List of tested tokens is given with parameter <paramref name="tokenIds" />.
        /// </summary>
        /// <param name="stack">The current stack.</param>
        /// <param name="tokenIds">The input token ids.</param>
        /// <returns>The list of allowed token ids.</returns>
        public ICollection<int> GetAllowedTokens(System.Collections.Generic.Stack<ParserStackItem> stack, IEnumerable<int> tokenIds)
        {
            // Tests each candidate id on its own copy of the stack and returns the ids the tables
            // would accept as the next input; ids are looked up in the grammar's symbol table.
            if (tokenIds == null)
            {
                throw new ArgumentNullException("tokenIds");
            }

            // A Stack enumerates from top to bottom and its constructor pushes in enumeration
            // order, so reversing first makes the copy keep the caller's top on top.
            List<ParserStackItem> currentStack = new List<ParserStackItem>(stack);
            currentStack.Reverse();
            List<int> allowedTokenIds = new List<int>();
            foreach (int tokenId in tokenIds)
            {
                Symbol symbol = m_tokenizer.Grammar.GetSymbolTable()[tokenId];
                // A fresh copy per id is needed because IsAllowSymbols pushes and pops on the
                // stack it is given.
                if (IsAllowTerminal(new System.Collections.Generic.Stack<ParserStackItem>(currentStack), symbol))
                {
                    allowedTokenIds.Add(tokenId);
                }
            }
            return allowedTokenIds;
        }

        /// <summary>
        /// Determines whether next input token sequence can be parsed with using current stack.
        /// </summary>
        /// <param name="stack">The current stack.</param>
        /// <param name="symbolIds">The symbol ids.</param>
        /// <returns>
        /// <c>true</c> if specified input can be parsed; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAllowTerminals(System.Collections.Generic.Stack<ParserStackItem> stack, IEnumerable<int> symbolIds)
        {
            // An empty stack has no state to start from, so no input is allowed.
            if (stack == null)
            {
                throw new ArgumentNullException("stack");
            }
            if (stack.Count == 0)
            {
                return false;
            }

            System.Collections.Generic.Stack<Symbol> readSymbols = new System.Collections.Generic.Stack<Symbol>();
            // Reversing before pushing leaves the first id on top, so the sequence is tried in the
            // given order.
            List<int> reversedSymbolIds = new List<int>(symbolIds);
            reversedSymbolIds.Reverse();
            foreach (int symbolId in reversedSymbolIds)
            {
                readSymbols.Push(m_tokenizer.Grammar.GetSymbolTable()[symbolId]);
            }

            List<ParserStackItem> currentStack = new List<ParserStackItem>(stack);
            currentStack.Reverse();
            return IsAllowSymbols(new System.Collections.Generic.Stack<ParserStackItem>(currentStack), readSymbols);
        }


        /// <summary>
        /// Determines whether next input token sequence can be parsed with using current stack.
        /// </summary>
        /// <param name="stack">The current stack.</param>
        /// <param name="symbols">The symbols.</param>
        /// <returns>
        /// <c>true</c> if specified input can be parsed; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAllowTerminals(System.Collections.Generic.Stack<ParserStackItem> stack, IEnumerable<Symbol> symbols)
        {
            if (stack == null)
            {
                throw new ArgumentNullException("stack");
            }

            if (symbols == null)
            {
                throw new ArgumentNullException("symbols");
            }

            if (stack.Count == 0)
            {
                return false;
            }

            // Symbols are pushed without reversing, so the last element of the sequence ends on
            // top and is examined first.
            System.Collections.Generic.Stack<Symbol> readSymbols = new System.Collections.Generic.Stack<Symbol>();
            foreach (Symbol symbol in symbols)
            {
                readSymbols.Push(symbol);
            }

            List<ParserStackItem> currentStack = new List<ParserStackItem>(stack);
            currentStack.Reverse();
            return IsAllowSymbols(new System.Collections.Generic.Stack<ParserStackItem>(currentStack), readSymbols);
        }

        /// <summary>
        /// Single-symbol form used by GetAllowedTokens; the stack passed in is consumed by the
        /// simulation.
        /// </summary>
        private bool IsAllowTerminal(System.Collections.Generic.Stack<ParserStackItem> stack, Symbol symbol)
        {
            if (stack.Count == 0)
            {
                return false;
            }

            System.Collections.Generic.Stack<Symbol> readSymbol = new System.Collections.Generic.Stack<Symbol>();
            readSymbol.Push(symbol);
            return IsAllowSymbols(stack, readSymbol);
        }

        /// <summary>
        /// Replays the LR tables on a copy of the stack: a shift pushes the target state and
        /// consumes the symbol, a reduce pops the rule's length and puts its nonterminal back as
        /// the next symbol, and a goto pushes the state for that nonterminal. It answers true once
        /// every symbol has been shifted; Accept, a missing action or an Azure refusal yields
        /// false.
        /// </summary>
        private bool IsAllowSymbols(System.Collections.Generic.Stack<ParserStackItem> stack, System.Collections.Generic.Stack<Symbol> readSymbols)
        {
            while (true)
            {
                Symbol symbol = readSymbols.Peek();
                LRStateAction action = stack.Peek().State[symbol.Index];
                // Under SqlAzure an action whose Azure column is None counts as not allowed.
                if (m_compatibilityLevel == ParserCompatibilityLevel.SqlAzure && action.AzureAction == LRAction.None)
                {
                    return false;
                }

                switch (action.Action)
                {
                    case LRAction.Shift:


                        // For symbols 905 and 1289 the shift is refused when the target state has
                        // a goto, reduce or shift action for symbol 2212.
                        if (symbol.Index == 905 || symbol.Index == 1289) //AfterPartitionClause and AfterPartitionSpec
                        {
                            LRStateAction tempAction = m_tokenizer.Grammar.GetLrStateTable()[action.Value][2212];
                            if (tempAction.Action == LRAction.Goto || tempAction.Action == LRAction.Reduce || tempAction.Action == LRAction.Shift)
                            {
                                return false;
                            }
                        }
                        readSymbols.Pop();

                        ParserStackItem stackItem = new ParserStackItem();
                        stackItem.State = m_tokenizer.Grammar.GetLrStateTable()[action.Value];
                        stack.Push(stackItem);
                        if (readSymbols.Count == 0)
                        {
                            return true;
                        }

                        break;

                    // For example, with states s0 and s5 on the stack and s5 reducing a one-symbol
                    // rule to N, s5 is popped, N is pushed above the pending symbol, and the next
                    // turn takes s0's goto on N before the pending symbol is tried again.
                    case LRAction.Reduce:
                        Rule reduceRule = m_tokenizer.Grammar.GetRuleTable()[action.Value];
                        if (reduceRule != null)
                        {
                            for (int i = 0; i < reduceRule.SymbolCount; i++)
                            {
                                stack.Pop();
                            }

                            // Reducing to 2478 or 2271 with nothing left below is reported as not
                            // allowed, which also keeps the next Peek off an empty stack.
                            if (reduceRule.Nonterminal.Index == 2478 || reduceRule.Nonterminal.Index == 2271) //SqlSchema or SqlScript
                            {
                                if (stack.Count == 0)
                                {
                                    return false;
                                }
                            }
                            readSymbols.Push(reduceRule.Nonterminal);
                        }
                        break;
                    // Accept means the input would end here, so any further symbol is not allowed.
                    case LRAction.Accept:
                        return false;

                    case LRAction.Goto:
                        stackItem = new ParserStackItem();
                        stackItem.State = m_tokenizer.Grammar.GetLrStateTable()[action.Value];
                        stack.Push(stackItem);
                        readSymbols.Pop();
                        break;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Stops parsing.
        /// </summary>
        public void Stop()
        {
            // Ends a background run: a live thread gets the stop flag and an interrupt and has 500
            // ms to finish before Abort is called; then the thread reference is dropped and the
            // parser marked stopped. When already stopped or with no thread it does nothing.
            if (m_isStopped)
            {
                return;
            }

            if (m_parserThread == null)
            {
                return;
            }

            if (m_parserThread.IsAlive)
            {
                m_isStopRequired = true;
                m_parserThread.Interrupt();
                if (!m_parserThread.Join(500))
                {
                    m_parserThread.Abort();
                }
            }
            else
            {
                m_parserThread.Abort();
            }

            m_parserThread = null;
            m_isStopRequired = false;
            m_isStopped = true;
        }

        /// <summary>
        /// Executes parsing for specified data according to input grammar and target database version.
        /// </summary>
        /// <param name="input">The input data.</param>
        /// <param name="dataSource">The data source.</param>
        public void Run(string input, Tokenizer.DataSource dataSource)
        {
            // Stores the input for Initialize and clears any terminal enumerator and saved restore
            // state so text is tokenised afresh; m_inputData is emptied once InternalRun returns.
            m_inputData = input;
            m_inputDataSource = dataSource;
            m_inputTerminals = null;
            m_atRestoreState = null;
            InternalRun();
            m_inputData = "";
        }

        /// <summary>
        /// Executes parsing for terminals according to input grammar and target database version.
        /// </summary>
        /// <param name="terminalTokens">The terminal tokens.</param>
        public void Run(IEnumerable<TerminalToken> terminalTokens)
        {
            if (terminalTokens == null)
            {
                throw new ArgumentNullException("terminalTokens");
            }

            // Keeps the enumerator so Initialize feeds the tokenizer from it; m_inputData is not
            // read in this case.
            m_inputTerminals = terminalTokens.GetEnumerator();
            InternalRun();
        }

        /// <summary>
        /// Executes parsing for terminals according to input grammar and target database version.
        /// </summary>
        /// <param name="terminalTokens">The terminal tokens.</param>
        public void Run(IEnumerator<TerminalToken> terminalTokens)
        {
            if (terminalTokens == null)
            {
                throw new ArgumentNullException("terminalTokens");
            }

            m_inputTerminals = terminalTokens;
            InternalRun();
        }

        /// <summary>
        /// Stores comment tokens on the same target as TokenSyntaxNode: the tokenizer's current
        /// token when no reduction is pending, otherwise the top stack entry.
        /// </summary>
        private void SetTokenComments(SimpleArray<Token> value)
        {
            if (m_reductionCount == UNDEFINED)
            {
                m_tokenizer.SetTokenCommentTokens(value);
            }
            else
            {
                m_lrStack[m_lrStackIndex].Token.CommentTokens = value;
            }
        }

        /// <summary>
        /// Starts a run. Without ParseInBackground it parses on the calling thread; with it, it
        /// starts a worker running Run and then, on the calling thread, dequeues statements and
        /// passes each to StatementAction until the worker has stopped and the queue is empty. A
        /// call while a worker exists returns without doing anything.
        /// </summary>
        private void InternalRun()
        {
            // Set StopRequired flag to false.
            m_isStopRequired = false;
            
            //In case MSSQL
            m_previousStatementLastToken = 0;

            if (IsInState(OptionStates.ParseInBackground))
            {
                if (m_parserThread != null)
                {
                    return;
                }
                m_isStopped = false;

                // Leftovers from a previous run are dropped and both events are put in their
                // starting states before the worker can enqueue.
                ClearParsedStatements();

                m_statementReadyEvent.Reset();

                m_allowedParsingEvent.Set();
                // new Thread(Run) binds to the private parameterless Run, the parsing loop, not to
                // the public overloads.
                m_parserThread = new Thread(Run)
                {
                    Name = "Parsing thread",
                    IsBackground = true
                };

                m_parserThread.SetApartmentState(ApartmentState.MTA);
                m_parserThread.Priority = ThreadPriority.AboveNormal;
                m_parserThread.Start();

                ParsedStatement psm;
                while (true)
                { 
                    // Blocks until a statement is ready or the worker has finished; a null result
                    // ends the loop.
                    psm = DequeueParsedStatement();
                    if (psm == null)
                    {
                        break;
                    }

                    // Statements reach StatementAction on this calling thread, and progress from
                    // the tokenizer's processed percentage is reported only alongside such a call.
                    if (m_statementAction != null)
                    {
                        m_statementAction(ParserState.Statement, psm.Location, psm.Root, psm.ErrorStatement);
                        if (m_progressInfo != null)
                        {
                            m_progressInfo.SetTo((int) m_tokenizer.ProcessedPercentage);
                        }
                    }
                }
            }
            else
            {
                Run();
            }
        }

        /// <summary>
        /// Parsing loop: initialises the tokenizer and stack, then evaluates the ParserState getter
        /// once per iteration and dispatches on the state it returns; states not listed, such as
        /// TokenRead, comments or ReductionEliminated, simply continue the loop.
        /// </summary>
        private void Run()
        {
            Initialize(m_inputData, m_inputDataSource);
            try
            {
                bool isParsing = true;
                while (isParsing)
                {
                    if (m_isStopRequired)
                    {
                        m_isCanceled = true;
                        break;
                    }

                    switch (ParserState)
                    {
                        case ParserState.Reduction:
                            // A reduction rejected by a semantic check goes through statement
                            // recovery like a syntax error, and recovery's result decides whether
                            // the loop continues.
                            if (!ProcessReduction())
                            {
                                isParsing = ResolveStatementError(isParsing);
                            }
                            break;
                        case ParserState.Accept:
                            ProcessAccept();
                            isParsing = false;
                            break;
                        case ParserState.LexicalError:
                            // The error is recorded first; lexical recovery then continues parsing
                            // only in SplitByStatement mode with an MsSql grammar.
                            ProcessLexicalError();
                            isParsing = ResolveStatementLexicalError(isParsing);
                            break;
                        case ParserState.SyntaxError:
                            // Known grammar conflicts are retried first; only if none applies is
                            // the syntax error recorded and recovery attempted.
                            if (!ResolveConflict())
                            {
                                ProcessSyntaxError();
                                isParsing = ResolveStatementError(isParsing);
                            }
                            break;
                        case ParserState.BlockCommentError:
                            ProcessCommentError();
                            isParsing = ResolveStatementError(isParsing);
                            break;
                        case ParserState.InternalError:
                            // An internal error, such as a reduction with no goto in the state
                            // below, ends parsing.
                            ProcessInternalError();
                            isParsing = false;
                            break;
                    }
                }
            }
            catch (ThreadInterruptedException)
            {
                // Stop interrupts the worker; this surfaces here when the thread is blocked in a
                // wait, for example on m_allowedParsingEvent, and counts as cancellation.
                m_isCanceled = true;
            }
            catch (ThreadAbortException)
            {
                m_isCanceled = true;
            }
            finally
            {
                // Always runs: the tokenizer is closed, and in background mode a canceled run
                // discards queued statements before the worker marks itself stopped and signals
                // m_statementReadyEvent so the consumer loop wakes and ends.
                m_tokenizer.Close();
                m_isStopRequired = false;
                if (IsInState(OptionStates.ParseInBackground))
                {
                    if (m_isCanceled)
                    {
                        ClearParsedStatements();
                    }
                    m_parserThread = null;
                    m_isStopped = true;
                    m_statementReadyEvent.Set();
                }
            }
        }

        /// <summary>
        /// Prepares a run: clears the result and errors, points the tokenizer at the string or the
        /// terminal enumerator, applies the comment and whitespace settings for Mode, expects a
        /// first token and rebuilds the LR stack.
        /// </summary>
        private void Initialize(string input, Tokenizer.DataSource dataSource)
        {
            m_rootNonterminalToken = null;
            m_errors.Clear();
            m_lastTerminalToken = null;

            if (m_inputTerminals == null)
            {
                m_tokenizer.Initialize(input, dataSource);
            }
            else
            {
                m_tokenizer.Initialize(m_inputTerminals);
            }

            // Mode is compared by numeric order: TokensAndComments turns on comments, and
            // TokensAndCommentsAndGarbages adds whitespace.
            m_tokenizer.SetCommentsProcessed(m_mode > TokenMode.TokensOnly);
            m_tokenizer.SetWhiteSpacesProcessed(m_mode > TokenMode.TokensAndComments);
            m_tokenizer.IsBackgroundThread = IsInState(OptionStates.ParseInBackground);
            m_isTokenExpected = true;

            // Reset runs after the tokenizer is initialised because it takes statementLocation
            // from the tokenizer's current token.
            Reset();
            isLastStatementParsed = false;
            m_isCanceled = false;
        }

        /// <summary>
        /// Location reported with each returned statement; taken from the current token when the
        /// stack is reset and when recovery rolls back a top-level statement.
        /// </summary>
        private Location statementLocation;
        /// <summary>
        /// True right after ProcessReduction returned a statement in split mode; ProcessAccept then
        /// skips returning trailing text, and both recovery methods clear it.
        /// </summary>
        private bool isLastStatementParsed;

        //Inits LR Stack
        private void Reset()
        {
            // A fresh 256-item stack whose slot 0 holds the start symbol in the grammar's initial
            // state, with no pending reduction.
            m_lrStack = new LRStackItem[MINIMUM_LR_STACK_SIZE];
            m_lrStackIndex = 0;
            m_lrState = m_tokenizer.Grammar.InitialLRState;
            m_reductionCount = UNDEFINED;

            LRStackItem stackItem = new LRStackItem();
            stackItem.Token.Symbol = m_tokenizer.Grammar.StartSymbol;
            stackItem.State = m_lrState;
            m_lrStack[m_lrStackIndex] = stackItem;

            statementLocation = new Location(m_tokenizer.CurrentToken.Location);
        }

        /// <summary>
        /// Walks down from the top to slot 1 for the nearest entry whose state has any action for a
        /// symbol in s_recoveryStatements. It returns that slot, or 0 when no entry below the top
        /// qualifies or the top itself does: with the top at 5 and slot 3 qualifying it returns 3,
        /// and 0 means the whole stack belongs to the statement in error.
        /// </summary>
        private int DetectRestorePoint()
        {
            int index = m_lrStackIndex;
            for (; index > 0; index--)
            {
                bool isRestorePoint = false;

                foreach (int statementSymbolIndex in s_recoveryStatements)
                {
                    if (m_lrStack[index].State[statementSymbolIndex].Action != LRAction.None)
                    {
                        isRestorePoint = true;
                        break;
                    }
                }

                if (isRestorePoint)
                {
                    break;
                }
            }
            if (index == m_lrStackIndex)
            {
                return 0;
            }
            else
            {
                return index;
            }
        }

        /// <summary>
        /// Overwrites the entries above index with defaults, makes that entry's state current and
        /// drops any pending reduction; for a top-level statement the next statement's location
        /// starts at the current token.
        /// </summary>
        private void RollbackToState(int index, bool isTopStatement)
        {
            m_reductionCount = UNDEFINED;

            if (isTopStatement)
            {
                statementLocation = new Location(m_tokenizer.CurrentToken.Location);
            }
            while (m_lrStackIndex > index)
            {
                m_lrStack[m_lrStackIndex] = new LRStackItem();
                m_lrStackIndex--;
            }

            m_lrState = m_lrStack[m_lrStackIndex].State;
        }

        /// <summary>
        /// Appends, in stack order, the comments and the terminal texts with their garbage of the
        /// entries above index; a nonterminal entry contributes every terminal found under it.
        /// firstTokenLocation gets the location of the first entry whose syntax node is a Token, or
        /// stays null when none is.
        /// </summary>
        private void BuildTextFromLRStack(int index, StringBuilder statement, out Location firstTokenLocation)
        {
            Dictionary<int, int> emittedPositions = new Dictionary<int, int>();

            // index + 1 would overflow for Int32.MaxValue, so that value is rejected before the
            // loop.
            if (index == Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            int stackIndex = index + 1;
            firstTokenLocation = null;
            for (; stackIndex <= m_lrStackIndex; stackIndex++)
            {
                if (m_lrStack[stackIndex].Token.CommentTokens != null)
                {
                    if (m_lrStack[stackIndex].Token.CommentTokens.Length > 0)
                    {
                        for (int i = 0; i < m_lrStack[stackIndex].Token.CommentTokens.Length; i++)
                        {
                            Token commentToken = m_lrStack[stackIndex].Token.CommentTokens[i];
                            // Positions already written are tracked so a comment or terminal
                            // reachable from more than one entry is emitted once.
                            if (!emittedPositions.ContainsKey(commentToken.Location.Position))
                            {
                                statement.Append(commentToken.TextWithGarbage);
                                emittedPositions.Add(commentToken.Location.Position, 0);
                            }
                        }
                    }
                }
                Token stackToken = m_lrStack[stackIndex].Token.SyntaxNode as Token;
                if (stackToken != null)
                {
                    if (firstTokenLocation == null)
                    {
                        firstTokenLocation = stackToken.Location;
                    }

                    if (stackToken is NonterminalToken)
                    {
                        TokenHelper.Bind(stackToken.AsNonterminal, null, null);
                        foreach (TerminalToken terminalToken in stackToken.AsNonterminal.FindTerminals())
                        {
                            if (!emittedPositions.ContainsKey(terminalToken.Location.Position))
                            {
                                statement.Append(terminalToken.TextWithGarbage);
                                emittedPositions.Add(terminalToken.Location.Position, 0);
                            }
                        }
                    }
                    else
                    {
                        if (!emittedPositions.ContainsKey(stackToken.Location.Position))
                        {
                            statement.Append(stackToken.TextWithGarbage);
                            emittedPositions.Add(stackToken.Location.Position, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the tokenizer's current token in a TerminalToken carrying the tokenizer's garbage
        /// container and stores it as the current syntax node. When comments are processed, the
        /// comments gathered since the previous token are attached to it and the tokenizer's
        /// buffers are cleared so they are not attached again; TokenAction is then notified.
        /// </summary>
        private void ProcessTokenRead()
        {
            TerminalToken terminalToken = new TerminalToken(m_tokenizer.CurrentToken.Symbol,
                             m_tokenizer.CurrentToken.Text,
                             new Location(m_tokenizer.CurrentToken.Location),
                             m_tokenizer.GarbageContainer);
            TokenSyntaxNode = terminalToken;

            // The end-of-input token is not recorded, so FinalizeLastTerminalToken works on the
            // last real token.
            if (terminalToken.Symbol.Index != m_tokenizer.Grammar.EndSymbol.Index)
            {
                m_lastTerminalToken = terminalToken;
            }

            if (m_mode != TokenMode.TokensOnly)
            {
                SimpleArray<Token> commentTokens = new SimpleArray<Token>();
                commentTokens.Initialize(m_tokenizer.CommentTokens);
                SetTokenComments(commentTokens);
                m_tokenizer.GarbageContainer.Clear();
                m_tokenizer.CommentTokens.Clear();
            }

            if (m_tokenAction != null)
            {
                m_tokenAction(ParserState.TokenRead, m_tokenizer.CurrentToken.Location, m_tokenizer.CurrentToken.Symbol, m_tokenizer.CurrentToken.Text);
            }
        }

        /// <summary>
        /// Raises ReductionAction with the current token's location; used for normal reductions,
        /// eliminated ones and Accept.
        /// </summary>
        private void InvokeReductionEvent(ParserState state, Rule reductionRule)
        {
            if (m_reductionAction != null)
            {
                m_reductionAction(state, m_tokenizer.CurrentToken.Location, reductionRule);
            }
        }

        /// <summary>
        /// Dispatches extra checks by the reduced nonterminal's index; a check adds an error and
        /// returns false to reject the reduction, and any other nonterminal passes.
        /// </summary>
        private bool CheckSemanticErrors(Rule rule)
        {
            switch (rule.Nonterminal.Index)
            {
                case 2278://GoStatement
                    return CheckSemanticInGoStatement(rule);
                case 2565://StarAsAlias{NoKeyword}
                    return CheckSemanticStarAsAlias(rule);
                case 2398: //UserDatatype
                    return CheckSemanticForStar(rule);
                case 1704://AlterProcedure
                case 1974://CreateProcedure
                    return CheckSemanticCreateAlterProcedure();
                case 2741: //WithDefinition
                    return CheckSemanticWithStatement(rule);
                case 2616://UDATypeDataType
                    return CheckSemanticSqlType(rule);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Only four-symbol rules are checked; the reduced entry is on top, so with the top at 11
        /// the children are 7 to 10, the first at 7 and the third at 9. When the first child is
        /// 2617 and the third is 2398, an error is added unless the third child's text is max or
        /// the first child's text is xml, [xml] or "xml", ignoring case.
        /// </summary>
        private bool CheckSemanticSqlType(Rule rule)
        {
            if (rule.SymbolCount != 4)
            {
                return true;
            }
            // A negative index means the children are not all on the stack, so the check is
            // skipped.
            int index = m_lrStackIndex - rule.SymbolCount + 2;
            if (index < 0)
            {
                return true;
            }
            if (m_lrStack[index].Token.Symbol.Index != 2398 ||
                m_lrStack[m_lrStackIndex - rule.SymbolCount].Token.Symbol.Index != 2617)
            {
                return true;
            }
            NonterminalToken lengthToken = m_lrStack[index].Token.SyntaxNode as NonterminalToken;
            NonterminalToken sqlTypeToken = m_lrStack[m_lrStackIndex - rule.SymbolCount].Token.SyntaxNode as NonterminalToken;
            if (lengthToken == null || sqlTypeToken == null)
            {
                return true;
            }

            // Both nodes are bound before their Text is compared.
            TokenHelper.Bind(sqlTypeToken, null, null);
            TokenHelper.Bind(lengthToken, null, null);
            if (!String.Equals(lengthToken.Text, "max", StringComparison.OrdinalIgnoreCase) &&
                !String.Equals(sqlTypeToken.Text, "xml", StringComparison.OrdinalIgnoreCase) &&
                !String.Equals(sqlTypeToken.Text, "[xml]", StringComparison.OrdinalIgnoreCase) &&
                !String.Equals(sqlTypeToken.Text, "\"xml\"", StringComparison.OrdinalIgnoreCase))

            {
                AddError(ParserState.SyntaxError,
                    String.Format(CultureInfo.InvariantCulture,
                    Resources.INCORRECTSYNTAXNEAR,
                    lengthToken.Text),
                    lengthToken.Location,
                    lengthToken.Text);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Rejects a reduction of nonterminal 2741 when the previous statement did not end with
        /// symbol 25 and the entry just below the rule's children is one of the four symbols
        /// listed; the error is reported on the rule's first child when that is a terminal.
        /// </summary>
        private bool CheckSemanticWithStatement(Rule rule)
        {
            // Symbol 25 or no recorded statement lets the reduction pass.
            if (m_previousStatementLastToken == 25 || m_previousStatementLastToken == 0) //';' or NotDefined
            {
                return true;
            }
            // With the reduced entry at 10 and a 3-symbol rule the children are at 7, 8 and 9, so
            // 10 - 3 - 1 = 6 is the entry below them and 10 - 3 = 7 is the first child.
            int index = m_lrStackIndex - rule.SymbolCount - 1;
            if (index < 0)
            {
                return true;
            }
            if (m_lrStack[index].Token.Symbol.Index != 2478 &&//SqlSchema
                m_lrStack[index].Token.Symbol.Index != 2484 &&//SqlSchemaCommand
                m_lrStack[index].Token.Symbol.Index != 2271 &&//SqlScript
                m_lrStack[index].Token.Symbol.Index != 2272)//SqlScriptCommand
            {
                return true;
            }

            TerminalToken withTerminal = m_lrStack[m_lrStackIndex - rule.SymbolCount].Token.SyntaxNode as TerminalToken;
            if (withTerminal != null)
            {
                AddError(ParserState.SyntaxError,
                    String.Format(CultureInfo.InvariantCulture,
                                Resources.INCORRECTSYNTAXNEARWITHSTATEMENT,
                                withTerminal.Text),
                                withTerminal.Location,
                                withTerminal.Text
                                );
                return false;
            }
            return true;

        }

        /// <summary>
        /// For a one-symbol rule on symbol 18, the reduction passes if any entry below the new top
        /// carries one of the listed symbols; otherwise the error is reported at the entry just
        /// below the top, the rule's only child.
        /// </summary>
        private bool CheckSemanticForStar(Rule rule)
        {
            if (rule.SymbolCount == 1 && rule[0].Index == 18) //'*'
            {
                //Allowed syntax:
                //Trigger2.* (SELECT Column from .. WHERE inserted.[ID]=[Trigger2]*...
                //there is a cast to a user-defined type: Point from... : SELECT Point() FROM account WHERE X()*Y() < 100
                List<int> allowedSymbols =new List<int>(new int[] { 1341, 1111, 323, 754, 1108, 1115, 1231 }); //PredicateBetween, EQ, TRGROUP, COMMA, NEQ, RPAREN, DOT  

                int i;
                for (i = m_lrStackIndex - 1; i >= 0; i--)
                {
                    if (allowedSymbols.Contains(m_lrStack[i].Token.Symbol.Index))
                    {
                        return true;
                    }
                }

                Token previousToken = m_lrStack[m_lrStackIndex - 1].Token.SyntaxNode as Token;
                if (previousToken != null)
                {
                    AddError(ParserState.SyntaxError,
                        String.Format(CultureInfo.InvariantCulture,
                        Resources.INCORRECTSYNTAXNEAR,
                        previousToken.Text),
                        previousToken.Location,
                        previousToken.Text);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For a two-symbol rule the children sit at top - 2 and top - 1. If the first is a
        /// nonterminal with exactly one non-comment child that is, or ends in, a symbol 18 token,
        /// an error is reported at the second child, using its leftmost non-comment terminal when
        /// it is a nonterminal.
        /// </summary>
        private bool CheckSemanticStarAsAlias(Rule rule)
        {
            //Rule: AnyAlias : StarAsAlias{NoKeyword}
            if (rule.SymbolCount == 2)
            {
                NonterminalToken noKeywordToken = m_lrStack[m_lrStackIndex - 2].Token.SyntaxNode as NonterminalToken;
                Token starAliasToken = m_lrStack[m_lrStackIndex - 1].Token.SyntaxNode as Token;
                if (noKeywordToken != null && starAliasToken != null)
                {
                    Token tokenBefore = null;
                    for (int i = 0; i < noKeywordToken.Tokens.Length; i++)
                    {
                        if (!(noKeywordToken.Tokens[i] is CommentToken))
                        {
                            if (tokenBefore == null)
                            {
                                tokenBefore = noKeywordToken.Tokens[i];
                            }
                            else
                            {
                                // A second non-comment child means the first part is more than one
                                // token, so nothing is reported.
                                return true;
                            }
                        }
                    }

                    if (tokenBefore != null)
                    {
                        if (GetStarExpression(tokenBefore) != null)
                        {
                            TerminalToken terminalToken = starAliasToken as TerminalToken;
                            if (terminalToken == null && starAliasToken.IsNonterminal)
                            {
                                terminalToken = starAliasToken.AsNonterminal.LeftmostTerminalNonComment;
                            }
                            if (terminalToken != null)
                            {
                                AddError(ParserState.SyntaxError,
                                String.Format(CultureInfo.InvariantCulture,
                                Resources.INCORRECTSYNTAXNEAR,
                                terminalToken.Text),
                                terminalToken.Location,
                                terminalToken.Text);
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the token itself when it is symbol 18; for a nonterminal it repeats the test on
        /// the node's rightmost non-comment terminal. Null input, or anything else, gives null.
        /// </summary>
        private static Token GetStarExpression(Token expression)
        {
            if (expression == null)
            {
                return null;
            }

            if (expression.Symbol.Index == 18) //'*'
            {
                return expression;
            }

            NonterminalToken nonterminalToken = expression as NonterminalToken;
            if (nonterminalToken != null)
            {
                Token rightmostToken = nonterminalToken.RightmostTerminalNonComment;
                if (rightmostToken != null)
                {
                    return GetStarExpression(rightmostToken);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the rule's last child at top - 1; if it contains a 1974 or 1704 node in which
        /// FindTokenNonRecursive finds symbol 2467, an error is reported at that token.
        /// </summary>
        private bool CheckSemanticCreateAlterProcedure()
        {
            NonterminalToken gramaticalStatement = m_lrStack[m_lrStackIndex - 1].Token.SyntaxNode as NonterminalToken; //Create Procedure identifier As ->AfterProcedure<-

            if (gramaticalStatement != null)
            {
                NonterminalToken procedureToken = gramaticalStatement.FindToken(new int[] { 1974, 1704 }) as NonterminalToken; //CreateProcedure, ->AlterProcedureCommand<-
                if (procedureToken != null)
                {
                    Token select = procedureToken.FindTokenNonRecursive(2467); //Select
                    if (select != null)
                    {
                        AddError(ParserState.SyntaxError,
                            String.Format(CultureInfo.InvariantCulture,
                            Resources.INCORRECTSYNTAXNEAR,
                            select.Text),
                            select.Location,
                            select.Text);
                        return false;
                    }
                }
            }
            return true;
        }

        private bool CheckSemanticInGoStatement(Rule rule)
        {
            if (rule.SymbolCount == 2)
            {
                Token keywordGoToken = m_lrStack[m_lrStackIndex - 2].Token.SyntaxNode as Token;
                Token numberOfLinesToken = m_lrStack[m_lrStackIndex - 1].Token.SyntaxNode as Token;
                if (keywordGoToken != null && numberOfLinesToken != null)
                {
                    if (keywordGoToken.Location.Line != numberOfLinesToken.Location.Line)
                    {
                        AddError(ParserState.SyntaxError,
                            String.Format(CultureInfo.InvariantCulture,
                            Resources.INCORRECTSYNTAXNEAR,
                            numberOfLinesToken.Text),
                            numberOfLinesToken.Location,
                            numberOfLinesToken.Text);
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Handles a Reduction state: raises ReductionAction, runs semantic checks unless disabled,
        /// and unless DoNotBuildParseTree builds a NonterminalToken from the rule's children still
        /// lying under the new entry. Returning false means a check rejected the reduction, which
        /// callers treat as an error.
        /// </summary>
        private bool ProcessReduction()
        {
            Rule reductionRule = ReductionRule;
            InvokeReductionEvent(ParserState.Reduction, reductionRule);

            if (!IsInState(OptionStates.NotCheckSemanticError))
            {
                if (!CheckSemanticErrors(reductionRule))
                {
                    return false;
                }
            }

            if (!IsInState(OptionStates.DoNotBuildParseTree))
            {
                NonterminalToken nonterminalToken = new NonterminalToken(reductionRule.Nonterminal);
                nonterminalToken.Rule = reductionRule;
                TokenSyntaxNode = nonterminalToken;

                // Children are read from m_lrStackIndex - m_reductionCount upward: with the
                // reduced entry at 7 and a 3-symbol rule they are entries 4, 5 and 6.
                // ProcessReductionOnLrStack removes them later, which is why they are still
                // readable here.
                for (int i = 0; i < m_reductionCount; i++)
                {
                    Tokenizer.Token token = m_lrStack[(m_lrStackIndex - m_reductionCount) + i].Token;
                    AddTokenToParsedTree(nonterminalToken, token);
                }

                SetPreviousStatementLastToken(nonterminalToken);

                EliminateRecursion(reductionRule, nonterminalToken);

                // In split mode with an MsSql grammar, each completed 2485 node is delivered at
                // once as a statement; ResetTokenTrimList excludes 2485 from TrimReductions, so
                // its reductions reach this point as normal ones.
                if (IsInState(OptionStates.SplitByStatement) &&
                    m_tokenizer.Grammar.GrammarType == GrammarType.MsSql && 
                    nonterminalToken.Symbol.Index == 2485) //SqlScriptCommand
                {
                    TokenHelper.Bind(nonterminalToken, null, null);
                    SetFollowingGarbage(nonterminalToken);
                    ReturnStatement(nonterminalToken);
                    // After delivery the stack returns to the initial state; the lookahead that
                    // completed the statement has not been shifted, so it is parsed again against
                    // the fresh stack.
                    Reset();
                    isLastStatementParsed = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies only with EliminateRecursion and a non-recursive rule: each child built by a
        /// recursive rule is flattened unless its symbol was excluded with
        /// DisableEliminatedRecursionForToken. Waiting for the first non-recursive parent means the
        /// recursive chain is complete when it is flattened.
        /// </summary>
        private void EliminateRecursion(Rule reductionRule, NonterminalToken nonterminalToken)
        {
            if (IsInState(OptionStates.EliminateRecursion))
            {
                if (!reductionRule.IsRecursive)
                {
                    for (int i = 0; i < nonterminalToken.Tokens.Length; i++)
                    {
                        Token childToken = nonterminalToken.Tokens[i];
                        if (childToken.IsNonterminal && childToken.AsNonterminal.Rule.IsRecursive && !m_notEliminatedTokens.GetBit(childToken.Symbol.Index))
                        {
                            EliminateRecursion(childToken.AsNonterminal);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// At end of input the last terminal is finalised so trailing comments and garbage are
        /// kept; otherwise the statement's rightmost terminal gets an empty GarbageContainer as
        /// following garbage.
        /// </summary>
        private void SetFollowingGarbage(NonterminalToken nonterminalToken)
        {
            Tokenizer.Token currentToken = m_tokenizer.CurrentToken;
            if (currentToken.Symbol.Index == m_tokenizer.Grammar.EndSymbol.Index)
            {
                FinalizeLastTerminalToken(nonterminalToken);
            }
            else
            {
                TerminalToken rightmostToken = nonterminalToken.RightmostTerminal;
                if (rightmostToken != null)
                {
                    rightmostToken.SetFollowingGarbage(new GarbageContainer());
                }
            }
        }

        /// <summary>
        /// For MsSql grammars with semantic checks on, a 2278 node resets the record to 0 and a
        /// completed 2271 or 2478 node stores the symbol index of its rightmost terminal, for
        /// CheckSemanticWithStatement.
        /// </summary>
        private void SetPreviousStatementLastToken(NonterminalToken nonterminalToken)
        {
            if (m_tokenizer.Grammar.GrammarType == GrammarType.MsSql &&
                !IsInState(OptionStates.NotCheckSemanticError))
            {
                int symbol = nonterminalToken.Symbol.Index;
                if (symbol == 2278) //GoStatement
                {
                    m_previousStatementLastToken = 0;
                }

                if (symbol == 2271 || //SqlScript
                    symbol == 2478) //SqlSchema
                {

                    TerminalToken rightmosTokenFound = TokenHelper.FindTerminal(nonterminalToken, LocationType.Rightmost);
                    if (rightmosTokenFound != null)
                    {
                        m_previousStatementLastToken = rightmosTokenFound.Symbol.Index;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one child to a new node: the end symbol is skipped, empty nonterminals are skipped
        /// under EliminateEmptyTokens, and when comments are processed the entry's comment tokens
        /// go in ahead of the child and are then cleared so they are not added twice.
        /// </summary>
        private void AddTokenToParsedTree(NonterminalToken nonterminalToken, Tokenizer.Token token)
        {
            if (token.Symbol == m_tokenizer.Grammar.EndSymbol)
            {
                return;
            }
            Token lrToken = token.SyntaxNode as Token;

            if (IsInState(OptionStates.EliminateEmptyTokens) &&
                lrToken != null && lrToken.IsNonterminal && lrToken.AsNonterminal.Tokens.Length == 0)
            {
                return;
            }

            if (m_mode != TokenMode.TokensOnly)
            {
                SimpleArray<Token> commentTokens = token.CommentTokens;
                if (commentTokens != null)
                {
                    nonterminalToken.Tokens.Add(commentTokens);
                    commentTokens.Clear();
                }
            }

            nonterminalToken.Tokens.Add(lrToken);
        }


        //Moves garbage outside parsing tree 
        private void FinalizeLastTerminalToken(NonterminalToken root)
        {
            // Moves end-of-input comments into the tree and hands the end token's preceding
            // garbage to the last terminal; nothing is done when comments are not processed.
            if (m_mode == TokenMode.TokensOnly)
            {
                return;
            }

            NonterminalToken nonterminalToken = root;
            // The comments go under the last terminal's parent when it has one, otherwise under
            // root.
            if (m_lastTerminalToken != null && m_lastTerminalToken.Parent != null)
            {
                nonterminalToken = m_lastTerminalToken.Parent;
            }

            if (m_tokenizer.CurrentToken.CommentTokens.Length > 0)
            {
                // Move comments at EOF to the root to prevent loss
                nonterminalToken.Tokens.Add(m_tokenizer.CurrentToken.CommentTokens);
                m_tokenizer.CurrentToken.CommentTokens.Clear();

                // Recalculate the new last terminal with all the comments
                m_lastTerminalToken = nonterminalToken.Tokens[nonterminalToken.Tokens.Length - 1].AsTerminal;

                // After the comments are added, the bindings of the subtree's parent are cleared
                // and the subtree is bound again from the terminal before its leftmost one.
                TokenHelper.ClearMostBinding(nonterminalToken.Parent);
                TokenHelper.Bind(nonterminalToken, nonterminalToken.LeftmostTerminal.PreviousTerminal, null);
            }

            // The end token's preceding garbage becomes the following garbage of the last
            // terminal, so it is carried on the tree instead of on the end token.
            if (m_lastTerminalToken != null)
            {
                TerminalToken terminalToken = (TerminalToken)m_tokenizer.CurrentToken.SyntaxNode;
                if (terminalToken != null)
                {
                    m_lastTerminalToken.SetFollowingGarbage(terminalToken.PrecedingGarbage);
                }
            }
        }

        /// <summary>
        /// On Accept in split or background mode, comments and text before end of input are
        /// returned as a text statement unless a statement was just returned or the text is empty;
        /// otherwise the single tree on top of the stack becomes RootToken and is finalised.
        /// ReductionAction is then raised with the top entry's rule.
        /// </summary>
        private void ProcessAccept()
        {   
            if (!IsInState(OptionStates.DoNotBuildParseTree))
            {
                if (IsInState(OptionStates.SplitByStatement) || IsInState(OptionStates.ParseInBackground))
                {
                    if (m_tokenizer.CurrentToken.Symbol.Index == 0) //eof
                    {
                        StringBuilder statementText = new StringBuilder();
                                               
                        // Append comment tokens
                        if (m_tokenizer.CurrentToken.CommentTokens != null)
                        {
                            for (int i = 0; i < m_tokenizer.CurrentToken.CommentTokens.Length; i++)
                            {
                                statementText.Append(m_tokenizer.CurrentToken.CommentTokens[i].TextWithGarbage);
                            }
                        }

                        // Append textual value of token if the statement has tokens after the comment tokens.
                        Token currentToken = m_tokenizer.CurrentToken.SyntaxNode as Token;
                        if (currentToken != null && currentToken.Symbol.Index == 0)
                        {
                            statementText.Append(currentToken.TextWithGarbage);
                        }
                        // The above code is necessary to ensure that whatever comments are after them inside editor can be formatted. This is needed
                        //when comments are before EOF token..
                       
                        if (!isLastStatementParsed && (statementText.Length > 0))
                        {
                            ReturnStatement(statementText.ToString());
                        }
                    }
                }
                else
                {
                    // ParseToken set m_reductionCount to 0 on Accept, so TokenSyntaxNode reads the
                    // top stack entry, which holds the finished tree.
                    m_rootNonterminalToken = (NonterminalToken)TokenSyntaxNode;
                    TokenHelper.Bind(m_rootNonterminalToken, null, null);
                    FinalizeLastTerminalToken(m_rootNonterminalToken);
                }
            }
            InvokeReductionEvent(ParserState.Accept, ReductionRule);
        }

        /// <summary>
        /// Chooses the message from the token text: exactly [] gets the empty-identifier message, a
        /// text starting with a quote, bracket or double quote gets the unclosed-quotation message,
        /// a lone ] gets incorrect-syntax, and anything else gets the cannot-recognise message with
        /// its location.
        /// </summary>
        private void ProcessLexicalError()
        {
            string errorMsg;

            string tokenText = m_tokenizer.TokenText;
            if (tokenText.Equals("[]", StringComparison.Ordinal))
            {
                errorMsg = Resources.ERROR_EMPTY_IDENTIFIER_LEXICAL;                
            }
            else if (tokenText.StartsWith("\'", StringComparison.Ordinal)
                || tokenText.StartsWith("[", StringComparison.Ordinal)
                || tokenText.StartsWith("\"", StringComparison.Ordinal))
            {
                // The first character is dropped, so an unclosed 'abc is reported with abc.
                errorMsg = String.Format(CultureInfo.InvariantCulture, Resources.ERRORUNCLOSEQUOTATIONMARK, tokenText.Remove(0,1));
            }
            else if(tokenText == "]")
            {
                errorMsg = String.Format(CultureInfo.InvariantCulture, Resources.INCORRECTSYNTAXNEAR, tokenText);
            }
            else
            {
                errorMsg = String.Format(CultureInfo.InvariantCulture, Resources.CANNOTRECOGNIZETOKENMESSAGE,
                               tokenText,
                               m_tokenizer.CurrentToken.Location);                
            }
                 
            AddError(ParserState.LexicalError,
                errorMsg,
                m_tokenizer.CurrentToken.Location,
                tokenText);          
        }

        /// <summary>
        /// Records an error unless it repeats the previous one; if ErrorAction is set, it then
        /// reports the start location, an end location advanced over tokenText and, for syntax
        /// errors, the state below the top entry.
        /// </summary>
        private void AddError(ParserState state, string errorMsg, Location beginLocation, string tokenText)
        {
            if (m_errors.Count > 0)
            {
                ParserError error = m_errors[m_errors.Count - 1];
                if (error.Column == beginLocation.Column + 1 && error.Line == beginLocation.Line + 1 && errorMsg == error.Message)
                {
                    return;
                }
            }

            m_errors.Add(new ParserError(errorMsg, new Location(beginLocation)));

            if (m_errorAction != null)
            {
                Location endLocation = new Location(beginLocation);
                if (tokenText != null)
                {
                    endLocation.ProcessText(tokenText);
                }

                LRState lrStateBeforeError = null;
                // For syntax errors the state below the top entry is passed, or the bottom state
                // when the stack has one entry.
                if (state == ParserState.SyntaxError)
                {
                    lrStateBeforeError = m_lrStackIndex > 0 ? m_lrStack[m_lrStackIndex - 1].State : m_lrStack[0].State;
                }
                m_errorAction(state, lrStateBeforeError, new Location(beginLocation), endLocation, errorMsg);
            }


        }


        /// <summary>
        /// Reports the previous token when the current one is symbol 792 or symbol 0 and a previous
        /// token exists, otherwise the current token; the message names that token's text.
        /// </summary>
        private void ProcessSyntaxError()
        {
            string tokenText;
            Location tokenLocation;

            if (m_tokenizer.PreviousToken.Symbol != null && 
                (m_tokenizer.CurrentToken.Symbol.Index == 792 || m_tokenizer.CurrentToken.Symbol.Index == 0 /*eof*/))
            {
                tokenText = m_tokenizer.PreviousToken.Text;
                tokenLocation = m_tokenizer.PreviousToken.Location;
            }
            else
            {
                tokenLocation = m_tokenizer.CurrentToken.Location;
                tokenText = m_tokenizer.TokenText;
            }
            string errorMsg = String.Format(CultureInfo.InvariantCulture, Resources.INCORRECTSYNTAXNEAR, tokenText);

            AddError(ParserState.SyntaxError,
                     errorMsg,
                     tokenLocation,
                     tokenText);
        }

        private void ProcessCommentError()
        {
            AddError(ParserState.BlockCommentError,
                Resources.CANTPARSECOMMENT,
                m_tokenizer.CurrentToken.Location,
                     m_tokenizer.CurrentToken.Text);
        }

        /// <summary>
        /// Turns an exception thrown by StatementAction in foreground mode into a StatementError
        /// entry containing the exception's full ToString text.
        /// </summary>
        private void ProcessStatementActionError(Exception exception)
        {
            string errorMsg = String.Format(CultureInfo.InvariantCulture, "{0}: {1}", Resources.STATEMENTERROR, exception.ToString());
            AddError(ParserState.StatementError,
                errorMsg,
                     m_tokenizer.CurrentToken.Location,
                     m_tokenizer.CurrentToken.Text);
        }

        private void ProcessInternalError()
        {
            AddError(ParserState.InternalError,
                     Resources.LRSTATEERROR,
                     m_tokenizer.CurrentToken.Location,
                     m_tokenizer.CurrentToken.Text);

        }

        /// <summary>
        /// Installs a recovered stack: the array is replaced by one of exactly the needed size only
        /// when too short, entries are copied from slot 0, and the top index becomes the last
        /// copied slot. Slots above the new top keep their old contents.
        /// </summary>
        private void UpdateLrStack(LexicalErrorRecoveryResult errorRecoveryResult)
        {
            if (m_lrStack.Length < errorRecoveryResult.Stack.Count)
            {
                m_lrStack = new LRStackItem[errorRecoveryResult.Stack.Count];
            }
            for (int i = 0; i < errorRecoveryResult.Stack.Count; i++)
            {
                m_lrStack[i] = errorRecoveryResult.Stack[i];
            }
            m_lrStackIndex = errorRecoveryResult.Stack.Count - 1;
        }

        /// <summary>
        /// Inserting at position 0 from the last comment back keeps the original order: for
        /// comments A and B, B is inserted first and A then goes ahead of it, giving AB. Only a
        /// top-level statement with comments is affected.
        /// </summary>
        private static void CopyCommentToTopStatement(bool isTopStatement, SimpleArray<Token> comments, StringBuilder errorStatementText)
        {
            if (isTopStatement && comments != null && comments.Length > 0)
            {
                for (int i = comments.Length - 1; i >= 0; i--)
                {
                    InsertErrorStatementText(ref errorStatementText, 0, comments[i].TextWithGarbage);
                }
            }
        }

        /// <summary>
        /// Starts the error text with the restore entry's comments when the statement is top-level,
        /// or when smart recovery is off. Smart recovery is on for every top-level statement, so at
        /// most one of the two blocks runs.
        /// </summary>
        private static StringBuilder GenerateErrorStatementText(SimpleArray<Token> comments, bool isTopStatement, bool isEnableSmartRecovery)
        {
            StringBuilder errorStatementText = new StringBuilder();
            if (isTopStatement && comments != null && comments.Length > 0)
            {
                for (int i = comments.Length - 1; i >= 0; i--)
                {
                    InsertErrorStatementText(ref errorStatementText, 0, comments[i].TextWithGarbage);
                }
            }

            if (!isEnableSmartRecovery && comments != null && comments.Length > 0)
            {
                for (int i = comments.Length - 1; i >= 0; i--)
                {
                    InsertErrorStatementText(ref errorStatementText, 0, comments[i].TextWithGarbage);
                }
            }
            return errorStatementText;
        }

        /// <summary>
        /// Binary search on the sorted RecoverySymbols; true means skipping may stop at this
        /// symbol.
        /// </summary>
        private static bool IsRecoverySymbol(int symbolIndex)
        {
            return RecoverySymbols.BinarySearch(symbolIndex) >= 0;
        }

        /// <summary>
        /// Recovery after a lexical error, used only in split mode with an MsSql grammar; otherwise
        /// it returns false and parsing stops. It gathers the failed statement's text from the
        /// stack, tries to close the stack as if input ended, skips tokens to a restart point,
        /// returns the text as a statement or stores it in the tree, and rolls the stack back.
        /// </summary>
        private bool ResolveStatementLexicalError(bool isParsing)
        {
            if (!IsInState(OptionStates.SplitByStatement) || m_tokenizer.Grammar.GrammarType != GrammarType.MsSql)
            {
                return false;
            }

            StringBuilder errorStatementText = new StringBuilder();
            //Detect restore point
            int index = DetectRestorePoint();

            //If choosen restore point is not actual error statement, get comments
            bool isTopStatement = (index == 0);

            // The restore entry's comments are captured before the rollback, because they go into
            // the error text or the error token.
            SimpleArray<Token> comments = m_lrStack[index].Token.CommentTokens;

            CopyCommentToTopStatement(isTopStatement, comments, errorStatementText);

            // Smart recovery stops skipping at a recovery symbol; it is on for top-level
            // statements and otherwise only with RecoveryErrorInProcedures. Without it the restore
            // point becomes slot 0, so the text and the rollback cover the whole stack.
            bool isEnableSmartRecovery = isTopStatement || IsInState(OptionStates.RecoveryErrorInProcedures);
            if (!isEnableSmartRecovery)
            {
                index = 0;
                if (comments != null && comments.Length > 0)
                {
                    for (int i = comments.Length - 1; i >= 0; i--)
                    {
                        InsertErrorStatementText(ref errorStatementText, 0, comments[i].TextWithGarbage);
                    }
                }
            }

            Location firstTokenLocation;
            //Build error statement from LRStack.
            BuildTextFromLRStack(index, errorStatementText, out firstTokenLocation);

            //Tries to reduce current error token as EOF
            bool isSemanticError = false;
            // If end-of-input reductions complete a statement, the partial text is discarded: a
            // top-level statement is returned as a tree, while a nested one has the reduced stack
            // installed and skips the later rollback and text return.
            LexicalErrorRecoveryResult errorRecoveryResult = TryReduceStackByEndOfFile();
            if (errorRecoveryResult.IsRecovered)
            {
                errorStatementText = new StringBuilder();
                if (isTopStatement)
                {
                    ReturnStatement(errorRecoveryResult.StatementResult);
                }
                else
                {                   
                    UpdateLrStack(errorRecoveryResult);
                    isSemanticError = true;
                }
            }

            StringBuilder tokenGarbage = new StringBuilder();
            
            //Recover
            bool isRecovered = (m_tokenizer.CurrentToken.Symbol.SymbolType == m_tokenizer.Grammar.EndSymbol.SymbolType ||
                m_tokenizer.CurrentToken.Symbol.Index == 792);
            // Skipping is not needed when the current token has the end symbol's type or is symbol
            // 792, or, with smart recovery, is a recovery symbol; otherwise the current token's
            // comments and text join the error text before skipping starts.
            bool isInternalRecovered = isEnableSmartRecovery && IsRecoverySymbol(m_tokenizer.CurrentToken.Symbol.Index);
            if (!isInternalRecovered)
            {
                if (m_tokenizer.CurrentToken.CommentTokens != null)
                {
                    for (int i = 0; i < m_tokenizer.CurrentToken.CommentTokens.Length; i++)
                    {
                        AppendErrorStatementText(ref errorStatementText, m_tokenizer.CurrentToken.CommentTokens[i].TextWithGarbage);
                    }
                }
                Token currentToken = m_tokenizer.CurrentToken.SyntaxNode as Token;
                if (currentToken != null)
                {
                    AppendErrorStatementText(ref errorStatementText, currentToken.TextWithGarbage);
                }
            }
            isInternalRecovered |= isRecovered;

            RecoveryOnErrorArguments arguments = new RecoveryOnErrorArguments();
            arguments.ErrorStatementText = errorStatementText;
            arguments.IsEnableSmartRecovery = isEnableSmartRecovery;
            arguments.IsRecovered = isInternalRecovered;
            arguments.IsInternalRecovered = isRecovered;
            arguments.TokenGarbage = tokenGarbage;
            // Selects the lexical variant, in which RecoveryAfterError checks for end of input and
            // symbol 792 before appending a skipped token, so such a token stays out of the error
            // text.
            arguments.RecoveryOnLexicalError = true;

            RecoveryAfterError(arguments);

            tokenGarbage = arguments.TokenGarbage;

            // A top-level statement drops the current token's comments and, with
            // BuildErrorStatement, returns the text as its own statement unless end-of-input
            // reductions recovered it; a nested one records the text as an error token in the
            // tree.
            if (isTopStatement)
            {
                if (m_tokenizer.CurrentToken.CommentTokens != null)
                {
                    m_tokenizer.CurrentToken.CommentTokens.Clear();
                }

                if (IsInState(OptionStates.BuildErrorStatement) && !isSemanticError)
                {
                    ReturnStatement(errorStatementText.ToString());
                }
            }
            else
            {
                InsertErrorTokenInTree(comments, errorStatementText, firstTokenLocation);
            }

            // Once MaxErrorNumber errors exist, parsing stops here, before the stack is rolled
            // back.
            if (m_maxErrorNumber > 0 && m_errors.Count >= m_maxErrorNumber)
            {
                return false;
            }

            // A stack replaced by end-of-input reductions is kept; otherwise everything above the
            // restore point is discarded.
            if (!isSemanticError)
            {
                RollbackToState(index, isTopStatement);
            }

            // After a lexical error the token where skipping stopped is not consumed, so the next
            // step parses it against the rolled-back stack.
            m_isTokenExpected = false;

            if (!m_isTokenExpected)
            {
                // If that token has no syntax node yet, one is made with the whitespace and
                // comments collected during skipping as its preceding garbage.
                if (m_tokenizer.CurrentToken.SyntaxNode == null)
                {
                    GarbageContainer garbageContainer = new GarbageContainer();
                    garbageContainer.Initialize(tokenGarbage.ToString());
                    TerminalToken terminalToken = new TerminalToken(m_tokenizer.CurrentToken.Symbol,
                                     m_tokenizer.CurrentToken.Text,
                                     new Location(m_tokenizer.CurrentToken.Location),
                                     garbageContainer);
                    TokenSyntaxNode = terminalToken;
                }
            }
            isLastStatementParsed = false;
            return isParsing;
        }

        /// <summary>
        /// Creates a terminal with an error symbol built on the spot, holding the skipped text and
        /// placed at the first stack token's location or at statementLocation. It is queued, after
        /// the restore entry's comments, among the current token's comments, or the tokenizer's
        /// pending comments when the current token has none, so AddTokenToParsedTree later places
        /// it ahead of that token.
        /// </summary>
        private void InsertErrorTokenInTree(SimpleArray<Token> comments, StringBuilder errorStatementText, Location tokenLocation)
        {
            TerminalToken errorToken = new TerminalToken(new Symbol(1, "Error", SymbolType.Error),
                                 errorStatementText.ToString(),
                                 (tokenLocation == null ? statementLocation : tokenLocation),
                                 new GarbageContainer());

            if (m_tokenizer.CurrentToken.CommentTokens != null)
            {
                if (comments != null)
                {
                    if (comments.Length > 0)
                    {
                        for (int i = 0; i < comments.Length; i++)
                        {
                            m_tokenizer.CurrentToken.CommentTokens.Add(comments[i]);
                        }
                    }
                }
                m_tokenizer.CurrentToken.CommentTokens.Add(errorToken);
            }
            else
            {
                if (comments != null && comments.Length > 0)
                {
                    for (int i = 0; i < comments.Length; i++)
                    {
                        m_tokenizer.CommentTokens.Add(comments[i]);
                    }
                }
                m_tokenizer.CommentTokens.Add(errorToken);
            }
        }

        /// <summary>
        /// Delivers a finished statement tree: queued for the consumer in background mode, or
        /// passed straight to StatementAction, whose exceptions become StatementError entries. The
        /// saved restore state is cleared after a successful delivery.
        /// </summary>
        private void ReturnStatement(NonterminalToken statement)
        {
            if (IsInState(OptionStates.ParseInBackground))
            {
                EnqueueParsedStatement(statementLocation, statement, null);
                m_atRestoreState = null;
            }
            else
            {
                if (m_statementAction != null)
                {
                    try
                    {
                        m_statementAction(ParserState.Statement, statementLocation, statement, null);
                        m_atRestoreState = null;
                    }
                    catch (Exception e)
                    {
                        ProcessStatementActionError(e);
                    }
                }
            }

        }

        /// <summary>
        /// Same delivery path for statements that exist only as text, such as error statements and
        /// trailing comments.
        /// </summary>
        private void ReturnStatement(string text)
        {
            if (IsInState(OptionStates.ParseInBackground))
            {
                EnqueueParsedStatement(statementLocation, null, text);
                m_atRestoreState = null;
            }
            else
            {
                if (m_statementAction != null)
                {
                    try
                    {
                        m_statementAction(ParserState.Statement, statementLocation, null, text);
                        m_atRestoreState = null;
                    }
                    catch (Exception e)
                    {
                        ProcessStatementActionError(e);
                    }
                }
            }
        }

        /// <summary>
        /// Simulates feeding end of input (symbol 0) to a copy of the LR stack, applying shifts,
        /// gotos and reductions until it fails, accepts, or, in split mode with an MsSql grammar,
        /// completes a 2478 or 2271 node; only that last case sets IsRecovered. Like a real
        /// reduction it raises ReductionAction, runs semantic checks and updates m_lrState.
        /// </summary>
        private LexicalErrorRecoveryResult TryReduceStackByEndOfFile()
        {
            LexicalErrorRecoveryResult errorRecoveryResult = new LexicalErrorRecoveryResult();
            List<LRStackItem> stack = TempStack;

            while (stack.Count != 0)
            {
                LRStackItem stackItem = stack[stack.Count - 1];
                LRStateAction action = stackItem.State[0]; //eof
                switch (action.Action)
                {
                    // An error, a missing action or Accept all end the simulation with IsRecovered
                    // false.
                    case LRAction.Error:
                    case LRAction.None:
                        return errorRecoveryResult;
                    case LRAction.Accept:
                        errorRecoveryResult.IsRecovered = false;
                        return errorRecoveryResult;
                    // Shifting end of input pushes an entry with an empty token.
                    case LRAction.Shift:
                        m_lrState = m_tokenizer.Grammar.GetLrStateTable()[action.Value];
                        LRStackItem nextToken = new LRStackItem();
                        nextToken.Token = new Tokenizer.Token();
                        nextToken.State = m_lrState;
                        stack.Add(nextToken);
                        break;

                    case LRAction.Reduce:
                        int ruleValue = action.Value;
                        Rule reductionRule = m_tokenizer.Grammar.GetRuleTable()[ruleValue];
                        int symbolCount = 0;

                        LRStackItem lastTokenBefore;
                        LRStackItem reduceToken;
                        TokenParseResult reduceResult;
                        
                        LRState currentState;
                        // Same choice as ProcessReduceLrAction: a trimmable one-nonterminal rule
                        // relabels the top entry and takes the goto from the entry below it;
                        // otherwise a new entry is made and the goto comes from below the
                        // children, which for a 3-symbol rule on a 9-entry list is entry 5.
                        if (IsInState(OptionStates.TrimReductions) &&
                            reductionRule.HasOneNonterminal && !m_notTrimmedTokens.GetBit(reductionRule.Nonterminal.Index))
                        {
                            reduceToken = stack[stack.Count - 1];
                            reduceToken.Token.Symbol = reductionRule.Nonterminal;
                            reduceToken.Token.Text = null;
                            reduceResult = TokenParseResult.ReduceEliminated;
                            LRStackItem tempToken = stack[stack.Count - 2];
                            currentState = tempToken.State;
                        }
                        else
                        {
                            reduceToken = new LRStackItem();
                            reduceToken.Rule = reductionRule;
                            reduceToken.Token.Symbol = reductionRule.Nonterminal;
                            reduceToken.Token.Text = null;
                            symbolCount = reductionRule.SymbolCount;
                            reduceResult = TokenParseResult.ReduceNormal;
                            LRStackItem tempToken = stack[stack.Count - 1 - symbolCount];
                            currentState = tempToken.State;
                        }
                        // A missing goto ends the simulation without recovery.
                        LRStateAction tempAction = currentState[reductionRule.Nonterminal.Index];
                        if (tempAction.Action == LRAction.None)
                        {
                            return errorRecoveryResult;
                        }

                        InvokeReductionEvent(ParserState.Reduction, reductionRule);
                        if (!IsInState(OptionStates.NotCheckSemanticError))
                        {
                            if (!CheckSemanticErrors(reductionRule))
                            {
                                return errorRecoveryResult;
                            }
                        }

                        if (IsInState(OptionStates.DoNotBuildParseTree))
                        {
                            break;
                        }

                        NonterminalToken nonterminalToken = new NonterminalToken(reductionRule.Nonterminal);
                        nonterminalToken.Rule = reductionRule;
                        // Children are the last symbolCount entries and are removed right after,
                        // unlike the deferred removal on m_lrStack; in the trimmed case
                        // symbolCount stays 0, so no children are gathered.
                        for (int i = 0; i < symbolCount; i++)
                        {
                            Tokenizer.Token token = stack[(stack.Count - symbolCount) + i].Token;
                            if (token.Symbol != m_tokenizer.Grammar.EndSymbol)
                            {
                                Token lrToken = token.SyntaxNode as Token;

                                if (IsInState(OptionStates.EliminateEmptyTokens) &&
                                    lrToken != null && lrToken.IsNonterminal && lrToken.AsNonterminal.Tokens.Length == 0)
                                {
                                    continue;
                                }

                                if (m_mode != TokenMode.TokensOnly)
                                {
                                    lastTokenBefore = stack[stack.Count - symbolCount + i];
                                    SimpleArray<Token> commentTokens = lastTokenBefore.Token.CommentTokens;
                                    if (commentTokens != null)
                                    {
                                        nonterminalToken.Tokens.Add(commentTokens);
                                        commentTokens.Clear();
                                    }
                                }

                                nonterminalToken.Tokens.Add(lrToken);
                            }
                        }
                        for (; symbolCount > 0; symbolCount--)
                        {
                            stack.RemoveAt(stack.Count - 1);
                        }

                        if (IsInState(OptionStates.EliminateRecursion) && !reductionRule.IsRecursive)
                        {
                            for (int i = 0; i < nonterminalToken.Tokens.Length; i++)
                            {
                                Token childToken = nonterminalToken.Tokens[i];
                                if (childToken.IsNonterminal && childToken.AsNonterminal.Rule.IsRecursive && !m_notEliminatedTokens.GetBit(childToken.Symbol.Index))
                                {
                                    EliminateRecursion(childToken.AsNonterminal);
                                }
                            }
                        }

                        m_lrState = m_tokenizer.Grammar.GetLrStateTable()[tempAction.Value];
                        reduceToken.State = m_lrState;
                        // A normal reduction pushes the new entry; a trimmed one replaces the top
                        // entry and keeps its existing syntax node.
                        if (reduceResult == TokenParseResult.ReduceNormal)
                        {
                            reduceToken.Token.SyntaxNode = nonterminalToken;
                            stack.Add(reduceToken);
                        }
                        else
                        {
                            stack.RemoveAt(stack.Count - 1);
                            stack.Add(reduceToken);
                            nonterminalToken = reduceToken.Token.SyntaxNode as NonterminalToken;
                        }

                        // A 2478 or 2271 node ends the simulation with success, after its
                        // rightmost terminal gets an empty GarbageContainer.
                        if (IsInState(OptionStates.SplitByStatement) && m_tokenizer.Grammar.GrammarType == GrammarType.MsSql)
                        {
                            if (nonterminalToken != null && (nonterminalToken.Symbol.Index == 2478 || nonterminalToken.Symbol.Index == 2271)) //SqlSchema or SqlScript
                            {
                                TokenHelper.Bind(nonterminalToken, null, null);
                                TerminalToken rightTerminalToken = nonterminalToken.RightmostTerminal;
                                if (rightTerminalToken != null)
                                {
                                    rightTerminalToken.SetFollowingGarbage(new GarbageContainer());
                                }
                                errorRecoveryResult.StatementResult = nonterminalToken;
                                errorRecoveryResult.IsRecovered = true;
                                errorRecoveryResult.Stack = stack;
                                return errorRecoveryResult;
                            }
                        }

                        if (reduceResult == TokenParseResult.ReduceEliminated)
                        {
                            InvokeReductionEvent(ParserState.ReductionEliminated, reductionRule);
                        }
                        break;

                    case LRAction.Goto:
                        LRStackItem toToken = new LRStackItem();
                        toToken.State = m_tokenizer.Grammar.GetLrStateTable()[action.Value];
                        stack.Add(toToken);
                        break;

                    default:
                        break;
                }

            }
            return errorRecoveryResult;
        }

        /// <summary>
        /// For MsSql grammars only, tries the known conflict repairs in turn on a syntax error; the
        /// first that succeeds has repaired the stack, and Run then continues without reporting the
        /// error.
        /// </summary>
        private bool ResolveConflict()
        {
            if (m_tokenizer.Grammar.GrammarType != GrammarType.MsSql)
            {
                return false;
            }          
          
            if (ResolveNotNullNotForReplicationConflict())
            {
                return true;
            }

            if (ResolveNextValueForNextAsValueConflict())
            {
                return true;
            }

            if (ResolveForSystemTimeForXmlConflict())
            {
                return true;
            }

            if (ResolveForSystemTimeForJsonConflict())
            {
                return true;
            }

            if (ResolveAtTimeZoneAtIdentifierConflict())
            {
                return true;
            }

            if (ResolvePeriodForSystemPeriodAsIdentifier())
            {
                return true;
            }

            if (ResolveAtAsIdentifier())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// When the current token is 1069, the top entry is 1061 and the entry below would reduce
        /// on 1069, the 1061 entry is popped, reductions on 1069 are replayed, and 1061 is shifted
        /// back on if the resulting state allows it. Returning true lets the current token be
        /// parsed again on the next step.
        /// </summary>
        private bool ResolveNotNullNotForReplicationConflict()
        {
            if (m_tokenizer.CurrentToken.Symbol.Index == 1069) //'NOT'
            {
                if (m_lrStackIndex > 0 && m_lrStack[m_lrStackIndex].Token.Symbol.Index == 1061) //'NULL'
                {
                    LRStateAction tempAction = m_lrStack[m_lrStackIndex - 1].State[1069]; //'NOT'
                    if (tempAction != null)
                    {
                        if (tempAction.Action == LRAction.Reduce)
                        {
                            Tokenizer.Token nullToken = m_lrStack[m_lrStackIndex].Token;
                            // Saved before the replayed reductions, which can change the current
                            // token's syntax node, so it can be put back afterwards.
                            object currentTokenSyntaxNode = m_tokenizer.CurrentToken.SyntaxNode;
                            m_lrStackIndex--;
                            m_lrState = m_lrStack[m_lrStackIndex].State;
                            bool isParsing = true;

                            // Loops while the table asks to reduce on the current token; a
                            // reduction rejected by a semantic check triggers statement recovery
                            // and ends the loop.
                            while (isParsing)
                            {
                                tempAction = StateAction;
                                if (tempAction.Action != LRAction.Reduce)
                                {
                                    break;
                                }

                                switch (ParseToken())
                                {
                                    case TokenParseResult.ReduceNormal:
                                        isParsing = ProcessReduction();
                                        if (!isParsing)
                                        {
                                            ResolveStatementError(isParsing);
                                        }
                                        break;
                                    case TokenParseResult.ReduceEliminated:
                                        isParsing = ProcessReduction();
                                        if (!isParsing)
                                        {
                                            ResolveStatementError(isParsing);
                                        }
                                        break;
                                    default:
                                        isParsing = false;
                                        break;
                                }
                            }

                            // Removes the last reduction's children before the shift, so the 1061
                            // entry lands directly above the reduced entry.
                            ProcessReductionOnLrStack();

                            tempAction = m_lrStack[m_lrStackIndex].State[nullToken.Symbol.Index];
                            if (tempAction.Action == LRAction.Shift)
                            {
                                m_lrState = m_tokenizer.Grammar.GetLrStateTable()[tempAction.Value];

                                LRStackItem stackItem = new LRStackItem();
                                stackItem.Token = nullToken;
                                stackItem.State = m_lrState;
                                AddToLrStack(stackItem);

                                // The node is restored only while the current token is still
                                // unconsumed.
                                if (!m_isTokenExpected)
                                {
                                    m_tokenizer.SetTokenSyntaxNode(currentTokenSyntaxNode);
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// When the top entry is 1032 and the entry below can shift 829, the 1032 token is
        /// relabelled as 829 and shifted in its place; if the current token then reduces, those
        /// reductions are replayed so the repaired stack is ready for it.
        /// </summary>
        private bool ResolveNextValueForNextAsValueConflict()
        {
            if (m_lrStackIndex > 0 && m_lrStack[m_lrStackIndex].Token.Symbol.Index == 1032) //'('
            {
                LRStateAction tempAction = m_lrStack[m_lrStackIndex - 1].State[829]; //'Id'
                if (tempAction != null)
                {
                    if (tempAction.Action == LRAction.Shift)
                    {
                        Tokenizer.Token currentToken = m_lrStack[m_lrStackIndex].Token;
                        object currentTokenSyntaxNode = m_tokenizer.CurrentToken.SyntaxNode;
                        m_lrStackIndex--; //pop '('
                        currentToken.SetSymbol(m_tokenizer.Grammar.GetSymbolTable()[829]);

                        ProcessShiftLrAction(tempAction, currentToken);
                        m_lrState = m_lrStack[m_lrStackIndex].State;

                        tempAction = m_lrStack[m_lrStackIndex].State[m_tokenizer.CurrentToken.Symbol.Index];
                        if (tempAction.Action == LRAction.Reduce)
                        {
                            bool isParsing = true;

                            while (isParsing)
                            {
                                tempAction = StateAction;
                                if (tempAction.Action != LRAction.Reduce)
                                {
                                    break;
                                }

                                switch (ParseToken())
                                {
                                    case TokenParseResult.ReduceNormal:
                                        isParsing = ProcessReduction();
                                        if (!isParsing)
                                        {
                                            ResolveStatementError(isParsing);
                                        }
                                        break;
                                    case TokenParseResult.ReduceEliminated:
                                        isParsing = ProcessReduction();
                                        if (!isParsing)
                                        {
                                            ResolveStatementError(isParsing);
                                        }
                                        break;
                                    default:
                                        isParsing = false;
                                        break;
                                }
                            }

                            ProcessReductionOnLrStack();

                            if (!m_isTokenExpected)
                            {
                                m_tokenizer.SetTokenSyntaxNode(currentTokenSyntaxNode);
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// When the current token is 1610, 1213 or 1543 and the top entry is 754 with a state that
        /// can shift 1467, the 754 entry is popped, the state below is reduced until 754 can be
        /// shifted, and the 754 token is shifted again.
        /// </summary>
        private bool ResolveForSystemTimeForXmlConflict()
        {
            if (m_tokenizer.CurrentToken.Symbol.Index == 1610 || //ROWS
                m_tokenizer.CurrentToken.Symbol.Index == 1213 || //PATH
                m_tokenizer.CurrentToken.Symbol.Index == 1543) //TIMESTAMP
            {
                if (m_lrStackIndex > 0 && m_lrStack[m_lrStackIndex].Token.Symbol.Index == 754)//','
                {
                    LRStateAction tempAction = m_lrStack[m_lrStackIndex].State[1467]; //'XMLNAMESPACES'
                    if(tempAction != null && tempAction.Action == LRAction.Shift)
                    {
                        Tokenizer.Token commaToken = m_lrStack[m_lrStackIndex].Token;
                        m_lrStackIndex--;
                        m_lrState = m_lrStack[m_lrStackIndex].State;

                        // The first reduction comes from the 25 column and later ones from the 754
                        // column; before each, ProcessReductionOnLrStack drops the previous
                        // reduction's children, and the loop ends when the action is a shift or
                        // missing.
                        tempAction = m_lrState[25];//';'
                        while (tempAction != null && tempAction.Action != LRAction.Shift)
                        {
                            ProcessReductionOnLrStack();
                            ProcessReduceLrAction(tempAction);
                            ProcessReduction();
                            tempAction = m_lrState[754]; //','
                        }

                        if (tempAction != null)
                        {
                            ProcessShiftLrAction(tempAction, commaToken);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same repair as ResolveForSystemTimeForXmlConflict, triggered by a current token of 877.
        /// </summary>
        private bool ResolveForSystemTimeForJsonConflict()
        {
            if (m_tokenizer.CurrentToken.Symbol.Index == 877) //'JSON'
            {
                if (m_lrStackIndex > 0 && m_lrStack[m_lrStackIndex].Token.Symbol.Index == 754)//','
                {
                    LRStateAction tempAction = m_lrStack[m_lrStackIndex].State[1467]; //'XMLNAMESPACES'
                    if (tempAction != null && tempAction.Action == LRAction.Shift)
                    {
                        Tokenizer.Token commaToken = m_lrStack[m_lrStackIndex].Token;
                        m_lrStackIndex--;
                        m_lrState = m_lrStack[m_lrStackIndex].State;

                        tempAction = m_lrState[25];//';'
                        while (tempAction != null && tempAction.Action != LRAction.Shift)
                        {
                            ProcessReductionOnLrStack();
                            ProcessReduceLrAction(tempAction);
                            ProcessReduction();
                            tempAction = m_lrState[754]; //','
                        }

                        if (tempAction != null)
                        {
                            ProcessShiftLrAction(tempAction, commaToken);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private bool ResolveAtAsIdentifier()
        {
            if (m_tokenizer.PreviousToken.Symbol != null && m_tokenizer.PreviousToken.Symbol.Index == 162) //@
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// When the top entry is 162, the current token is not 1488 and the top state can shift
        /// 1488, the 162 entry is popped, parsing resumes from m_atRestoreState, the token is
        /// relabelled 829, and reductions on 829 are replayed until 829 can be shifted. The current
        /// token is then parsed once, and only a normal reduction counts as success.
        /// </summary>
        private bool ResolveAtTimeZoneAtIdentifierConflict()
        {
            if (m_lrStackIndex > 0 && m_lrStack[m_lrStackIndex].Token.Symbol.Index == 162) //@ as Identifier beginning
            {
                if (m_tokenizer.CurrentToken.Symbol.Index != 1488) //TIME
                {
                    LRStateAction tempAction = m_lrStack[m_lrStackIndex].State[1488]; //TIME
                    if (tempAction != null && tempAction.Action == LRAction.Shift) //conflict time zone as identifier
                    {
                        Tokenizer.Token atErrorToken = m_lrStack[m_lrStackIndex].Token;
                        object currentTokenSyntaxNode = m_tokenizer.CurrentToken.SyntaxNode;
                        m_lrStackIndex--;
                        m_lrState = m_atRestoreState;
                        tempAction = m_lrState[829];
                        atErrorToken.SetSymbol(m_tokenizer.Grammar.GetSymbolTable()[829]);
                        bool isParsing = true;
                        while (isParsing)
                        {
                            if (tempAction.Action != LRAction.Reduce)
                            {
                                break;
                            }
                            LRStateAction reduceToAction = tempAction;
                            ProcessReductionOnLrStack();
                            switch (ProcessReduceLrAction(reduceToAction))
                            {
                                case TokenParseResult.ReduceNormal:
                                    isParsing = ProcessReduction();
                                    if (!isParsing)
                                    {
                                        ResolveStatementError(isParsing);
                                    }
                                    break;
                                case TokenParseResult.ReduceEliminated:
                                    isParsing = ProcessReduction();
                                    if (!isParsing)
                                    {
                                        ResolveStatementError(isParsing);
                                    }
                                    break;
                                default:
                                    isParsing = false;
                                    break;
                            }
                            tempAction = m_lrState[829];
                        }

                        if (tempAction.Action == LRAction.Shift)
                        {
                            ProcessReductionOnLrStack();
                            ProcessShiftLrAction(tempAction, atErrorToken);
                            // Any other result restores the current token's node and gives up, so
                            // the error is reported normally.
                            if (ParseToken() == TokenParseResult.ReduceNormal)
                            {
                                if (!ProcessReduction())
                                {
                                    isParsing = ResolveStatementError(isParsing);                                    
                                }
                            }
                            else
                            {
                                m_tokenizer.SetTokenSyntaxNode(currentTokenSyntaxNode);
                                m_atRestoreState = null;
                                return false;
                            }
                        }

                        if (!m_isTokenExpected)
                        {
                            m_tokenizer.SetTokenSyntaxNode(currentTokenSyntaxNode);
                        }
                        // The saved state is cleared on both exits, so it is used at most once.
                        m_atRestoreState = null;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// When the top entry is 1146 and the entry below can shift 829, the 1146 token is
        /// relabelled as 829 and shifted in its place, then reductions on the current token are
        /// replayed as in ResolveNextValueForNextAsValueConflict.
        /// </summary>
        private bool ResolvePeriodForSystemPeriodAsIdentifier()
        {
            if (m_lrStackIndex > 0 && m_lrStack[m_lrStackIndex].Token.Symbol.Index == 1146) //FOR periodName FOR_system_time FOR. etc-> SYSYEM_TIME AS..
            {
                LRStateAction tempAction = m_lrStack[m_lrStackIndex - 1].State[829]; //Id
                
                if (tempAction != null)
                {
                    if (tempAction.Action == LRAction.Shift)
                    {                       

                        Tokenizer.Token forErrorToken = m_lrStack[m_lrStackIndex].Token;
                        object currentTokenSyntaxNode = m_tokenizer.CurrentToken.SyntaxNode;
                        m_lrStackIndex--; 

                        forErrorToken.SetSymbol(m_tokenizer.Grammar.GetSymbolTable()[829]);

                        ProcessShiftLrAction(tempAction, forErrorToken);
                        m_lrState = m_lrStack[m_lrStackIndex].State;

                        tempAction = m_lrStack[m_lrStackIndex].State[m_tokenizer.CurrentToken.Symbol.Index];
                        if (tempAction.Action == LRAction.Reduce)
                        {
                            bool isParsing = true;

                            while (isParsing)
                            {
                                tempAction = StateAction;
                                if (tempAction.Action != LRAction.Reduce)
                                {
                                    break;
                                }

                                switch (ParseToken())
                                {
                                    case TokenParseResult.ReduceNormal:
                                        isParsing = ProcessReduction();
                                        if (!isParsing)
                                        {
                                            ResolveStatementError(isParsing);
                                        }
                                        break;
                                    case TokenParseResult.ReduceEliminated:
                                        isParsing = ProcessReduction();
                                        if (!isParsing)
                                        {
                                            ResolveStatementError(isParsing);
                                        }
                                        break;
                                    default:
                                        isParsing = false;
                                        break;
                                }
                            }

                            ProcessReductionOnLrStack();

                            if (!m_isTokenExpected)
                            {
                                m_tokenizer.SetTokenSyntaxNode(currentTokenSyntaxNode);
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Pushes an entry, enlarging the array by MINIMUM_LR_STACK_SIZE when the incremented index
        /// reaches its length: at length 256 and top 255 the index becomes 256, the array grows to
        /// 512 and the entry goes in slot 256.
        /// </summary>
        private void AddToLrStack(LRStackItem nextToken)
        {
            if (m_lrStack.Length == (++m_lrStackIndex))
            {
                LRStackItem[] temp = new LRStackItem[m_lrStack.Length + MINIMUM_LR_STACK_SIZE];
                Array.Copy(m_lrStack, temp, m_lrStack.Length);
                m_lrStack = temp;
            }
            m_lrStack[m_lrStackIndex] = nextToken;
        }

        /// <summary>
        /// Stops growing the error text once it holds 102400 characters; the check comes before
        /// appending, so one last text can pass the limit, for example 102399 characters plus 500
        /// gives 102899.
        /// </summary>
        private void AppendErrorStatementText(ref StringBuilder errorStatementText, string text)
        {
            const int MAX_SIZE = 102400;
            if (errorStatementText.Length < MAX_SIZE)
            {
                errorStatementText.Append(text);
            }
        }

        /// <summary>
        /// Same 102400-character cap, applied to insertions at index.
        /// </summary>
        private static void InsertErrorStatementText(ref StringBuilder errorStatementText, int index, string text)
        {
            const int MAX_SIZE = 102400;
            if (errorStatementText.Length < MAX_SIZE)
            {
                errorStatementText.Insert(index, text);
            }
        }

        /// <summary>
        /// Recovery after a syntax, semantic or comment error, used only in split mode with an
        /// MsSql grammar and not under SqlAzure; otherwise it returns false and parsing stops. It
        /// follows ResolveStatementLexicalError, except that skipping may consume the stopping
        /// token, and the text is also returned as a statement when smart recovery is off.
        /// </summary>
        private bool ResolveStatementError(bool isParsing)
        {
            if (!IsInState(OptionStates.SplitByStatement) || 
                m_tokenizer.Grammar.GrammarType != GrammarType.MsSql || 
                m_compatibilityLevel == ParserCompatibilityLevel.SqlAzure)
            {
                return false;
            }

            int index = DetectRestorePoint();
            bool isTopStatement = (index == 0);
            bool isEnableSmartRecovery = isTopStatement || IsInState(OptionStates.RecoveryErrorInProcedures);

            SimpleArray<Token> comments = m_lrStack[index].Token.CommentTokens;
            // The restore entry's comments start the error text; with smart recovery off the
            // restore point moves to slot 0, so the text and the rollback cover the whole stack.
            StringBuilder errorStatementText = GenerateErrorStatementText(comments, isTopStatement, isEnableSmartRecovery);
            if (!isEnableSmartRecovery)
            {
                index = 0;
            }

            Location firstTokenLocation;
            BuildTextFromLRStack(index, errorStatementText, out firstTokenLocation);

            bool isSemanticError = false;
            // As in the lexical path, a statement completed by end-of-input reductions replaces
            // the partial error text.
            LexicalErrorRecoveryResult errorRecoveryResult = TryReduceStackByEndOfFile();
            if (errorRecoveryResult.IsRecovered)
            {
                errorStatementText = new StringBuilder();
                if (isTopStatement)
                {
                    ReturnStatement(errorRecoveryResult.StatementResult);
                }
                else
                {                    
                    UpdateLrStack(errorRecoveryResult);                   
                    isSemanticError = true;
                }
            }

            StringBuilder tokenGarbage = new StringBuilder();

            bool isRecovered = (m_tokenizer.CurrentToken.Symbol.SymbolType == m_tokenizer.Grammar.EndSymbol.SymbolType ||
                m_tokenizer.CurrentToken.Symbol.Index == 792);
            // The current token's comments and text join the error text unless smart recovery can
            // restart right at it.
            bool isInternalRecovered = isEnableSmartRecovery && IsRecoverySymbol(m_tokenizer.CurrentToken.Symbol.Index);
            if (!isInternalRecovered)
            {
                if (m_tokenizer.CurrentToken.CommentTokens != null)
                {
                    for (int i = 0; i < m_tokenizer.CurrentToken.CommentTokens.Length; i++)
                    {
                        AppendErrorStatementText(ref errorStatementText, m_tokenizer.CurrentToken.CommentTokens[i].TextWithGarbage);
                    }
                }
                Token currentToken = m_tokenizer.CurrentToken.SyntaxNode as Token;
                if (currentToken != null)
                {
                    AppendErrorStatementText(ref errorStatementText, currentToken.TextWithGarbage);
                }
            }
            isInternalRecovered |= isRecovered;

            RecoveryOnErrorArguments arguments = new RecoveryOnErrorArguments();
            arguments.IsEnableSmartRecovery = isEnableSmartRecovery;
            arguments.ErrorStatementText = errorStatementText;
            arguments.IsRecovered = isInternalRecovered;
            arguments.IsInternalRecovered = isRecovered;
            arguments.TokenGarbage = tokenGarbage;
            // Selects the syntax variant: RecoveryAfterError appends a skipped token before
            // checking for end of input or 792, so such a token is included in the error text.
            arguments.RecoveryOnLexicalError = false;

            RecoveryAfterError(arguments);

            // Whether skipping stopped on end of input or symbol 792 decides below whether a new
            // token is read next.
            isRecovered = arguments.IsInternalRecovered;
            tokenGarbage = arguments.TokenGarbage;

            // Top-level statements, and nested ones without smart recovery, return the text as a
            // statement when BuildErrorStatement is on; nested ones with smart recovery record it
            // as an error token in the tree.
            if (isTopStatement || !isEnableSmartRecovery)
            {
                if (m_tokenizer.CurrentToken.CommentTokens != null)
                {
                    m_tokenizer.CurrentToken.CommentTokens.Clear();
                }

                if (IsInState(OptionStates.BuildErrorStatement) && !isSemanticError)
                {
                    ReturnStatement(errorStatementText.ToString());
                }
            }
            else
            {
                InsertErrorTokenInTree(comments, errorStatementText, firstTokenLocation);
            }

            if (m_maxErrorNumber > 0 && m_errors.Count >= m_maxErrorNumber)
            {
                return false;
            }

            if (!isSemanticError)
            {
                RollbackToState(index, isTopStatement);
            }

            // After stopping on end of input or 792 a token is expected: the end token is never
            // read past, while 792 is skipped by the next read. After stopping on a recovery
            // symbol, that token is parsed next against the rolled-back stack.
            m_isTokenExpected = isRecovered;
            if (!m_isTokenExpected)
            {
                if (m_tokenizer.CurrentToken.SyntaxNode == null)
                {
                    GarbageContainer garbageContainer = new GarbageContainer();
                    garbageContainer.Initialize(tokenGarbage.ToString());
                    TerminalToken terminalToken = new TerminalToken(m_tokenizer.CurrentToken.Symbol,
                                     m_tokenizer.CurrentToken.Text,
                                     new Location(m_tokenizer.CurrentToken.Location),
                                     garbageContainer);
                    TokenSyntaxNode = terminalToken;
                }
            }
            if (m_tokenizer.CurrentToken.Symbol.Index == 0) //eof
            {
                Token tok = m_tokenizer.CurrentToken.SyntaxNode as Token;
                if (tok != null)
                {
                    tok.PrecedingGarbage.Clear();
                }
            }
            isLastStatementParsed = false;
            return isParsing; 
        }

        /// <summary>
        /// Reads tokens until arguments.IsRecovered: whitespace and comments are collected in
        /// TokenGarbage, and each regular token is wrapped by ProcessTokenRead and tested as a
        /// recovery symbol (with smart recovery) and as end of input or symbol 792. With
        /// BuildErrorStatement, a token that does not end recovery is appended to the error text
        /// after the garbage before it. A token of the end symbol's type always ends the loop.
        /// </summary>
        private void RecoveryAfterError(RecoveryOnErrorArguments arguments)
        {
            while (!arguments.IsRecovered)
            {
                Symbol symbol = m_tokenizer.ReadToken();
                // The new token starts without a syntax node, so ProcessTokenRead attaches a fresh
                // one.
                m_tokenizer.SetTokenSyntaxNode(null);
                switch (symbol.SymbolType)
                {
                    case SymbolType.WhiteSpace://whitespace                            
                    case SymbolType.CommentBlock: //block comment                            
                    case SymbolType.CommentLine: //line comment
                        arguments.TokenGarbage.Append(m_tokenizer.CurrentToken.Text);
                        break;
                    default: //regular token
                        ProcessTokenRead();
                        arguments.IsRecovered = (arguments.IsEnableSmartRecovery && IsRecoverySymbol(symbol.Index));
                        if (arguments.RecoveryOnLexicalError)
                        {
                            arguments.IsInternalRecovered = symbol.SymbolType == m_tokenizer.Grammar.EndSymbol.SymbolType || symbol.Index == 792;
                            arguments.IsRecovered |= arguments.IsInternalRecovered;
                        }

                        if (!arguments.IsRecovered && IsInState(OptionStates.BuildErrorStatement))
                        {
                            arguments.ErrorStatementText.Append(arguments.TokenGarbage);
                            arguments.TokenGarbage = new StringBuilder();
                            arguments.ErrorStatementText.Append(m_tokenizer.CurrentToken.Text);
                        }

                        if (!arguments.RecoveryOnLexicalError)
                        {
                            arguments.IsInternalRecovered = symbol.SymbolType == m_tokenizer.Grammar.EndSymbol.SymbolType || symbol.Index == 792;
                            arguments.IsRecovered |= arguments.IsInternalRecovered;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Performs one table action for the current token. A missing action, or under SqlAzure one
        /// whose Azure column is None (which also records an error naming the symbol), is a syntax
        /// error; otherwise the previous reduction's children are removed first, then Accept, Shift
        /// or Reduce is applied.
        /// </summary>
        private TokenParseResult ParseToken()
        {
            LRStateAction action = StateAction;
            switch (action.Action)
            {
                case LRAction.None:
                    InitializeExpectedTokens();
                    return TokenParseResult.SyntaxError;
                default:
                    if (m_compatibilityLevel == ParserCompatibilityLevel.SqlAzure && action.AzureAction == LRAction.None)
                    {
                        InitializeExpectedTokens();
                        AddError(ParserState.SyntaxError,
                            String.Format("Keyword or option '{0}' is not supported for specified statement in Azure", action.Symbol.Name),
                            m_tokenizer.CurrentToken.Location,
                            m_tokenizer.TokenText);
                        return TokenParseResult.SyntaxError;
                    }

                    ProcessReductionOnLrStack();
                    switch (action.Action)
                    {
                        case LRAction.Accept:
                            // 0 makes TokenSyntaxNode and ReductionRule address the top entry for
                            // ProcessAccept with no entries left to remove.
                            m_reductionCount = 0;
                            return TokenParseResult.Accept;
                        case LRAction.Shift:
                            ProcessShiftLrAction(action);
                            // The token is consumed, so the next step reads a new one.
                            m_isTokenExpected = true;
                            return TokenParseResult.Shift;
                        case LRAction.Reduce:
                            return ProcessReduceLrAction(action);
                        default:
                            return TokenParseResult.SyntaxError;
                    }
            }
        }

        /// <summary>
        /// Completes a deferred normal reduction by moving the reduced entry down over its
        /// children: with the top at 7 and a count of 3, entry 7 moves to slot 4 and the top
        /// becomes 4. It must run before any new action so the stack matches the current state.
        /// </summary>
        private void ProcessReductionOnLrStack()
        {
            if (m_reductionCount > 0)
            {
                int offset = m_lrStackIndex - m_reductionCount;
                m_lrStack[offset] = m_lrStack[m_lrStackIndex];
                m_lrStackIndex = offset;
            }

            m_reductionCount = UNDEFINED;
        }

        private void ProcessShiftLrAction(LRStateAction stateAction)
        {
            ProcessShiftLrAction(stateAction, m_tokenizer.CurrentToken);
        }

        /// <summary>
        /// Moves to the shift's target state and pushes the given token with it; the conflict
        /// repairs pass tokens taken off the stack instead of the current one.
        /// </summary>
        private void ProcessShiftLrAction(LRStateAction stateAction, Tokenizer.Token currentToken)
        {
            m_lrState = m_tokenizer.Grammar.GetLrStateTable()[stateAction.Value];

            LRStackItem stackItem = new LRStackItem();
            stackItem.Token = currentToken;
            stackItem.State = m_lrState;

            AddToLrStack(stackItem);
        }

        /// <summary>
        /// Applies a reduce action. Under TrimReductions a one-nonterminal rule not excluded by
        /// m_notTrimmedTokens just relabels the top entry, keeping its syntax node; otherwise a new
        /// entry goes above the rule's children, which stay until ProcessReductionOnLrStack, with
        /// m_reductionCount holding their number. The goto is taken from the state under the rule's
        /// symbols.
        /// </summary>
        private TokenParseResult ProcessReduceLrAction(LRStateAction stateAction)
        {
            int ruleValue = stateAction.Value;
            Rule reductionRule = m_tokenizer.Grammar.GetRuleTable()[ruleValue];

            LRStackItem reduceToken;
            TokenParseResult reduceResult;

            if (IsInState(OptionStates.TrimReductions) &&
                reductionRule.HasOneNonterminal && !m_notTrimmedTokens.GetBit(reductionRule.Nonterminal.Index))
            {
                reduceToken = m_lrStack[m_lrStackIndex];
                reduceToken.Token.Symbol = reductionRule.Nonterminal;
                reduceToken.Token.Text = null;
                reduceResult = TokenParseResult.ReduceEliminated;
            }
            else
            {
                reduceToken = new LRStackItem();
                reduceToken.Rule = reductionRule;
                reduceToken.Token.Symbol = reductionRule.Nonterminal;
                reduceToken.Token.Text = null;
                m_reductionCount = reductionRule.SymbolCount;
                reduceResult = TokenParseResult.ReduceNormal;
            }

            LRState tempState;

            if (reduceResult == TokenParseResult.ReduceEliminated)
            {
                // A trimmed reduction's only child is the top entry, so the goto comes from the
                // entry below it; for a normal one with the top at 6 and 3 symbols it comes from
                // entry 3.
                LRStackItem tempToken = m_lrStack[m_lrStackIndex - 1];
                tempState = tempToken.State;
            }
            else
            {
                LRStackItem tempToken = m_lrStack[m_lrStackIndex - m_reductionCount];
                tempState = tempToken.State;
            }
            
            LRStateAction tempAction = tempState[reductionRule.Nonterminal.Index];

            // No goto for the nonterminal means the tables do not fit the stack, which is reported
            // as an internal error.
            if (tempAction.Action == LRAction.None)
            {
                return TokenParseResult.InternalError;
            }
            m_lrState = m_tokenizer.Grammar.GetLrStateTable()[tempAction.Value];

            reduceToken.State = m_lrState;
            if (reduceResult == TokenParseResult.ReduceNormal)
            {
                AddToLrStack(reduceToken);
            }
            else
            {
                // The edited copy is written back to the top slot, and the eliminated reduction is
                // announced here because Run ignores that state.
                m_lrStack[m_lrStackIndex] = reduceToken;
                InvokeReductionEvent(ParserState.ReductionEliminated, reductionRule);
            }
            return reduceResult;
        }

        private void InitializeExpectedTokens()
        {
            List<Symbol> symbols = new List<Symbol>();
            for (int i = 1; i < m_lrState.LRStateActions.Count; i++)
            {
                SymbolType type = m_lrState.LRStateActions[i].Symbol.SymbolType;
                if (type == SymbolType.Terminal || type == SymbolType.End)
                {
                    symbols.Add(m_lrState.LRStateActions[i].Symbol);
                }
            }
        }

        /// <summary>
        /// Producer side of the queue: waits while the queue is full, then under the lock stores
        /// the statement at the write position, advances it, signals the consumer when the queue
        /// stops being empty and closes the gate when it reaches MAX_QUEUE_SIZE.
        /// </summary>
        private void EnqueueParsedStatement(Location location, NonterminalToken root, string errorStatement)
        {
            // The wait happens outside the lock so the consumer can dequeue and reopen the gate
            // meanwhile.
            m_allowedParsingEvent.WaitOne();

            lock (m_thisLock)
            {
                m_parsedStatements[m_putPointer] = new ParsedStatement(location, root, errorStatement);
                m_putPointer = IncrementIndex(m_putPointer);
                m_parsedStatementsCount++;
                if (m_parsedStatementsCount == 1)
                {
                    m_statementReadyEvent.Set();
                }
                if (m_parsedStatementsCount == MAX_QUEUE_SIZE)
                {
                    m_allowedParsingEvent.Reset();
                }
            }
        }

        /// <summary>
        /// Prefix increment binds before %, so the result is (index + 1) mod 10: 3 gives 4 and 9
        /// wraps to 0.
        /// </summary>
        private static int IncrementIndex(int index)
        {
            return ++index % MAX_QUEUE_SIZE;
        }

        /// <summary>
        /// Consumer side: returns null once the worker has stopped and nothing is queued; otherwise
        /// waits for a statement, then under the lock takes the oldest one and clears its slot.
        /// </summary>
        private ParsedStatement DequeueParsedStatement()
        {
            if (m_isStopped && m_parsedStatementsCount == 0)
            {
                return null;
            }

            // The count is checked again under the lock because a run that ends with nothing
            // queued wakes the consumer with an empty queue, which yields null.
            m_statementReadyEvent.WaitOne();

            lock (m_thisLock)
            {
                if (m_parsedStatementsCount == 0)
                {
                    return null;
                }
                ParsedStatement statement = m_parsedStatements[m_getPointer];
                m_parsedStatements[m_getPointer] = null;
                m_getPointer = IncrementIndex(m_getPointer);
                m_parsedStatementsCount--;
                // Below LOW_QUEUE_SIZE the producer may continue.
                if (m_parsedStatementsCount < LOW_QUEUE_SIZE)
                {
                    m_allowedParsingEvent.Set();
                }
                // While the worker runs, an empty queue resets the ready event so the next call
                // blocks; after it stops the event stays set, so remaining calls do not block.
                if (!m_isStopped)
                {
                    if (m_parsedStatementsCount == 0)
                    {
                        m_statementReadyEvent.Reset();
                    }
                }
                return statement;
            }
        }

        /// <summary>
        /// Empties all slots and resets both positions and the count under the lock; used before a
        /// background run and after a canceled one.
        /// </summary>
        private void ClearParsedStatements()
        {
            lock (m_thisLock)
            {
                for (int i = 0; i < m_parsedStatements.Length; i++)
                {
                    m_parsedStatements[i] = null;
                }
                m_putPointer = 0;
                m_getPointer = 0;
                m_parsedStatementsCount = 0;
            }
        }

        /// <summary>
        /// Determines whether this parser is in specified state.
        /// </summary>
        /// <param name="inOptions">The tested state.</param>
        /// <returns>
        /// <c>true</c> if this parser is in specified state; otherwise, <c>false</c>.
        /// </returns>
        public bool IsInState(OptionStates inOptions)
        {
            // True only when every bit of inOptions is set in m_states: with TrimReductions and
            // SplitByStatement set, IsInState(SplitByStatement) is true,
            // IsInState(ParseInBackground) is false because bit 0x40 is missing, and None always
            // tests true.
            return ((m_states & inOptions) == inOptions);
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether space-like characters should be replaced with 
        /// spaces or kept as they are. Depending on this setting you may need to set the correct location 
        /// object when creatig the LexerInputBuffer object.
        /// If enabled, \t, \n, \r, vertical tab (char value 11), form feed (char value 12), non-breaking 
        /// space (char value 0xA0)
        /// </summary>
        public bool ReplaceSpecialCharsWithSpace
        {
            get { return m_tokenizer.ReplaceSpecialCharsWithSpace; }
            set { m_tokenizer.ReplaceSpecialCharsWithSpace = value; }
        }

        /// <summary>
        /// Adds the not trimmed token.
        /// </summary>
        /// <param name="symbolIndex">Index of the symbol.</param>
        public void DisableTrimForToken(int symbolIndex)
        {
            // Keeps TrimReductions from collapsing reductions to this nonterminal, so they produce
            // their own node; ResetTokenTrimList drops such additions.
            m_notTrimmedTokens.SetBit(symbolIndex);
        }

        /// <summary>
        /// Resets the token trim list.
        /// </summary>
        public void ResetTokenTrimList()
        {
            // Clears the set and, for MsSql grammars, excludes 2550 and 2485 again; the statement
            // splitting in ProcessReduction depends on 2485 being excluded.
            m_notTrimmedTokens.Clear();

            if (m_tokenizer.Grammar.GrammarType != GrammarType.MsSql)
            {
                return;
            }

            m_notTrimmedTokens.SetBit(2550); // UpdateStatistics
            m_notTrimmedTokens.SetBit(2485); //SqlSchemaCommand              
        }

        /// <summary>
        /// Nonterminal indexes whose recursive nodes EliminateRecursion leaves unflattened.
        /// </summary>
        private readonly BitSet m_notEliminatedTokens = new BitSet();

        /// <summary>
        /// Adds the not eliminated recursive token.
        /// </summary>
        /// <param name="symbolIndex">Index of the symbol.</param>
        public void DisableEliminatedRecursionForToken(int symbolIndex)
        {
            m_notEliminatedTokens.SetBit(symbolIndex);
        }

        /// <summary>
        /// Resets eliminated list.
        /// </summary>
        public void ResetTokenEliminatedRecursionList()
        {
            m_notEliminatedTokens.Clear();
        }

        /// <summary>
        /// Removes all left recursion of nonterminals.
        /// </summary>
        /// <param name="rootListToken">The root list token.</param>
        private static void EliminateRecursion(NonterminalToken rootListToken)
        {
            // Replaces the children of a recursive list node with the elements
            // TokenHelper.FindListTokens returns, so the node holds the list elements directly.
            List<Token> listTokens = TokenHelper.FindListTokens(rootListToken);

            rootListToken.Tokens.Clear(listTokens.Count);
            for (int i = 0; i < listTokens.Count; i++)
            {
                rootListToken.Tokens.Add(listTokens[i]);
            }
        }

        /// <summary>
        /// Executes dispose operation.
        /// </summary>        
        public void Dispose()
        {
            // Closes the synchronisation events and disposes the tokenizer given to the
            // constructor, which the parser treats as its own.
            if (m_allowedParsingEvent != null)
            {
                m_allowedParsingEvent.Close();
            }
            if (m_statementReadyEvent != null)
            {
                m_statementReadyEvent.Close();
            }

            if (m_statementReadyEvent != null)
            {
                m_statementReadyEvent.Close();
            }
            if (m_tokenizer != null)
            {
                m_tokenizer.Dispose();
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// An LR state with any action for one of these two symbols marks the entry where
        /// DetectRestorePoint restarts a statement.
        /// </summary>
        private static readonly int[] s_recoveryStatements = new int[]{2478 /*SqlSchema*/, 2271 /*SqlScript*/};
    }
}

/*
 * Runs SQL Server refactorings in two ways and returns the resulting script, prefixed by an
 * optional comment that lists summaries and warnings. Text refactorings register refactor objects
 * under numeric keys in m_refactors, then RunRefactoring parses the text statement by statement
 * and walks each parse tree, either inline from the parser's statement callback or through a
 * ThreadHelper when multi-CPU is on, rebuilding the text in m_refactoredText. Object refactorings
 * (renames, signature changes, table restructuring) let a helper rewrite a copy of the metadata,
 * after which SynchronizeWithDependencies compares the original and changed scripting in a diff
 * project and returns its synchronization script. Most operations call RefactorPrepare first (some
 * only after their checks) to clear the warnings, summaries and dependencies the previous call
 * left for the caller to read. Input errors go through ProcessError, whose default handler throws
 * RefactoringException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Text;
using System.Threading;
using System.Globalization;
using SelsaRen.Common.Formatting.Exceptions;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Exceptions;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Refactoring.Refactors.AliasGenerator;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ExpandWildcards;
using SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables;
using SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames;
using SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames.ScriptLoader;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.DefaultValues;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.TypesValidation;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using ArgumentException = SelsaRen.Common.GrammarParser.Exceptions.InvalidArgumentException;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.CollectionAdapters;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Db.Databases;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Types;
using Warning = SelsaRen.Common.Refactoring.Types.Warning;
using Summary = SelsaRen.Common.Refactoring.Types.Summary;
using Location = SelsaRen.Common.Refactoring.Types.Location;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;
using SqlDataType = SelsaRen.Common.Formatting.Refactoring.Types.SqlDataType;
using StringHelper = SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper;

namespace SelsaRen.Common.Formatting.Refactoring
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    using Scripting = SelsaRen.Common.Scripting.Scripting;

    /// <summary>
    /// SQL Server objects refactorings
    /// </summary>
    public sealed class Refactoring : IDisposable
    {
        internal delegate void AddWarningDelegate(string warning, SqlObject sqlObject);
        /// <summary>
        /// Signature of the handler that RunRefactoring uses to join per-statement results after a
        /// multi-CPU run. The shorter RunRefactoring overload supplies ProcessStatementResults for
        /// it, while FindUnusedParametersAndVariable passes its helper's own method.
        /// </summary>
        private delegate void ProcessStatementResultsDelegate(List<StatementResult> statementResults);

        /// <summary>
        /// Represents the method that will to perform error handling logic
        /// </summary>
        /// <param name="errorMessage">Error message</param>
        public delegate void ProcessRefactoringError(String errorMessage);


        /// <summary>
        /// Backing field of UseMultiCPU. It decides whether statements are refactored inline from
        /// the parser's statement callback or queued to a ThreadHelper, and whether
        /// InitializeScriptObjectsLoaders merges the loaders into m_refactors or leaves them to
        /// LoadScriptObjects.
        /// </summary>
        private bool m_useMultiCpu;
        /// <summary>
        /// Passed to every refactor and helper created in this class; ProgressInfo and
        /// IsUseInternalLogger forward their values to it, so its settings apply to all of them.
        /// </summary>
        private readonly FormattingLogger m_logger = new FormattingLogger();
        /// <summary>
        /// Longest name accepted by the checks in this class. Each check compares with
        /// greater-than, so a 128-character name passes and a 129-character name is refused.
        /// </summary>
        internal const int MAX_NAME_LENGTH = 128;
        /// <summary>
        /// Wraps the scripting passed to the constructor and supplies the server version, name
        /// comparison, object lookup and scripting used by validation, by CreateCombinedHelper and
        /// by SynchronizeWithDependencies.
        /// </summary>
        private readonly MetadataHelper m_metadataHelper;
        private readonly TimerHelper m_timerHelper = new TimerHelper();
        private IProgressInfo m_progressInfo;
        private RefactorOutputOptions m_outputOptions;
        /// <summary>
        /// Output buffer for text refactorings. RunRefactoring creates a new one for each run; in
        /// single-thread mode StatementActionRefactorHandler appends to it statement by statement,
        /// and in multi-CPU mode ProcessStatementResults appends the joined results after all tasks
        /// finish.
        /// </summary>
        private System.Text.StringBuilder m_refactoredText;
        /// <summary>
        /// Starts as ProcessErrorDefault, which throws RefactoringException. With no other handler
        /// assigned, a failed check aborts the public call by exception, and the empty or null
        /// result written after each InternalProcessError call is only returned when a handler that
        /// does not throw is set.
        /// </summary>
        private ProcessRefactoringError m_processError = ProcessErrorDefault;
        /// <summary>
        /// Set by SynchronizeWithDependencies from the source scripting, so the additional-script
        /// callbacks invoked by the catalog during synchronization format with that provider.
        /// </summary>
        private IScriptFormatProvider m_formatProvider;
        /// <summary>
        /// Messages from background statement tasks that failed. Initialize replaces the list on
        /// every run; ProcessRefactorStatementTask adds to it under a lock because the tasks run on
        /// worker threads.
        /// </summary>
        private List<string> m_backgroundErrors;
        /// <summary>
        /// Filled by OnParserErrorAction only while that method is the parser's ErrorAction. Each
        /// operation creates the list before running and sets it back to null afterwards, so the
        /// handler must not be assigned outside that window.
        /// </summary>
        private List<SyntaxError> m_parserErrors;
        /// <summary>
        /// Live list behind the Warnings property. RefactorPrepare clears it, and checks, parser
        /// errors, background errors, helpers and the diff project add to it.
        /// </summary>
        private readonly List<Warning> m_warnings;
        /// <summary>
        /// Summary captions shown in the output comment. SynchronizeWithDependencies rebuilds this
        /// list from the diff project and puts earlier entries back by their TopOrder.
        /// </summary>
        private List<Summary> m_summaries;
        /// <summary>
        /// Refactors for the current text operation; RunRefactors asks it for those that apply to
        /// each parse-tree token. Each text operation clears it and registers its own entries, so
        /// entries never carry over from one call to the next.
        /// </summary>
        private readonly RefactorEntryList m_refactors = new RefactorEntryList();
        /// <summary>
        /// Script-object loaders built by InitializeScriptObjectsLoaders. In single-thread runs
        /// they are copied into m_refactors and run during the same tree walk; in multi-CPU runs
        /// LoadScriptObjects runs them as the background loader task.
        /// </summary>
        readonly RefactorEntryList m_loaders = new RefactorEntryList();
        /// <summary>
        /// Shared by every refactor during a run and replaced by Initialize at the start of each
        /// one; in multi-CPU runs it also holds the ThreadHelper, because refactors receive this
        /// context in RunFormat.
        /// </summary>
        private GlobalRefactorContext m_globalRefactorContext = new GlobalRefactorContext();
        /// <summary>
        /// Per-run tracker that Initialize recreates. CreateCombinedHelper asks it which database
        /// is in use and which variables are in scope at a token's location.
        /// </summary>
        private ScriptObjectsHandler m_scriptObjectsHandler;
        /// <summary>
        /// Objects the last synchronization needs besides the master objects, kept in creation
        /// order. SynchronizeWithDependencies clears and refills it, and Dependencies exposes it
        /// read-only.
        /// </summary>
        private readonly List<ISqlObject> m_dependencies = new List<ISqlObject>();
        /// <summary>
        /// Parser for one run only. InitializeParser creates it when null, and the finally block of
        /// RunRefactoring sets it back to null, so handlers assigned between those two calls apply
        /// to that run alone.
        /// </summary>
        private Parser m_parser;
        /// <summary>
        /// Extra scripts set by SplitTable and AddAssociativeTable just before synchronization. The
        /// catalog callbacks AddAdditionalScriptsToStart and AddAdditionalScriptsToEnd emit them
        /// once and then set the fields to null.
        /// </summary>
        private List<ScriptItem> m_startAdditionalScripts;
        private List<ScriptItem> m_endAdditionalScripts;

        /// <summary>
        /// Initializes a new instance of the <see cref="Refactoring"/> class with a default Scripting object.
        /// </summary>
        [CLSCompliant(false)]
        public Refactoring(IScripting scripting)
        {
            // The argument is converted with an as-cast, so an IScripting that is not a Scripting
            // instance reaches MetadataHelper as null.
            m_metadataHelper = new MetadataHelper(scripting as Scripting);
            m_warnings = new List<Warning>();
            // All output options are on by default. This includes IncludeSummaryInScript, so
            // results carry the summary and warning comment unless the caller changes
            // OutputOptions.
            m_outputOptions = RefactorOutputOptions.All;
            m_summaries = new List<Summary>();
        }

        #region Rpoperties

        /// <summary>
        /// Gets or sets the IProgressInfo object which is used for logging format or background formatting progress.
        /// </summary>
        /// <value>The progress info.</value>
        [CLSCompliant(false)]
        public IProgressInfo ProgressInfo
        {
            get { return m_progressInfo; }
            set
            {
                m_progressInfo = value;
                // Keeps the internal logger reporting to the same progress object that
                // InitializeParser, RunRefactoring and Log use.
                m_logger.ProgressInfo = m_progressInfo;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is use internal logger.
        /// </summary>
        /// <value>
        ///  <c>true</c> if logger is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsUseInternalLogger
        {
            get { return m_logger.IsEnabled; }
            set { m_logger.IsEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether use multi cpu for refactoring or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if use multi cpu; otherwise, <c>false</c>.
        /// </value>
        public bool UseMultiCPU
        {
            get { return m_useMultiCpu; }
            set { m_useMultiCpu = value; }
        }

        /// <summary>
        /// Get unread only collection of warnings- readonly
        /// </summary>
        public ReadOnlyCollection<Warning> Warnings
        {
            get
            {
                // Each call wraps the live list in a new read-only view, so a collection the
                // caller keeps shows later additions and is emptied by the next RefactorPrepare.
                return m_warnings.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets or sets the process refactoring error.
        /// </summary>
        /// <value>
        /// The process refactoring error.
        /// </value>
        public ProcessRefactoringError ProcessError
        {
            // Setting this to null silences error reporting: InternalProcessError then does
            // nothing, and each check simply returns its empty, null or false result without a
            // message.
            get { return m_processError; }
            set { m_processError = value; }
        }

        /// <summary>
        /// Gets or sets the output options.
        /// </summary>
        /// <value>The output options.</value>
        public RefactorOutputOptions OutputOptions
        {
            // This class reads only the IncludeSummaryInScript flag, in GetSummariesInfoAsComment;
            // the refactoring helpers also receive the value when they are created.
            get { return m_outputOptions; }
            set { m_outputOptions = value; }
        }

        /// <summary>
        /// Gets the dependencies.
        /// </summary>
        /// <value>The dependencies.</value>
        [CLSCompliant(false)]
        public ReadOnlyCollection<ISqlObject> Dependencies
        {
            get
            {
                // Holds only the dependencies of the most recent synchronization, because
                // SynchronizeWithDependencies clears the list at entry as well as RefactorPrepare.
                return m_dependencies.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the summaries.
        /// </summary>
        /// <value>The summaries.</value>
        public ReadOnlyCollection<Summary> Summaries
        {
            get
            {
                // Rebuilt by each synchronization. In QualifyObjectNames and the other text
                // operations it is not printed, because they request a warnings-only comment.
                return m_summaries.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets or sets the get scripter handler.
        /// </summary>
        /// <value>The get scripter handler.</value>
        [CLSCompliant(false)]
        public GetScripterHandler GetScripterHandler { get; set; }
        #endregion

        /// <summary>
        /// Replace column names with full path column names, sample: 
        /// SELECT column, column2 
        /// FROM table JOIN table2 ON table.id = table2.table_id
        /// 
        /// will be replaced with
        /// 
        /// SELECT table.column, table2.column2 
        /// FROM table JOIN table2 ON table.id = table2.table_id
        /// 
        /// </summary>
        /// <param name="sourceText">String to be replaced</param>
        /// <returns>Replaced source text with full path column names</returns>
        public string QualifyObjectNames(string sourceText)
        {
            // Clears the previous call's results and then m_refactors, so only the entries
            // registered below take part in this run.
            RefactorPrepare();
            m_refactors.Clear();

            // Called before any qualifier is registered, so in single-thread mode the loaders come
            // first in m_refactors. ExpandWildcards calls it after registering its expanders
            // instead.
            InitializeScriptObjectsLoaders();

            // One refactor instance can serve several keys. Entries that share an instance share
            // any state it keeps for the whole run, across all statements.
            QualifyNameTable qnt = new QualifyNameTable(m_logger);
            m_refactors.Add(new RefactorEntry(2002, qnt));
            m_refactors.Add(new RefactorEntry(1739, qnt));

            m_refactors.Add(new RefactorEntry(2702, new QualifyNameTruncate(m_logger)));
            m_refactors.Add(new RefactorEntry(1665, new QualifyNameAlterAuthorization(m_logger)));
            m_refactors.Add(new RefactorEntry(1983, new QualifyNameCreateSchema(m_logger)));
            m_refactors.Add(new RefactorEntry(1715, new QualifyNameAlterSchema(m_logger)));
            m_refactors.Add(new RefactorEntry(1711, new QualifyNameAlterResourceGovernor(m_logger)));
            m_refactors.Add(new RefactorEntry(2001, new QualifyNameCreateSynonym(m_logger)));

            // The queue qualifier is registered under two keys, like the table qualifier above;
            // the index, trigger and permission qualifiers below follow the same pattern with
            // their own key lists.
            QualifyNameQueue qnq = new QualifyNameQueue(m_logger);
            m_refactors.Add(new RefactorEntry(1975, qnq));
            m_refactors.Add(new RefactorEntry(1707, qnq));

            m_refactors.Add(new RefactorEntry(1704, new QualifyNameAlterProcedure(m_logger)));

            QualifyNameCreateRuleDefault qnrud = new QualifyNameCreateRuleDefault(m_logger);
            m_refactors.Add(new RefactorEntry(1982, qnrud));
            m_refactors.Add(new RefactorEntry(1941, qnrud));

            QualifyNameFulltextIndex qnfi = new QualifyNameFulltextIndex(m_logger);
            m_refactors.Add(new RefactorEntry(1955, qnfi));
            m_refactors.Add(new RefactorEntry(1693, qnfi));

            // The index qualifier is registered under four keys, the most of any single instance
            // in this method apart from the select-statement qualifier further down.
            QualifyNameCreateIndex qnci = new QualifyNameCreateIndex(m_logger);
            m_refactors.Add(new RefactorEntry(1959, qnci));
            m_refactors.Add(new RefactorEntry(1998, qnci));
            m_refactors.Add(new RefactorEntry(2007, qnci));
            m_refactors.Add(new RefactorEntry(1930, qnci));
            m_refactors.Add(new RefactorEntry(1697, new QualifyNameAlterIndex(m_logger)));

            QualifyNameEnableDisableTrigger qnedt = new QualifyNameEnableDisableTrigger(m_logger);
            m_refactors.Add(new RefactorEntry(2158, qnedt));
            m_refactors.Add(new RefactorEntry(2134, qnedt));

            QualifyNameDmlTrigger qndt = new QualifyNameDmlTrigger(m_logger);
            m_refactors.Add(new RefactorEntry(1942, qndt));
            m_refactors.Add(new RefactorEntry(1681, qndt));

            m_refactors.Add(new RefactorEntry(1999, new QualifyNameCreateStatistics(m_logger)));
            m_refactors.Add(new RefactorEntry(2714, new QualifyNameUpdateStatistics(m_logger)));

            // One instance serves three keys here; the numbers are only matched against tokens
            // through m_refactors and are not interpreted anywhere in this class.
            QualifyNameGrantRevokeDeny qngrd = new QualifyNameGrantRevokeDeny(m_logger);
            m_refactors.Add(new RefactorEntry(2283, qngrd));
            m_refactors.Add(new RefactorEntry(2547, qngrd));
            m_refactors.Add(new RefactorEntry(2132, qngrd));

            m_refactors.Add(new RefactorEntry(2155, new QualifyNameDropTrigger(m_logger)));
            m_refactors.Add(new RefactorEntry(2153, new QualifyNameDrop(m_logger)));
            m_refactors.Add(new RefactorEntry(1647, new QualifyNameAddSignature(m_logger)));
            m_refactors.Add(new RefactorEntry(2152, new QualifyNameDropSignature(m_logger)));
            m_refactors.Add(new RefactorEntry(2205, new QualifyNameExecute(m_logger)));

            m_refactors.Add(new RefactorEntry(2674, new QualifyNameTableSource(m_logger)));
            m_refactors.Add(new RefactorEntry(2476, new QualifyNameQualifiedFunction(m_logger)));

            m_refactors.Add(new RefactorEntry(2338, new QualifyNameIntoClauseInSelect(m_logger)));

            // The select-statement qualifier is registered under six keys, two of which are also
            // used by the wildcard expander in ExpandWildcards.
            QualifyNameSelectStatement qns = new QualifyNameSelectStatement(m_logger);
            m_refactors.Add(new RefactorEntry(2568, qns));
            m_refactors.Add(new RefactorEntry(2741, qns)); 
            m_refactors.Add(new RefactorEntry(2131, qns));
            m_refactors.Add(new RefactorEntry(2713, qns));
            m_refactors.Add(new RefactorEntry(2370, qns)); 
            m_refactors.Add(new RefactorEntry(2330, qns));

            // The trigger wildcard expander uses the same two keys as the trigger qualifier above,
            // and the table-variable expander is registered as well, so qualifying names also
            // expands wildcards in those places.
            ExpandWildcardsInTrigger ewit = new ExpandWildcardsInTrigger(m_logger);
            m_refactors.Add(new RefactorEntry(1942, ewit));
            m_refactors.Add(new RefactorEntry(1681, ewit));
            ExpandWildcardsInDeclareTableVariable ewidtv = new ExpandWildcardsInDeclareTableVariable(m_logger);
            m_refactors.Add(new RefactorEntry(2270, ewidtv));

            m_refactors.Add(new RefactorEntry(2328, new QualifyNameTableDestination(m_logger)));
            m_refactors.Add(new RefactorEntry(2435, new QualifyNameOutputClause(m_logger)));
            QualifyNameReferences qnr = new QualifyNameReferences(m_logger);
            m_refactors.Add(new RefactorEntry(1898, qnr));
            m_refactors.Add(new RefactorEntry(2659, qnr));
            m_refactors.Add(new RefactorEntry(2595, new QualifyNameSetStatement(m_logger)));
            m_refactors.Add(new RefactorEntry(2387, new QualifyNameNextValueFor(m_logger)));
            

            // In multi-CPU mode each statement goes through ProcessRefactorStatementTask with
            // LoadScriptObjects as the loader task; in single-thread mode
            // StatementActionRefactorHandler runs inline. Either way the rebuilt text ends up in
            // m_refactoredText.
            RunRefactoring(sourceText, m_useMultiCpu, ProcessRefactorStatementTask, StatementActionRefactorHandler, LoadScriptObjects);

            // true limits the leading comment to warnings. If RunRefactoring caught a
            // RefactoringException, the buffer holds only the text appended before it.
            return RefactorPostProcess(m_refactoredText.ToString(), true);
        }

        ///<summary>
        /// <para>
        /// Expand wildcards
        /// </para>
        /// <para>
        /// Text replacement sample: * -&gt; t.*, s.* 
        /// </para>
        /// </summary>
        /// <param name="sourceText">Text to process</param>
        /// <returns>Format result</returns>
        public string ExpandWildcards(string sourceText)
        {
            RefactorPrepare();
            m_refactors.Clear();

            // The select expander is registered under two keys; the trigger and table-variable
            // expanders that follow are new instances, separate from any created by
            // QualifyObjectNames.
            ExpandWildcardsInSelect ewis = new ExpandWildcardsInSelect(m_logger);
            m_refactors.Add(new RefactorEntry(2568, ewis));
            m_refactors.Add(new RefactorEntry(2741, ewis));

            ExpandWildcardsInTrigger ewit = new ExpandWildcardsInTrigger(m_logger);
            m_refactors.Add(new RefactorEntry(1942, ewit));
            m_refactors.Add(new RefactorEntry(1681, ewit));

            ExpandWildcardsInDeclareTableVariable ewidtv = new ExpandWildcardsInDeclareTableVariable(m_logger);
            m_refactors.Add(new RefactorEntry(2270, ewidtv));

            // Added after the expanders, so in single-thread mode the loaders follow them in
            // m_refactors, the reverse of the order in QualifyObjectNames.
            InitializeScriptObjectsLoaders();

            // Same run as in QualifyObjectNames: threaded tasks or the inline handler, with
            // LoadScriptObjects as the background loader.
            RunRefactoring(sourceText, m_useMultiCpu, ProcessRefactorStatementTask, StatementActionRefactorHandler, LoadScriptObjects);

            return RefactorPostProcess(m_refactoredText.ToString(), true);
        }

        /// <summary>
        /// Encapsulate selected statement or expression into view 
        /// </summary>
        /// <param name="encapsulateRefactoringParameters">Encapsulate view refactoring parameters</param>
        /// <returns>Create View script</returns>
        public string EncapsulateView(EncapsulateRefactoringParameters encapsulateRefactoringParameters)
        {
            if (encapsulateRefactoringParameters == null)
            {
                throw new ArgumentNullException("encapsulateRefactoringParameters");
            }

            RefactorPrepare();

            // A selection whose begin equals its end is refused before the name checks.
            // EncapsulateInlineTableFunction checks the name lengths first, so the two methods can
            // report different errors for the same input.
            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(encapsulateRefactoringParameters.EndSelection) == 0)
            {
                InternalProcessError(Resource.WARNINGNOTSELECTSCRIPT);
                return string.Empty;
            }

            // Schema and name must not exceed MAX_NAME_LENGTH; each failure goes through
            // InternalProcessError and returns an empty script if the handler does not throw.
            if (encapsulateRefactoringParameters.Schema.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.SCHEMA_NAME_IS_TOO_LONG, encapsulateRefactoringParameters.Schema);
                return string.Empty;
            }

            if (encapsulateRefactoringParameters.Name.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.OBJECT_NAME_IS_TOO_LONG, encapsulateRefactoringParameters.Name);
                return string.Empty;
            }

            // A backwards selection is swapped inside the parameters object itself, so after this
            // call the caller's object holds begin before end.
            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(encapsulateRefactoringParameters.EndSelection) > 0)
            {
                Location temp = encapsulateRefactoringParameters.BeginSelection;
                encapsulateRefactoringParameters.BeginSelection = encapsulateRefactoringParameters.EndSelection;
                encapsulateRefactoringParameters.EndSelection = temp;
            }

            //Create placeholder for new object
            ObjectName viewName = new ObjectName { Name = encapsulateRefactoringParameters.Name, SchemaName = encapsulateRefactoringParameters.Schema };
            viewName.SetNeedQuote();

            var result = new StringBuilder();

            //Initialize parser
            InitializeParser();

            // Assigned after InitializeParser has created the parser. Initialize inside
            // RunRefactoring calls InitializeParser again, which returns early, so this handler
            // stays in place for the run.
            m_parser.ErrorAction = OnParserErrorAction;

            //Create refactor helper for encapsulate refactoring
            EncapsulateRefactoringHelper refactorHelper = new EncapsulateRefactoringHelper(encapsulateRefactoringParameters.BeginSelection, encapsulateRefactoringParameters.EndSelection, m_metadataHelper, m_parser, encapsulateRefactoringParameters.Source, AddWarning, m_processError);
            //Storage for parser errors
            m_parserErrors = new List<SyntaxError>();

            // Single-threaded with no task handler: the helper's statement handler receives every
            // parsed statement, using the parser instance passed to it above, which RunRefactoring
            // discards when it finishes.
            RunRefactoring(encapsulateRefactoringParameters.Source, false, null, refactorHelper.StatementActionEncapsulateRefactorHandler);

            // ParserWarning entries that RunRefactoring added for parse errors are removed and
            // replaced by ones built from the errors OnParserErrorAction collected, each with High
            // severity. m_parserErrors is then released.
            m_warnings.RemoveAll(IsParserWarning);
            foreach (SyntaxError syntaxError in m_parserErrors)
                m_warnings.Add(new ParserWarning(syntaxError, syntaxError.ToString(), Warning.MessageSeverity.High));
            m_parserErrors = null;


            // After this call the code reads the replace offsets, ReplaceType, ColumnList and
            // IsSchemaBinding from the helper. A negative offset means no replaceable range was
            // found, and only the comment is returned.
            refactorHelper.GetEncapsulateViewInfo(m_logger);

            //Check that it is possible to replace text
            if (refactorHelper.BeginReplaceText < 0 || refactorHelper.EndReplaceText < 0)
                return RefactorPostProcess(string.Empty, true);

            var garbageBeginning = new StringBuilder();

            //Write the new object
            result.Append(garbageBeginning);
            // Output shape: CREATE VIEW with the name, an optional WITH SCHEMABINDING line, AS,
            // the selected text and GO, each line ended with CRLF.
            result.AppendFormat("CREATE VIEW {0}\r\n", viewName.GetText());
            // write with schemabinding
            if (refactorHelper.IsSchemaBinding)
            {
                result.Append("WITH SCHEMABINDING\r\n");
            }

            result.Append("AS\r\n");

            // Copies the replace range from the unchanged source. With BeginReplaceText 10 and
            // EndReplaceText 40 this takes 30 characters from offset 10, and trailing carriage
            // returns are then trimmed.
            string replacedText = encapsulateRefactoringParameters.Source.Substring(refactorHelper.BeginReplaceText, refactorHelper.EndReplaceText - refactorHelper.BeginReplaceText).TrimEnd('\r');
            result.AppendFormat("{0}\r\nGO", replacedText);

            //Check if user want to replace selected text with created view
            if (encapsulateRefactoringParameters.ModifySource)
            {
                //modify source
                var modifySource = new StringBuilder(encapsulateRefactoringParameters.Source);

                // Deletes the same range from a copy of the source, then inserts the replacement
                // at its start so the rest of the script stays where it was.
                modifySource.Remove(refactorHelper.BeginReplaceText, refactorHelper.EndReplaceText - refactorHelper.BeginReplaceText);
                string replacedString = string.Empty;

                // Only the two select shapes produce replacement text; any other ReplaceType
                // leaves replacedString empty, so the range is only removed, apart from a possible
                // single space.
                switch (refactorHelper.ReplaceType)
                {
                    case EncapsulateRefactoringHelper.ReplaceTypes.SelectStatement:
                        replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT {1} FROM {0}", viewName.GetText(), refactorHelper.ColumnList);
                        break;
                    case EncapsulateRefactoringHelper.ReplaceTypes.SelectStatementWithParenthesis:
                        replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, "(SELECT {1} FROM {0})", viewName.GetText(), refactorHelper.ColumnList);
                        break;
                }

                // When the helper sets this flag the inserted text starts with one space, for
                // example " SELECT cols FROM name".
                if (refactorHelper.NeedSpaceBeforeReplaceText)
                {
                    replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, " {0}", replacedString);
                }
                modifySource.Insert(refactorHelper.BeginReplaceText, replacedString);
                // The changed script is written back into the parameters object; the returned
                // string holds only the CREATE VIEW script and its comment.
                encapsulateRefactoringParameters.Source = modifySource.ToString();
            }


            return RefactorPostProcess(result.ToString(), true);
        }

        /// <summary>
        /// Encapsulate selected statement or expression into inline table valued function 
        /// </summary>
        /// <param name="encapsulateRefactoringParameters">Encapsulate view refactoring parameters</param>
        /// <returns>Create CreateInlineTableFunction script</returns>
        public string EncapsulateInlineTableFunction(EncapsulateRefactoringParameters encapsulateRefactoringParameters)
        {
            if (encapsulateRefactoringParameters == null)
            {
                throw new ArgumentNullException("encapsulateRefactoringParameters");
            }

            RefactorPrepare();

            // Name lengths are checked before the empty-selection check here, unlike in
            // EncapsulateView.
            if (encapsulateRefactoringParameters.Schema.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.SCHEMA_NAME_IS_TOO_LONG, encapsulateRefactoringParameters.Schema);
                return string.Empty;
            }

            if (encapsulateRefactoringParameters.Name.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.OBJECT_NAME_IS_TOO_LONG, encapsulateRefactoringParameters.Name);
                return string.Empty;
            }

            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(encapsulateRefactoringParameters.EndSelection) == 0)
            {
                InternalProcessError(Resource.WARNINGNOTSELECTSCRIPT);
                return string.Empty;
            }

            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(encapsulateRefactoringParameters.EndSelection) > 0)
            {
                Location temp = encapsulateRefactoringParameters.BeginSelection;
                encapsulateRefactoringParameters.BeginSelection = encapsulateRefactoringParameters.EndSelection;
                encapsulateRefactoringParameters.EndSelection = temp;
            }

            //Create placeholder for new object
            ObjectName viewName = new ObjectName { Name = encapsulateRefactoringParameters.Name, SchemaName = encapsulateRefactoringParameters.Schema };
            viewName.SetNeedQuote();

            var result = new StringBuilder();

            //Initialize parser
            InitializeParser();

            m_parser.ErrorAction = OnParserErrorAction;

            //Create refactor helper for encapsulate refactoring
            EncapsulateRefactoringHelper refactorHelper = new EncapsulateRefactoringHelper(encapsulateRefactoringParameters.BeginSelection, encapsulateRefactoringParameters.EndSelection, m_metadataHelper, m_parser, encapsulateRefactoringParameters.Source, AddWarning, m_processError);
            //Storage for parser errors
            m_parserErrors = new List<SyntaxError>();

            // Same single-threaded pass as EncapsulateView, collecting parser errors through
            // OnParserErrorAction.
            RunRefactoring(encapsulateRefactoringParameters.Source, false, null, refactorHelper.StatementActionEncapsulateRefactorHandler);
            
            m_warnings.RemoveAll(IsParserWarning);
            foreach (SyntaxError syntaxError in m_parserErrors)
                m_warnings.Add(new ParserWarning(syntaxError, syntaxError.ToString(), Warning.MessageSeverity.High));
            m_parserErrors = null;

            // Table-function variant of the info step; its VariableUsages and DeclareVariables
            // drive the parameter list below.
            refactorHelper.GetEncapsulateTableFuncInfo(m_logger);

            //Check that it is possible to replace text
            if (refactorHelper.BeginReplaceText < 0 || refactorHelper.EndReplaceText < 0)
                return RefactorPostProcess(string.Empty, true);

            var garbageBeginning = new StringBuilder();
            var variableList = new StringBuilder();

            // With two or more variables every parameter goes on its own line, and the header adds
            // a CRLF after the name and before the closing parenthesis.
            var isDelimLines = refactorHelper.VariableUsages.Count > 1;

            //Write variable list
            foreach (UsageVariable iterVariable in refactorHelper.VariableUsages)
            {
                // The separator precedes every item except the first. For two variables the list
                // becomes CRLF, @a with its type, comma and space, CRLF, @b with its type.
                if (variableList.Length > 0)
                {
                    variableList.Append(", ");
                }
                if (isDelimLines)
                {
                    variableList.AppendLine();
                }
                variableList.Append(iterVariable.Name);

                // Looks up the variable's declaration in the script; a variable with no
                // declaration found becomes a SQL_VARIANT parameter.
                var dec = refactorHelper.DeclareVariables.FindItem(iterVariable) as DeclareVariable;
                if (dec != null)
                {
                    // Table-typed parameters need Sql2008 or later. On older versions the whole
                    // call fails with DataException, which is thrown directly and not sent through
                    // ProcessError.
                    if (dec.IsTableVariable && (int)m_metadataHelper.ServerVersion < (int)ServerVersion.Sql2008)
                    {
                        throw new DataException(String.Format(CultureInfo.InvariantCulture, "Not valid use table type for {0} server", m_metadataHelper.ServerVersion));
                    }

                    variableList.Append(dec.Type);
                    if (dec.IsTableVariable)
                    {
                        // When a table variable has a type script, that script is emitted before
                        // the function followed by GO and a blank line, and only then is READONLY
                        // added to the parameter.
                        if (!string.IsNullOrEmpty(dec.TableTypeScript))
                        {
                            garbageBeginning.AppendLine(dec.TableTypeScript);
                            garbageBeginning.AppendLine("GO");
                            garbageBeginning.AppendLine();
                            variableList.AppendFormat(CultureInfo.InvariantCulture, " READONLY");
                        }

                    }
                }
                else
                {
                    variableList.Append(" SQL_VARIANT");
                }
                // Variables the selected code modifies are declared OUTPUT.
                if (iterVariable.IsModified)
                {
                    variableList.Append(" OUTPUT");
                }
            }

            //Write the new object
            result.Append(garbageBeginning);
            // {2} is CRLF for multi-line lists. A single parameter stays on the header line with
            // the name, followed by RETURNS TABLE on the next line.
            result.AppendFormat("CREATE FUNCTION {0}{2}({1}{2})\r\nRETURNS TABLE\r\n", viewName.GetText(), variableList, (isDelimLines ? "\r\n" : string.Empty));
            // write with schemabinding
            if (refactorHelper.IsSchemaBinding)
            {
                result.Append("WITH SCHEMABINDING\r\n");
            }

            // The selected text follows RETURN directly, and the function ends with GO.
            result.Append("AS\r\nRETURN ");

            string replacedText = encapsulateRefactoringParameters.Source.Substring(refactorHelper.BeginReplaceText, refactorHelper.EndReplaceText - refactorHelper.BeginReplaceText).TrimEnd('\r');
            result.AppendFormat("{0}\r\nGO", replacedText);

            //Check if user want to replace selected text with created view
            if (encapsulateRefactoringParameters.ModifySource)
            {
                //modify source
                var modifySource = new StringBuilder(encapsulateRefactoringParameters.Source);

                modifySource.Remove(refactorHelper.BeginReplaceText, refactorHelper.EndReplaceText - refactorHelper.BeginReplaceText);
                string replacedString = string.Empty;

                // Call-site arguments are rebuilt as names only, plus OUTPUT where modified, each
                // followed by ", "; the last two characters are then cut, so "@a, @b, " becomes
                // "@a, @b".
                variableList = new StringBuilder();

                //Write variable list
                foreach (UsageVariable iterVariable in refactorHelper.VariableUsages)
                {
                    variableList.Append(iterVariable.Name);
                    if (iterVariable.IsModified)
                    {
                        variableList.Append(" OUTPUT");
                    }
                    variableList.Append(", ");
                }

                if (variableList.Length > 0)
                {
                    variableList.Remove(variableList.Length - 2, 2);
                }

                // ExecuteStatement gives EXECUTE with the name and arguments, ExecuteFunction
                // gives name(args), and the select shapes give SELECT ColumnList FROM name(args),
                // bare or in parentheses; any other type leaves the replacement empty.
                switch (refactorHelper.ReplaceType)
                {
                    case EncapsulateRefactoringHelper.ReplaceTypes.ExecuteStatement:
                        replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, "EXECUTE {0} {1}", viewName.GetText(), variableList);
                        break;
                    case EncapsulateRefactoringHelper.ReplaceTypes.ExecuteFunction:
                        replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}({1})", viewName.GetText(), variableList);
                        break;
                    case EncapsulateRefactoringHelper.ReplaceTypes.SelectStatement:
                        replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT {2} FROM {0}({1})", viewName.GetText(), variableList, refactorHelper.ColumnList);
                        break;
                    case EncapsulateRefactoringHelper.ReplaceTypes.SelectStatementWithParenthesis:
                        replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, "(SELECT {2} FROM {0}({1}))", viewName.GetText(), variableList, refactorHelper.ColumnList);
                        break;
                }

                if (refactorHelper.NeedSpaceBeforeReplaceText)
                {
                    replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, " {0}", replacedString);
                }
                modifySource.Insert(refactorHelper.BeginReplaceText, replacedString);
                // As in EncapsulateView, the changed script goes back into the parameters object
                // while the return value carries the CREATE FUNCTION script.
                encapsulateRefactoringParameters.Source = modifySource.ToString();
            }


            return RefactorPostProcess(result.ToString(), true);
        }

        /// <summary>
        /// Predicate for RemoveAll: matches any ParserWarning and leaves every other warning in
        /// place.
        /// </summary>
        static private bool IsParserWarning(Warning warning)
        {
            return warning is ParserWarning;
        }

        /// <summary>
        /// Encapsulate selected statement or expression into view 
        /// </summary>
        /// <param name="encapsulateRefactoringParameters">Encapsulate view refactoring parameters</param>
        /// <returns>Create View script</returns>
        public string EncapsulateInlineScalarFunction(EncapsulateRefactoringParameters encapsulateRefactoringParameters)
        {
            if (encapsulateRefactoringParameters == null)
            {
                throw new ArgumentNullException("encapsulateRefactoringParameters");
            }

            RefactorPrepare();

            // Checks run in the same order as in EncapsulateView: empty selection first, then
            // schema and name length.
            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(encapsulateRefactoringParameters.EndSelection) == 0)
            {
                InternalProcessError(Resource.WARNINGNOTSELECTSCRIPT);
                return string.Empty;
            }

            if (encapsulateRefactoringParameters.Schema.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.SCHEMA_NAME_IS_TOO_LONG, encapsulateRefactoringParameters.Schema);
                return string.Empty;
            }

            if (encapsulateRefactoringParameters.Name.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.OBJECT_NAME_IS_TOO_LONG, encapsulateRefactoringParameters.Name);
                return string.Empty;
            }

            //Create placeholder for new object
            ObjectName viewName = new ObjectName { Name = encapsulateRefactoringParameters.Name, SchemaName = encapsulateRefactoringParameters.Schema };
            viewName.SetNeedQuote();

            // The swap happens after the name object is built, but still changes the caller's
            // parameters object.
            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(encapsulateRefactoringParameters.EndSelection) > 0)
            {
                Location temp = encapsulateRefactoringParameters.BeginSelection;
                encapsulateRefactoringParameters.BeginSelection = encapsulateRefactoringParameters.EndSelection;
                encapsulateRefactoringParameters.EndSelection = temp;
            }

            var result = new StringBuilder();

            //Initialize parser
            InitializeParser();

            m_parser.ErrorAction = OnParserErrorAction;

            //Create refactor helper for encapsulate refactoring
            EncapsulateRefactoringHelper refactorHelper = new EncapsulateRefactoringHelper(encapsulateRefactoringParameters.BeginSelection, encapsulateRefactoringParameters.EndSelection, m_metadataHelper, m_parser, encapsulateRefactoringParameters.Source, AddWarning, m_processError);
            //Storage for parser errors
            m_parserErrors = new List<SyntaxError>();

            // Same single-threaded pass as the other encapsulations.
            RunRefactoring(encapsulateRefactoringParameters.Source, false, null, refactorHelper.StatementActionEncapsulateRefactorHandler);

            m_warnings.RemoveAll(IsParserWarning);
            foreach (SyntaxError syntaxError in m_parserErrors)
                m_warnings.Add(new ParserWarning(syntaxError, syntaxError.ToString(), Warning.MessageSeverity.High));
            m_parserErrors = null;


            // true selects the scalar-function variant of the info step;
            // EncapsulateStoredProcedure calls the same method with false.
            refactorHelper.GetEncapsulateInfo(m_logger, true);

            //Check that it is possible to replace text
            if (refactorHelper.BeginReplaceText < 0 || refactorHelper.EndReplaceText < 0)
                return RefactorPostProcess(string.Empty, true);

            var garbageBeginning = new StringBuilder();
            var variableList = new StringBuilder();

            // Line breaks follow the same two-or-more rule as the table function.
            var isDelimLines = refactorHelper.VariableUsages.Count > 1;

            //Write variable list
            foreach (UsageVariable iterVariable in refactorHelper.VariableUsages)
            {
                // Here every item is followed by ", " and the last two characters are cut after
                // the loop. Two variables give CRLF, @a with type, comma and space, CRLF, @b with
                // type; OUTPUT is never added.
                if (isDelimLines)
                {
                    variableList.AppendLine();
                }
                variableList.Append(iterVariable.Name);

                var dec = refactorHelper.DeclareVariables.FindItem(iterVariable) as DeclareVariable;
                if (dec != null)
                {
                    if (dec.IsTableVariable && (int)m_metadataHelper.ServerVersion < (int)ServerVersion.Sql2008)
                    {
                        throw new DataException(String.Format(CultureInfo.InvariantCulture, "Not valid use table type for {0} server", m_metadataHelper.ServerVersion));
                    }
                    variableList.Append(dec.Type);
                    if (dec.IsTableVariable)
                    {
                        if (!string.IsNullOrEmpty(dec.TableTypeScript))
                        {
                            garbageBeginning.AppendLine(dec.TableTypeScript);
                            garbageBeginning.AppendLine("GO");
                            garbageBeginning.AppendLine();
                            variableList.AppendFormat(CultureInfo.InvariantCulture, " READONLY");
                        }

                    }
                }
                else
                {
                    variableList.Append(" SQL_VARIANT");
                }
                variableList.Append(", ");
            }
            if (variableList.Length > 0)
            {
                variableList.Remove(variableList.Length - 2, 2);
            }

            //Write the new object
            result.Append(garbageBeginning);
            // The function always returns SQL_VARIANT and wraps its body in BEGIN and END.
            result.AppendFormat(CultureInfo.InvariantCulture, "CREATE FUNCTION {0}{2}({1}{2})\r\nRETURNS {3}\r\nAS\r\nBEGIN\r\n", viewName.GetText(), variableList, (isDelimLines ? "\r\n" : string.Empty), "SQL_VARIANT");


            // Text extracted with false is placed in the body ahead of RETURN; nothing is added
            // when it is empty.
            string garbageInExpressionInclude = refactorHelper.ExtractReplacedText(encapsulateRefactoringParameters.Source, false);
            if (!string.IsNullOrEmpty(garbageInExpressionInclude))
            {
                result.AppendFormat(!string.IsNullOrEmpty(garbageInExpressionInclude) ? "{0}\r\n" : string.Empty, garbageInExpressionInclude);
            }

            string replacedText = refactorHelper.ExtractReturnStatement(encapsulateRefactoringParameters.Source);

            // An empty extracted expression becomes RETURN 0.
            result.AppendFormat("RETURN {0};\r\nEND\r\nGO", string.IsNullOrEmpty(replacedText) ? "0" : replacedText);

            //Check if user want to replace selected text with created view
            if (encapsulateRefactoringParameters.ModifySource)
            {
                //modify source
                var modifySource = new StringBuilder(encapsulateRefactoringParameters.Source);

                modifySource.Remove(refactorHelper.BeginReplaceText, refactorHelper.EndReplaceText - refactorHelper.BeginReplaceText);

                string replacedString = string.Empty;

                // Arguments at the call site are names only, without OUTPUT, joined by ", ".
                variableList = new StringBuilder();

                //Write variable list
                foreach (UsageVariable iterVariable in refactorHelper.VariableUsages)
                {
                    variableList.Append(iterVariable.Name);
                    variableList.Append(", ");
                }

                if (variableList.Length > 0)
                {
                    variableList.Remove(variableList.Length - 2, 2);
                }

                // Expression encapsulation always takes the plain call form, whatever ReplaceType
                // holds; a type matched by none of these branches leaves the replacement empty.
                if (refactorHelper.ReplaceType == EncapsulateRefactoringHelper.ReplaceTypes.ExecuteFunction
                    || refactorHelper.IsExpressionScalarEncapsulation)
                {
                    replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}({1})", viewName.GetText(), variableList);
                }
                else if (refactorHelper.ReplaceType == EncapsulateRefactoringHelper.ReplaceTypes.SelectStatement)
                {
                    replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT {0}({1})", viewName.GetText(), variableList);
                }
                else if (refactorHelper.ReplaceType == EncapsulateRefactoringHelper.ReplaceTypes.SetVariableValue)
                {
                    // The call's result is assigned to the variable the original SET statement
                    // targeted, taken from SetVariable.
                    replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, "SET {0} = {1}({2})", refactorHelper.SetVariable.Name, viewName.GetText(), variableList);
                }

                if (refactorHelper.NeedSpaceBeforeReplaceText)
                {
                    replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, " {0}", replacedString);
                }
                modifySource.Insert(refactorHelper.BeginReplaceText, replacedString);
                encapsulateRefactoringParameters.Source = modifySource.ToString();
            }

            return RefactorPostProcess(result.ToString(), true);
        }

        /// <summary>
        /// Applies the introduce variable.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="beginSelection">The begin selection.</param>
        /// <param name="endSelection">The end selection.</param>
        /// <param name="variableName">Name of the variable.</param>
        /// <returns></returns>
        public string IntroduceVariable(string source, Location beginSelection, Location endSelection,
            string variableName)
        {
            // Null checks throw ArgumentNullException directly; the checks after RefactorPrepare
            // go through ProcessError instead.
            if (beginSelection == null)
            {
                throw new ArgumentNullException("beginSelection");
            }
            if (variableName == null)
            {
                throw new ArgumentNullException("variableName");
            }

            RefactorPrepare();

            if (beginSelection.CompareTo(endSelection) == 0)
            {
                InternalProcessError(Resource.WARNINGNOTSELECTSCRIPT);
                return string.Empty;
            }
            // badchar is filled by the validity check but not used in this error message.
            char? badchar;
            if (!StringHelper.IsValidVariable(variableName, out badchar))
            {
                InternalProcessError(Resource.ERROR_INCORECT_VARIABLE_NAME, variableName);
                return string.Empty;
            }
            if (variableName.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.VARIABLE_NAME_IS_TOO_LONG, variableName);
                return string.Empty;
            }

            // The swap only changes the local parameters; the caller's Location variables keep
            // their values.
            if (beginSelection.CompareTo(endSelection) > 0)
            {
                Location temp = beginSelection;
                beginSelection = endSelection;
                endSelection = temp;
            }

            // Edits are made on a copy of the source; ExtractReplacedText below still reads the
            // original string.
            StringBuilder result = new StringBuilder(source);

            //Initialize parser
            InitializeParser();

            // No ErrorAction is assigned in this operation, so parse errors reach the warnings
            // only through RunRefactoring.
            EncapsulateRefactoringHelper refactorHelper = new EncapsulateRefactoringHelper(beginSelection, endSelection, m_metadataHelper, m_parser, source, AddWarning, m_processError);
            RunRefactoring(source, false, null, refactorHelper.StatementActionEncapsulateRefactorHandler);
            // After this call the code reads the replace range, InsertSetPosition,
            // FirstModifiedStatementPosition and the garbage texts from the helper.
            refactorHelper.GetEncapsulateInfoForIntroduceVariable(m_logger);

            //Check that it is possible to replace text
            if (refactorHelper.BeginReplaceText < 0 || refactorHelper.EndReplaceText < 0)
                return RefactorPostProcess(result.ToString(), true);

            // The selected expression is replaced in place by the variable name.
            result.Remove(refactorHelper.BeginReplaceText, refactorHelper.EndReplaceText - refactorHelper.BeginReplaceText);
            string modedVariableName = variableName;
            if (refactorHelper.NeedSpaceBeforeReplaceText)
            {
                modedVariableName = String.Format(System.Globalization.CultureInfo.InvariantCulture, " {0}", modedVariableName);
            }
            result.Insert(refactorHelper.BeginReplaceText, modedVariableName);
            string garbageBeforeFirstModifiedStatement = refactorHelper.GarbagesBeforeModifiedStatement;
            // When the SET belongs at the first modified statement, SET and DECLARE are both
            // inserted at that offset; DECLARE goes in second and so lands in front, giving
            // "DECLARE @v SQL_VARIANT;" then "SET @v = expr;", each prefixed with the preceding
            // garbage text.
            if (refactorHelper.InsertSetPosition == refactorHelper.FirstModifiedStatementPosition)
            {
                result.Insert(refactorHelper.FirstModifiedStatementPosition, String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}SET {1} = {2};\r\n", garbageBeforeFirstModifiedStatement, variableName, refactorHelper.ExtractReplacedText(source, true)));
                result.Insert(refactorHelper.FirstModifiedStatementPosition, String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}DECLARE {1} {2};\r\n", garbageBeforeFirstModifiedStatement, variableName, "SQL_VARIANT"));
            }
            else
            {
                // Otherwise "@v = expr," plus GarbagesAfterSetStatement is inserted at
                // InsertSetPosition first, and only the DECLARE is inserted at the first modified
                // statement.
                result.Insert(refactorHelper.InsertSetPosition, String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} = {1},{2}", variableName, refactorHelper.ExtractReplacedText(source, true), refactorHelper.GarbagesAfterSetStatement));
                result.Insert(refactorHelper.FirstModifiedStatementPosition, String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}DECLARE {1} {2};\r\n", garbageBeforeFirstModifiedStatement, variableName, "SQL_VARIANT"));
            }
            // A name that is already declared only adds a warning; the edited text is still
            // returned.
            if (refactorHelper.DeclareVariables.Contains(variableName))
            {
                AddWarning(String.Format(System.Globalization.CultureInfo.InvariantCulture, Resource.WARNING_VARIABLE_ALREADY_DECLARED, variableName), null);
            }
            return RefactorPostProcess(result.ToString(), true);
        }
        #region Find Unused Parameters And Unused Variables

        /// <summary>
        /// Return unused variables and parameters
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>Unused variable and parameter list</returns>
        public ReadOnlyCollection<SyntaxError> FindUnusedParametersAndVariable(string source)
        {
            RefactorPrepare();
            //Initialize parser
            InitializeParser();

            // Parser errors are collected so they can head the returned list.
            m_parser.ErrorAction = OnParserErrorAction;

            FindUnusedVariableHelper findUnusedVariableHelper = new FindUnusedVariableHelper(m_metadataHelper, m_logger);
            //Storage for parser errors
            m_parserErrors = new List<SyntaxError>();

            // The helper supplies its own task, statement handler and results handler, so
            // m_refactors plays no part in this run.
            RunRefactoring(source, m_useMultiCpu, findUnusedVariableHelper.ProcessTask, findUnusedVariableHelper.StatementActionHandler, findUnusedVariableHelper.ProcessTaskResults);

            // Copied before m_parserErrors is released.
            List<SyntaxError> result = new List<SyntaxError>(m_parserErrors);
            m_parserErrors = null;

            // for single thread.
            if (!m_useMultiCpu)
            {
                // RunRefactoring joins task results only in multi-CPU runs, so on the
                // single-threaded path the helper's TaskResults are passed to the same method
                // here.
                findUnusedVariableHelper.ProcessTaskResults(findUnusedVariableHelper.TaskResults);
            }

            // The helper's findings follow the parser errors in the returned list.
            result.AddRange(findUnusedVariableHelper.Errors);

            return result.AsReadOnly();
        }

        #endregion

        /// <summary>
        /// Converts the parser's begin and end locations to highlighting Location objects.
        /// m_parserErrors must not be null while this handler is assigned; each operation that
        /// assigns it creates the list first.
        /// </summary>
        private void OnParserErrorAction(ParserState action, LRState currentState, SelsaRen.Common.GrammarParser.Location beginLocation, SelsaRen.Common.GrammarParser.Location endLocation, string errorMessage)
        {
            SyntaxError syntaxError = new SyntaxError(errorMessage, new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(beginLocation),
                                        new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(endLocation));
            m_parserErrors.Add(syntaxError);
        }

        /// <summary>
        /// Encapsulate selected statement or expression into stored procedure 
        /// </summary>
        /// <param name="encapsulateRefactoringParameters">Encapsulate view refactoring parameters</param>
        /// <returns>Create Stored Procedure script</returns>
        public string EncapsulateStoredProcedure(EncapsulateRefactoringParameters encapsulateRefactoringParameters)
        {
            if (encapsulateRefactoringParameters == null)
            {
                throw new ArgumentNullException("encapsulateRefactoringParameters");
            }

            RefactorPrepare();

            // Same checks as EncapsulateInlineScalarFunction: empty selection, then schema and
            // name length, then the swap.
            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(encapsulateRefactoringParameters.EndSelection) == 0)
            {
                InternalProcessError(Resource.WARNINGNOTSELECTSCRIPT);
                return string.Empty;
            }

            if (encapsulateRefactoringParameters.Schema.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.SCHEMA_NAME_IS_TOO_LONG, encapsulateRefactoringParameters.Schema);
                return string.Empty;
            }

            if (encapsulateRefactoringParameters.Name.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.OBJECT_NAME_IS_TOO_LONG, encapsulateRefactoringParameters.Name);
                return string.Empty;
            }

            //Create placeholder for new object
            ObjectName viewName = new ObjectName { Name = encapsulateRefactoringParameters.Name, SchemaName = encapsulateRefactoringParameters.Schema };
            viewName.SetNeedQuote();

            if (encapsulateRefactoringParameters.BeginSelection.CompareTo(encapsulateRefactoringParameters.EndSelection) > 0)
            {
                Location temp = encapsulateRefactoringParameters.BeginSelection;
                encapsulateRefactoringParameters.BeginSelection = encapsulateRefactoringParameters.EndSelection;
                encapsulateRefactoringParameters.EndSelection = temp;
            }

            var result = new StringBuilder();
            //Initialize parser
            InitializeParser();
            m_parser.ErrorAction = OnParserErrorAction;

            //Create refactor helper for encapsulate refactoring
            EncapsulateRefactoringHelper refactorHelper = new EncapsulateRefactoringHelper(encapsulateRefactoringParameters.BeginSelection, encapsulateRefactoringParameters.EndSelection, m_metadataHelper, m_parser, encapsulateRefactoringParameters.Source, AddWarning, m_processError);
            //Storage for parser errors
            m_parserErrors = new List<SyntaxError>();

            RunRefactoring(encapsulateRefactoringParameters.Source, false, null, refactorHelper.StatementActionEncapsulateRefactorHandler);
            
            m_warnings.RemoveAll(IsParserWarning);
            foreach (SyntaxError syntaxError in m_parserErrors)
                m_warnings.Add(new ParserWarning(syntaxError, syntaxError.ToString(), Warning.MessageSeverity.High));
            m_parserErrors = null;

            // false selects the stored-procedure variant of the info step.
            refactorHelper.GetEncapsulateInfo(m_logger, false);

            //Check that it is possible to replace text
            if (refactorHelper.BeginReplaceText < 0 || refactorHelper.EndReplaceText < 0)
                return RefactorPostProcess(string.Empty, true);

            var garbageBeginning = new StringBuilder();
            var variableList = new StringBuilder();
            // Parameters are built as in the table function: ", " before every item after the
            // first, CRLF before each when there are two or more, OUTPUT on modified variables.
            var isDelimLines = refactorHelper.VariableUsages.Count > 1;

            //Write variable list
            foreach (UsageVariable iterVariable in refactorHelper.VariableUsages)
            {
                if (variableList.Length > 0)
                {
                    variableList.Append(", ");
                }
                if (isDelimLines)
                {
                    variableList.AppendLine();
                }
                variableList.Append(iterVariable.Name);

                DeclareVariable declareVariable = refactorHelper.DeclareVariables.FindItem(iterVariable) as DeclareVariable;
                if (declareVariable != null)
                {
                    // Table-typed parameters on servers before Sql2008 end the call with
                    // DataException.
                    if (declareVariable.IsTableVariable && (int)m_metadataHelper.ServerVersion < (int)ServerVersion.Sql2008)
                    {
                        throw new DataException(String.Format(CultureInfo.InvariantCulture, "Not valid use table type for {0} server", m_metadataHelper.ServerVersion));
                    }
                    variableList.Append(declareVariable.Type);
                    if (declareVariable.IsTableVariable)
                    {
                        if (!string.IsNullOrEmpty(declareVariable.TableTypeScript))
                        {
                            garbageBeginning.AppendLine(declareVariable.TableTypeScript);
                            garbageBeginning.AppendLine("GO");
                            garbageBeginning.AppendLine();
                            variableList.AppendFormat(CultureInfo.InvariantCulture, " READONLY");
                        }
                    }
                }
                else
                {
                    variableList.Append(" SQL_VARIANT");
                }
                if (iterVariable.IsModified)
                {
                    variableList.Append(" OUTPUT");
                }
            }
            result.Append(garbageBeginning);

            // separate is CRLF for multi-line lists. With no variables the parentheses are left
            // out, giving CREATE PROCEDURE, the name, then AS.
            string separate = isDelimLines == true ? "\r\n" : string.Empty;
            string variableListText = variableList.Length == 0 ? string.Empty : String.Format(System.Globalization.CultureInfo.InvariantCulture, "({0}{1})", variableList, separate);

            result.AppendFormat("CREATE PROCEDURE {0}{1}{2}\r\nAS\r\nBEGIN\r\n", viewName.GetText(), separate, variableListText);
            // The body is the selection extracted with true, placed between BEGIN and END and
            // followed by GO.
            result.AppendFormat("{0}\r\nEND\r\nGO", refactorHelper.ExtractReplacedText(encapsulateRefactoringParameters.Source, true));

            //Check if user want to replace selected text with created view
            if (encapsulateRefactoringParameters.ModifySource)
            {
                //modify source
                var modifySource = new StringBuilder(encapsulateRefactoringParameters.Source);

                modifySource.Remove(refactorHelper.BeginReplaceText, refactorHelper.EndReplaceText - refactorHelper.BeginReplaceText);

                string replacedString = string.Empty;

                // Call arguments are names joined by ", ", with OUTPUT on the modified ones.
                variableList = new StringBuilder();
                //Write variable list
                foreach (UsageVariable iterVariable in refactorHelper.VariableUsages)
                {
                    if (variableList.Length > 0)
                    {
                        variableList.Append(", ");
                    }
                    variableList.Append(iterVariable.Name);
                    if (iterVariable.IsModified)
                    {
                        variableList.Append(" OUTPUT");
                    }
                }

                // Only ExecuteStatement produces call text; any other type leaves it empty.
                switch (refactorHelper.ReplaceType)
                {
                    case EncapsulateRefactoringHelper.ReplaceTypes.ExecuteStatement:
                        replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, "EXECUTE {0} {1}", viewName.GetText(), variableList);
                        break;
                }

                if (refactorHelper.NeedSpaceBeforeReplaceText)
                {
                    replacedString = String.Format(System.Globalization.CultureInfo.InvariantCulture, " {0}", replacedString);
                }
                modifySource.Replace(modifySource.ToString(), replacedString + ";");
                encapsulateRefactoringParameters.Source = modifySource.ToString();
            }
            else
            {
                // Without ModifySource, Source is overwritten with SelectedTextFromQuery.
                var query = new StringBuilder(encapsulateRefactoringParameters.SelectedTextFromQuery);
                encapsulateRefactoringParameters.Source = query.ToString();
            }

            return RefactorPostProcess(result.ToString(), true);
        }


        /// <summary>
        /// Renames the column and use smart refactoring in any dependencies with this column
        ///</summary>
        ///<param name="column">The column to rename </param>
        ///<param name="newName">New column name</param>
        /// <returns>Formatted result string</returns>
        [CLSCompliant(false)]
        public string SmartRenameColumn(SqlColumn column, string newName)
        {
            // newName's length is checked before the column is validated, and all checks run
            // before RefactorPrepare, so an early failure leaves the previous call's warnings in
            // place.
            if (newName == null)
            {
                throw new ArgumentNullException("newName");
            }
            if (newName.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.COLUMN_NAME_IS_TOO_LONG, newName);
                return string.Empty;
            }

            if (column == null)
            {
                throw new ArgumentNullException("column");
            }

            if (column.Parent == null)
            {
                InternalProcessError(Resource.RENAMECOLUMNNULLPARENT);
                return string.Empty;
            }
            // && binds tighter than ||: the parent must be a view or a table, and a table type
            // object is refused even when it is also one of those.
            if (!(column.Parent is SqlView) && !(column.Parent is SqlTable) || column.Parent is Sql2008TableTypeObject)
            {
                InternalProcessError(Resource.RENAMECOLUMNBADPARENTTYPE);
                return string.Empty;
            }
            if (column.Parent.IsSystemObject)
            {
                InternalProcessError(Resource.RENAMECOLUMNSYSTEMPARENT);
                return string.Empty;
            }

            // Only the empty string can reach this test, since null was rejected at the start.
            if (string.IsNullOrEmpty(newName))
            {
                InternalProcessError(Resource.RENAMECOLUMNEMPTYNAME);
                return string.Empty;
            }
            // check for duplicate new name
            ITabledObject tabledObject = column.Parent as ITabledObject;
            // Any column whose name equals newName under the metadata helper's comparison blocks
            // the rename. This includes the column itself, so renaming to its current name is
            // refused.
            if (tabledObject != null)
            {
                foreach (SqlColumn iterColumn in tabledObject.Columns)
                {
                    if (m_metadataHelper.EqualsString(iterColumn.Name, newName))
                    {
                        InternalProcessError(Resource.RENAMECOLUMNALREADYEXISTS, newName);
                        return string.Empty;
                    }
                }
            }

            // File tables are refused.
            Sql2012Table table = column.Parent as Sql2012Table;
            if (table != null && table.IsFileTable)
            {
                //SQL Server 2012 disable whatever related to table file
                InternalProcessError(Resource.ERROR_RENAME_COLUMN_FILE_TABLE);
                return string.Empty;
            }

            // oldName keeps the unquoted text of the new name, while newName gets square-bracket
            // quoting when NeedQuoteSqlName asks for it; the helper receives both forms.
            string oldName = newName;
            if (StringHelper.NeedQuoteSqlName(newName))
            {
                newName = StringHelper.QuoteString(newName, StringHelper.QuoteType.SquareBracket);
            }

            // Results are cleared only once every check has passed.
            RefactorPrepare();
            // The helper is disposed when the block ends, after the final script has been built.
            using (SmartRenameColumnHelper refactorHelper = new SmartRenameColumnHelper(column, newName, oldName, m_metadataHelper, m_progressInfo, m_logger, m_outputOptions))
            {
                StringBuilder result = new StringBuilder();

                List<SqlCommentedObject> objectsCollection = new List<SqlCommentedObject>();
                // Every SqlCommentedObject in the scripting is handed to the thread helper, which
                // runs ProcessTextObject on each one, in parallel when multi-CPU is on.
                foreach (SqlObject obj in refactorHelper.MetadataHelper.Scripting.Objects)
                {
                    if (obj is SqlCommentedObject)
                    {
                        objectsCollection.Add((SqlCommentedObject)obj);
                    }
                }
                RefactorThreadHelper refactorThreadHelper = new RefactorThreadHelper(refactorHelper, objectsCollection, refactorHelper.ProcessTextObject, m_useMultiCpu);
                refactorThreadHelper.Start();

                // Table expressions are scanned on this thread while the text objects are
                // processed.
                foreach (SqlTable iterTable in refactorHelper.MetadataHelper.Scripting.Tables)
                {
                    refactorHelper.ObjectFoundInExpressions(iterTable);
                }
                // Must finish before the sub-objects and the column itself are changed.
                refactorThreadHelper.WaitFinishRefactors();

                refactorHelper.ProcessSubObjects();

                refactorHelper.RenameSourceColumn();

                // The column's parent is the master object for the synchronization script.
                result.Append(GenerateRenameFinalScript(column.Parent, refactorHelper));

                m_warnings.AddRange(refactorHelper.RefactorMessages);

                // The one-argument RefactorPostProcess is used, so the comment contains summaries
                // as well as warnings.
                return RefactorPostProcess(result.ToString());
            }
        }

        /// <summary>
        /// Changes a function or stored procedure signature using smart refactoring - 
        /// parameters are renamed in definition already created and all objects
        /// reference this parameters like callers, return clause etc.
        /// </summary>
        /// <param name="obj">Procedure or function </param>
        /// <param name="parameters">List of new parameters</param>
        /// <returns>Formatted result string</returns>
        [CLSCompliant(false)]
        public string ChangeSignature(SqlObject obj, IList<Parameter> parameters)
        {
            // Results are cleared before any check, unlike SmartRenameColumn.
            RefactorPrepare();


            bool isFunc = obj is SqlFunction;
            bool isProc = obj is SqlProcedure;
            if (obj == null)
            {
                InternalProcessError(Resource.ERROR_CHANGE_SIGNATURE_NULL_OBJECT);
                return null;
            }
            if (!isFunc && !isProc)
            {
                InternalProcessError(Resource.ERROR_CHANGE_SIGNATURE_WRONG_OBJECT_TYPE, obj.Name);
                return null;
            }
            if (parameters == null)
            {
                InternalProcessError(Resource.ERROR_CHANGE_SIGNATURE_NULL_PARAMETERES);
                return null;
            }

            // Both dictionaries compare names case-insensitively, so @Param and @param count as
            // the same name.
            Dictionary<string, string> paramNames = new Dictionary<string, string>(StringHelper.CaseInsensitiveStringComparer);
            Dictionary<string, string> origParams = new Dictionary<string, string>(StringHelper.CaseInsensitiveStringComparer);

            foreach (Parameter newParam in parameters)
            {
                bool hasType = false;
                // AddedParameter entries always go through type validation and must carry a
                // default value.
                bool newparam = newParam is AddedParameter;
                if (newParam.Name == null)
                {
                    InternalProcessError(Resource.ERROR_NULL_PARAMETER_NAME);
                    return null;
                }

                char? badchar;
                if (!StringHelper.IsValidVariable(newParam.Name, out badchar))
                {
                    // '%' is used in the message when badchar is null.
                    InternalProcessError(Resource.RENAMEPARAMETERBADNAME, newParam.Name, badchar ?? '%');
                    return null;
                }

                if (newParam.Name.Length > MAX_NAME_LENGTH)
                {
                    InternalProcessError(Resource.PARAMETER_NAME_IS_TOO_LONG, newParam.Name);
                    return null;
                }
                // Type validation runs for new parameters and for parameters whose type changed;
                // hasType then keeps DetectParameterType from running for them.
                if (newparam || newParam.IsTypeChanged)
                {
                    hasType = true;
                    // new param
                    if (string.IsNullOrEmpty(newParam.ParameterType))
                    {
                        InternalProcessError(Resource.ERROR_EMPTY_PARAMETER_TYPE, newParam.Name);
                        return null;
                    }

                    SqlDataType typeDef;
                    try
                    {
                        // ArgumentException is the alias for the grammar parser's
                        // InvalidArgumentException, so only that exception is turned into an error
                        // message here.
                        typeDef = SqlDataType.GetSqlDataType(newParam.ParameterType);
                    }
                    catch (ArgumentException)
                    {
                        InternalProcessError(Resource.ERROR_CANT_PARSE_TYPE_DEFINITION, newParam.Name, newParam.ParameterType);
                        return null;
                    }

                    if (typeDef != null)
                    {
                        {      // check if the type exists, and qualify names in default valuye
                            // A schema-scoped routine gives its schema name to the type as
                            // DefaultSchemaName before the existence check.
                            ISql2005SchemaScopedObject b = obj as ISql2005SchemaScopedObject;
                            if (b != null)
                                typeDef.DefaultSchemaName = b.SchemaName;
                        }
                        if (!TypesValidationHelper.IsDataTypeExist(typeDef, m_metadataHelper, newParam))
                        {
                            InternalProcessError(Resource.ERROR_TYPE_DOESNT_EXIST, newParam.ParameterType);
                            return null;
                        }

                        // A non-null result from QuoteExpressionIfNeed replaces the default value
                        // in the caller's Parameter object.
                        if (!string.IsNullOrEmpty(newParam.DefaultValue))
                        {
                            string newDefaultValue = TypesValidationHelper.QuoteExpressionIfNeed(typeDef, newParam.DefaultValue,
                                                                                      m_metadataHelper);
                            if (newDefaultValue != null)
                            {
                                newParam.DefaultValue = newDefaultValue;
                            }
                        }
                    }
                }
                // New parameters and changed defaults need a non-empty default value.
                if (newparam || newParam.IsDefaultValueChanged)
                {
                    if (string.IsNullOrEmpty(newParam.DefaultValue))
                    {
                        InternalProcessError(Resource.ERROR_NOT_SET_DEFAULT_VALUE, newParam.Name);
                        return null;
                    }
                }
                // Parameters whose type was not validated above go through DetectParameterType
                // instead.
                if (!hasType)
                {
                    DetectParameterType(obj, newParam);
                }
                // Output parameters are refused for functions. For procedures, text, ntext and
                // image outputs are dropped with a High warning unless the procedure is CLR, and
                // table-typed outputs are always dropped.
                if (newParam.IsOutput)
                {
                    if (isFunc)
                    {
                        InternalProcessError(Resource.ERROR_CANNOT_USE_OUTPUT_PARAMETERS_IN_FUNCTIONS, newParam.Name);
                        return null;
                    }
                    bool isClr = obj is Sql2005CLRProcedure;
                    switch (newParam.DataType)
                    {
                        case Parameter.ParameterDataType.Text:
                        case Parameter.ParameterDataType.NText:
                        case Parameter.ParameterDataType.Image:
                            if (isClr)
                                break;
                            m_warnings.Add(new Warning(string.Format(CultureInfo.InvariantCulture, Resource.WARNING_OUTPUT_IGNORED_FOR_PARAMETER, newParam.Name), Warning.MessageSeverity.High));
                            newParam.IsOutput = false;
                            break;
                        case Parameter.ParameterDataType.TableType:
                            m_warnings.Add(new Warning(string.Format(CultureInfo.InvariantCulture, Resource.WARNING_OUTPUT_IGNORED_FOR_TABLE_VALUED_PARAMETER, newParam.Name), Warning.MessageSeverity.High));
                            newParam.IsOutput = false;

                            break;
                    }
                }

                // A repeated new name is refused when it is met; the first of two equal names has
                // already passed.
                if (paramNames.ContainsKey(newParam.Name))
                {
                    InternalProcessError(Resource.ERROR_PARAMETER_ALREADY_EXISTS, newParam.Name);
                    return null;
                }
                // Each original parameter can be mapped only once and must belong to obj itself.
                if (newParam.OriginalParameter != null)
                {
                    if (origParams.ContainsKey(newParam.OriginalName))
                    {
                        InternalProcessError(Resource.ERROR_DUPLICATE_ORIGINAL_PARAMETER, newParam.OriginalName);
                        return null;
                    }
                    if (newParam.OriginalParameter.Parent != obj)
                    {
                        InternalProcessError(Resource.ERROR_DUPLICATE_ORIGINAL_PARAERROR_OTHER_OBJECT_PARAMETER, newParam.Name);
                        return null;
                    }
                    origParams.Add(newParam.OriginalName, newParam.OriginalName);
                }
                paramNames.Add(newParam.Name, newParam.Name);
            }

            List<SqlParameter> curParams = null;

            //check if something changed at all
            ISqlCommentedObject d = obj as ISqlCommentedObject;
            // Current parameters come from ISqlCommentedObject or, failing that,
            // ISql2005ModuleObject; an object of neither kind leaves curParams null, which skips
            // the no-change test.
            ColumnsCollection colection = null;
            if (d != null)
                colection = d.Parameters;
            else
            {
                ISql2005ModuleObject e = obj as ISql2005ModuleObject;
                if (e != null)
                {
                    colection = e.Parameters;
                }
            }
            if (colection != null)
            {
                curParams = new List<SqlParameter>();
                foreach (SqlParameter param in colection)
                {
                    curParams.Add(param);
                }
            }

            // No change means the same count and, at every index, the same name, type definition
            // and default under ordinal string comparison. For example, (@a int) passed unchanged
            // reaches the last index and is refused. With zero parameters on both sides the loop
            // never runs, so nothing is refused.
            if (curParams != null && curParams.Count == parameters.Count)
            {
                for (int i = 0; i < curParams.Count; i++)
                {
                    if (curParams[i].Name != parameters[i].Name
                        || curParams[i].TypeDefinition != parameters[i].ParameterType
                        || curParams[i].DefaultValue != parameters[i].DefaultValue)
                        break;
                    if (i == curParams.Count - 1)
                    {
                        InternalProcessError(Resource.NOCHANGESINPARAMETERS);
                        return null;
                    }
                }
            }



            // The signature pairs the requested list with the current parameters, or with null
            // when they could not be read.
            Signature signature = new Signature(parameters, curParams);

            using (RefactorParameterHelper refactorHelper = new RefactorParameterHelper(obj, signature, m_metadataHelper, m_progressInfo, m_logger, m_outputOptions))
            {

                // Checked inside the using block, so the helper is still disposed on this early
                // exit.
                if (refactorHelper.Parent == null)
                {
                    InternalProcessError(Resource.RENAMEPARAMETERNOTPARENT);
                    return null;

                }
                refactorHelper.FillObjectNameList(ObjectName.GetObjectName(obj));


                // The routine itself is left out of the threaded pass, because
                // ChangeSignatureForParent rewrites it on this thread.
                List<SqlCommentedObject> listCommentedObjects = new List<SqlCommentedObject>();
                foreach (SqlObject sqlObject in refactorHelper.MetadataHelper.Scripting.Objects)
                {
                    SqlCommentedObject commentedObject = sqlObject as SqlCommentedObject;
                    if (commentedObject != null && refactorHelper.Parent != commentedObject)
                    {
                        listCommentedObjects.Add(commentedObject);
                    }
                }

                RefactorThreadHelper refactorThreadHelper = new RefactorThreadHelper(refactorHelper, listCommentedObjects, refactorHelper.ChangeSignature, m_useMultiCpu);
                refactorThreadHelper.Start();

                refactorHelper.ChangeSignatureForParent(refactorHelper.Parent);

                foreach (SqlTable table in refactorHelper.MetadataHelper.Scripting.Tables)
                {
                    refactorHelper.ProcessInExpressions(table);
                }

                // After waiting, the scripting-level changes and then the extended properties are
                // processed, in that order.
                refactorThreadHelper.WaitFinishRefactors();

                refactorHelper.ChangeSignatureForScripting();

                // process extended properties
                refactorHelper.ChangeSignatureInExtendedProperties();

                m_warnings.AddRange(refactorHelper.RefactorMessages);
                // obj is the master object for synchronization.
                return RefactorPostProcess(GenerateRenameFinalScript(obj, refactorHelper));
            }
        }

        /// <summary>
        /// Only acts on parameters whose DataType is Other and that have type text. A type that
        /// fails to parse is ignored, and the existence check's result is discarded; the call
        /// receives the parameter itself.
        /// </summary>
        private void DetectParameterType(SqlObject obj, Parameter parameter)
        {
            if (parameter.DataType == Parameter.ParameterDataType.Other && !string.IsNullOrEmpty(parameter.ParameterType))
            {
                SqlDataType typeDef = null;
                try
                {
                    typeDef = SqlDataType.GetSqlDataType(parameter.ParameterType);
                }
                catch (ArgumentException)
                {
                }

                if (typeDef != null)
                {      // check if the type exists, and qualify names in default valuye
                    ISql2005SchemaScopedObject b = obj as ISql2005SchemaScopedObject;
                    if (b != null)
                        typeDef.DefaultSchemaName = b.SchemaName;
                    TypesValidationHelper.IsDataTypeExist(typeDef, m_metadataHelper, parameter);
                }
            }
        }

        /// <summary>
        /// Renames the object and use smart refactoring in any dependencies with this object
        /// </summary>
        /// <param name="obj">View or table to rename</param>
        /// <param name="schemaName">New schema name</param>
        /// <param name="newName">New name for the object</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public string SmartRename(SqlObject obj, string schemaName, string newName)
        {
            // Results are cleared before validation.
            RefactorPrepare();
            ObjectName objectName = new ObjectName { Name = newName, SchemaName = schemaName };
            objectName.SetNeedQuote();

            // Given operator precedence this reads: not a view, table, function or procedure, or a
            // table type object; either case is refused.
            if (obj is SqlView == false && obj is SqlTable == false && obj is SqlFunction == false
                && obj is SqlProcedure == false || obj is Sql2008TableTypeObject)
            {
                InternalProcessError(Resource.RENAMEOBJECTBADTYPE, objectName);
                return string.Empty;
            }
            if (string.IsNullOrEmpty(objectName.Name))
            {
                InternalProcessError(Resource.RENAMEOBJECTEMPTYNAME);
                return string.Empty;
            }
            if (objectName.Name.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.OBJECT_NAME_IS_TOO_LONG, objectName.Name);
                return string.Empty;
            }
            if (objectName.SchemaName.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.SCHEMA_NAME_IS_TOO_LONG, objectName.SchemaName);
                return string.Empty;
            }
            // Another object already holding the new name blocks the rename; finding obj itself
            // passes the check.
            ObjectItem item = m_metadataHelper.FindObject(objectName, SqlTypes.Object);
            if (item != null && item.Obj != obj)
            {
                InternalProcessError(Resource.OBJECTALREADYEXIST, objectName.ToString());
                return string.Empty;
            }

            SmartRenameHelper refactorHelper = new SmartRenameHelper(obj, objectName, m_metadataHelper, m_progressInfo, m_logger, m_outputOptions);

            StringBuilder result = new StringBuilder();


            List<SqlCommentedObject> objectsCollection = new List<SqlCommentedObject>();
            foreach (SqlObject sqlObject in refactorHelper.MetadataHelper.Scripting.Objects)
            {
                SqlCommentedObject commentedObject = sqlObject as SqlCommentedObject;
                if (commentedObject != null)
                {
                    objectsCollection.Add(commentedObject);
                }
            }
            // ProcessTextObject runs over every commented object, in parallel when multi-CPU is
            // on.
            RefactorThreadHelper refactorThreadHelper = new RefactorThreadHelper(refactorHelper, objectsCollection, refactorHelper.ProcessTextObject, m_useMultiCpu);
            refactorThreadHelper.Start();

            // Table and view expressions, and procedures named by queues, are handled on this
            // thread during the threaded text pass.
            foreach (SqlObject sqlObject in refactorHelper.MetadataHelper.Scripting.Tables)
            {
                refactorHelper.ProcessSubObjExpressions(sqlObject);
            }
            foreach (SqlObject sqlObject in refactorHelper.MetadataHelper.Scripting.Views)
            {
                refactorHelper.ProcessSubObjExpressions(sqlObject);
            }
            foreach (SqlObject queue in refactorHelper.MetadataHelper.Scripting.Queues)
            {
                refactorHelper.RenameProcedureInQueue(queue as Sql2005Queue);
            }

            refactorThreadHelper.WaitFinishRefactors();

            // Synonyms, the object itself and its extended properties are changed only after the
            // text pass has finished.
            refactorHelper.ProcessSynonyms();

            refactorHelper.RenameObject(m_processError);

            refactorHelper.RenameObjectInExtendedProperties();

            // Maps each original object to its renamed copy. For tables and views every helper
            // object is paired with the top object of the same Id, skipping those not found;
            // Dictionary.Add throws if two share an Id. Other kinds pair obj with helper.Obj.
            Dictionary<ISqlObject, ISqlObject> dictionary = new Dictionary<ISqlObject, ISqlObject>();
            if (obj is SqlView || obj is SqlTable)
            {
                foreach (SqlObject sqlObject in refactorHelper.Objects)
                {
                    SqlObject existObj = m_metadataHelper.Scripting.GetTopObjectById(sqlObject.Id);
                    if (existObj != null)
                        dictionary.Add(existObj, sqlObject);
                }
            }
            else
            {
                dictionary.Add(obj, refactorHelper.Obj);
            }

            // Passing the dictionary makes SynchronizeWithDependencies work on a cloned scripting
            // and pair old and new objects explicitly.
            string script = GenerateRenameFinalScript(refactorHelper, dictionary);
            result.Append(script);
            m_warnings.AddRange(refactorHelper.RefactorMessages);
            return RefactorPostProcess(result.ToString());
        }

        /// <summary>
        /// Adds a surrogate key column to an existing table and assigns IDENTITY attribute for the new column.
        /// Natural columns are given as input parameter.
        /// Alternate/secondary/unique keys created on natural columns are removed as they are not unique anymore. 
        /// Primary key constraints, foreign key constraints, indexes, triggers, SQL references in objects are droped and created back.
        /// Old primary key constraint is disabled and a new primary key is created on the SK column.
        /// Natural columns become UNIQUE.
        /// </summary>
        /// <param name="table">Target table to add SK column to.</param>
        /// <param name="naturalColumns">List of natural columns. Those columns become UNIQUE.</param>
        /// <param name="keyColumnName">Target table SK column. This will be created.</param>
        /// <returns>Formatted result script.</returns>
        [CLSCompliant(false)]
        public string AddSurrogateKey(SqlTable table, IEnumerable<SqlColumn> naturalColumns, string keyColumnName)
        {

            // Copied into a list once, because the checks and the helper walk it several times.
            List<SqlColumn> naturalColumnsList = new List<SqlColumn>(naturalColumns);

            RefactorPrepare();
            // Validation goes through IsAddSurrogateKeyValid here and the helper's IsNewColumnName
            // below.
            if (!IsAddSurrogateKeyValid(table, naturalColumnsList, keyColumnName))
            {
                return null;
            }

            AddSurrogateKeyHelper helper = AddSurrogateKeyHelper.CreateHelper(table, naturalColumnsList, keyColumnName,
                                                                        m_metadataHelper, m_progressInfo, m_logger,
                                                                        m_processError, m_outputOptions);
            // A null helper ends the call with null.
            if (helper == null)
                return null;

            if (!helper.IsNewColumnName(table, keyColumnName))
            {
                InternalProcessError(Resource.ADDSURROGATEEXISTCOLUMN, keyColumnName);
                return null;
            }

            // Decides the scope. When the natural columns are referenced, the table is rebuilt and
            // every commented object is reprocessed; otherwise only the table's own sub-objects
            // are updated.
            bool areNaturalColumnsReferenced = AddSurrogateKeyHelper.AreNaturalColumnsReferenced(table,
                                                                                    naturalColumnsList, m_metadataHelper);

            helper.AddSurrogateIdColumn(areNaturalColumnsReferenced);

            if (areNaturalColumnsReferenced)
            {
                helper.RefactorTable();
                List<SqlCommentedObject> objectsCollection = new List<SqlCommentedObject>();
                foreach (SqlObject obj in helper.MetadataHelper.Scripting.Objects)
                {
                    if (obj is SqlCommentedObject)
                    {
                        objectsCollection.Add((SqlCommentedObject)obj);
                    }
                }
                // Started and then waited on immediately; this thread does no other work in
                // between.
                RefactorThreadHelper refactorThreadHelper = new RefactorThreadHelper(helper, objectsCollection, helper.ProcessObject, m_useMultiCpu);
                refactorThreadHelper.Start();
                refactorThreadHelper.WaitFinishRefactors();
            }
            else
            {
                helper.ProcessMainTableSubObjectsColumns();
            }

            // table is the master object for the final script.
            string result = GenerateChangeTableFinalScript(table, helper);

            m_warnings.AddRange(helper.RefactorMessages);

            return RefactorPostProcess(result);
        }

        /// <summary>
        /// Checks if add surrogate key is posible with given parameter
        /// </summary>
        /// <param name="table">Target table</param>
        /// <param name="naturalColumns">List of natural columns</param>
        /// <param name="keyColumnName">New column name</param>
        /// <returns>result</returns>
        [CLSCompliant(false)]
        public bool CheckConditionsForAddSk(SqlTable table, IEnumerable<SqlColumn> naturalColumns, string keyColumnName)
        {
            // Same checks as AddSurrogateKey but without RefactorPrepare, so earlier warnings
            // stay. The column-name check uses ChangeTableStructureHelper's static IsNewColumnName
            // rather than a helper instance.
            List<SqlColumn> naturalColumnsList = new List<SqlColumn>(naturalColumns);

            if (!IsAddSurrogateKeyValid(table, naturalColumnsList, keyColumnName))
            {
                return false;
            }
            if (!ChangeTableStructureHelper.IsNewColumnName(table, keyColumnName, m_metadataHelper))
            {
                InternalProcessError(Resource.ADDSURROGATEEXISTCOLUMN, keyColumnName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates an associative table on top of FK
        /// Associative table will have only two columns, both from referenced tables. For any record in referencing table, a new
        /// reference record will be created in associative table, all inside an insert trigger
        /// </summary>
        /// <param name="foreignKey">FK in DB</param>
        /// <param name="tableName">available table name</param>
        /// <returns>script</returns>
        [CLSCompliant(false)]
        public string AddAssociativeTable(SqlForeignKey foreignKey, string tableName)
        {
            if (foreignKey == null)
            {
                throw new ArgumentNullException("foreignKey");
            }
            RefactorPrepare();

            CreateAssociativeTableHelper helper = CreateAssociativeTableHelper.CreateHelper(foreignKey, tableName,
                                                                        m_metadataHelper, m_progressInfo, m_logger,
                                                                        m_processError, m_outputOptions);
            // A null helper ends the call with null.
            if (helper == null)
                return null;
            // The associative table is added and objects refactored before the threaded pass
            // starts.
            helper.AddAssociativeTable();
            helper.RefactorObjects();


            List<SqlCommentedObject> objectsCollection = new List<SqlCommentedObject>();
            foreach (SqlObject obj in helper.MetadataHelper.Scripting.Objects)
            {
                if (obj is SqlCommentedObject)
                {
                    objectsCollection.Add((SqlCommentedObject)obj);
                }
            }
            RefactorThreadHelper refactorThreadHelper = new RefactorThreadHelper(helper, objectsCollection, helper.ProcessObject, m_useMultiCpu);
            refactorThreadHelper.Start();
            refactorThreadHelper.WaitFinishRefactors();

            m_warnings.AddRange(helper.RefactorMessages);

            StringBuilder result = new StringBuilder();
            // The helper's data scripts are emitted at the end of the synchronization script by
            // AddAdditionalScriptsToEnd.
            m_endAdditionalScripts = helper.DataManipulationItems;

            // Both the referenced and the referencing table are master objects.
            string tableScript = GenerateChangeTableFinalScript(new ISqlObject[]{ foreignKey.RefTable, foreignKey.FKTable }, helper);
            result.Append(tableScript);
            return RefactorPostProcess(result.ToString());
        }

        /// <summary>
        /// Checks if a table can be split with the given parameters
        /// </summary>
        /// <param name="primaryTable">Table to be split</param>
        /// <param name="secondaryTable">Newly created table</param>
        /// <returns>result</returns>
        [CLSCompliant(false)]
        public bool CheckConditionsForSplitTable(SqlTable primaryTable, SecondaryTable secondaryTable)
        {
            // The helper is built over an empty throwaway scripting, then pointed at the real
            // metadata before the checks run.
            SplitTableHelper helper = SplitTableHelper.CreateSplitTableHelper(primaryTable, secondaryTable,
                                                                              new MetadataHelper(new Scripting()),
                                                                              m_progressInfo, m_logger, m_processError, m_outputOptions);
            helper.MetadataHelper = m_metadataHelper;
            return CheckConditionsForSplitTable(helper, primaryTable, secondaryTable);
        }


        /// <summary>
        /// Reports the first failed condition and returns false; some cases only add warnings and
        /// continue. Order: name lengths, name clash, schema or user existence, per-column rules,
        /// at least one copied column, computed-column dependencies, full-text index, XML indexes,
        /// file table, then a final warning about copied identity or computed columns.
        /// </summary>
        private bool CheckConditionsForSplitTable(SplitTableHelper helper, SqlTable primaryTable, SecondaryTable secondaryTable)
        {
            if (secondaryTable.TableName.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.OBJECT_NAME_IS_TOO_LONG, secondaryTable.TableName);
                return false;
            }
            if (secondaryTable.SchemaName.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.SCHEMA_NAME_IS_TOO_LONG, secondaryTable.SchemaName);
                return false;
            }
            // check duplicate
            ObjectName name = new ObjectName { Name = secondaryTable.TableName, SchemaName = secondaryTable.SchemaName };
            // Any object with that name blocks the split.
            if (m_metadataHelper.FindObject(name, SqlTypes.Object) != null)
            {
                InternalProcessError(Resource.OBJECTALREADYEXIST, name.ToString());
                return false;
            }


            // With an unknown server version and AlwaysCreate2005Objects off, the schema name must
            // match a user; otherwise it must match a schema.
            SqlObject schemaOrUser = null;

            // check schema
            if ((int)m_metadataHelper.ServerVersion == (int)ServerVersion.Unknown && !m_metadataHelper.Scripting.FormatProvider.Options.AlwaysCreate2005Objects)
            {
                foreach (SqlUser iterator in m_metadataHelper.Scripting.Users)
                {
                    if (m_metadataHelper.EqualsString(iterator.Name, name.SchemaName))
                    {
                        schemaOrUser = iterator;
                        break;
                    }
                }

                if (schemaOrUser == null)
                {
                    InternalProcessError(Resource.RENAMEOBJECTUSERNOTEXIST, name.Name, name.SchemaName);
                    return false;
                }
            }
            else
            {
                foreach (Sql2005Schema iterator in m_metadataHelper.Scripting.Schemas)
                {
                    if (m_metadataHelper.EqualsString(iterator.Name, name.SchemaName))
                    {
                        schemaOrUser = iterator;
                        break;
                    }
                }
                if (schemaOrUser == null)
                {
                    InternalProcessError(Resource.RENAMEOBJECTSCHEMANOTEXIST, name.Name, name.SchemaName);
                    return false;
                }
            }

            // colsSource starts with every primary-table column and loses each moved one, leaving
            // the columns that stay; colsTarget lists every column of the new table, copied or
            // moved.
            List<string> colsSource = new List<string>();
            bool hasComputedColumn = false;
            foreach (SqlColumn column in primaryTable.Columns)
            {
                colsSource.Add(column.Name);
                if (column.IsComputed)
                    hasComputedColumn = true;
            }

            List<string> colsTarget = new List<string>();
            bool canCopy = false;
            foreach (SplitColumnItem splitColumnItem in secondaryTable.Columns)
            {
                colsTarget.Add(splitColumnItem.Column.Name);
                // Moving a primary-key column is refused; copied columns may be key columns.
                if (!splitColumnItem.IsCopy)
                {
                    colsSource.Remove(splitColumnItem.Column.Name);
                    if (splitColumnItem.Column.InPrimaryKey)
                    {
                        InternalProcessError(SplitTableMessages.ERROR_COLUMN_IN_PRIMARY_KEY, StringHelper.QuoteString(splitColumnItem.Column.Name, StringHelper.QuoteType.SquareBracket));
                        return false;
                    }
                }
                else
                    canCopy = true;
                // A computed column can be copied only when it is persisted; a Sql2005Column with
                // IsPersisted false is refused.
                if (splitColumnItem.IsCopy && splitColumnItem.Column.IsComputed)
                {
                    Sql2005Column sql2005Column = splitColumnItem.Column as Sql2005Column;
                    if (sql2005Column != null && sql2005Column.IsPersisted == false)
                    {
                        InternalProcessError(SplitTableMessages.ERROR_COPY_COMPUTED_COLUMN, splitColumnItem.Column.Name);
                        return false;
                    }
                }

                // timestamp columns can be neither copied nor moved.
                if (m_metadataHelper.EqualsString(splitColumnItem.Column.NativeTypeName, "timestamp"))
                {
                    InternalProcessError(SplitTableMessages.ERROR_COPY_MOVE_TIMESTAMP_COLUMN, splitColumnItem.Column.Name);
                    return false;
                }

                // For types the helper cannot compare, copying is refused, while moving only warns
                // on servers older than Sql2000.
                if (!helper.IsComparableType(splitColumnItem.Column.NativeTypeName))
                {
                    if (splitColumnItem.IsCopy)
                    {
                        InternalProcessError(SplitTableMessages.ERROR_COULD_NOT_COPY_COLUMN, splitColumnItem.Column.Name,
                            splitColumnItem.Column.NativeTypeName);
                        return false;
                    }
                    if (m_metadataHelper.ServerVersion < ServerVersion.Sql2000)
                    {
                        AddWarning(String.Format(CultureInfo.InvariantCulture,
                            SplitTableMessages.WARNING_MOVE_COLUMN_NOT_UNIQUE_DATA, splitColumnItem.Column.Name,
                            splitColumnItem.Column.NativeTypeName), primaryTable);
                    }
                }
                // Copying a nullable column adds a warning but is allowed.
                if (splitColumnItem.Column.IsNullable && splitColumnItem.IsCopy)
                {
                    AddWarning(String.Format(CultureInfo.InvariantCulture, SplitTableMessages.WARNING_COPY_NULL_ABLE_COLUMN,
                                             splitColumnItem.Column.Name, splitColumnItem.Column.NativeTypeName), primaryTable);

                }
            }
            // At least one column must be copied.
            if (canCopy == false)
            {
                InternalProcessError(SplitTableMessages.ERROR_MUST_COPY_LEAST_ONE_COLUMN);
                return false;
            }
            // A computed column and the columns it uses must end up in the same table. If computed
            // C stays and uses A while A is moved, colsSource lacks A and the split is refused;
            // the same test is applied to computed columns in the new table.
            if (hasComputedColumn)
            {
                foreach (KeyValuePair<string, List<string>> keyValuePair in helper.GetColumnDependecyOfComputedColumn(primaryTable))
                {
                    if (colsSource.Contains(keyValuePair.Key))
                    {
                        foreach (string value in keyValuePair.Value)
                        {
                            if (!colsSource.Contains(value))
                            {
                                InternalProcessError(SplitTableMessages.ERROR_COMPUTED_COLUMN_DEPENDENCY, keyValuePair.Key, value);
                                return false;
                            }
                        }
                    }
                    if (colsTarget.Contains(keyValuePair.Key))
                    {
                        foreach (string value in keyValuePair.Value)
                        {
                            if (!colsTarget.Contains(value))
                            {
                                InternalProcessError(SplitTableMessages.ERROR_COMPUTED_COLUMN_DEPENDENCY, keyValuePair.Key, value);
                                return false;
                            }
                        }
                    }
                }
            }

            // Full-text index columns can be neither copied nor moved; columns of its unique index
            // may be copied but not moved.
            if (primaryTable.FulltextIndex != null)
            {
                foreach (IColumn column in primaryTable.FulltextIndex.Columns)
                {
                    string columnName = column.Name;
                    if (secondaryTable.FindColumnByName(columnName, m_metadataHelper.Description.IsCaseInsensitive) != null)
                    {
                        InternalProcessError(SplitTableMessages.ERROR_COPY_MOVE_FULLTEXT_INDEX_COLUMN, columnName);
                        return false;
                    }
                }
                foreach (IColumn column in primaryTable.FulltextIndex.UniqueIndex.Columns)
                {
                    string columnName = column.Name;
                    SplitColumnItem item = secondaryTable.FindColumnByName(columnName, m_metadataHelper.Description.IsCaseInsensitive);

                    if (item != null && item.IsCopy == false)
                    {
                        InternalProcessError(SplitTableMessages.ERROR_MOVE_FULLTEXT_INDEX_UNIQUE_INDEX_COLUMN, columnName);
                        return false;
                    }
                }
            }

            // An XML index column that is moved only adds a warning.
            Sql2005Table table = primaryTable as Sql2005Table;
            if (table != null)
            {
                foreach (Sql2005XmlIndex item in table.XmlIndexes)
                {
                    SplitColumnItem splitColumnItem = secondaryTable.FindColumnByName(item.ColumnName, m_metadataHelper.Description.IsCaseInsensitive);
                    if (splitColumnItem != null)
                    {
                        string columnName = StringHelper.QuoteString(item.ColumnName, StringHelper.QuoteType.SquareBracket);
                        if (splitColumnItem.IsCopy)
                        {
                            // An XML index on a copied column is reported as an error and stops
                            // the check.
                            InternalProcessError(SplitTableMessages.ERROR_XML_INDEX_COLUMN_COPY, columnName);
                            return false;
                        }
                        else
                        {
                            string warning = String.Format(CultureInfo.InvariantCulture, SplitTableMessages.WARNING_XML_INDEX_COLUMN_MOVE, columnName);
                            AddWarning(warning, primaryTable);
                        }
                    }
                }
            }

            // SQL Server 2012 - disable whatever related to file table - using split table
            Sql2012Table sql2012Table = primaryTable as Sql2012Table;
            if (sql2012Table != null && sql2012Table.IsFileTable)
            {
                InternalProcessError(SplitTableMessages.ERROR_FILE_TABLE);
                return false;
            }

            // Warns once if any copied column is an identity or computed column.
            foreach (SplitColumnItem splitColumnItem in secondaryTable.Columns)
            {
                if (splitColumnItem.IsCopy)
                {
                    if (splitColumnItem.Column.IsIdentity || splitColumnItem.Column.IsComputed)
                    {
                        AddWarning(SplitTableMessages.WARNING_DISABLE_INSERT_STATEMENT_PROCESSING, primaryTable);
                        break;
                    }
                }
            }


            return true;
        }

        /// <summary>
        /// Splits the table
        /// </summary>
        /// <param name="primaryTable">Table to be split</param>
        /// <param name="secondaryTable">Newly created table</param>
        /// <returns>formatted script</returns>
        [CLSCompliant(false)]
        public string SplitTable(SqlTable primaryTable, SecondaryTable secondaryTable)
        {
            if (primaryTable == null)
            {
                throw new ArgumentNullException("primaryTable");
            }
            if (secondaryTable == null)
            {
                throw new ArgumentNullException("secondaryTable");
            }
            RefactorPrepare();
            // Unlike the public check, this helper is built on the real metadata directly.
            SplitTableHelper helper = SplitTableHelper.CreateSplitTableHelper(primaryTable, secondaryTable, m_metadataHelper,
                                                                               m_progressInfo, m_logger, m_processError, m_outputOptions);
            if (!CheckConditionsForSplitTable(helper, primaryTable, secondaryTable))
            {
                return string.Empty;
            }

            // Triggers and the select script are prepared before the threaded pass starts.
            helper.ProcessDmlTrigges();
            helper.PrepareSelectScript();

            List<SqlCommentedObject> objectsCollection = new List<SqlCommentedObject>();
            foreach (SqlObject obj in helper.MetadataHelper.Scripting.Objects)
            {
                if (obj is SqlCommentedObject)
                {
                    objectsCollection.Add((SqlCommentedObject)obj);
                }
            }

            RefactorThreadHelper refactorThreadHelper = new RefactorThreadHelper(helper, objectsCollection, helper.ProcessObject, m_useMultiCpu);
            refactorThreadHelper.Start();

            // UseBlankDelimiter is forced on while the secondary table, data transfer, column
            // removal and foreign key are generated on this thread, then restored before waiting.
            bool keepBlankDelimiter = primaryTable.Formater.Options.UseBlankDelimiter;

            primaryTable.Formater.Options.UseBlankDelimiter = true;
            helper.CreateSecondaryTable();
            helper.AddTransferDataScript();

            helper.RemoveMovedColumns();
            helper.CreateForeignKey();

            primaryTable.Formater.Options.UseBlankDelimiter = keepBlankDelimiter;

            refactorThreadHelper.WaitFinishRefactors();

            m_warnings.AddRange(helper.RefactorMessages);

            StringBuilder result = new StringBuilder();
            // Both script lists are set before synchronization so the catalog callbacks can place
            // them at the start and end.
            m_startAdditionalScripts = helper.DataManipulationItemsToStart;
            m_endAdditionalScripts = helper.DataManipulationItemsToEnd;
            // The dropped objects plus the primary table form the master objects.
            List<SqlObject> objects = new List<SqlObject>(helper.DroppedObjects);
            objects.Add(primaryTable);
            string tableScript = GenerateChangeTableFinalScript(objects.ToArray(), helper);
            result.Append(tableScript);

            return RefactorPostProcess(result.ToString());
        }

        /// <summary>
        /// Gets the List of colunm lists that can identify a row in a table  instead of surrogate key - unique constraint and primary key constraints in the table
        /// </summary>
        /// <param name="table">Table to get natural column list</param>
        [CLSCompliant(false)]
        public static IList<IList<IColumn>> GetNaturalColumnsList(SqlTable table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            // Only primary keys are read; each key contributes one list with its columns in the
            // order its Columns collection gives them.
            List<IList<IColumn>> result = new List<IList<IColumn>>();

            foreach (SqlPrimaryKey item in table.PrimaryKeys)
            {
                List<IColumn> temp = new List<IColumn>();
                foreach (IColumn primaryColumn in item.Columns)
                {
                    temp.Add(primaryColumn);
                }
                result.Add(temp);
            }

            return result;
        }

        /// <summary>
        /// Rebuilds m_loaders. One TableViewLoader and one RegionLoader each serve a list of keys,
        /// and the other loaders one key each, with separate SelectIntoLoader instances for its two
        /// keys. In single-thread mode they are appended to m_refactors; both callers clear
        /// m_refactors first, so loaders are not doubled.
        /// </summary>
        private void InitializeScriptObjectsLoaders()
        {
            m_loaders.Clear();

            TableViewLoader stl = new TableViewLoader(m_logger);
            foreach (int nodeIndex in new[]
                                          {
                                              2002, 
                                              1739,
                                              2005,
                                              1743,
                                              2153
                                          })
            {
                m_loaders.Add(new RefactorEntry(nodeIndex, stl));
            }

            // get obj names
            m_loaders.Add(new RefactorEntry(2278, new GoBlockLoader(m_logger)));
            m_loaders.Add(new RefactorEntry(2128, new DeclareStatementLoader(m_logger)));
            m_loaders.Add(new RefactorEntry(2270, new ReturnsDeclarationLoader(m_logger)));
            m_loaders.Add(new RefactorEntry(2568, new SelectIntoLoader(m_logger)));
            m_loaders.Add(new RefactorEntry(2741, new SelectIntoLoader(m_logger)));

            RegionLoader rl = new RegionLoader(m_logger);
            foreach (int nodeIndex in new[]
                                          {
                                              1974, 
                                              1704,
                                              1957,
                                              1695,
                                              1940,
                                              1942,
                                              1963,
                                              1680,
                                              1681,
                                              1699
                                          })
            {
                m_loaders.Add(new RefactorEntry(nodeIndex, rl));
            }
            m_loaders.Add(new RefactorEntry(2720, new UseLoader(m_logger)));

            if (!m_useMultiCpu)
                m_refactors.AddRange(m_loaders);
        }

        /// <summary>
        /// Clears per-call results; m_summaries is recreated if it is null.
        /// </summary>
        private void RefactorPrepare()
        {
            m_warnings.Clear();
            if (m_summaries != null)
            {
                m_summaries.Clear();
            }
            else
            {
                m_summaries = new List<Summary>();
            }
            m_dependencies.Clear();
        }

        /// <summary>
        /// Prefixes the full comment, with summaries and warnings; the object refactorings use this
        /// overload.
        /// </summary>
        private string RefactorPostProcess(string resultScript)
        {
            return string.Format(CultureInfo.InvariantCulture,
                         "{0}{1}", GetSummariesInfoAsComment(), resultScript);
        }

        /// <summary>
        /// With onlyWarnings true the summary section is left out of the comment.
        /// </summary>
        private string RefactorPostProcess(string resultScript, bool onlyWarnings)
        {
            return String.Format(CultureInfo.InvariantCulture,
                         "{0}{1}", GetSummariesInfoAsComment(onlyWarnings), resultScript);
        }

        /// <summary>
        /// Formats with the invariant culture before calling the handler. Nothing happens when the
        /// handler is null, while the default handler throws.
        /// </summary>
        private void InternalProcessError(String format, params object[] args)
        {
            if (m_processError != null)
            {
                m_processError(string.Format(CultureInfo.InvariantCulture, format, args));
            }
        }

        private void InternalProcessError(String errorMessage)
        {
            if (m_processError != null)
            {
                m_processError(errorMessage);
            }
        }

        /// <summary>
        /// Skipped when no refactors are registered; otherwise a fresh per-statement context is
        /// built, with StatementNumber -1 when called inline, and the tree is walked.
        /// </summary>
        private void Refactor(Token root, int statementIndex = -1)
        {
            if (!m_refactors.IsEmpty)
            {
                var refactorContext = new RefactorContext(m_scriptObjectsHandler) {StatementNumber = statementIndex};
                InternalRefactor(root, refactorContext);
            }
        }

        /// <summary>
        /// Depth-first, pre-order: refactors for a token run before its children are visited, and
        /// the children are read after any change made at the parent. An empty nonterminal ends the
        /// descent.
        /// </summary>
        private void InternalRefactor(Token token, RefactorContext localContext)
        {
            RunRefactors(token, localContext);
            if (token.IsNonterminal)
            {
                if (token.AsNonterminal.Empty)
                {
                    return;
                }

                for (int iterator = 0; iterator < token.AsNonterminal.Tokens.Length; iterator++)
                {
                    InternalRefactor(token.AsNonterminal.Tokens[iterator], localContext);
                }
            }
        }

        /// <summary>
        /// The combined metadata helper is built only when some refactor matches this token, and is
        /// built again for each matching token because the scope depends on location.
        /// </summary>
        private void RunRefactors(Token token, RefactorContext localContext)
        {
            List<Refactor> refactors = m_refactors.GetRefactors(token);
            if (refactors.Count > 0)
            {
                localContext.MetadataHelper = CreateCombinedHelper(token);
                foreach (Refactor refactor in refactors)
                {
                    refactor.RunFormat(token, localContext, m_globalRefactorContext);
                }
            }
        }

        private CombinedMetadataHelper CreateCombinedHelper(Token token)
        {
            SelsaRen.Common.GrammarParser.Location location = ParsedTreeHelper.GetBeginLocation(token);
            // A token without a location gets an empty combined helper.
            if (location == null)
            {
                CombinedMetadataHelper emptyCombinedHelper = new CombinedMetadataHelper();
                return emptyCombinedHelper;
            }


            var formatLocation = new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(location);

            // The database named by the USE in effect at this location, as tracked by the
            // script-objects handler.
            string dbName = m_scriptObjectsHandler.GetUseDatabase(formatLocation);

            // An empty dbName uses the main metadata. A named database is fetched through
            // GetScripterHandler for the same server, falling back to an empty Scripting when it
            // returns null; with no handler set, useDbMetadataHelper stays null.
            MetadataHelper useDbMetadataHelper = null;
            if (string.IsNullOrEmpty(dbName))
            {
                useDbMetadataHelper = m_metadataHelper;
            }
            else if (GetScripterHandler != null)
            {
                Scripting scripting = GetScripterHandler(m_metadataHelper.Scripting.Description.ServerName, dbName) ?? new Scripting();
                useDbMetadataHelper = new MetadataHelper(scripting);
            }
            var refactoringMetadataProvider = new RefactoringMetadataProvider(GetScripterHandler, m_scriptObjectsHandler.GetVariables);
            // Script-level objects visible at this location, built together with the database
            // metadata chosen above.
            ScriptObjectMetadataHelper scriptObjectMetadataHelper = m_scriptObjectsHandler.GetMetadataHelper(formatLocation, m_metadataHelper.Description, refactoringMetadataProvider, useDbMetadataHelper);

            SelsaRen.Common.Formatting.SyntaxHighlighting.SyntaxHighlighter.InitializeDatabaseMetadata(scriptObjectMetadataHelper, m_metadataHelper.Description, useDbMetadataHelper, refactoringMetadataProvider, dbName);

            CombinedMetadataHelper combinedMetadataHelper = new CombinedMetadataHelper();
            combinedMetadataHelper.AddMetadataHelper(scriptObjectMetadataHelper);

            // Table-variable metadata, when any exists, is added after the script objects as a
            // second helper.
            ScriptObjectMetadataHelper tableVariableMetadata =
                SelsaRen.Common.Formatting.SyntaxHighlighting.GoBlockChangesTracker.GetTableVariableMetadata(m_scriptObjectsHandler.GetVariables(formatLocation), combinedMetadataHelper);

            if (tableVariableMetadata != null)
            {
                combinedMetadataHelper.AddMetadataHelper(tableVariableMetadata);
            }

            return combinedMetadataHelper;
        }

        /// <summary>
        /// Background loader task for multi-CPU runs: walks one statement with m_loaders, using the
        /// main metadata helper rather than a combined one and the task's index as StatementNumber.
        /// </summary>
        private void LoadScriptObjects(StatementTask task)
        {
            if (!m_loaders.IsEmpty)
            {
                RefactorContext refactorContext = new RefactorContext(m_scriptObjectsHandler)
                {
                    StatementNumber = task.Index, MetadataHelper = m_metadataHelper
                };

                InternalLoading(task.Root, refactorContext);
            }
        }

        /// <summary>
        /// Same pre-order walk as InternalRefactor, but every token goes through
        /// m_loaders.RunRefactors and no metadata is built per token.
        /// </summary>
        private void InternalLoading(Token token, RefactorContext localContext)
        {
            m_loaders.RunRefactors(token, localContext, m_globalRefactorContext);

            if (token.IsNonterminal)
            {
                if (token.AsNonterminal.Empty)
                {
                    return;
                }

                for (int iterator = 0; iterator < token.AsNonterminal.Tokens.Length; iterator++)
                {
                    InternalLoading(token.AsNonterminal.Tokens[iterator], localContext);
                }
            }
        }

        /// <summary>
        /// Initializes the parser settings PLEASE NOTE: NO ActionHandler
        /// </summary>
        public void InitializeParser()
        {
            // Returns at once when a parser exists, so handlers assigned after a first call
            // survive a second call until RunRefactoring clears m_parser.
            if (m_parser != null)
            {
                return;
            }
            Grammar grammar = GrammarLoader.Grammar;
            // The mode keeps comments and garbage text, which TextWithGarbage later emits;
            // splitting by statement drives the statement callback or the background tasks.
            m_parser = new Parser(new Tokenizer(grammar), ProgressInfo)
                     {
                         Mode = Parser.TokenMode.TokensAndCommentsAndGarbages,
                         States = Parser.OptionStates.TrimReductions | Parser.OptionStates.SplitByStatement,
                         TokenAction = null,
                         ReductionAction = null,
                         ErrorAction = null,
                         StatementAction = null,
                         ProgressInfoAction = OnProgressInfoActionHandler
                     };

            if (ProgressInfo != null) //If ProgressInfo is empty throws exception
            {
                // Progress runs from 0 to 100 and starts at 0.
                ProgressInfo.SetMin(0);
                ProgressInfo.SetMax(100);
                ProgressInfo.SetTo(0);
            }
        }

        /// <summary>
        /// The statement handler is subscribed only for single-thread runs and removed again by
        /// RunRefactoring; background errors, global context and the script-objects handler start
        /// fresh on every run.
        /// </summary>
        private void Initialize(bool inUseMultiCpu, StatementActionHandler statementActionHandler)
        {
            InitializeParser();
            if (!inUseMultiCpu)
            {
                m_parser.StatementAction += statementActionHandler;
            }
            m_backgroundErrors = new List<string>();
            m_globalRefactorContext = new GlobalRefactorContext();
            m_scriptObjectsHandler = new ScriptObjectsHandler();
        }

        /// <summary>
        /// Appends the statement texts in list order; nothing is sorted here.
        /// </summary>
        private void ProcessStatementResults(List<StatementResult> statementResults)
        {
            foreach (StatementResult result in statementResults)
            {
                m_refactoredText.Append(result.Text);
            }
        }

        private void RunRefactoring(string text, bool inUseMultiCpu, ThreadHelper.ProcessTask processTask,
                                    StatementActionHandler statementActionHandler, ThreadHelper.LoadScriptObjectsHandler loadScriptObjectsTask = null) 
        {
            // Defaults the results join to ProcessStatementResults.
            RunRefactoring(text, inUseMultiCpu, processTask, statementActionHandler, ProcessStatementResults, loadScriptObjectsTask);
        }

        private void RunRefactoring(string text, bool inUseMultiCpu, ThreadHelper.ProcessTask processTask,
                                StatementActionHandler statementActionHandler,
                                ProcessStatementResultsDelegate processStatementResultsHandler, ThreadHelper.LoadScriptObjectsHandler loadScriptObjectsTask = null)
        {
            // Must come before the try so the parser exists when the finally block runs.
            Initialize(inUseMultiCpu, statementActionHandler);

            try
            {
                m_timerHelper.Start();
                ThreadHelper threadHelper = null;
                //Create storage for formatted result
                m_refactoredText = new StringBuilder(text.Length + text.Length / 5);
                if (inUseMultiCpu)
                {
                    // ThreadHelper receives the parser, the per-statement task and
                    // CreateStatementTask; the global context keeps it, and every refactor
                    // receives that context.
                    threadHelper = new ThreadHelper(m_logger, m_parser, processTask, CreateStatementTask);
                    if (loadScriptObjectsTask != null)
                    {
                        threadHelper.LoadScriptObjectsTask = loadScriptObjectsTask;
                    }
                    m_globalRefactorContext.ThreadHelper = threadHelper;
                }

                //Run
                m_parser.Run(text, Tokenizer.DataSource.String);

                //Wait background tasks if need
                if (inUseMultiCpu)
                {
                    // Waits for every background task; then background errors are logged and each
                    // becomes a High warning, and the results are joined by the handler.
                    threadHelper.Finish();
                    if (m_backgroundErrors.Count > 0)
                    {
                        StringBuilder errors = new StringBuilder();
                        foreach (string error in m_backgroundErrors)
                        {
                            errors.AppendLine(error);
                            m_warnings.Add(new Warning(error, Warning.MessageSeverity.High));
                        }
                        m_logger.TraceAlways("Errors [{0}]:{1}{2}{0}", m_backgroundErrors.Count, Environment.NewLine, errors.ToString());
                    }
                    //Join the result
                    processStatementResultsHandler(threadHelper.StatementResults);
                }
                else
                {
                    m_parser.StatementAction -= statementActionHandler;
                }

                // With no parse errors the elapsed time goes to the logger when it is enabled,
                // otherwise to the progress text.
                if (m_parser.Errors.Count == 0)
                {
                    string formattedMessage = string.Format(CultureInfo.InvariantCulture, "Text formatted. Time {0} ms", m_timerHelper.ElapsedTime);
                    if (m_logger.IsEnabled)
                    {
                        m_logger.TraceAlways(formattedMessage);
                    }
                    else
                    {
                        Log(LoggerHelper.GetFormattedMessage(formattedMessage));
                    }
                }
                else
                {
                    m_logger.TraceAlways("Errors [{0}]:{1}{2}{0}", m_parser.Errors.Count, Environment.NewLine, m_parser.Errors.ToString());

                    // Each parser error becomes a ParserWarning and the method returns; callers
                    // carry on with whatever text was built.
                    foreach (ParserError error in m_parser.Errors)
                    {
                        m_warnings.Add(new ParserWarning(error));
                    }
                    return;
                }
            }
            catch (RefactoringException exception)
            {
                //Write log
                m_logger.TraceAlways(exception.Message);
                // RefactoringException, including the one ProcessErrorDefault throws, is logged
                // and swallowed here; other exceptions propagate after the finally block.
                return;
            }
            finally
            {
                if (m_progressInfo != null)
                {
                    m_progressInfo.SetTo(0);
                }
                // The parser is always discarded, so the next run builds a new one and earlier
                // handler assignments do not carry over.
                m_parser = null;
            }
        }

        /// <summary>
        /// unload grammar
        /// </summary>
        public static void UnloadParser()
        {
            // The grammar comes from the static GrammarLoader, so unloading affects every
            // instance; a garbage collection follows.
            GrammarLoader.UnloadGrammar();
            GC.Collect();
        }

        #region AddSurrogateKey methods
        /// <summary>
        /// Verify given columns and table if AddSK is possible
        /// </summary>
        /// <param name="table">Selected table</param>
        /// <param name="naturalColumns">Selected natural columns</param>
        /// <param name="keyColumnName">New column name</param>
        /// <returns>Return true if add SK is possible and false if not.</returns>
        private bool IsAddSurrogateKeyValid(SqlTable table, List<SqlColumn> naturalColumns, string keyColumnName)
        {

            // Refuses system tables and file tables, then checks the columns.
            if (table.IsSystemObject)
            {
                InternalProcessError(Resource.ADDSURROGATESYSTEMTABLE);
                return false;
            }

            Sql2012Table sql2012Table = table as Sql2012Table;
            if (sql2012Table != null && sql2012Table.IsFileTable)
            {
                InternalProcessError(Resource.ERROR_FILE_TABLE);
                return false;
            }

            return CheckAddSurrogateKeyColumns(table, naturalColumns, keyColumnName);
        }

        /// <summary>
        /// Check if given columns can be natural columns
        /// </summary>
        /// <param name="table">Selected table</param>
        /// <param name="naturalColumns">Selected natural columns</param>
        /// <param name="keyColumnName">New column name</param>
        /// <returns>return true if the columns are suitable; false - if not</returns>
        private bool CheckAddSurrogateKeyColumns(SqlTable table, List<SqlColumn> naturalColumns, string keyColumnName)
        {
            // Needs at least one natural column, a key name within MAX_NAME_LENGTH, and natural
            // columns that AreNaturalColumns accepts.
            if (naturalColumns.Count <= 0)
            {
                InternalProcessError(Resource.NO_NATURAL_COLUMNS_SPECIFIED);
                return false;
            }

            if (keyColumnName.Length > MAX_NAME_LENGTH)
            {
                InternalProcessError(Resource.COLUMN_NAME_IS_TOO_LONG, keyColumnName);
                return false;
            }

            if (!AddSurrogateKeyHelper.AreNaturalColumns(table, naturalColumns, m_metadataHelper))
            {
                InternalProcessError(Resource.ERRORADDSURROGATENOTUNIQUECOLUMNS);
                return false;
            }
            return true;
        }

        #endregion //AddSurrogateKey methods

        private void Log(string message)
        {
            // Messages are dropped when no progress object is set.
            if (m_progressInfo != null)
            {
                m_progressInfo.SetText(message);
            }
        }

        private static void ProcessErrorDefault(String errorMessage)
        {
            // Default error handler: throwing makes a failed check abort the public call, and
            // RunRefactoring catches this type when it comes from inside a run.
            throw new RefactoringException(errorMessage);

        }

        private void OnProgressInfoActionHandler(long progress)
        {
            if (ProgressInfo == null)
            {
                return;
            }

            // Progress arrives as a long and is narrowed to int for SetTo.
            ProgressInfo.SetTo((int)progress);
        }

        private void StatementActionRefactorHandler(ParserState action, SelsaRen.Common.GrammarParser.Location location,
                                                NonterminalToken statementRoot, string errorStatement)
        {
            // Ignored in multi-CPU mode, where the statements are handled as tasks instead.
            if (m_useMultiCpu)
            {
                return;

            }
            // A parsed statement is refactored in place and appended with its garbage text; a
            // statement that failed to parse is appended as raw text, so the output keeps every
            // statement.
            if (statementRoot != null)
            {
                //Refactor token in statement
                Refactor(statementRoot);

                //Get refactored statement
                m_refactoredText.Append(statementRoot.TextWithGarbage);
            }
            else
            {
                //Just append not broken statement
                m_refactoredText.Append(errorStatement);
            }
        }

        private StatementResult ProcessRefactorStatementTask(StatementTask task)
        {
            string text;
            //Format statement
            try
            {
                // Runs on a worker thread. Any exception is wrapped in InternalException, recorded
                // under a lock on m_backgroundErrors and logged, and the statement text is
                // returned anyway, possibly only partly refactored.
                try
                {
                    //Parsing and Refactoring
                    Refactor(task.Root, task.Index);
                }
                catch (Exception ex)
                {
                    throw new InternalException(ex);
                }
            }
            catch (InternalException ex)
            {
                lock (m_backgroundErrors)
                {
                    m_backgroundErrors.Add(String.Format(CultureInfo.InvariantCulture, "Error in Background formatter [{0}]. Task [{1}]. Statement '{2}' at {3}. Error {4}", Thread.CurrentThread.ManagedThreadId, task.Index, task.Root.LeftmostTerminalNonComment, ((Token)task.Root.LeftmostTerminalNonComment).Location, ex.InnerException));
                }

                if (m_logger.IsEnabled)
                {
                    m_logger.TraceAlways("Error in Background formatter [{0}]. Task [{1}]. Statement '{2}' at {3}. Error {4}", Thread.CurrentThread.ManagedThreadId, task.Index, task.Root.LeftmostTerminalNonComment, ((Token)task.Root.LeftmostTerminalNonComment).Location, ex.InnerException);
                }
            }
            text = task.Root.TextWithGarbage;

            //Construct result formatted statement
            StatementResult result = new StatementResult(task.Index, text);

            return result;

        }

        private static StatementTask CreateStatementTask(int statementCount, NonterminalToken statementRoot)
        {
            return new StatementTask(statementCount, statementRoot);
        }

        internal void AddWarning(String warning, SqlObject sqlObject)
        {
            //If this is a simple warning string, set the line/column to 0/0
            m_warnings.Add(new Warning(warning, sqlObject, Warnings.Count));
        }

        internal void AddWarning(SelsaRen.Diff.Engine.Comments.Warning warning)
        {
            // Converts a diff-engine warning into this class's Warning type.
            m_warnings.Add(new Warning(warning));
        }

        /// <summary>
        /// Gets the summaries info as comment.
        /// </summary>
        /// <returns></returns>
        private string GetSummariesInfoAsComment(bool onlyWarnings = false)
        {
            // Returns an empty string unless IncludeSummaryInScript is set; otherwise the
            // warnings, optionally preceded by summaries, are wrapped in a comment and followed by
            // a newline.
            if ((m_outputOptions & RefactorOutputOptions.IncludeSummaryInScript) <= 0)
            {
                return string.Empty;
            }

            string warningText = onlyWarnings ? GenerateWarnings() :
                String.Format(CultureInfo.InvariantCulture, "{0}{1}", GenerateSummariesInfo(), GenerateWarnings());
            
            return String.Format(CultureInfo.InvariantCulture,
                                 "{0}{1}", StringHelper.WrapMessageInComment(warningText), Environment.NewLine);
        }

        private string GenerateSummariesInfo()
        {
            StringBuilder infoStrBulider = new StringBuilder();
            // One caption per line under a "Summaries:" heading, then a blank line.
            infoStrBulider.AppendLine("Summaries:");
            foreach (Summary item in m_summaries)
            {
                infoStrBulider.AppendLine(item.Caption);
            }
            infoStrBulider.AppendLine();
            return infoStrBulider.ToString();
        }

        private string GenerateWarnings()
        {
            // With no warnings the text is "No warnings". Severities other than High, Medium and
            // Low are skipped, as are empty descriptions, so the heading can appear with no
            // entries.
            if (m_warnings.Count == 0)
            {
                return "No warnings";
            }
            StringBuilder infoStrBulider = new StringBuilder();
            infoStrBulider.AppendLine("Warnings:");
            foreach (Warning item in m_warnings)
            {
                string messageStringPrefix;
                switch (item.Severity)
                {
                    case Warning.MessageSeverity.High:
                        messageStringPrefix = "High: ";
                        break;
                    case Warning.MessageSeverity.Medium:
                        messageStringPrefix = "Medium: ";
                        break;
                    case Warning.MessageSeverity.Low:
                        messageStringPrefix = "Low: ";
                        break;
                    default:
                        continue;
                }
                if (!string.IsNullOrEmpty(item.Description))
                {
                    infoStrBulider.AppendLine(String.Format(CultureInfo.InvariantCulture,
                        "{0}{1}", messageStringPrefix, item.Description));
                }
            }
            return infoStrBulider.ToString();
        }

        private string GenerateRenameFinalScript(ISqlObject masterObj, RefactorTextObjectHelper helper)
        {

            // A single master object and no compare pairs, so the main scripting is used directly.
            return SynchronizeWithDependencies(new ISqlObject[] { masterObj }, helper);
        }
        private string GenerateRenameFinalScript(RefactorTextObjectHelper helper, Dictionary<ISqlObject, ISqlObject> dictionary)
        {

            // The dictionary keys are the master objects, and the dictionary also drives the
            // cloned-scripting comparison.
            return SynchronizeWithDependencies(dictionary.Keys, helper, dictionary);
        }


        private string GenerateChangeTableFinalScript(ISqlObject sourceObj, RefactorTextObjectHelper helper)
        {
            return GenerateChangeTableFinalScript(new ISqlObject[]{sourceObj}, helper);
        }
        private string GenerateChangeTableFinalScript(ICollection<ISqlObject> sourceObjects, RefactorTextObjectHelper helper)
        {
            return SynchronizeWithDependencies(sourceObjects, helper);
        }

        /// <summary>
        /// Compares the original metadata with the helper's changed scripting in a new diff project
        /// and returns its synchronization script. Along the way it fills m_dependencies, replaces
        /// warnings and summaries from the project, and restores the main scripting's options. With
        /// compareObjects it works on a clone and pairs each old object with its new one
        /// explicitly.
        /// </summary>
        private string SynchronizeWithDependencies(ICollection<ISqlObject> masterObjects, RefactorTextObjectHelper helper, Dictionary<ISqlObject, ISqlObject> compareObjects = null)
        {
            m_dependencies.Clear();

            bool useCompareObjects = compareObjects != null;
            IScriptingOptions oldOptions = m_metadataHelper.Scripting.FormatProvider.Options;
            // With compareObjects the source side is a clone of the main scripting, and the master
            // objects are replaced by their clones by Key; masters with no clone are dropped.
            Scripting sourceScripting = useCompareObjects ? RefactorHelper.CloneScripting(m_metadataHelper) : m_metadataHelper.Scripting;
            if (useCompareObjects)
            {
                List<ISqlObject> clonedMasterObjects = new List<ISqlObject>();
                foreach (ISqlObject masterObject in masterObjects)
                {
                    SqlObject clonedObject = sourceScripting.Objects[masterObject.Key] as SqlObject;
                    if (clonedObject != null)
                    {
                        clonedMasterObjects.Add(clonedObject);
                    }
                }
                masterObjects = clonedMasterObjects.AsReadOnly();
            }
            // The helper's scripting holds the changed objects and becomes the second database.
            Scripting destScripting = helper.MetadataHelper.Scripting;
            ICollection<ISqlObject> processedObjects = helper.ProcessedObjects;

            // No processed objects and no master objects means no script.
            if (processedObjects.Count == 0 && masterObjects.Count == 0)
            {
                return String.Empty;
            }

            // Kept for the additional-script callbacks the catalog invokes during synchronization.
            m_formatProvider = sourceScripting.FormatProvider;
            CoreProject structureProject = CoreProject.NewProject(false);
            CoreProject.UpdateTableDataDelegate updateTableData = null;
            if (helper.MetadataHelper.ServerVersion != ServerVersion.Azure11 || helper.MetadataHelper.ServerVersion != ServerVersion.Azure12)
            {
                updateTableData = helper.DiffUpdateTableDataDelegate;
            }

            StructureCatalog structureCatalog = structureProject.Catalog as StructureCatalog;

            if (structureCatalog != null)
            {

                // Start and end scripts are fed in through these callbacks.
                structureCatalog.AddModificationScriptOnStart = AddAdditionalScriptsToStart;
                structureCatalog.AddModificationScript = AddAdditionalScriptsToEnd;
            }


            // Both scriptings write summaries into the project's collections during the run; they
            // are set back to null at the end.
            sourceScripting.FormatProvider.Summaries = structureProject.SourceDatabase.Catalog.FormatProvider.Summaries;
            destScripting.FormatProvider.Summaries = structureProject.DestinationDatabase.Catalog.FormatProvider.Summaries;
            if (helper.MetadataHelper.ServerVersion != ServerVersion.Azure11 || helper.MetadataHelper.ServerVersion != ServerVersion.Azure12)
            {
                if (updateTableData != null)
                {
                    structureProject.OnUpdateTableData += updateTableData;
                }
            }

            bool wasDecryptObjects = RefactorHelper.WasDecryptObjects(sourceScripting);

            // SetDiffOptions sets the case options from the scripting, but both are set to false
            // again after the compatibility options below.
            SetDiffOptions(structureProject, wasDecryptObjects, sourceScripting.Description.IsCaseInsensitive);
            structureProject.Options.RequiredScriptCompatibility = sourceScripting.FormatProvider.Options.RequiredScriptCompatibility;
            structureProject.Options.ScriptCompatibility = sourceScripting.FormatProvider.Options.ScriptCompatibility;
            structureProject.Options.ScriptAssemblyFiles = sourceScripting.FormatProvider.Options.ScriptAssemblyFiles;
            structureProject.Options.Is2kCompatible = sourceScripting.FormatProvider.Options.Is2kCompatible;
            structureProject.Options.IgnoreCase = false;
            structureProject.Options.IgnoreCaseInNames = false;

            // Both formatters share the project's options object and script in Sync mode; only the
            // main scripting's original options are restored afterwards.
            sourceScripting.FormatProvider.Options = structureProject.Options;
            destScripting.FormatProvider.Options = structureProject.Options;
            sourceScripting.FormatProvider.Options.ScriptType = ObjectScriptType.Sync;
            destScripting.FormatProvider.Options.ScriptType = ObjectScriptType.Sync;

            foreach (SqlObjClass item in Enum.GetValues(typeof(SqlObjClass)))
            {
                structureProject.Options.Load[item] = true;
            }

            // Database1 holds the original scripting or its clone, Database2 the refactored one;
            // Reload loads both.
            structureProject.Database1.Catalog = sourceScripting;
            structureProject.Database2.Catalog = destScripting;
            structureProject.Database1.DatabaseInfo.DatabaseName = sourceScripting.Description.Name;
            structureProject.Database2.DatabaseInfo.DatabaseName = destScripting.Description.Name;

            //Loads the objects (and subobjects) in both scripting engines
            structureProject.Catalog.Reload();

            // For each old/new pair except triggers, catalog entries holding the old object on the
            // master side or the new object on the target side are removed, and one entry pairing
            // the two is created, so they are compared with each other whatever their names.
            if (useCompareObjects)
            {
                foreach (KeyValuePair<ISqlObject, ISqlObject> iterPair in compareObjects)
                {
                    ISqlObject tempObjOne = iterPair.Key;
                    ISqlObject tempObjTwo = iterPair.Value;
                    if (!(tempObjOne is SqlTrigger))
                    { // trigger is not for clone!
                        string top = tempObjOne.Key;
                        // Old objects are looked up in the clone by Key; a missing clone throws
                        // RefactoringException with that key.
                        tempObjOne = sourceScripting.Objects[tempObjOne.Key] as SqlObject;
                        if (tempObjOne == null)
                        {
                            throw new RefactoringException(Resource.ERROR_WRONG_CLONE_SCRIPTER, top);
                        }
                        // Name and owner differences are checked once any pair is re-matched.
                        structureProject.Options.CheckDifferencesInNameOwner = true;
                        List<string> removedKeys = new List<string>();

                        // remove CatalogItem in synchronisation
                        foreach (DictionaryEntry catalogPair in structureProject.Catalog.Objects.AsIDictionary)
                        {
                            CatalogTable item = catalogPair.Value as CatalogTable;
                            if (item != null)
                            {
                                if ((item.InMaster && item.Table1.Equals(tempObjOne)) || item.InTarget && item.Table2.Equals(tempObjTwo))
                                {
                                    removedKeys.Add(catalogPair.Key as string);

                                    continue;
                                }
                            }
                            CatalogObject itemCat = catalogPair.Value as CatalogObject;
                            if (itemCat != null)
                            {
                                if ((itemCat.InMaster && itemCat.SqlObject1.Equals(tempObjOne)) || itemCat.InTarget && itemCat.SqlObject2.Equals(tempObjTwo))
                                {
                                    removedKeys.Add(catalogPair.Key as string);
                                    continue;
                                }
                            }
                        }
                        // Removed keys go from the full object collection and from the collection
                        // for the old object's kind before the new pairing is created.
                        StructureCatalog sc = structureProject.Catalog as StructureCatalog;
                        if (sc != null)
                        {
                            SqlTable tablePair = tempObjOne as SqlTable;
                            foreach (string currKey in removedKeys)
                            {
                                (structureProject.Catalog.Objects as SelsaRen.Diff.Engine.Db.CatalogObjects.MatchedObjectsCollection)?.Remove(currKey);
                                if (tablePair != null)
                                    (sc.Tables as SelsaRen.Diff.Engine.Db.CatalogObjects.MatchedObjectsCollection)?.Remove(currKey);
                                if (tempObjOne is SqlView)
                                    (sc.Views as SelsaRen.Diff.Engine.Db.CatalogObjects.MatchedObjectsCollection)?.Remove(currKey);
                                if (tempObjOne is SqlProcedure)
                                    (sc.Procedures as SelsaRen.Diff.Engine.Db.CatalogObjects.MatchedObjectsCollection)?.Remove(currKey);
                                if (tempObjOne is SqlFunction)
                                    (sc.Functions as SelsaRen.Diff.Engine.Db.CatalogObjects.MatchedObjectsCollection)?.Remove(currKey);
                                if (tempObjOne is SqlTrigger)
                                    (sc.Triggers as SelsaRen.Diff.Engine.Db.CatalogObjects.MatchedObjectsCollection)?.Remove(currKey);

                            }

                            if (tablePair != null)
                                sc.CreateCatalogTable(tablePair, tempObjTwo as SqlTable); // items will be created automatically so no need to use returned arg
                            else
                                sc.CreateCatalogObject(tempObjOne.ObjectClass, (SqlObject)tempObjOne, (SqlObject)tempObjTwo);
                        }
                    }

                }

            }

            ICollection<ISqlObject> comparedObjects = helper.CompareObjects;

            // compare selected objects from source and target DBs
            //This needs to be first
            foreach (MatchedObjectsCollection collection in structureProject.Catalog.CollectionsByObjectClass.Values)
            {
                // CompareAll is turned off so only the items checked below are compared; this has
                // to happen before the marking loop.
                collection.CompareAll = false;
            }

            List<CatalogObject> objQueue = new List<CatalogObject>();
            List<CatalogObject> objService = new List<CatalogObject>();

            foreach (CatalogObject item in structureProject.Catalog.Objects)
            {
                // An item is compared when its master side is a master object, or its target side
                // was processed or is in helper.CompareObjects. Checked queues are remembered, and
                // every service item is collected.
                item.CheckedForComparison = false;
                if (ExistSqlObject(masterObjects, item.SqlObjectCore1) ||
                    ExistSqlObject(processedObjects, item.SqlObjectCore2) || ExistSqlObject(comparedObjects, item.SqlObjectCore2))
                {
                    item.CheckedForComparison = true;
                    if (item.ObjectClass == SqlObjClass.Queue)
                    {
                        objQueue.Add(item);
                    }
                }
                if (item.ObjectClass == SqlObjClass.Service)
                {
                    objService.Add(item);
                }
            }

            // A service whose source QueueId matches a checked queue's source Id is compared too.
            foreach (CatalogObject cobj in objQueue)
            {
                Sql2005Queue queSource = cobj.SqlObjectSource as Sql2005Queue;
                if (queSource != null)
                {
                    foreach (CatalogObject service in objService)
                    {
                        Sql2005Service ser = service.SqlObjectSource as Sql2005Service;
                        if (ser != null && ser.QueueId == queSource.Id)
                        {
                            service.CheckedForComparison = true;
                        }
                    }
                }
            }


            // make comparison
            //This needs to be first before synchronization
            structureProject.Catalog.Compare();

            // then make synchronization
            structureProject.Options.IncludeDependentObjects = true;
            // Dependent objects are included and the script is generated from target to master.
            structureProject.ComparisonDirection = ComparisonDirection.FromTargetToMaster;

            ICollection<ISqlObject> modifiedObjects = helper.ModifiedObjects;

            //Select the needed objects to sync - created, modified and the needed Headers
            foreach (CatalogObject item in structureProject.Catalog.Objects)
            {
                // Synchronization covers the processed, master and modified objects.
                item.CheckedForSynchronize = false;

                if (ExistSqlObject(processedObjects, item.SqlObjectCore2) || ExistSqlObject(masterObjects, item.SqlObjectCore1) || ExistSqlObject(modifiedObjects, item.SqlObjectCore2))
                {
                    item.CheckedForSynchronize = true;
                }
            }

            string script;
            structureProject.Catalog.Synchronize(out script);


            
            // note: order doesn't change
            SortedList<long, ISqlObject> sortedList = new SortedList<long, ISqlObject>();
            // select new dependencies
            foreach (CatalogObject item in structureProject.Structure.AllObjectsForSync)
            {
                //Object that will be created if it not exist already
                if (!ExistSqlObject(masterObjects, item.SqlObjectCore1))
                {
                    // A dependency is any object in the sync set other than a master: the
                    // master-side object when it exists; otherwise, outside compare mode, the
                    // target-side object unless it is the new associative table.
                    SqlObject temp = item.SqlObjectCore1;
                    if (temp == null)
                    {
                        if (useCompareObjects) continue;
                        //Special dependencies cases
                        temp = item.SqlObjectCore2;

                        //It is associative table
                        if (IsAssociativeTable(helper, temp)) continue;
                    }
                    if (temp != null)
                    {
                        //If the VIEW was encrypted and cannot be scripted we skip it
                        if (wasDecryptObjects == false)
                        {
                            // Encrypted modules are skipped when the objects were not decrypted.
                            SqlCommentedObject commentedObject = temp as SqlCommentedObject;
                            if (commentedObject != null && commentedObject.IsEncripted)
                            {
                                continue;
                            }
                        }

                        // Keyed by CreateOrder, so the values come out in creation order;
                        // SortedList.Add throws if two items share the same key.
                        sortedList.Add(item.CreateOrder, temp);
                    }
                }
            }
            // m_dependencies was cleared at entry, so it holds only this run's dependencies.
            m_dependencies.AddRange(sortedList.Values);

            // generate resulted
            foreach (SelsaRen.Diff.Engine.Comments.Warning item in structureProject.Warnings)
            {
                AddWarning(item);
            }
            // Summaries are rebuilt from the project's list, sorted; each earlier summary with a
            // negative TopOrder is then inserted at the front in its original order and the rest
            // appended. Earlier [start1, start2, end1] with TopOrder MinValue, MinValue+1 and 0
            // plus project [p1, p2] give [start1, start2, p1, p2, end1].
            List<Summary> oldSummaries = new List<Summary>(m_summaries);
            m_summaries.Clear();
            foreach (SelsaRen.Diff.Engine.Comments.Summary item in structureProject.Summaries)
            {
                m_summaries.Add(new Summary(item));
            }
            m_summaries.Sort();
            int i = 0;

            foreach (Summary summary in oldSummaries)
            {
                if (summary.TopOrder < 0)
                {
                    m_summaries.Insert(i, summary);
                    i++;
                }
                else
                {

                    m_summaries.Add(summary);
                }
            }
            // Restores the main scripting's options saved at entry.
            m_metadataHelper.Scripting.FormatProvider.Options = oldOptions;
            // Releases the catalog and the source database, then detaches both summary
            // collections.
            structureProject.Catalog.Clear(); // remove reference

            structureProject.SourceDatabase.Catalog.Free();

            sourceScripting.FormatProvider.Summaries = null;
            destScripting.FormatProvider.Summaries = null;

            GC.Collect(); // handle incorrectly refered scripting
            return script;
        }

        private static bool IsAssociativeTable(RefactorTextObjectHelper helper, SqlObject obj)
        {
            CreateAssociativeTableHelper associativeTableHelper = helper as CreateAssociativeTableHelper;
            // True only when the helper is an associative-table helper and obj is its new table.
            return associativeTableHelper != null && associativeTableHelper.NewTable == obj;
        }

        private static void SetDiffOptions(CoreProject structureProject, bool wasDecryptObjects, bool ignoreCase)
        {
            // IsConsoleMode is a static flag on CoreProject, so it stays set for the whole
            // process. The other options turn off backups, headers and existence checks, keep
            // every Ignore flag off except IgnoreReformattingObjectNames and the case options,
            // keep comments and suppress print statements.
            CoreProject.IsConsoleMode = true;
            structureProject.Options.Backup = false;
            structureProject.Options.ReloadObjectsToScripter = false;
            structureProject.Options.CompareObjectsOwnedBy = FilteringOwners.SelectedOwners;
            structureProject.Options.SuppressScriptHeader = true;
            structureProject.Options.IgnoreReformattingObjectNames = true;
            structureProject.Options.AddOwnerCommentForParser = false;
            structureProject.Options.AddWithEncryption = false;
            structureProject.Options.CheckForExistence = false;
            structureProject.Options.CheckObjectBeforeCreate = false;
            structureProject.Options.CheckObjectBeforeDrop = false;
            structureProject.Options.IgnoreANSIOptions = false;
            structureProject.Options.IgnoreBoundDefaults = false;
            structureProject.Options.IgnoreBoundRules = false;
            structureProject.Options.IgnoreChecks = false;
            structureProject.Options.IgnoreCollations = false;
            structureProject.Options.IgnoreConstraintNames = false;
            structureProject.Options.IgnoreDefaults = false;
            structureProject.Options.IgnoreEnabledState = false;
            structureProject.Options.IgnoreExtendedProperties = false;
            structureProject.Options.IgnoreFileGroups = false;
            structureProject.Options.IgnoreFillfactor = false;
            structureProject.Options.IgnoreForeignKeys = false;
            structureProject.Options.IgnoreForeignKeysActions = false;
            structureProject.Options.IgnoreFullTextIndexes = false;
            structureProject.Options.IgnoreIdentity = false;
            structureProject.Options.IgnoreIdentitySeedAndIncrement = false;
            structureProject.Options.IgnoreIndexes = false;
            structureProject.Options.IgnoreIndexesName = false;
            structureProject.Options.IgnoreIndexFilter = false;
            structureProject.Options.IgnoreIndexLock = false;
            structureProject.Options.IgnoreIndexSortOrder = false;
            structureProject.Options.IgnoreIndexSpatial = false;
            structureProject.Options.IgnoreNotForReplication = false;
            structureProject.Options.IgnorePermissions = false;
            structureProject.Options.IgnorePrimaryKeys = false;
            structureProject.Options.IgnoreReplicationTriggers = false;
            structureProject.Options.IgnoreSecondaryAttributes = false;
            structureProject.Options.IgnoreSpace = false;
            structureProject.Options.IgnoreStatistics = false;
            structureProject.Options.IgnoreUniques = false;
            structureProject.Options.IgnoreUserDefinedDataTypes = false;
            structureProject.Options.IgnoreWithNoCheck = false;
            structureProject.Options.IncludeError = true;
            structureProject.Options.LoadCLRObjects = true;
            structureProject.Options.UseDropCreateInsteadOfAlter = false;
            // Encrypted objects count as different unless they were decrypted.
            structureProject.Options.TreatEncryptedObjectsAsDifferent = !wasDecryptObjects;
            structureProject.Options.SuppressComments = false;
            structureProject.Options.IgnoreComments = false;
            structureProject.Options.SuppressPrintStatements = true;
            structureProject.Options.UseBlankDelimiter = false;
            structureProject.Options.UseMultiLineTransactionStatement = false;
            structureProject.Options.UseComplexErrorHandlingBlock = true;
            structureProject.Options.IgnoreCaseInNames = ignoreCase;
            structureProject.Options.IgnoreCase = ignoreCase;
            structureProject.Options.StructureSynchronization.ScriptUseForDatabase = false;
            structureProject.Options.UseComplexErrorHandlingBlock = true;
            structureProject.Options.IgnoreAnsiPadding = false;
        }

        private static bool ExistSqlObject(IEnumerable<ISqlObject> objects, ISqlObject obj)
        {
            // Linear search by Equals; a null object is never found.
            if (obj == null)
            {
                return false;
            }
            foreach (ISqlObject item in objects)
            {
                if (item.Equals(obj))
                {
                    return true;
                }
            }
            return false;
        }

        private string AddAdditionalScriptsToEnd()
        {
            string additionalScript = string.Empty;
            // Catalog callback for the end scripts. Returns empty when none are pending, or when
            // generation yields nothing, in which case the list stays pending. Otherwise it
            // prefixes three SET ... ON statements, records one summary per item with TopOrder 0,
            // 1, 2 and so on, and clears the list so it is emitted once.
            if (m_endAdditionalScripts != null)
            {
                additionalScript = StringHelper.GenerateRefactorScripts(m_formatProvider, m_endAdditionalScripts);
                if (string.IsNullOrEmpty(additionalScript))
                {
                    return string.Empty;
                }
                StringBuilder start = new StringBuilder();
                // Cr ends the first two SET lines and Delimiter the third.
                start.AppendFormat("SET ANSI_NULLS ON{0}", m_formatProvider.Cr);
                start.AppendFormat("SET QUOTED_IDENTIFIER ON{0}", m_formatProvider.Cr);
                start.AppendFormat("SET ANSI_PADDING ON{0}", m_formatProvider.Delimiter);
                additionalScript = String.Format( "{0}{1}", start, additionalScript);

                long i = 0;
                foreach (ScriptItem item in m_endAdditionalScripts)
                {
                    Summary itemSummary = new Summary(item.Summary);
                    itemSummary.TopOrder = i++;
                    m_summaries.Add(itemSummary);
                }
                m_endAdditionalScripts = null;
            }
            return additionalScript;
        }

        private string AddAdditionalScriptsToStart()
        {
            string additionalScript = string.Empty;
            // Start counterpart of AddAdditionalScriptsToEnd. Its summaries get negative TopOrder
            // values, which SynchronizeWithDependencies uses to place them ahead of all others.
            if (m_startAdditionalScripts != null)
            {
                additionalScript = StringHelper.GenerateRefactorScripts(m_formatProvider, m_startAdditionalScripts);
                
                if (string.IsNullOrEmpty(additionalScript))
                {
                    return string.Empty;
                }
                StringBuilder start = new StringBuilder();
                start.AppendFormat("SET ANSI_NULLS ON{0}", m_formatProvider.Cr);
                start.AppendFormat("SET QUOTED_IDENTIFIER ON{0}", m_formatProvider.Cr);
                start.AppendFormat("SET ANSI_PADDING ON{0}", m_formatProvider.Delimiter);
                additionalScript = String.Format( "{0}{1}", start, additionalScript);


                // Three items, for example, get MinValue, MinValue+1 and MinValue+2.
                long i = long.MinValue;
                foreach (ScriptItem item in m_startAdditionalScripts)
                {
                    Summary itemSummary = new Summary(item.Summary);
                    itemSummary.TopOrder = i++;
                    m_summaries.Add(itemSummary);
                }
                m_startAdditionalScripts = null;
            }
            return additionalScript;
        }

        /// <summary>
        /// loads real default parameter values using comparsion.
        /// </summary>
        /// <param name="sqlCommentedObject">routine that commits to modules collection.</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public IDictionary<string, string> LoadParametersDefaultValues(SqlCommentedObject sqlCommentedObject)
        {
            // Only functions and procedures are accepted; the loading helper is disposed after
            // Load returns.
            if (sqlCommentedObject == null)
            {
                InternalProcessError(Resource.CANNOTLOADDEFAULTVALUESNULLOBJECT);
                return null;
            }
            if (!(sqlCommentedObject is SqlFunction) && !(sqlCommentedObject is SqlProcedure))
            {
                InternalProcessError(Resource.CANNOTLOADDEFAULTVALUESWRONGOBJECT, sqlCommentedObject.Name);
                return null;
            }
            using (DefaultValueLoadingHelper helper = new DefaultValueLoadingHelper(m_metadataHelper, m_progressInfo, m_logger, m_processError))
            {
                return helper.Load(sqlCommentedObject);

            }
        }

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, 
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // RunRefactoring already sets the parser to null after each run, so this matters
            // mainly after InitializeParser was called without a run.
            if (m_parser != null)
            {
                m_parser.Dispose();
                m_parser = null;
            }

            GC.SuppressFinalize(this);
        }

        #endregion

        private string GenerateSyncScrypt(List<DiffObject> diffObjects, Scripting scripter1, Scripting scripter2, bool direction)
        {
            // Compares scripter1 and scripter2 and synchronizes only pairs whose two sides are, by
            // reference, the master and target objects of a marked DiffObject.
            CoreProject structureProject = CreateDiffProject(scripter1, scripter2, direction);

            // The project is built before this check, even when there is nothing to do.
            if (diffObjects.Count < 1)
            {
                return String.Empty;
            }
            IScriptingOptions sourceOption = scripter1.FormatProvider.Options;
            IScriptingOptions destOption = scripter2.FormatProvider.Options;
            try
            {
                // Both formatters use the project's options and summaries during the run; the
                // finally block restores only the options.
                scripter1.FormatProvider.Options = scripter2.FormatProvider.Options = structureProject.Options;
                scripter1.FormatProvider.Summaries = scripter2.FormatProvider.Summaries = structureProject.Summaries;
                foreach (SqlObjClass item in Enum.GetValues(typeof(SqlObjClass)))
                {
                    structureProject.Options.Load[item] = true;
                }

                structureProject.Catalog.Reload();
                structureProject.Catalog.Compare();
                foreach (CatalogObject pair in structureProject.Catalog.Objects)
                {
                    foreach (DiffObject diffObject in diffObjects)
                    {
                        if (diffObject.Marked && pair.SqlObjectCore1 == diffObject.MasterObject && pair.SqlObjectCore2 == diffObject.TargetObject)
                        {
                            pair.CheckedForSynchronize = true;
                        }
                    }
                }

                //The string representation of the script generated from comparison and
                //synchronization between scripter1 and scripter2
                string script = string.Empty;
                structureProject.Catalog.Synchronize(out script);

                // Summaries are appended to m_summaries rather than replacing them, then the whole
                // list is sorted.
                foreach (SelsaRen.Diff.Engine.Comments.Summary summary in structureProject.Summaries)
                {
                    m_summaries.Add(new Summary(summary));
                }
                m_summaries.Sort();

                foreach (SelsaRen.Diff.Engine.Comments.Warning warning in structureProject.Warnings)
                {
                    m_warnings.Add(new Warning(warning));

                }
                return script;
            }
            finally
            {
                scripter1.FormatProvider.Options = sourceOption;
                scripter2.FormatProvider.Options = destOption;
            }
        }

        private static CoreProject CreateDiffProject(Scripting scripter1, Scripting scripter2, bool direction)
        {
            //some values needed for the structure project.
            CoreProject structureProject = CoreProject.NewProject();
            // Unlike SetDiffOptions, this project uses drop-and-create instead of alter, ignores
            // enabled state and suppresses comments.
            structureProject.Options.UseDropCreateInsteadOfAlter = true;
            structureProject.Options.IgnorePermissions = false;
            structureProject.Options.ReloadObjectsToScripter = false;
            structureProject.Options.CompareObjectsOwnedBy = FilteringOwners.SelectedOwners;
            structureProject.Options.SuppressScriptHeader = true;
            structureProject.Options.IgnoreReformattingObjectNames = true;
            structureProject.Options.AddOwnerCommentForParser = false;
            structureProject.Options.AddWithEncryption = false;
            structureProject.Options.CheckForExistence = false;
            structureProject.Options.CheckObjectBeforeCreate = false;
            structureProject.Options.CheckObjectBeforeDrop = false;
            structureProject.Options.IgnoreANSIOptions = false;
            structureProject.Options.IgnoreBoundDefaults = false;
            structureProject.Options.IgnoreBoundRules = false;
            structureProject.Options.IgnoreChecks = false;
            structureProject.Options.IgnoreCollations = false;
            structureProject.Options.IgnoreColumnOrders = false;
            structureProject.Options.IgnoreConstraintNames = false;
            structureProject.Options.IgnoreDefaults = false;
            structureProject.Options.IgnoreEnabledState = true;
            structureProject.Options.IgnoreExtendedProperties = false;
            structureProject.Options.IgnoreFileGroups = false;
            structureProject.Options.IgnoreFillfactor = false;
            structureProject.Options.IgnoreForeignKeys = false;
            structureProject.Options.IgnoreForeignKeysActions = false;
            structureProject.Options.IgnoreFullTextIndexes = false;
            structureProject.Options.IgnoreIdentity = false;
            structureProject.Options.IgnoreIdentitySeedAndIncrement = false;
            structureProject.Options.IgnoreIndexes = false;
            structureProject.Options.IgnoreIndexesName = false;
            structureProject.Options.IgnoreIndexFilter = false;
            structureProject.Options.IgnoreIndexLock = false;
            structureProject.Options.IgnoreIndexSortOrder = false;
            structureProject.Options.IgnoreIndexSpatial = false;
            structureProject.Options.IgnoreNotForReplication = false;
            structureProject.Options.IgnorePermissions = false;
            structureProject.Options.IgnorePrimaryKeys = false;
            structureProject.Options.IgnoreReplicationTriggers = false;
            structureProject.Options.IgnoreSecondaryAttributes = false;
            structureProject.Options.IgnoreSpace = false;
            structureProject.Options.IgnoreStatistics = false;
            structureProject.Options.IgnoreUniques = false;
            structureProject.Options.IgnoreUserDefinedDataTypes = false;
            structureProject.Options.IgnoreWithNoCheck = false;
            structureProject.Options.IncludeDependentObjects = true;
            structureProject.Options.IncludeError = true;
            structureProject.Options.LoadCLRObjects = true;
            structureProject.Options.Backup = false;
            structureProject.Options.SuppressComments = true;
            structureProject.Options.SuppressPrintStatements = true;
            structureProject.Options.SuppressScriptHeader = true;
            structureProject.Options.StructureSynchronization.ScriptUseForDatabase = false;
            structureProject.Options.IncludeDependentObjects = true;
            //Assign in one of the database boxes the scripting engine
            structureProject.Database1.Catalog = scripter1;
            structureProject.Database2.Catalog = scripter2;

            // true scripts from master to target, false from target to master.
            structureProject.ComparisonDirection = direction ? ComparisonDirection.FromMasterToTarget : ComparisonDirection.FromTargetToMaster;
            return structureProject;
        }

        /// <summary>
        /// Reformats the bodies of the given objects. Each object is found by class and Id in two
        /// clones of the metadata, only the source clone's body is reformatted, and a
        /// master-to-target sync between the clones yields the script that applies the new
        /// formatting.
        /// </summary>
        public string FormatObjects(MetadataHelper metadataHelper, List<ISqlCommentedObject> objectsList, FormattingOptions formattingOptions)
        {

            //Make scripting clones for source and destination database ....
            Scripting scriptingSource = RefactorHelper.CloneScripting(metadataHelper);
            Scripting scriptingDestination = RefactorHelper.CloneScripting(metadataHelper);

            //Now, for every object
            List<DiffObject> diffObjects = new List<DiffObject>();

            //Pair objects
            foreach (ISqlCommentedObject item in objectsList)
            {


                //Find the element (objPair) in both source and destination clones
                ISqlCommentedObject elementInSource = scriptingSource.GetObject(item.ObjectClass, item.Id) as ISqlCommentedObject;
                ISqlCommentedObject elementInDestination = scriptingDestination.GetObject(item.ObjectClass, item.Id) as ISqlCommentedObject;

                if (elementInSource != null)
                {
                    // The destination clone keeps the old body, which is what the comparison then
                    // detects; an object missing from the source clone is still paired,
                    // unformatted.
                    elementInSource.Body.Body = FormattingRules.FormatSql(elementInSource.Body.Body, formattingOptions);
                }

                // Marked true so GenerateSyncScrypt includes the pair.
                diffObjects.Add(new DiffObject(elementInSource, elementInDestination, true));

            }

            //Generate the sync script
            return GenerateSyncScrypt(diffObjects, scriptingSource, scriptingDestination, true);
        }
    }
}

/*
 * Runs grammar checkers over parsed script tokens and delivers the resulting syntax errors to a
 * host through three lowest-priority worker threads. One thread feeds errors to OnAddError and
 * OnNeedUpdateRange, a second feeds only errors inside the current visible range to the visible
 * callbacks, and a third re-runs metadata checks against live or offline database metadata. The
 * changes tracker drives the work through ProcessToken and the events wired in
 * InitializeChangesTrackerEvents, and errors travel from AddError into two action queues, are
 * batched on dequeue, and end in lists kept in Id order. Every text edit shifts queued actions and
 * stored errors under a writer lock, which the display threads take as readers. The threads exist
 * only after AfterTrackerInitialization; before that, AddError stores errors directly, and Pause,
 * Resume and Free control the threads once running.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Labels;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Objects;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ParameterChecker;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.While;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Trigger;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Trigger.ActionList;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.EventNotification;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.AlterStatements;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.DropStatements;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ScriptObjects;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ProcedureNumber;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Percent;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements.Database;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.InsertStatement;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.AggregateFunctions;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Variables;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SchemaBinding;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.WaitFor;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Function;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.AllExpression;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.DateAddFunction;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.DropStatement;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ReadWriteText;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.FreeTextTable;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.FunctionReturn;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.DeclareStatement;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.IndexOption;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.FirstStatementsInBlockGo;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.TableDefinition;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ReturnStatement;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Hints;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Sequences;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;
using SelsaRen.Common.Refactoring;

#endregion

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
	/// <summary>
	/// A syntax highlighting logic
	/// </summary>
	public sealed class SyntaxHighlighter : ChangesTrackerHandler, IDisposable
    {
		/// <summary>
		/// A delegate for adding script action
		/// </summary>
		internal delegate void AddScriptActionHandler(ScriptAction action);

		/// <summary>
		/// A delegate for obtaining formatting metadata helper by server and database name
		/// </summary>
		/// <param name="server">The server</param>
		/// <param name="database">The database</param>
		/// <returns>An instance of formatting metadata helper or null</returns>
		internal delegate MetadataHelper GetMetadataHelperHandler(String server, String database);

        /// <summary>
        /// One comparer instance orders errors by Id; every sorted error list in this class is
        /// built and searched with it.
        /// </summary>
        private static readonly SyntaxErrorComparer s_errorComparer = new SyntaxErrorComparer();
		/// <summary>
		/// Helper for the connection's own database. It is used directly when a check item has no
		/// USE database or names this one, and it is the source of the server name, description and
		/// database list.
		/// </summary>
		private readonly MetadataHelper m_metadataHelper;
        private readonly Formatting.FormattingLogger m_logger = new Formatting.FormattingLogger();

		/// <summary>
		/// Information about a processing selected
		/// </summary>
		private SelsaRen.Common.GrammarParser.IProgressInfo m_progressInfo;

		///<summary>
		/// The flag that instance of formatting syntax highlighter is disposed.
		///<remarks>Used then object is disposed not only dispose function but destructor</remarks>
		///</summary>
		private bool m_disposed;

        /// <summary>
        /// Maps grammar symbol indexes to checkers; it is filled once in the constructor and run
        /// for each visited token by InternalCheck. One symbol may carry several checkers, and one
        /// checker instance may sit under several symbols.
        /// </summary>
        private readonly CheckerEntryList m_checkers = new CheckerEntryList();
		/// <summary>
		/// Context shared by the checkers of the current go block; created lazily in
		/// BeginProcessStatement, replaced in EndProcessGoBlock and nulled by CheckScript and
		/// InitializeBeforeRunCheck.
		/// </summary>
		private CheckerContext m_context;
		private GetScripterHandler m_getScripterHandler;
		private GetMetadataHelperHandler m_getMetadataHelperHandler;

		/// <summary>
		/// Queue consumed by DisplayActionProcess, which feeds the whole-document callbacks and
		/// m_errors. Producers lock the queue object, enqueue and then set m_existDisplayActions.
		/// </summary>
		private readonly ExtendedQueue<DisplayAction> m_displayActions = new ExtendedQueue<DisplayAction>();
        /// <summary>
        /// Signalled when m_displayActions may hold work; the consumer resets it when it finds the
        /// queue empty or text changes pending.
        /// </summary>
        private readonly ManualResetEvent m_existDisplayActions = new ManualResetEvent(false);
		/// <summary>
		/// Started in AfterTrackerInitialization; AddError checks whether this or the visible
		/// thread exists to choose between direct storage and queuing.
		/// </summary>
		private Thread m_displayActionThread;
		private AddErrorEvent m_onAddError;
		private NeedUpdateRangeEvent m_onNeedUpdateRange;
		/// <summary>
		/// When set, ExecuteDisplayAction is run through this handler instead of directly on the
		/// visible-action thread.
		/// </summary>
		private InvokeHandler m_invokeAction;

        /// <summary>
        /// Inclusive bounds of the visible range. They are updated in place, and the begin object
        /// also serves as the lock for both bounds, so these references must stay the same objects.
        /// </summary>
        private readonly Location m_beginVisibleLocation = new Location(0, 0, 0);
        private readonly Location m_endVisibleLocation = new Location(int.MaxValue, int.MaxValue, int.MaxValue);
        /// <summary>
        /// Errors already passed to OnAddVisibleError and still inside the visible range, in Id
        /// order.
        /// </summary>
        private readonly List<SyntaxError> m_visibleErrors = new List<SyntaxError>();
        /// <summary>
        /// Every error delivered through the visible queue, visible or not, in Id order; the source
        /// for errors that become visible when the range moves.
        /// </summary>
        private readonly List<SyntaxError> m_allErrors = new List<SyntaxError>();

        /// <summary>
        /// Errors for the whole-document pipeline, exposed through Errors and also used as its own
        /// lock object. Errors are appended in arrival order when no display thread runs, and
        /// otherwise inserted in Id order.
        /// </summary>
        private readonly List<SyntaxError> m_errors = new List<SyntaxError>();
        /// <summary>
        /// Serializes AddError and DeleteErrors, so the enqueuing of add and delete actions for a
        /// check item cannot interleave.
        /// </summary>
        private readonly Object m_errorsLock = new object();

        /// <summary>
        /// Result of the last ExecuteDisplayAction run: true means the visible queue was empty and
        /// the loop should go back to waiting. It is kept in a field because ExecuteDisplayAction
        /// may run through m_invokeAction, which gives back no value.
        /// </summary>
        private Boolean m_executeDisplayActionResult;
		private readonly String m_connectionString;

        /// <summary>
        /// Queue consumed by DisplayVisibleActionProcess; ChangeVisibleRange pushes to its front so
        /// that range changes overtake queued errors.
        /// </summary>
        private readonly ExtendedQueue<DisplayAction> m_displayVisibleActions = new ExtendedQueue<DisplayAction>();
        private readonly ManualResetEvent m_existVisibleDisplayActions = new ManualResetEvent(false);
		private Thread m_displayVisibleActionThread;
		/// <summary>
		/// Callbacks of the visible pipeline, called from ExecuteDisplayAction.
		/// </summary>
		private AddErrorEvent m_onAddVisibleError;
		private NeedUpdateRangeEvent m_onNeedUpdateVisibleRange;

		/// <summary>
		/// Loop condition of all three worker threads; set in AfterTrackerInitialization and
		/// cleared in ResumeAllThreadBeforeFree.
		/// </summary>
		private Boolean m_processChanges;

        /// <summary>
        /// Pending metadata check items. The collection hands out Add and Remove operations to
        /// CheckMetadataErrorsThread and is iterated directly by CheckMetadataErrors.
        /// </summary>
        private readonly CheckItemCollection m_metadataChecks = new CheckItemCollection();
        private readonly ManualResetEvent m_existMetadataChecks = new ManualResetEvent(false);
		/// <summary>
		/// Runs CheckMetadataErrorsThread; it is joined with the other workers in JoinThreads.
		/// </summary>
		private Thread m_checkMetadataThread;

        /// <summary>
        /// Starts set; Pause resets it so each worker blocks at its next wait on it, and Resume
        /// sets it again.
        /// </summary>
        private readonly ManualResetEvent m_notPauseEvent = new ManualResetEvent(true);
		/// <summary>
		/// Display threads take reader locks around each batch, and UpdateLocationErrors takes the
		/// writer lock, so positions are never shifted while a batch is being delivered. A new
		/// instance replaces this one in AfterTrackerInitialization.
		/// </summary>
		private ReaderWriterLock m_displayActionsLock = new ReaderWriterLock();

		/// <summary>
		/// Batch sizes used when dequeuing; each property setter clamps its value to at least 1.
		/// </summary>
		private Int32 m_errorAtTime = 1;
		private Int32 m_deleteErrorAtTime = 1;
		private Int32 m_visibleErrorAtTime = 1;

		#region Constructor
		/// <summary>
		/// A default constructor
		/// </summary>
		/// <param name="scripting">External scripting object</param>
		/// <param name="connectionString">A string representing parameters of connection</param>
		[CLSCompliant(false)]
		public SyntaxHighlighter(SelsaRen.Common.Scripting.IScripting scripting, string connectionString)
		{
			// The as-cast yields null when the passed IScripting is not a
			// SelsaRen.Common.Scripting.Scripting, and that null is what the helper receives.
			m_metadataHelper = new MetadataHelper(scripting as SelsaRen.Common.Scripting.Scripting, connectionString);
			m_connectionString = connectionString;

            // Each entry pairs a CommonVars symbol index with the checker that InternalCheck runs
            // when a token of that symbol is visited.
            m_checkers.Add(new CheckerEntry((int)CommonVars.Declare, new DeclareVariableChecker()));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Go, new DeclareLabelChecker()));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Goto, new GotoChecker()));

            // One instance serves both Break and Continue tokens.
            Checker breakOrContinueChecker = new BreakContinueStatementChecker();
            m_checkers.Add(new CheckerEntry((int)CommonVars.Break, breakOrContinueChecker));
            m_checkers.Add(new CheckerEntry((int) CommonVars.Continue, breakOrContinueChecker));

            m_checkers.Add(new CheckerEntry((int)CommonVars.WaitFor, new WaitForChecker()));

            // Within carries several entries (aggregate, function, DATEADD and parameter-count
            // checkers), and each Within token reaches all of them; only FunctionChecker is given
            // the metadata helper.
            m_checkers.Add(new CheckerEntry((int)CommonVars.Within, new AggregateFunctionsChecker()));

            m_checkers.Add(new CheckerEntry((int)CommonVars.Within, new FunctionChecker(m_metadataHelper)));

            m_checkers.Add(new CheckerEntry((int)CommonVars.Primary, new AllExpressionUnitsTypesChecker()));

            m_checkers.Add(new CheckerEntry((int)CommonVars.Schemabinding, new SchemaBindingChecker()));

            m_checkers.Add(new CheckerEntry((int)CommonVars.Within, new DateAddFunctionChecker()));

            m_checkers.Add(new CheckerEntry((int)CommonVars.Readtext, new ReadWriteTextChecker()));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Writetext, new ReadWriteTextChecker()));

            // One instance is registered for the create and alter forms of views, defaults, rules,
            // functions, procedures and the three trigger kinds, so those tokens all go to the
            // same object.
            Checker firstStatementOfStoreProcedureChecker = new FirstStatementChecker();

            m_checkers.Add(new CheckerEntry((int)CommonVars.Create_view, firstStatementOfStoreProcedureChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_view, firstStatementOfStoreProcedureChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Create_default, firstStatementOfStoreProcedureChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Create_rule, firstStatementOfStoreProcedureChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Create_function, firstStatementOfStoreProcedureChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_function, firstStatementOfStoreProcedureChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Create_procedure, firstStatementOfStoreProcedureChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_procedure, firstStatementOfStoreProcedureChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Create_ddl_trigger, firstStatementOfStoreProcedureChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_ddl_trigger, firstStatementOfStoreProcedureChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Create_trigger, firstStatementOfStoreProcedureChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_trigger, firstStatementOfStoreProcedureChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Create_logon_trigger, firstStatementOfStoreProcedureChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_logon_trigger, firstStatementOfStoreProcedureChecker));

            // ReplicationRole collects several insert-related checkers here, plus ObjectChecker
            // and InsertIntoChecker further down.
            m_checkers.Add(new CheckerEntry((int)CommonVars.ReplicationRole, new ValuesColumnChecker()));
            m_checkers.Add(new CheckerEntry((int)CommonVars.ReplicationRole, new SelectInInsertChecker()));

            m_checkers.Add(new CheckerEntry((int)CommonVars.ReplicationRole, new InsertWithExecuteChecker()));

            m_checkers.Add(new CheckerEntry((int) CommonVars.Parameter, new ParameterChecker()));

            // Shared by the Database, EventsSession, Object and EventsSessionPart symbols.
            Checker fillfactorChecker = new FillfactorChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Database, fillfactorChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.EventsSession, fillfactorChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Object, fillfactorChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.EventsSessionPart, fillfactorChecker));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Drop, new DropStatementChecker()));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Index, new DropIndexStatementChecker()));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Notification, new DropEventNotificationChecker()));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Signature_, new DropSignatureStatementChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_rule, new CreateRuleChecker()));

			Checker columnDefinitionChecker = new ColumnDefinitionChecker();
			m_checkers.Add(new CheckerEntry((int)CommonVars.ColumnDefinition, columnDefinitionChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.ComputedColumnDefinition, columnDefinitionChecker));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Return, new ReturnStatementChecker()));

			Checker ddlLogonTriggerChecker = new DdlLogonTriggerChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_ddl_trigger, ddlLogonTriggerChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_logon_trigger, ddlLogonTriggerChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_ddl_trigger, ddlLogonTriggerChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_logon_trigger, ddlLogonTriggerChecker));

			Checker ddlTriggerEventChecker = new DdlTriggerEventChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_ddl_trigger, ddlTriggerEventChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_ddl_trigger, ddlTriggerEventChecker));

			m_checkers.Add(new CheckerEntry((int)CommonVars.UpdateFunction, new UpdateFunctionChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.TriggerActionList, new TriggerActionDuplicationChecker()));
			m_checkers.Add(new CheckerEntry((int)CommonVars.DdlTriggerActionList, new DdlTriggerActionDuplicationChecker()));
			m_checkers.Add(new CheckerEntry((int)CommonVars.EventNotificationActionList, new EventNotificationActionDuplicationChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Select, new UnionForBrowseOptionChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Freetexttable, new FreeTextTableChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_database, new CreateAlterDatabaseRequiredOptionsChecker()));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_database, new CreateAlterDatabaseRequiredOptionsChecker()));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_database, new CreateDatabaseLogOnChecker()));

			Checker functionReturnsChecker = new FunctionReturnsChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_function, functionReturnsChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_function, functionReturnsChecker));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Top, new TopFloatChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Declare_cursor, new DeclareCursorChecker()));

			Checker viewChecker = new TemporaryViewChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_view, viewChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_view, viewChecker));

			Checker functionChecker = new TemporaryFunctionChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_function, functionChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_function, functionChecker));

			Checker numberChecker = new CreateProcedureNumberChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_procedure, numberChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_procedure, numberChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Execute, new ExecuteProcedureNumberChecker()));

			// The same instance checks Delete, Update, Top and Insert tokens; Top also has
			// TopFloatChecker.
			Checker topPercentChecker = new QueryTopValueChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Delete, topPercentChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Update, topPercentChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Top, topPercentChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Insert, topPercentChecker));

			Checker functionParameterChecker = new FunctionParameterChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.FunctionParameter, functionParameterChecker));

			Checker procedureParameterChecker = new ProcedureParameterChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.ProcedureParameter, procedureParameterChecker));

			Checker createAlterObjectNamePartChecker = new CreateAlterObjectNamePartChecker();

			// Registers the name-part checker under every symbol index in its static ListTokens
			// list, so that list alone decides which tokens reach it.
			foreach(Int32 listItem in CreateAlterObjectNamePartChecker.ListTokens)
			{
				m_checkers.Add(new CheckerEntry(listItem, createAlterObjectNamePartChecker));
			}

			Checker selectEmptyAliasChecker = new SelectEmptyAliasChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_table, selectEmptyAliasChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_table, selectEmptyAliasChecker));
			m_checkers.Add(new CheckerEntry((int) CommonVars.Select, selectEmptyAliasChecker));

			Checker hintsChecker = new HintsChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.OptionForTableHints, hintsChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.With, hintsChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.For, hintsChecker));

			// Select collects the most entries of any symbol, among them the grammar, placement,
			// escape-character, cube/rollup, ORDER BY, INTO-in-UNION, OFFSET, object, empty-alias
			// and FOR BROWSE checkers and the SELECT INTO loader.
			m_checkers.Add(new CheckerEntry((int)CommonVars.Select, new SelectGrammarChecker()));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Select, new SelectStatementPlacementChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Select, new SelectEscapeCharacterChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Select, new SelectCubeRollupInGroupByAllChecker()));

			Checker orderByChecker = new SelectOrderByChecker();
			m_checkers.Add(new CheckerEntry((int)CommonVars.Select, orderByChecker));

			Checker selectIntoInUnionChecker = new SelectIntoInUnionChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Select, selectIntoInUnionChecker));

			Checker existSelectChecker = new ExistSelectChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Table_, existSelectChecker));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Enable, new RowsOrRangeClauseChecker()));

			Checker objectChecker = new ObjectChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Select, objectChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.ResultSet, objectChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.ReplicationRole, objectChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Existingpath, objectChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Tsql, objectChecker));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Plan, objectChecker));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Within, new FunctionParametersCountChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Output, new OutputChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.ReplicationRole, new InsertIntoChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Signature_, new DropSignatureObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Trigger, new DropTriggerObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_type, new CreateTypeChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.DataType, new TypeExistenceChecker()));

			Checker existenceChecker = new EnableDisableTriggerObjectExistenceChecker();
			m_checkers.Add(new CheckerEntry((int)CommonVars.Enable_trigger, existenceChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Disable_trigger, existenceChecker));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Truncate, new TruncateTableObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Update_statistics, new UpdateStatisticsObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_aggregate, new CreateAggregateObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_assembly, new CreateAssemblyObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_asymmetric, new CreateAsymmetricKeyObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_broker, new CreateBrokerPriorityObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_certificate, new CreateCertificateObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_columnstore, new CreateColumnStoreIndexObjectExistenceChecker()));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_contract, new CreateContractObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_database_encryption, new CreateDatabaseEncryptionKeyObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_endpoint, new CreateEndpointObjectExistenceChecker()));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_event_notification, new CreateEventNotificationObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_fulltext, new CreateFulltextCatalogObjectExistenceChecker()));

			Checker createAlterFulltextIndexChecker = new CreateAlterFulltextIndexObjectExistenceChecker();
			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_fulltextindex, createAlterFulltextIndexChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_fulltextindex, createAlterFulltextIndexChecker));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_fulltextstoplist, new CreateFulltextStoplistObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_message, new CreateMessageTypeObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Add_signature, new AddSignatureObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_index, new AlterIndexObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_resource, new AlterResourceGovernorObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_index, new CreateIndexExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_statistics, new CreateStatisticsObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Execute, new ExecuteAsProcedureObjectExistenceChecker()));

			Checker referencesObjectExistenceChecker = new ReferencesObjectExistenceChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.References, referencesObjectExistenceChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.RestrictionReferences, referencesObjectExistenceChecker));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Set, new SetObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_trigger, new CreateTriggerObjectExistenceChecker()));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_trigger, new AlterTriggerObjectExistenceChecker()));

			Checker createAlterQueueObjectExistenceChecker = new CreateAlterQueueObjectExistenceChecker();
			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_queue, createAlterQueueObjectExistenceChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_queue, createAlterQueueObjectExistenceChecker));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_authorization, new AlterAuthorizationObjectExistenceChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_schema, new AlterSchemaObjectExistenceChecker()));

			Checker grantRevokeDenyObjectExistenceChecker = new GrantRevokeDenyObjectExistenceChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Grant, grantRevokeDenyObjectExistenceChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.On, grantRevokeDenyObjectExistenceChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Deny, grantRevokeDenyObjectExistenceChecker));

			// The create-statement checker is registered once per key of its own TokenTypes map.
			CreateStatementChecker createStatementChecker = new CreateStatementChecker();

			foreach(int key in createStatementChecker.TokenTypes.Keys)
			{
				m_checkers.Add(new CheckerEntry(key, createStatementChecker));
			}

			Checker sequenceChecker = new SequenceChecker();
			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_sequence, sequenceChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_sequence, sequenceChecker));

			Checker sequenceCreateChecker = new CreateSequenceChecker();
			m_checkers.Add(new CheckerEntry((int)CommonVars.Create_sequence, sequenceCreateChecker));
			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_sequence, sequenceCreateChecker));

			Checker offsetChecker = new SelectOffsetClauseChecker();

			m_checkers.Add(new CheckerEntry((int)CommonVars.Select, offsetChecker));

			m_checkers.Add(new CheckerEntry((int)CommonVars.NextValueFor, new NextValueForFunctionChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.NumberInResultSet, new ResultSetObjectChecker()));

			m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_searchpropertylist, new AlterSearchPropertyList()));

			// From here the entries are loaders kept in the same list, so they run through the
			// same RunCheck call as the checkers.
			m_checkers.Add(new CheckerEntry((int)CommonVars.Use, new UseStatementLoader()));

            m_checkers.Add(new CheckerEntry((int)CommonVars.Create_table, new CreateTableLoader()));

            m_checkers.Add(new CheckerEntry((int) CommonVars.Alter_table, new AlterTableLoader()));

            m_checkers.Add(new CheckerEntry((int)CommonVars.Create_view, new CreateViewLoader()));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_view, new CreateViewLoader()));

            m_checkers.Add(new CheckerEntry((int)CommonVars.Create_procedure, new CreateProcedureLoader()));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_procedure, new CreateProcedureLoader()));

            m_checkers.Add(new CheckerEntry((int)CommonVars.Create_function, new CreateFunctionLoader()));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Alter_function, new CreateFunctionLoader()));

            m_checkers.Add(new CheckerEntry((int)CommonVars.Create_type, new CreateTypeLoader()));

            m_checkers.Add(new CheckerEntry((int)CommonVars.Drop, new DropLoader()));

            m_checkers.Add(new CheckerEntry((int)CommonVars.Select, new SelectIntoLoader()));
            m_checkers.Add(new CheckerEntry((int)CommonVars.ResultSet, new SelectIntoLoader()));

            m_checkers.Add(new CheckerEntry((int)CommonVars.Begin, new DeclareStatementLoader()));

            m_checkers.Add(new CheckerEntry((int) CommonVars.ReturnsTable, new ReturnsDeclarationLoader()));
            m_checkers.Add(new CheckerEntry((int)CommonVars.Returns, new ReturnsDeclarationLoader()));
			m_checkers.Add(new CheckerEntry((int)CommonVars.ReturnsScalar, new ReturnsDeclarationLoader()));

            // One RegionLoader instance is registered for the create and alter forms of
            // procedures, functions and the three trigger kinds listed here.
            List<Int32> regionTokens = new List<int>();

            regionTokens.Add((int)CommonVars.Create_procedure);
            regionTokens.Add((int)CommonVars.Alter_procedure);
            regionTokens.Add((int)CommonVars.Create_function);
            regionTokens.Add((int)CommonVars.Alter_function);

            regionTokens.Add((int)CommonVars.Create_ddl_trigger);
            regionTokens.Add((int)CommonVars.Create_trigger);
            regionTokens.Add((int)CommonVars.Create_logon_trigger);
            regionTokens.Add((int)CommonVars.Alter_ddl_trigger);

            regionTokens.Add((int)CommonVars.Alter_trigger);
            regionTokens.Add((int)CommonVars.Alter_logon_trigger);

            RegionLoader regionLoader = new RegionLoader();

            foreach (Int32 tokenSymbol in regionTokens)
            {
                m_checkers.Add(new CheckerEntry(tokenSymbol, regionLoader));
            }
		}

		/// <summary>
		/// A constructor without connection parameters
		/// </summary>
		/// <param name="scripting">External scripting object</param>
		[CLSCompliant(false)]
		public SyntaxHighlighter(SelsaRen.Common.Scripting.IScripting scripting)
			: this(scripting, null)
		{
		}

        #endregion

		/// <summary>
		/// Gets or sets Information about a processing selected
		/// </summary>
		[CLSCompliant(false)]
		public SelsaRen.Common.GrammarParser.IProgressInfo ProgressInfo
		{
			set
			{
				// Also hands the progress object to the logger, so both report to the same target.
				m_progressInfo = m_logger.ProgressInfo = value;
			}
			get
			{
				return m_progressInfo;
			}
		}

		/// <summary>
		/// Gets a read-only collection of check-up errors
		/// </summary>
		public ReadOnlyCollection<SyntaxError> Errors
		{
			get
			{
				// AsReadOnly wraps the live list, so the view changes as the display thread
				// inserts and removes errors, and reading it takes no lock on m_errors.
				return m_errors.AsReadOnly();
			}
		}

		/// <summary>
		/// Gets or sets an event handler for adding error
		/// </summary>
		public AddErrorEvent OnAddError
		{
			set
			{
				// Receives each batch of added errors from DisplayActionProcess; exceptions it
				// throws are logged, and the batch is still stored in Errors.
				m_onAddError = value;
			}
			get
			{
				return m_onAddError;
			}
		}

		/// <summary>
		/// Gets or sets an event handler for updating range
		/// </summary>
		public NeedUpdateRangeEvent OnNeedUpdateRange
		{
			set
			{
				// Called from DisplayActionProcess with the span and the errors of a delete
				// action, and only when that action carries at least one error.
				m_onNeedUpdateRange = value;
			}
			get
			{
				return m_onNeedUpdateRange;
			}
		}

		/// <summary>
		/// Gets or sets an event handler for adding visible error
		/// </summary>
		public AddErrorEvent OnAddVisibleError
		{
			set
			{
				// Called from ExecuteDisplayAction, possibly through InvokeAction, with errors
				// that fall in the visible range; its exceptions are swallowed.
				m_onAddVisibleError = value;
			}
			get
			{
				return m_onAddVisibleError;
			}
		}

		/// <summary>
		/// Gets or sets an event handler for updating visible range
		/// </summary>
		public NeedUpdateRangeEvent OnNeedUpdateVisibleRange
		{
			set
			{
				// Receives both real deletions and hide-only actions that take errors out of the
				// visible range when the range moves.
				m_onNeedUpdateVisibleRange = value;
			}
			get
			{
				return m_onNeedUpdateVisibleRange;
			}
		}

		/// <summary>
		/// Gets or sets count adding errors to display at a time
		/// </summary>
		/// <remarks>The minimum default value is 1</remarks>
		public Int32 ErrorAtTime
		{
			set
			{
				// Values below 1 are raised to 1, so 0 or -5 become 1. DeleteErrorMergeHelper
				// counts this down once per add action, so it caps the add actions delivered in
				// one OnAddError call.
				m_errorAtTime = value;
				if (m_errorAtTime < 1)
				{
					m_errorAtTime = 1;
				}
			}
			get
			{
				return m_errorAtTime;
			}
		}

		/// <summary>
		/// Gets or sets count deleting errors to display at a time
		/// </summary>
		/// <remarks>The minimum default value is 1</remarks>
		public Int32 DeleteErrorAtTime
		{
			set
			{
				// Values below 1 become 1. Delete actions are merged while their summed error
				// count stays within this limit, but the first delete action of a batch is taken
				// whatever its size.
				m_deleteErrorAtTime = value;
				if (m_deleteErrorAtTime < 1)
				{
					m_deleteErrorAtTime = 1;
				}
			}
			get
			{
				return m_deleteErrorAtTime;
			}
		}

		/// <summary>
		/// Gets or sets count displaying visible errors to display at a time
		/// </summary>
		/// <remarks>The minimum default value is 1</remarks>
		public Int32 VisibleErrorAtTime
		{
			set
			{
				// Values below 1 become 1; the value is passed to the visible queue's Dequeue as
				// the batch size.
				m_visibleErrorAtTime = value;
				if (m_visibleErrorAtTime < 1)
				{
					m_visibleErrorAtTime = 1;
				}
			}
			get
			{
				return m_visibleErrorAtTime;
			}
		}

		/// <summary>
		/// Gets or sets an event handler that allows to get an external scripter
		/// </summary>
		[System.CLSCompliant(false)]
		public GetScripterHandler GetScripterHandler
		{
			set
			{
				// Used to reach other databases on the same server: by CheckMetadataErrors, by the
				// metadata thread when MetadataHelperHandler is unset, by GetCombinedLiveHelper
				// and by the refactoring provider.
				m_getScripterHandler = value;
			}
			get
			{
				return m_getScripterHandler;
			}
		}

		/// <summary>
		/// Gets or sets an invoke action to create scripter in other thread
		/// </summary>
		public InvokeHandler InvokeAction
		{
			set
			{
				// Receives ExecuteDisplayAction as its argument; the handler decides where it
				// runs, and the outcome comes back only through m_executeDisplayActionResult.
				m_invokeAction = value;
			}
			get
			{
				return m_invokeAction;
			}
		}

		internal MetadataHelper MetadataHelper
		{
			get
			{
				return m_metadataHelper;
			}
		}

		internal GetMetadataHelperHandler MetadataHelperHandler
		{
			// Preferred over GetScripterHandler by the metadata thread when a check item has a USE
			// database; a null answer is replaced by a helper over an empty Scripting.
			set
			{
				m_getMetadataHelperHandler = value;
			}
			get
			{
				return m_getMetadataHelperHandler;
			}
		}

        private Boolean ExistTextChanges
        {
            get
            {
                // Blocks until the tracker stops changing text, then returns true when there is no
                // tracker or its change collector still holds changes. Worker threads treat true
                // as a reason to stop and wait.
                lock (TrackerLock)
                {
                    if (ChangesTracker != null)
                    {
                        ChangesTracker.WaitNonChangedText();
                    }

                    return (ChangesTracker == null || !ChangesTracker.TextChangeCollector.IsEmpty);
                }
            }
        }

		/// <summary>
		/// Gets a string representing parameters of connection
		/// </summary>
		public string ConnectionString
		{
			get
			{
				return m_connectionString;
			}
		}

		#region Public methods

		/// <summary>
		/// Initializes object instance
		/// </summary>
		/// <param name="changesTracker">A multiple go-block changes tracker</param>
		public void Initialize(GoBlockChangesTrackerSingle changesTracker)
		{
			// Passes InitializeChangesTrackerEvents so that the tracker's events are wired to this
			// highlighter during initialization.
			Initialize(changesTracker, InitializeChangesTrackerEvents);
		}

		/// <summary>
		/// Checks script in current thread
		/// </summary>
		/// <param name="script">The script</param>
		[System.Security.Permissions.EnvironmentPermission(System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted=true)]
		public void CheckScript(String script)
		{
			FormattingLogger.Instance.Info("CheckScript :: Start");
			// Clear drops old errors and metadata checks; nulling the context makes
			// BeginProcessStatement create a fresh one for this run.
			Clear();
			m_context = null;

			using (GoBlockChangesTrackerSingle changesTracker = new GoBlockChangesTrackerSingle())
			{
				changesTracker.ProgressInfo = m_progressInfo;
				ChangesTracker = changesTracker;

				// Events are wired, and later unwired, only when ProcessToken was actually added,
				// so a tracker that refuses the processor is left with no subscriptions.
				bool isHandlerAdded = ChangesTracker.InternalAddTokenProcessor(ProcessToken);

				if (isHandlerAdded)
				{
					InitializeChangesTrackerEvents(ChangesTracker);
				}

				ChangesTracker.CheckScript(script);
				// Metadata checks queued by checkers during parsing run here on the calling
				// thread, after the whole script is parsed and while the tracker is still
				// attached.
				CheckMetadataErrors();

				if (isHandlerAdded)
				{
					FreeChangesTrackerEvents(ChangesTracker);
					ChangesTracker.InternalRemoveTokenProcessor(ProcessToken);
				}

				// Detached before the using block disposes the tracker, so later calls see no
				// tracker.
				ChangesTracker = null;
			}

			FormattingLogger.Instance.Info("CheckScript :: Finish");
		}

		/// <summary>
		/// Clears all errors
		/// </summary>
		public void Clear()
		{
			// Clears only m_errors and the pending metadata checks; no callback is raised, and the
			// visible lists keep their contents.
			lock(m_errors)
			{
				m_errors.Clear();
			}

			lock(m_metadataChecks)
			{
				m_metadataChecks.Clear();
			}

			if(m_context != null)
			{
				m_context.IsFirstStatementInGo = true;
			}
		}

		/// <summary>
		/// Changes visible range
		/// </summary>
		/// <param name="beginRange">A begin visible location</param>
		/// <param name="endRange">An end visible location</param>
		public void ChangeVisibleRange(Location beginRange, Location endRange)
		{
			lock(m_beginVisibleLocation)
			{
				// Nothing is queued when both bounds are unchanged. Otherwise the bounds are
				// copied in place and a range action goes to the front of the visible queue, ahead
				// of pending error actions.
				if(m_beginVisibleLocation.CompareTo(beginRange) != 0 || m_endVisibleLocation.CompareTo(endRange) != 0)
				{
					m_beginVisibleLocation.Initialize(beginRange);
					m_endVisibleLocation.Initialize(endRange);

					AddDisplayVisibleActionAtFirst(new ChangeVisibleRangeAction());
				}
			}
		}

		/// <summary>
		/// Deallocates resources
		/// </summary>
		/// <param name="fullDestroy">
		/// True if it needs a full destructor 
		/// and false if it needs deallocated resources only for current script 
		/// (grammar analyzer, used for deallocating link on TokenProcessor-s)
		/// </param>
		public void Free(Boolean fullDestroy)
		{
			// Unwires the tracker events through the base class, drops errors and checks, then
			// stops and joins the worker threads; fullDestroy also frees the metadata helper.
			Free(FreeChangesTrackerEvents);
			Clear();
			ResumeAllThreadBeforeFree();

			if (fullDestroy)
			{
				FullFree();
			}
		}

		/// <summary>
		/// Pauses checking
		/// </summary>
		public void Pause()
		{
			// Workers block at their next wait on this event; a callback already running is not
			// interrupted.
			m_notPauseEvent.Reset();
		}

		/// <summary>
		/// Resumes checking
		/// </summary>
		public void Resume()
		{
			m_notPauseEvent.Set();
		}

		/// <summary>
		/// Sets metadata helper handler
		/// </summary>
		/// <param name="loader">The loader</param>
		public void SetMetadataHelperHandler(ScriptingLoader loader)
		{
			if (loader != null)
			{
				// Hooks the loader's GetMetadataHelper as the handler; a null loader leaves the
				// current handler in place.
				MetadataHelperHandler = loader.GetMetadataHelper;
			}
		}
		#endregion

		#region Internal methods
		internal void AddScriptAction(ScriptAction action)
		{
			// ChangesTracker must be non-null when these forwarders are called.
			ChangesTracker.AddScriptAction(action);
		}

		internal void AddScriptRegion(Location beginLocation, Location endLocation)
		{
			ChangesTracker.AddScriptRegion(beginLocation, endLocation);
		}

		internal void AddError(SyntaxError error)
		{
			AddError(error, null, null);
		}

		internal void AddError(SyntaxError error, Location baseLocation, CheckItem item)
		{
			// With no worker thread running, the error is only anchored to the base location and
			// appended to m_errors, with no callback and no Id ordering.
			if (m_displayActionThread == null && m_displayVisibleActionThread == null)
			{
				if (baseLocation != null)
				{
					GoBlockChangesTrackerSingle.AddBaseLocation(error.BeginLocation, baseLocation);
					GoBlockChangesTrackerSingle.AddBaseLocation(error.EndLocation, baseLocation);
				}

				m_errors.Add(error);

				return;
			}

			// Waits for the tracker to settle before touching locations; an error reported after
			// the tracker was detached is dropped.
			lock (TrackerLock)
			{
				if (ChangesTracker != null)
				{
					ChangesTracker.WaitNonChangedText();
				}

				if (ChangesTracker == null)
				{
					return;
				}
			}

			lock(m_errorsLock)
			{
				// With a base location, the error is anchored through the static helper; without
				// one, the tracker anchors it, and the error is dropped if the tracker was
				// detached meanwhile.
				if (baseLocation != null)
				{
					GoBlockChangesTrackerSingle.AddBaseLocation(error.BeginLocation, baseLocation);
					GoBlockChangesTrackerSingle.AddBaseLocation(error.EndLocation, baseLocation);
				}
				else
				{
					lock (TrackerLock)
					{
						if (ChangesTracker == null)
						{
							return;
						}

						ChangesTracker.AddBaseLocation(error.BeginLocation);
						ChangesTracker.AddBaseLocation(error.EndLocation);
					}
				}

				// The general pipeline gets the original error; when both threads run, the visible
				// pipeline gets a new SyntaxError, so each queue and each error list holds its own
				// object, and UpdateLocationErrors shifts both on every edit.
				Boolean copyErrorIsNeed = false;

				if (m_displayActionThread != null)
				{
					AddDisplayAction(new AddErrorAction(error));
					if(item != null)
					{
						// Recording the error on the check item lets DeleteErrors queue its
						// removal when the item is checked again.
						item.Errors.Add(error);
					}

					copyErrorIsNeed = true;
				}

				if (m_displayVisibleActionThread != null)
				{
					if(copyErrorIsNeed)
					{
						error = new SyntaxError(error);
					}

					AddDisplayVisibleAction(new AddErrorAction(error));
					if(item != null)
					{
						item.VisibleErrors.Add(error);
					}
				}
			}
		}

        internal void AddUseStatement(Location location, String databaseName)
        {
            ChangesTracker.AddUseStatement(location, databaseName);
        }

		internal void AddMetadataCheck(CheckItem item)
		{
			// The event is set under the same lock as the add, so the metadata thread cannot reset
			// it between the two.
			lock(m_metadataChecks)
			{
				m_metadataChecks.Add(item);
				m_existMetadataChecks.Set();
			}
		}
		#endregion
		#region Destructors

		/// <summary>
		/// Disposes object instance
		/// </summary>
		public void Dispose()
		{
			// The flag is set after InternalDispose, which returns at once when the flag is
			// already set, so a second Dispose only repeats GC.SuppressFinalize.
			InternalDispose();
			m_disposed = true;
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes object instance
		/// </summary>
		private void InternalDispose()
		{
			if (m_disposed)
			{
				return;
			}
			// Threads are joined before their wait handles are closed.
			JoinThreads();
			if (m_existDisplayActions != null)
			{
				m_existDisplayActions.Close();
			}
			if (m_existVisibleDisplayActions != null)
			{
				m_existVisibleDisplayActions.Close();
			}
			if (m_existMetadataChecks != null)
			{
				m_existMetadataChecks.Close();
			}
			if (m_notPauseEvent != null)
			{
				m_notPauseEvent.Close();
			}
		}

		private void JoinThreads()
		{
			if (m_displayActionThread != null && m_displayActionThread.IsAlive)
			{
                // Each worker gets up to 500 ms to finish; one still running after that is aborted
                // and the abort is logged.
                if (!m_displayActionThread.Join(500))
				{
					m_displayActionThread.Abort();

					FormattingLogger.Instance.Error("Thread displayActionThread was aborted");
				}
			}
			if (m_displayVisibleActionThread != null && m_displayVisibleActionThread.IsAlive)
			{
                if (!m_displayVisibleActionThread.Join(500))
				{
					m_displayVisibleActionThread.Abort();

					FormattingLogger.Instance.Error("Thread displayVisibleActionThread was aborted");
				}
			}
			if (m_checkMetadataThread != null && m_checkMetadataThread.IsAlive)
			{
                if (!m_checkMetadataThread.Join(500))
				{
					m_checkMetadataThread.Abort();

					FormattingLogger.Instance.Error("Thread displayVisibleActionThread was aborted");
				}
			}
		}
		#endregion
		/// <summary>
		/// Entry point the tracker calls for each parsed token; the walk runs under TrackerLock and
		/// is skipped once the tracker is detached.
		/// </summary>
		protected override void ProcessToken(SelsaRen.Common.GrammarParser.Tokens.Token token)
		{
			lock (this.TrackerLock)
			{
				if (ChangesTracker != null)
				{
					this.InternalCheck(token);
				}
			}
		}

		private static void AddErrorInList(List<SyntaxError> errors, SyntaxError error)
		{
			// BinarySearch returns the index of an entry with the same Id, or the bitwise
			// complement of the insertion point. For Ids [2, 5, 9] and a new Id 7 it returns ~2,
			// so the error goes to index 2 and the list becomes [2, 5, 7, 9]; an equal Id is
			// inserted beside the existing one.
			int index = errors.BinarySearch(error, s_errorComparer);

			if (index < 0)
			{
				index = ~index;
			}

			errors.Insert(index, error);
		}

		private static void RemoveErrorFromList(List<SyntaxError> errors, SyntaxError error)
		{
			// Removes one entry whose Id matches, which need not be the same object; an error not
			// in the list is ignored. The list must be in Id order.
			int index = errors.BinarySearch(error, s_errorComparer);

			if (index >= 0)
			{
				errors.RemoveAt(index);
			}
		}

		private static Boolean IsInRange(SyntaxError error, Location startRange, Location endRange)
		{
			// An error counts as in range when either endpoint lies inside, so an error that
			// encloses the range with both endpoints outside does not count.
			return IsInRange(error.BeginLocation, startRange, endRange) || IsInRange(error.EndLocation, startRange, endRange);
		}

		private static Boolean IsInRange(Location location, Location startRange, Location endRange)
		{
			// Both bounds are inclusive.
			return location.CompareTo(startRange) >= 0 && location.CompareTo(endRange) <= 0;
		}

		private static DeleteVisibleErrors UpdateErrors(List<SyntaxError> errors, TextRange range,
			Location beginLocation, Location endLocation)
		{
			// Errors touching the updated region are collected for deletion, and all others have
			// their locations shifted by the edit. Removal waits until after the loop because
			// removing from the list inside foreach would break the enumeration.
			List<SyntaxError> deletedErrors = new List<SyntaxError>();

			foreach (SyntaxError error in errors)
			{
				if (IsInRange(error, beginLocation, endLocation))
				{
					deletedErrors.Add(error);
				}
				else
				{
					error.BeginLocation.Change(range);
					error.EndLocation.Change(range);
				}
			}

			if (deletedErrors.Count > 0)
			{
				// Computes the union span of the deleted errors, the lowest begin and the highest
				// end; deleted errors at 4..6 and 2..3 give the span 2..6.
				Location updateBeginLocation = deletedErrors[0].BeginLocation;
				Location updateEndLocation = deletedErrors[0].EndLocation;

				foreach (SyntaxError deletedError in deletedErrors)
				{
					if (updateBeginLocation.CompareTo(deletedError.BeginLocation) > 0)
					{
						updateBeginLocation = deletedError.BeginLocation;
					}

					if (updateEndLocation.CompareTo(deletedError.EndLocation) < 0)
					{
						updateEndLocation = deletedError.EndLocation;
					}

					RemoveErrorFromList(errors, deletedError);
				}

				// An endpoint inside the edited range is clamped to that range's start or end, and
				// one outside is copied before shifting, so the deleted error's own location stays
				// untouched. With no deletions, null is returned and nothing is queued.
				if (IsInRange(updateBeginLocation, range.Start, range.End))
				{
					updateBeginLocation = new Location(range.Start);
				}
				else
				{
					updateBeginLocation = new Location(updateBeginLocation);
					updateBeginLocation.Change(range);
				}

				if (IsInRange(updateEndLocation, range.Start, range.End))
				{
					updateEndLocation = new Location(range.End);
				}
				else
				{
					updateEndLocation = new Location(updateEndLocation);
					updateEndLocation.Change(range);
				}

				return new DeleteVisibleErrors(updateBeginLocation, updateEndLocation, deletedErrors, false);
			}

			return null;
		}

		private static void UpdateActions(ExtendedQueue<DisplayAction> displayActions, TextRange range, bool suppressDeleteActionsForDeletedLocations)
		{
			// Actions whose UpdatePosition returns false are removed after the walk, not during
			// it.
			List<DisplayAction> removedActions = new List<DisplayAction>();

			foreach (DisplayAction action in displayActions)
			{
				if (!action.UpdatePosition(range, suppressDeleteActionsForDeletedLocations))
				{
					removedActions.Add(action);
				}
			}

			foreach (DisplayAction removedAction in removedActions)
			{
				displayActions.Remove(removedAction);
			}
		}

		private static DeleteVisibleErrors ProcessClearErrors(List<SyntaxError> errors)
		{
			// Takes a snapshot of every error as a real (not hide-only) delete over the
			// whole-document span. The list is cleared at once, so consumers find nothing left to
			// remove and only the callback has effect.
			DeleteVisibleErrors action = new DeleteVisibleErrors(new Location(0, 0, 0), 
				new Location(int.MaxValue, int.MaxValue, int.MaxValue), 
				new List<SyntaxError>(errors), false);

			errors.Clear();

			return action;
		}

        private void AddDisplayAction(DisplayAction action)
        {
            // Enqueues and signals under one lock, so the consumer's empty check and reset cannot
            // fall between the two.
            lock (m_displayActions)
            {
                m_displayActions.Enqueue(action);
                m_existDisplayActions.Set();
            }
        }

        private Boolean IsVisibleDisplayError(DisplayAction action)
        {
            // Predicate for the visible queue's Dequeue; only display or add actions whose error
            // touches the visible range qualify.
            DisplayErrorAction errorAction = action as DisplayErrorAction;

            return errorAction != null && IsInRange(errorAction.Error, m_beginVisibleLocation, m_endVisibleLocation);
        }

        private void DisplayActionProcess()
        {
            // The outer loop waits for the signal, and the inner loop delivers batches until the
            // queue is empty, text changes are pending, or processing stops.
            while (m_processChanges)
            {
                m_existDisplayActions.WaitOne();

                while (m_processChanges)
                {
                    m_notPauseEvent.WaitOne();

                    // With text changes pending, the loop gives up and waits;
                    // FinishProcessScriptChanges sets the event again once the tracker is done and
                    // the queue still holds work.
                    if (ExistTextChanges)
                    {
                        m_existDisplayActions.Reset();

                        break;
                    }

                    try
                    {
                        // The reader lock is held for the whole batch, so UpdateLocationErrors
                        // cannot shift locations while callbacks run. ReaderWriterLock reports a
                        // failed acquire with ApplicationException, which the outer catch swallows
                        // so the loop continues.
                        m_displayActionsLock.AcquireReaderLock(int.MaxValue);

                        try
                        {
                            List<DisplayAction> actions;

                            lock (m_displayActions)
                            {
                                if (m_displayActions.IsEmpty)
                                {
                                    // While stopping, the event stays set so that the outer
                                    // WaitOne returns and the loop condition ends the thread.
                                    if (m_processChanges)
                                    {
                                        m_existDisplayActions.Reset();
                                    }

                                    break;
                                }

                                // A fresh helper is built per batch, and its AllowJoin is the join
                                // test passed to Dequeue. A batch therefore holds either only add
                                // actions, up to ErrorAtTime, or only delete actions within
                                // DeleteErrorAtTime.
                                DeleteErrorMergeHelper deleteErrorMergeHelper =
                                    new DeleteErrorMergeHelper(m_deleteErrorAtTime, m_errorAtTime);

                                actions = m_displayActions.Dequeue(deleteErrorMergeHelper.AllowJoin);

                                // A batch of several deletes is replaced by the helper's merged
                                // result, at most one real and one hide-only delete action.
                                if (actions.Count > 1 && actions[0].ActionType == DisplayActionType.DeleteErrors)
                                {
                                    actions = deleteErrorMergeHelper.GetResult();
                                }
                            }

                            DisplayActionType actionType = actions[0].ActionType;

                            switch (actionType)
                            {
                                case DisplayActionType.AddError:
                                    List<SyntaxError> errors = new List<SyntaxError>();

                                    foreach (DisplayAction action in actions)
                                    {
                                        AddErrorAction addErrorAction = action as AddErrorAction;

                                        if (addErrorAction != null)
                                        {
                                            errors.Add(addErrorAction.Error);
                                        }
                                    }

                                    if (errors.Count > 0)
                                    {
                                        // Checked again right before the callback, because the
                                        // text may have started changing while the batch was
                                        // collected.
                                        m_notPauseEvent.WaitOne();

                                        if (ExistTextChanges)
                                        {
                                            break;
                                        }

                                        if (m_onAddError != null)
                                        {
                                            try
                                            {
                                                OnAddError(errors);
                                            }
                                            catch (Exception exception)
                                            {
                                                FormattingLogger.Instance.Exception(exception);
                                            }
                                        }

                                        // Errors are stored in Id order after the callback, even
                                        // if the callback threw.
                                        lock (m_errors)
                                        {
                                            foreach (SyntaxError error in errors)
                                            {
                                                AddErrorInList(m_errors, error);
                                            }
                                        }
                                    }

                                    break;
                                case DisplayActionType.DeleteErrors:
                                    foreach (DisplayAction action in actions)
                                    {
                                        DeleteVisibleErrors deleteVisibleErrors = action as DeleteVisibleErrors;

                                        if (deleteVisibleErrors != null)
                                        {
                                            // A break here ends the walk over this batch and then
                                            // the switch.
                                            m_notPauseEvent.WaitOne();

                                            if (ExistTextChanges)
                                            {
                                                break;
                                            }

                                            if (m_onNeedUpdateRange != null && deleteVisibleErrors.DeletedErrors.Count > 0)
                                            {
                                                m_onNeedUpdateRange(deleteVisibleErrors.BeginLocation, deleteVisibleErrors.EndLocation, deleteVisibleErrors.DeletedErrors);
                                            }

                                            // Hide-only actions report their span but keep the
                                            // errors in m_errors.
                                            if (!deleteVisibleErrors.IsHideOnly)
                                            {
                                                lock (m_errors)
                                                {
                                                    foreach (SyntaxError deletedError in deleteVisibleErrors.DeletedErrors)
                                                    {
                                                        RemoveErrorFromList(m_errors, deletedError);
                                                    }
                                                }
                                            }

                                        }
                                    }

                                    break;
                            }
                        }
                        finally
                        {
                            m_displayActionsLock.ReleaseReaderLock();
                        }
                    }
                    catch (ApplicationException)
                    {
                        // no implementation
                    }
                }
            }
        }

        private void AddDisplayVisibleAction(DisplayAction action)
        {
            lock (m_displayVisibleActions)
            {
                m_displayVisibleActions.Enqueue(action);
                m_existVisibleDisplayActions.Set();
            }
        }

        /// <summary>
        /// Pushes to the head of the visible queue, so the most recently pushed action is taken
        /// first.
        /// </summary>
        private void AddDisplayVisibleActionAtFirst(DisplayAction action)
        {
            lock (m_displayVisibleActions)
            {
                m_displayVisibleActions.EnqueueAtFirst(action);
                m_existVisibleDisplayActions.Set();
            }
        }

        private void DisplayVisibleActionProcess()
        {
            while (m_processChanges)
            {
                m_existVisibleDisplayActions.WaitOne();

                while(m_processChanges)
                {
                    m_notPauseEvent.WaitOne();

                    if (ExistTextChanges)
                    {
                        m_existVisibleDisplayActions.Reset();

                        break;
                    }

                    try
                    {
                        // ExecuteDisplayAction is handed to InvokeAction when one is set and
                        // otherwise runs on this thread; a true result means nothing was left to
                        // do.
                        if (m_invokeAction != null)
                        {
                            m_invokeAction(ExecuteDisplayAction);
                        }
                        else
                        {
                            ExecuteDisplayAction();
                        }

                        if (m_executeDisplayActionResult)
                        {
                            break;
                        }
                    }
                    catch (ApplicationException)
                    {
                        // no implementation
                    }
                }
            }
        }

        private void ExecuteDisplayAction()
        {
            // ExecuteDisplayAction takes the reader lock itself, so the lock holds even when it
            // runs on another thread through InvokeAction.
            m_displayActionsLock.AcquireReaderLock(Int32.MaxValue);

            try
            {
                List<DisplayAction> actions;

                // The range lock is taken before the queue lock, the same order ChangeVisibleRange
                // uses, so the range cannot move between the empty check and the dequeue.
                lock (m_beginVisibleLocation)
                {
                    lock (m_displayVisibleActions)
                    {
                        if (m_displayVisibleActions.IsEmpty)
                        {
                            // Both branches report true; the event is reset only while running, so
                            // a stopping thread is not left waiting.
                            if (!m_processChanges)
                            {
                                m_executeDisplayActionResult = true;
                                return;
                            }

                            m_existVisibleDisplayActions.Reset();

                            m_executeDisplayActionResult = true;
                            return;
                        }

                        // Dequeue gets the visibility predicate and at most VisibleErrorAtTime
                        // actions; a return inside these locks still releases the reader lock
                        // through the finally.
                        actions =
                            m_displayVisibleActions.Dequeue(IsVisibleDisplayError, m_visibleErrorAtTime);
                    }
                }

                // The batch type is taken from its first action.
                DisplayActionType actionType = actions[0].ActionType;

                switch (actionType)
                {
                    case DisplayActionType.AddError:
                    case DisplayActionType.DisplayError:
                        List<SyntaxError> errors = new List<SyntaxError>();

                        foreach (DisplayAction action in actions)
                        {
                            DisplayErrorAction displayErrorAction = action as DisplayErrorAction;

                            if (displayErrorAction != null)
                            {
                                errors.Add(displayErrorAction.Error);
                            }
                        }

                        if (errors.Count > 0)
                        {
                            m_notPauseEvent.WaitOne();

                            if (ExistTextChanges)
                            {
                                break;
                            }

                            // Only the first error is compared with the visible range, and the
                            // whole batch is then added to m_visibleErrors and shown together.
                            // Nothing enters m_visibleErrors while no visible callback is set.
                            if (OnAddVisibleError != null)
                            {
                                lock (m_beginVisibleLocation)
                                {
                                    if (IsInRange(errors[0], m_beginVisibleLocation, m_endVisibleLocation))
                                    {
                                        lock(m_visibleErrors)
                                        {
                                            foreach (SyntaxError error in errors)
                                            {
                                                AddErrorInList(m_visibleErrors, error);
                                            }
                                        }

										try
										{
											OnAddVisibleError(errors);
										}
										catch (Exception)
										{
											// no implementation
										}
                                    }
                                }
                            }

                            // Add actions carry errors not yet in m_allErrors, unlike display
                            // actions, so they are stored there whether visible or not.
                            foreach (DisplayAction action in actions)
                            {
                                AddErrorAction addErrorAction = action as AddErrorAction;

                                if (addErrorAction != null)
                                {
                                    lock(m_allErrors)
                                    {
										AddErrorInList(m_allErrors, addErrorAction.Error);
                                    }
                                }
                            }
                        }

                        break;
                    case DisplayActionType.DeleteErrors:
                        // Only the first action of the batch is handled here.
                        DeleteVisibleErrors deleteVisibleErrors = actions[0] as DeleteVisibleErrors;

						if(deleteVisibleErrors != null)
						{
							m_notPauseEvent.WaitOne();

							if(ExistTextChanges)
							{
								break;
							}

							if(OnNeedUpdateVisibleRange != null && deleteVisibleErrors.DeletedErrors.Count > 0)
							{
								OnNeedUpdateVisibleRange(deleteVisibleErrors.BeginLocation, deleteVisibleErrors.EndLocation, deleteVisibleErrors.DeletedErrors);
							}

							// Real deletions leave both lists. A hide-only action comes from a
							// range change that already took its errors out of m_visibleErrors,
							// and those errors stay in m_allErrors.
							if (!deleteVisibleErrors.IsHideOnly)
							{
								lock(m_allErrors)
								{
									foreach(SyntaxError deletedError in deleteVisibleErrors.DeletedErrors)
									{
										RemoveErrorFromList(m_allErrors, deletedError);
									}
								}

								lock(m_visibleErrors)
								{
									foreach(SyntaxError deletedError in deleteVisibleErrors.DeletedErrors)
									{
										RemoveErrorFromList(m_visibleErrors, deletedError);
									}
								}
							}
						}

                        break;
                    case DisplayActionType.ChangeVisibleRange:
                        if (actions[0] is ChangeVisibleRangeAction)
                        {
                            m_notPauseEvent.WaitOne();

                            if (ExistTextChanges)
                            {
                                break;
                            }

                            // Errors of m_allErrors that now lie inside the range and are not yet
                            // visible are queued at the front as display actions.
                            foreach (SyntaxError error in m_allErrors)
                            {
                                if (IsInRange(error, m_beginVisibleLocation, m_endVisibleLocation) && !m_visibleErrors.Contains(error))
                                {
                                    AddDisplayVisibleActionAtFirst(new DisplayErrorAction(error));
                                }
                            }

                            // Visible errors now outside the range are dropped from
                            // m_visibleErrors. A hide-only delete over their union span is pushed
                            // to the front last, so it is taken before the display actions pushed
                            // above.
                            List<SyntaxError> deletedVisibleErrors = new List<SyntaxError>();

                            foreach (SyntaxError error in m_visibleErrors)
                            {
                                if (!IsInRange(error, m_beginVisibleLocation, m_endVisibleLocation))
                                {
                                    deletedVisibleErrors.Add(error);
                                }
                            }

                            if (deletedVisibleErrors.Count > 0)
                            {
                                Location beginLocation = deletedVisibleErrors[0].BeginLocation;
                                Location endLocation = deletedVisibleErrors[0].EndLocation;

                                foreach (SyntaxError deletedVisibleError in deletedVisibleErrors)
                                {
                                    m_visibleErrors.Remove(deletedVisibleError);

                                    if (beginLocation.CompareTo(deletedVisibleError.BeginLocation) > 0)
                                    {
                                        beginLocation = deletedVisibleError.BeginLocation;
                                    }

                                    if (endLocation.CompareTo(deletedVisibleError.EndLocation) < 0)
                                    {
                                        endLocation = deletedVisibleError.EndLocation;
                                    }
                                }

                                AddDisplayVisibleActionAtFirst(new DeleteVisibleErrors(beginLocation, endLocation, deletedVisibleErrors, true));
                            }
                        }

                        break;
                }
            }
            finally
            {
                m_displayActionsLock.ReleaseReaderLock();
            }

			// Reached only after a batch was handled; false keeps the caller's inner loop going.
			m_executeDisplayActionResult = false;
        }

        private void UpdateLocationErrors(TextRange range, Location beginLocation, Location endLocation)
        {
            try
            {
                // The writer lock excludes both display threads while queued actions and stored
                // errors are moved to the new text. For a removal, the general queue (suppress
                // false) widens delete spans to the whole document, while the visible queue
                // (suppress true) drops delete actions whose span collapsed.
                m_displayActionsLock.AcquireWriterLock(Int32.MaxValue);

                try
                {
                    lock (m_displayActions)
                    {
                        UpdateActions(m_displayActions, range, false);
                    }

                    lock (m_displayVisibleActions)
                    {
                        UpdateActions(m_displayVisibleActions, range, true);
                    }

                    // Errors touching the updated region are removed from each list, and a delete
                    // over their span is queued to the matching pipeline: m_allErrors feeds the
                    // visible queue and m_errors the general one.
                    lock (m_allErrors)
                    {
                        DeleteVisibleErrors deleteVisibleErrors = UpdateErrors(m_allErrors, range, beginLocation, endLocation);

                        if (deleteVisibleErrors != null)
                        {
                            AddDisplayVisibleAction(deleteVisibleErrors);
                        }
                    }

                    lock (m_errors)
                    {
                        DeleteVisibleErrors deleteVisibleErrors = UpdateErrors(m_errors, range, beginLocation, endLocation);

                        if (deleteVisibleErrors != null)
                        {
                            AddDisplayAction(deleteVisibleErrors);
                        }
                    }
                }
                finally
                {
                    m_displayActionsLock.ReleaseWriterLock();
                }
            }
            catch (ApplicationException)
            {
                // no implementation
            }
        }

		private void InitializeChangesTrackerEvents(GoBlockChangesTrackerSingle changesTracker)
		{
            // Each subscription here has a matching removal in FreeChangesTrackerEvents, so a
            // handler added to one must be added to the other.
            changesTracker.OnFinishProcessScriptChanges += FinishProcessScriptChanges;
            changesTracker.OnStopThreadProcess += StopThreadProcess;
            changesTracker.OnTraceAlways += TraceAlways;
            changesTracker.OnBeginProcessStatement += BeginProcessStatement;
            changesTracker.OnUpdateDataAfterProcessScriptChange += UpdateDataAfterProcessScriptChange;
            changesTracker.OnEndProcessGoBlock += EndProcessGoBlock;
            changesTracker.OnErrorAction += OnErrorAction;
            changesTracker.OnPostProcessAfterRunCheck += PostProcessAfterRunCheck;
            changesTracker.OnBeforeInitialization += BeforeTrackerInitialization;
            changesTracker.OnAfterInitialization += AfterTrackerInitialization;
            changesTracker.OnInitializeBeforeRunCheck += InitializeBeforeRunCheck;
		}

		private void FreeChangesTrackerEvents(GoBlockChangesTrackerSingle changesTracker)
		{
            changesTracker.OnFinishProcessScriptChanges -= FinishProcessScriptChanges;
            changesTracker.OnStopThreadProcess -= StopThreadProcess;
            changesTracker.OnTraceAlways -= TraceAlways;
            changesTracker.OnBeginProcessStatement -= BeginProcessStatement;
            changesTracker.OnUpdateDataAfterProcessScriptChange -= UpdateDataAfterProcessScriptChange;
            changesTracker.OnEndProcessGoBlock -= EndProcessGoBlock;
            changesTracker.OnErrorAction -= OnErrorAction;
            changesTracker.OnPostProcessAfterRunCheck -= PostProcessAfterRunCheck;
            changesTracker.OnBeforeInitialization -= BeforeTrackerInitialization;
            changesTracker.OnAfterInitialization -= AfterTrackerInitialization;
            changesTracker.OnInitializeBeforeRunCheck -= InitializeBeforeRunCheck;
		}

		private void CheckMetadataErrorsThread()
		{
			// Waits for resume, then for work. After a stop the events are set, so both waits
			// return and the flag check below ends the thread.
			while(m_processChanges)
			{
				m_notPauseEvent.WaitOne();
				m_existMetadataChecks.WaitOne();

				if(!m_processChanges)
				{
					break;
				}

				KeyValuePair<OperationTypes, CheckItem> triple;

				lock(m_metadataChecks)
				{
					// GetAction yields the next operation under the collection lock; None means
					// nothing is pending, so the event is reset and the thread waits again.
					triple = m_metadataChecks.GetAction();
					if(triple.Key == OperationTypes.None)
					{
						m_existMetadataChecks.Reset();

						continue;
					}
				}

				if(triple.Key == OperationTypes.Remove)
				{
					// A removed item only has its earlier errors withdrawn.
					DeleteErrors(triple.Value);
				}
				else if(triple.Key == OperationTypes.Add)
				{
					bool useDatabaseNeed;

					lock(TrackerLock)
					{
						if(ChangesTracker == null)
						{
							// A break inside this lock ends the whole thread loop once the tracker
							// has been detached.
							break;
						}

						lock(ChangesTracker.GoBlockCollector)
						{
							// While the go block status before the item's location reports
							// Modified, the item goes back to the collection and is retried after
							// 500 ms, so the USE database read below comes from settled blocks.
							useDatabaseNeed = ChangesTracker.GoBlockCollector.GetBlocksStatusBefore(triple.Value.BaseLocation) == GoBlockState.Modified;
						}
					}

					if(useDatabaseNeed)
					{
						lock(m_metadataChecks)
						{
							m_metadataChecks.BringBackUpdateAction(triple.Value);
						}

						Thread.Sleep(500);

						continue;
					}

					string databaseName;

					lock(TrackerLock)
					{
						if(ChangesTracker == null)
						{
							break;
						}

						databaseName = ChangesTracker.InternalGetUseDatabaseWithLock(triple.Value.BaseLocation);
					}

					MetadataHelper metadataHelper = null;

					// With no USE database the main helper is used; otherwise
					// MetadataHelperHandler is asked first and GetScripterHandler second, and with
					// neither set the helper stays null.
					if(String.IsNullOrEmpty(databaseName))
					{
						metadataHelper = m_metadataHelper;
					}
					else if(m_getMetadataHelperHandler != null)
					{
						metadataHelper = m_getMetadataHelperHandler(m_metadataHelper.Scripting.Description.ServerName,
							databaseName) ?? new MetadataHelper(new SelsaRen.Common.Scripting.Scripting());
					}
					else if(m_getScripterHandler != null)
					{
						metadataHelper =
							new MetadataHelper(m_getScripterHandler(m_metadataHelper.Scripting.Description.ServerName,
								databaseName) ?? new SelsaRen.Common.Scripting.Scripting());
					}

					// Old errors are withdrawn before the new check. The item's error records are
					// then reset, and each new error is added with the item, so the next run can
					// withdraw exactly these.
					DeleteErrors(triple.Value);
					ExecuteCheck(triple.Value, databaseName, metadataHelper);

					triple.Value.Errors.Clear();
					triple.Value.VisibleErrors.Clear();

					foreach(SyntaxError error in triple.Value.TempErrors)
					{
						AddError(error, triple.Value.BaseLocation, triple.Value);
					}
				}
			}
		}

        private void ExecuteCheck(CheckItem item, String database, MetadataHelper liveDatabaseHelper, bool inThread = true)
		{
			// The first pass uses the combined helper built around the given live helper. When the
			// result reports failure, the databases it could not load are fetched through
			// GetScripterHandler and the check runs once more with them; without extra helpers,
			// the first pass's TempErrors stand.
			item.TempErrors.Clear();
			CheckResult result = item.Check(GetCombinedHelper(item, database, liveDatabaseHelper, inThread));

			if(!result.IsSucceeded)
			{
				MetadataHelper combinedLiveHelper = GetCombinedLiveHelper(liveDatabaseHelper, result.NotLoadedDatabases);

				if(combinedLiveHelper != null)
				{
					item.TempErrors.Clear();
					item.Check(GetCombinedHelper(item, database, combinedLiveHelper, inThread));
				}
			}
		}

		private MetadataHelper GetCombinedLiveHelper(MetadataHelper generalHelper, IEnumerable<String> dbNames)
		{
			// Starts with the general helper and adds one helper per named database that differs,
			// case-insensitively, from the general helper's own database, exists on the server and
			// yields a scripter. For names {Sales, Main} with the general helper on Main, at most
			// Sales is added; a result holding only the general helper returns null, so no second
			// pass runs.
			CombinedMetadataHelper result = new CombinedMetadataHelper();

			result.AddMetadataHelper(generalHelper);

			if(m_getScripterHandler != null)
			{
				foreach(string dbName in dbNames)
				{
					if(generalHelper.Description == null || !StringHelper.CaseInsensitiveEqualsString(dbName, generalHelper.Description.Name))
					{
						if(generalHelper.ExistDatabase(dbName))
						{
							SelsaRen.Common.Scripting.Scripting instance = m_getScripterHandler(m_metadataHelper.Scripting.Description.ServerName, dbName);

							if(instance != null)
							{
								result.AddMetadataHelper(new MetadataHelper(instance));
							}
						}
					}
				}
			}

			return result.MetadataHelpersCount > 1 ? result : null;
		}

		private CombinedMetadataHelper GetCombinedHelper(CheckItem item, String database, MetadataHelper liveDatabaseHelper, bool inThread)
		{
			CombinedMetadataHelper result = new CombinedMetadataHelper();

			// Built under TrackerLock; with no tracker, an empty combined helper is returned.
			lock(TrackerLock)
			{
				if(ChangesTracker == null)
				{
					return result;
				}

				RefactoringMetadataProvider provider = new RefactoringMetadataProvider(this.GetScripterHandler, ChangesTracker.InternalGetVariables);

				ScriptObjectMetadataHelper scriptObjectMetadata;
				lock (ChangesTracker.GlobalScriptContext)
				{
					// Objects defined in the script up to the item's location, which
					// InitializeDatabaseMetadata then retargets to the item's database.
					scriptObjectMetadata = ChangesTracker.GlobalScriptContext.GetMetadataHelper(item.BaseLocation, m_metadataHelper.Description, provider, liveDatabaseHelper);
				}

				InitializeDatabaseMetadata(scriptObjectMetadata, m_metadataHelper.Description, liveDatabaseHelper, provider, database);

				result.AddMetadataHelper(scriptObjectMetadata);

				// System objects for the main helper's server version and table variables visible
				// at the item's location are added when available, and the connection string is
				// copied for the checks.
				ScriptObjectMetadataHelper systemObjectMetadataHelper = SystemObjectsLoader.GetSystemObjectMetadata(this.m_metadataHelper.Description.ServerVersion);
				if (systemObjectMetadataHelper != null)
				{
					result.AddMetadataHelper(systemObjectMetadataHelper);
				}

				ScriptObjectMetadataHelper variableMetadataHelper = ChangesTracker.GetTableVariableMetadata(item.BaseLocation, inThread, result);
				if(variableMetadataHelper != null)
				{
					result.AddMetadataHelper(variableMetadataHelper);
				}

                result.ConnectionString = ConnectionString;

				return result;
			}
		}

		internal static void InitializeDatabaseMetadata(ScriptObjectMetadataHelper scriptObjectMetadataHelper, SelsaRen.Common.Scripting.DbDescription dbDescription, 
            MetadataHelper liveDatabaseHelper, RefactoringMetadataProvider refactoringMetadataProvider, string database)
		{
			// The provider turns the base description and database name into the description the
			// script-object helper reports; a live helper also supplies the database list and case
			// sensitivity.
			scriptObjectMetadataHelper.ChangeDbDescription(refactoringMetadataProvider.GetDbDescription(dbDescription, database));

			if(liveDatabaseHelper != null)
			{
				scriptObjectMetadataHelper.SetDatabases(liveDatabaseHelper.Databases);
				scriptObjectMetadataHelper.IsCaseInsensitive = liveDatabaseHelper.IsCaseInsensitive;
			}
		}

		private void CheckMetadataErrors()
		{
			// Synchronous counterpart of the metadata thread, used by CheckScript. No USE database
			// or the main helper's own database keeps the main helper; otherwise
			// GetScripterHandler supplies a scripter, and failing that, an offline helper with
			// ServerVersion 110 and the main helper's database list is used.
			foreach(CheckItem item in m_metadataChecks)
			{
				String database = ChangesTracker.InternalGetUseDatabase(item.BaseLocation);
				MetadataHelper metadataHelper;

				if (String.IsNullOrEmpty(database) ||
					String.Equals(m_metadataHelper.Description.Name, database, StringComparison.OrdinalIgnoreCase))
				{
					metadataHelper = m_metadataHelper;
				}
				else if (m_getScripterHandler != null)
				{
					metadataHelper = new MetadataHelper(m_getScripterHandler(m_metadataHelper.Scripting.Description.ServerName, database));
				}
				else
				{
					metadataHelper = new MetadataHelper(new SelsaRen.Common.Scripting.Scripting { Description = { ServerVersion = 110}});
					metadataHelper.SetDatabases(m_metadataHelper.Databases);
				}

				this.ExecuteCheck(item, database, metadataHelper, false);

				foreach(SyntaxError error in item.TempErrors)
				{
					// Errors go to AddError with the base location but without the item, so they
					// are not recorded on it.
					AddError(error, item.BaseLocation, null);
				}
			}
		}

		private void DeleteErrors(CheckItem item)
		{
			// Nothing is queued when the item has no recorded errors.
			if(item.Errors.Count == 0)
			{
				return;
			}

			lock(m_errorsLock)
			{
				// Queues one delete action per error, spanning exactly that error, to the pipeline
				// that received it: Errors go to the general queue and VisibleErrors to the
				// visible one.
				foreach(SyntaxError error in item.Errors)
				{
					List<SyntaxError> deletedErrors = new List<SyntaxError>();
					deletedErrors.Add(error);

					AddDisplayAction(new DeleteVisibleErrors(error.BeginLocation, error.EndLocation, deletedErrors, false));
				}

				foreach(SyntaxError error in item.VisibleErrors)
				{
					List<SyntaxError> deletedErrors = new List<SyntaxError>();
					deletedErrors.Add(error);

					AddDisplayVisibleAction(new DeleteVisibleErrors(error.BeginLocation, error.EndLocation, deletedErrors, false));
				}
			}
		}

		#region Changes tracker events

		private void FinishProcessScriptChanges()
		{
			// Runs when the tracker finishes a batch of text changes and re-signals each queue
			// that still holds work, since the workers reset their events and waited while changes
			// were pending.
			if (m_displayActions != null)
			{
				lock (m_displayActions)
				{
					if (!m_displayActions.IsEmpty)
					{
						m_existDisplayActions.Set();
					}
				}
			}

			if (m_displayVisibleActions != null)
			{
				lock (m_displayVisibleActions)
				{
					if (!m_displayVisibleActions.IsEmpty)
					{
						m_existVisibleDisplayActions.Set();
					}
				}
			}
		}

		private void StopThreadProcess()
		{
			// Stops wakeups of the general display thread only; queued actions stay.
			m_existDisplayActions.Reset();
		}

		private void TraceAlways(Exception exception)
		{
			m_logger.TraceAlways(exception.Message);
		}

		private void BeginProcessStatement()
		{
			// Creates the context lazily, so the first statement after a reset gets one.
			if (m_context == null)
			{
				m_context = new CheckerContext(this);
			}
		}

		private void ResumeAllThreadBeforeFree()
		{
			// The flag goes false before the events are set, so each woken worker sees it and
			// leaves its loop. Resume releases workers blocked on pause, and Join waits up to 500
			// ms per thread.
			m_processChanges = false;

			Resume();

			m_existDisplayActions.Set();
			m_existVisibleDisplayActions.Set();
			m_existMetadataChecks.Set();

			JoinThreads();
		}

		private void UpdateDataAfterProcessScriptChange(TextRange range, Location beginUpdate, Location endUpdate)
		{
			// Positions of errors and actions are fixed first, then pending metadata checks are
			// moved; the metadata thread is woken only when UpdateLocation reports a change.
			UpdateLocationErrors(range, beginUpdate, endUpdate);

			lock(m_metadataChecks)
			{
				if(m_metadataChecks.UpdateLocation(range, beginUpdate, endUpdate))
				{
					m_existMetadataChecks.Set();
				}
			}
		}

		private void InternalCheck(SelsaRen.Common.GrammarParser.Tokens.Token token)
		{
			// Runs the checkers registered for this token, then visits its children depth-first;
			// an empty nonterminal has no children to visit.
			m_checkers.RunCheck(token, m_context);

			if (token.IsNonterminal)
			{
				if (token.AsNonterminal.Empty)
				{
					return;
				}

				for(int childIndex = 0; childIndex < token.AsNonterminal.Tokens.Length; childIndex++)
				{
					this.InternalCheck(token.AsNonterminal.Tokens[childIndex]);
				}

				// Once a GoBlock token and all its children are checked, later statements no
				// longer count as first in a go block.
				if (token.Symbol.Index == (int)CommonVars.GoBlock)
				{
					m_context.IsFirstStatementInGo = false;
				}
			}
		}

		private void EndProcessGoBlock(GoBlock endProcessingBlock, GoBlock beginProcessingBlock)
		{
			if (m_context != null)
			{
				// The finished block's context is post-processed, and then each block gets a fresh
				// context.
				m_context.PostProcess();
			}
			m_context = new CheckerContext(this);
		}

		private void OnErrorAction(SelsaRen.Common.GrammarParser.ParserState action, SelsaRen.Common.GrammarParser.LRState currentState, SelsaRen.Common.GrammarParser.Location beginLocation, SelsaRen.Common.GrammarParser.Location endLocation, 
            string errorMessage)
		{
			// Parser errors get their own Location copies and go through AddError without a base
			// location or check item.
			SyntaxError error = new SyntaxError(errorMessage, new Location(beginLocation), new Location(endLocation));

			this.AddError(error);
		}

		private void PostProcessAfterRunCheck()
		{
			if (m_context != null)
			{
				m_context.PostProcess();
			}
		}

		private void FullFree()
		{
			if (this.m_metadataHelper != null)
			{
				this.m_metadataHelper.Free();
			}
		}

        private void BeforeTrackerInitialization()
        {
            // Stops the workers, drops every queued action, then queues one whole-document delete
            // per pipeline for errors already reported, so the host is told to clear them once the
            // threads restart and are signalled. Pending metadata checks are dropped and the
            // context is reset.
            ResumeAllThreadBeforeFree();

            lock (m_displayActions)
            {
                m_displayActions.Clear();
            }

            lock (m_displayVisibleActions)
            {
                m_displayVisibleActions.Clear();
            }

            lock(m_allErrors)
            {
                if(m_allErrors.Count > 0)
                {
                    AddDisplayVisibleAction(ProcessClearErrors(m_allErrors));
                }
            }

            lock(m_errors)
            {
                if(m_errors.Count > 0)
                {
                    AddDisplayAction(ProcessClearErrors(m_errors));
                }
            }

			lock(m_metadataChecks)
			{
				m_metadataChecks.Clear();
			}

			if (m_context != null)
			{
				m_context.IsFirstStatementInGo = true;
			}
		}

        private void AfterTrackerInitialization()
        {
            // A new lock, the running flag and reset events come before the threads start, so each
            // worker begins by waiting for its first signal.
            m_displayActionsLock = new ReaderWriterLock();

            m_processChanges = true;

            m_existDisplayActions.Reset();

            m_displayActionThread = new Thread(DisplayActionProcess) { Name = "Process display actions", Priority = ThreadPriority.Lowest };
            m_displayActionThread.Start();

            m_existVisibleDisplayActions.Reset();

            m_displayVisibleActionThread = new Thread(DisplayVisibleActionProcess) { Name = "Process display visible actions", Priority = ThreadPriority.Lowest };
            m_displayVisibleActionThread.Start();

            m_checkMetadataThread = new Thread(CheckMetadataErrorsThread)
            {
                Name = "Check on metadata errors",
				Priority = ThreadPriority.Lowest
            };
            m_checkMetadataThread.Start();
        }

		private void InitializeBeforeRunCheck(GoBlock block)
		{
			// A null context makes BeginProcessStatement create a new one for the next run.
			m_context = null;
		}
		#endregion

		#region Display action types

		/// <summary>
		/// Type tags used for batching and dispatch: AddError is a new error, DisplayError shows a
		/// known error, DeleteErrors removes or hides errors, and ChangeVisibleRange recomputes
		/// visibility.
		/// </summary>
		private enum DisplayActionType
		{
			AddError,
			DisplayError,
			DeleteErrors,
			ChangeVisibleRange
		}

		private abstract class DisplayAction
		{
			internal abstract DisplayActionType ActionType { get; }
			/// <summary>
			/// Moves the action's locations for a text edit; a false return asks UpdateActions to
			/// drop the action.
			/// </summary>
			internal abstract bool UpdatePosition(TextRange range, bool suppressDeleteActionForDeletedLocation);
		}

		private class DisplayErrorAction : DisplayAction
		{
			private readonly SyntaxError m_error;

			internal DisplayErrorAction(SyntaxError error)
			{
				m_error = error;
			}

			internal SyntaxError Error
			{
				get
				{
					return m_error;
				}
			}

			/// <summary>
			/// Returns false in every case, so any edit drops pending display actions.
			/// </summary>
			internal override bool UpdatePosition(TextRange range, bool suppressDeleteActionForDeletedLocation)
			{
				if (Error != null && range.OperationType == OperationTypes.Remove)
				{
					IsInRange(Error, range.Start, range.End);
					return false;
				}

				return false;
			}

			internal override DisplayActionType ActionType
			{
				get
				{
					return DisplayActionType.DisplayError;
				}
			}

			public override String ToString()
			{
				return String.Format(System.Globalization.CultureInfo.InvariantCulture, "Display error: {0}", Error.Id.ToString());
			}
		}

		/// <summary>
		/// Derives from DisplayErrorAction so that the visible consumer and IsVisibleDisplayError
		/// treat adds and displays alike.
		/// </summary>
		private class AddErrorAction : DisplayErrorAction
		{
			internal AddErrorAction(SyntaxError error)
				: base(error)
			{
			}

			internal override DisplayActionType ActionType
			{
				get
				{
					return DisplayActionType.AddError;
				}
			}

			public override String ToString()
			{
				return String.Format(System.Globalization.CultureInfo.InvariantCulture, "Add error: {0}", Error.Id);
			}

			internal override bool UpdatePosition(TextRange range, bool suppressDeleteActionForDeletedLocation)
			{
				// Dropped when a removal covers either endpoint of its error; otherwise the
				// error's own locations are shifted in place.
				if (Error != null)
				{
					if (range.OperationType == OperationTypes.Remove && IsInRange(Error, range.Start, range.End))
					{
						return false;
					}

					Error.BeginLocation.Change(range);
					Error.EndLocation.Change(range);
				}

				return true;
			}
		}

		private class DeleteVisibleErrors : DisplayAction
		{
			/// <summary>
			/// m_deletedErrors is the list given to the constructor and grows when actions merge;
			/// m_actualErrors is a copy taken at construction and does not grow.
			/// </summary>
			private readonly List<SyntaxError> m_deletedErrors;
			private readonly List<SyntaxError> m_actualErrors;
			private readonly bool m_isHideOnly;
			private Location m_beginLocation;
			private Location m_endLocation;

			internal DeleteVisibleErrors(Location beginLocation, Location endLocation, List<SyntaxError> deletedErrors, bool isHideOnly)
			{
				m_beginLocation = beginLocation;
				m_endLocation = endLocation;
				m_deletedErrors = deletedErrors;
				m_actualErrors = new List<SyntaxError>(deletedErrors);
				m_isHideOnly = isHideOnly;
			}

			public Location BeginLocation
			{
				get
				{
					return m_beginLocation;
				}
			}

			public Location EndLocation
			{
				get
				{
					return m_endLocation;
				}
			}

			public List<SyntaxError> DeletedErrors
			{
				get
				{
					return m_deletedErrors;
				}
			}

			internal override DisplayActionType ActionType
			{
				get
				{
					return DisplayActionType.DeleteErrors;
				}
			}

			internal bool IsHideOnly
			{
				get
				{
					return m_isHideOnly;
				}
			}

			internal override bool UpdatePosition(TextRange range, bool suppressDeleteActionForDeletedLocation)
			{
				// For a removal, an endpoint inside the removed range moves to the far side of it:
				// begin to range.End and end to range.Start. A span lying wholly inside the
				// removed text thus ends with begin after end.
				if (range.OperationType == OperationTypes.Remove)
				{
					if (IsInRange(m_beginLocation, range.Start, range.End))
					{
						m_beginLocation = new Location(range.End);
					}
					else
					{
						m_beginLocation.Change(range);
					}

					if (IsInRange(m_endLocation, range.Start, range.End))
					{
						m_endLocation = new Location(range.Start);
					}
					else
					{
						m_endLocation.Change(range);
					}

					// The visible queue drops such a collapsed action; the general queue instead
					// widens the span to the whole document.
					if(suppressDeleteActionForDeletedLocation)
					{
                        return m_beginLocation.CompareTo(m_endLocation) <= 0;
					}
					else
					{
						m_beginLocation = new Location(0, 0, 0);
						m_endLocation = new Location(int.MaxValue, int.MaxValue, int.MaxValue);
					}
				}
				else
				{
					m_beginLocation.Change(range);
					m_endLocation.Change(range);
				}

				return true;
			}

			public override String ToString()
			{
				// Lists the Ids of the deleted errors and, for real deletions, the Ids held at
				// construction.
				StringBuilder result = new StringBuilder();

				result.AppendLine(this.m_isHideOnly ? "Hide errors:" : "Delete errors:");

				foreach(SyntaxError error in m_deletedErrors)
				{
					result.Append(error.Id.ToString());
					result.Append(", ");
				}

				if(!this.m_isHideOnly)
				{
					result.AppendLine();
					result.Append("Actual errors:");

					foreach(SyntaxError error in m_actualErrors)
					{
						result.Append(error.Id.ToString());
						result.Append(", ");
					}
				}

				return result.ToString();
			}
		}

        private class ChangeVisibleRangeAction : DisplayAction
        {
            internal override DisplayActionType ActionType
            {
                get
                {
                    return DisplayActionType.ChangeVisibleRange;
                }
            }

            internal override bool UpdatePosition(TextRange range, bool suppressDeleteActionForDeletedLocation)
            {
                // Range changes carry no location and stay queued through any edit.
                return true;
            }
        }

        private class SyntaxErrorComparer : IComparer<SyntaxError>
        {
            public int Compare(SyntaxError x, SyntaxError y)
            {
                if(x == null)
                {
                    throw new ArgumentNullException("x");
                }

                if(y == null)
                {
                    throw new ArgumentNullException("y");
                }

                // Order depends on Id alone; null arguments throw instead of sorting first.
                return x.Id.CompareTo(y.Id);
            }
        }

		/// <summary>
		/// Built per dequeue of the general queue; AllowJoin is called on queued actions and
		/// decides whether each one joins the batch.
		/// </summary>
		private class DeleteErrorMergeHelper
		{
			private readonly Int32 m_maxDeleteErrorCount;

			private Int32 m_maxAddErrorCount;
			/// <summary>
			/// Null until the first action is seen; true fixes the batch to adds and false to
			/// deletes, and a later action of the other kind is refused.
			/// </summary>
			private Nullable<Boolean> m_addSequence;
			private DeleteVisibleErrors m_result;
			private DeleteVisibleErrors m_resultHideOnly;

			internal DeleteErrorMergeHelper(Int32 maxDeleteDeleteErrorsAtTime, Int32 maxAddErrorAtTime)
			{
				m_maxDeleteErrorCount = maxDeleteDeleteErrorsAtTime;
				m_maxAddErrorCount = maxAddErrorAtTime;
			}

			internal Boolean AllowJoin(DisplayAction action)
			{
				switch(action.ActionType)
				{
					case DisplayActionType.AddError:
					case DisplayActionType.DisplayError:
						if(!m_addSequence.HasValue)
						{
							m_addSequence = true;
						}
						else if(!m_addSequence.Value)
						{
							return false;
						}

						// With ErrorAtTime 3, the count goes 2, 1, 0 for the first three adds,
						// which are accepted, and -1 for the fourth, which is refused.
						m_maxAddErrorCount--;

						return m_maxAddErrorCount >= 0;
					case DisplayActionType.DeleteErrors:
						return AllowJoinDeleteErrorActions(action);
				}

				return false;
			}

			internal List<DisplayAction> GetResult()
			{
				List<DisplayAction> result = new List<DisplayAction>();

				// Real deletes come first and hide-only second; either may be absent.
				if(m_result != null)
				{
					result.Add(m_result);
				}

				if(m_resultHideOnly != null)
				{
					result.Add(m_resultHideOnly);
				}

				return result;
			}

			private static DeleteVisibleErrors MergeActions(DeleteVisibleErrors action1, DeleteVisibleErrors action2)
			{
				// The first action is cloned, both locations and list, so later widening and
				// appending change only the merged copy and not the dequeued original.
				if(action1 == null)
				{
					return new DeleteVisibleErrors(action2.BeginLocation.Clone(), action2.EndLocation.Clone(), 
						new List<SyntaxError>(action2.DeletedErrors), action2.IsHideOnly);
				}

				if(action2 == null)
				{
					return action1;
				}

				// Widens action1 to cover both spans and appends action2's errors.
				if(action1.BeginLocation.CompareTo(action2.BeginLocation) > 0)
				{
					action1.BeginLocation.Initialize(action2.BeginLocation);
				}

				if(action1.EndLocation.CompareTo(action2.EndLocation) < 0)
				{
					action1.EndLocation.Initialize(action2.EndLocation);
				}

				action1.DeletedErrors.AddRange(action2.DeletedErrors);

				return action1;
			}

			private Boolean AllowJoinDeleteErrorActions(DisplayAction action)
			{
				if(!m_addSequence.HasValue)
				{
					m_addSequence = false;
				}
				else if(m_addSequence.Value)
				{
					return false;
				}

				DeleteVisibleErrors deleteAction = action as DeleteVisibleErrors;

				if(deleteAction == null || deleteAction.DeletedErrors == null)
				{
					return false;
				}

				// Hide-only and real deletions are merged separately, each into its own
				// accumulated action.
				if(deleteAction.IsHideOnly)
				{
					if(!AllowMergeActions(m_resultHideOnly, deleteAction))
					{
						return false;
					}

					m_resultHideOnly = MergeActions(m_resultHideOnly, deleteAction);
				}
				else
				{
					if(!AllowMergeActions(m_result, deleteAction))
					{
						return false;
					}

					m_result = MergeActions(m_result, deleteAction);
				}

				return true;
			}

			private Boolean AllowMergeActions(DeleteVisibleErrors action1, DeleteVisibleErrors action2)
			{
				// An empty accumulator accepts any action, so the first delete is taken whatever
				// its size. With DeleteErrorAtTime 1, a first action with 1 error is taken, and a
				// second with 1 more gives 2 > 1 and is refused.
				if(action1 == null || action2 == null)
				{
					return true;
				}

				if(action1.DeletedErrors == null || action2.DeletedErrors == null)
				{
					return false;
				}

				return action1.DeletedErrors.Count + action2.DeletedErrors.Count <= m_maxDeleteErrorCount;
			}
		}

		#endregion
	}
}

/*
 * Walks parsed SQL tokens from a changes tracker through a table of grammar-node checkers,
 * collects the syntax and metadata errors they report, and delivers those errors to callers
 * through callbacks. It works in two modes. CheckScript is synchronous: it uses a temporary
 * tracker, appends errors straight to m_errors and runs the metadata checks inline. Initialize
 * attaches a long-lived tracker, and that tracker's after-initialization event starts three
 * background threads: one drains m_displayActions into OnAddError/OnNeedUpdateRange and m_errors,
 * one drains m_displayVisibleActions for the visible range into m_visibleErrors and m_allErrors,
 * and one runs queued metadata CheckItems. Edits reported by the tracker shift or delete stored
 * errors and queued actions under a writer lock, while the display threads hold the reader side;
 * Pause/Resume gate all three threads through m_notPauseEvent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Threading;

using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.AggregateFunctions;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.AllExpression;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements.Database;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.DateAddFunction;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.DeclareStatement;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.DropStatement;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.EventNotification;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.FirstStatementsInBlockGo;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.FreeTextTable;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Function;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.FunctionReturn;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Hints;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.IndexOption;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.InsertStatement;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Labels;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.AlterStatements;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.DropStatements;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Objects;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Percent;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ParameterChecker;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ProcedureNumber;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ReadWriteText;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ReturnStatement;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Sequences;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SchemaBinding;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ScriptObjects;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.TableDefinition;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Trigger;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Trigger.ActionList;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Variables;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.WaitFor;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.While;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.Refactoring;
using SelsaRen.Common.Scripting;

using GrammarParserTokens = SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    public sealed class SyntaxHighlighter : ChangesTrackerHandler, IDisposable
    {
        /// <summary>
        /// Orders errors by Id. AddErrorInList and RemoveErrorFromList binary-search with it, so
        /// each list they touch must stay sorted by Id.
        /// </summary>
        private static readonly SyntaxErrorComparer s_errorComparer = new SyntaxErrorComparer();
        private readonly FormattingLogger m_logger = new FormattingLogger();
        private GrammarParser.IProgressInfo m_progressInfo;
        /// <summary>
        /// Maps grammar symbol indexes to checkers. One index can carry several entries, and one
        /// checker instance can be registered under several indexes. InternalCheck hands every
        /// visited token to RunCheck.
        /// </summary>
        private readonly CheckerEntryList m_checkers = new CheckerEntryList();
        private bool m_disposed;
        /// <summary>
        /// Per-GO-block state handed to the checkers. It is created lazily in
        /// BeginProcessStatement, replaced after PostProcess at the end of each block, and set to
        /// null before a run check and at the start of CheckScript.
        /// </summary>
        private CheckerContext m_context;
        /// <summary>
        /// Pending work for the display thread. m_existDisplayActions is set whenever this queue
        /// gains an item, and it is reset only under the queue's own lock, so a signal cannot be
        /// lost between the empty check and the reset.
        /// </summary>
        private readonly ExtendedQueue<DisplayAction> m_displayActions = new ExtendedQueue<DisplayAction>();
        private readonly ManualResetEvent m_existDisplayActions = new ManualResetEvent(false);
        private Thread m_displayActionThread;
        /// <summary>
        /// Both display threads hold the reader side while they dequeue and deliver actions.
        /// UpdateLocationErrors takes the writer side so it can shift positions without a thread
        /// seeing half-updated locations. AfterTrackerInitialization replaces this instance each
        /// time the threads start.
        /// </summary>
        private ReaderWriterLock m_displayActionsLock = new ReaderWriterLock();
        /// <summary>
        /// Return channel for ExecuteDisplayAction, which may run through the InvokeAction delegate
        /// and so cannot return a value. True means the visible queue was empty and the loop should
        /// go back to waiting on its event.
        /// </summary>
        private bool m_executeDisplayActionResult;
        /// <summary>
        /// Current visible range. It starts as the whole document (zero to int.MaxValue in every
        /// component). Its begin object doubles as the lock that guards both ends of the range, and
        /// both are updated in place so every holder of the references sees the new range.
        /// </summary>
        private readonly Location m_beginVisibleLocation = new Location(0, 0, 0);
        private readonly Location m_endVisibleLocation = new Location(int.MaxValue, int.MaxValue, int.MaxValue);
        /// <summary>
        /// Errors currently reported to OnAddVisibleError and still inside the visible range, kept
        /// sorted by Id.
        /// </summary>
        private readonly List<SyntaxError> m_visibleErrors = new List<SyntaxError>();
        /// <summary>
        /// Every error that reached the visible thread through an AddErrorAction, sorted by Id. It
        /// is rescanned on a range change so errors scrolled into view can be shown again.
        /// </summary>
        private readonly List<SyntaxError> m_allErrors = new List<SyntaxError>();
        private Thread m_displayVisibleActionThread;
        private readonly ExtendedQueue<DisplayAction> m_displayVisibleActions = new ExtendedQueue<DisplayAction>();
        private readonly ManualResetEvent m_existVisibleDisplayActions = new ManualResetEvent(false);
        /// <summary>
        /// True while the background threads should keep running. Clearing it and then setting
        /// their events makes each thread return from its loop.
        /// </summary>
        private bool m_processChanges;
        /// <summary>
        /// Errors reported through OnAddError. The display thread inserts them in Id order; the
        /// synchronous path appends them in arrival order.
        /// </summary>
        private readonly List<SyntaxError> m_errors = new List<SyntaxError>();
        private Thread m_checkMetadataThread;
        /// <summary>
        /// Pending metadata checks. Only the metadata thread and CheckMetadataErrors consume them.
        /// </summary>
        private readonly CheckItemCollection m_metadataChecks = new CheckItemCollection();
        /// <summary>
        /// Held while AddError posts an error and while DeleteErrors retracts one, so the add and
        /// delete actions for a single CheckItem enter the queues in a consistent order.
        /// </summary>
        private readonly object m_errorsLock = new object();
        private readonly ManualResetEvent m_existMetadataChecks = new ManualResetEvent(false);
        /// <summary>
        /// Starts signalled, meaning not paused. Pause resets it, and each thread blocks at its
        /// next WaitOne on it.
        /// </summary>
        private readonly ManualResetEvent m_notPauseEvent = new ManualResetEvent(true);
        /// <summary>
        /// Batch limits for the display queues; the setters below raise anything under 1 to 1.
        /// </summary>
        private int m_errorAtTime = 1;
        private int m_deleteErrorAtTime = 1;
        private int m_visibleErrorAtTime = 1;

        [CLSCompliant(false)]
        public SyntaxHighlighter(IScripting scripting, string connectionString)
        {
            // The `as` cast yields null when the IScripting instance is not a Scripting.Scripting,
            // and MetadataHelper is then built from null.
            MetadataHelper = new MetadataHelper(scripting as Scripting.Scripting, connectionString);
            ConnectionString = connectionString;
            // Each CheckerEntry pairs a grammar symbol index with a checker. The order of the
            // lines below is the registration order in m_checkers.
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.declare_variables_statement, new DeclareVariableChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.declare_label_statement, new DeclareLabelChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.goto_label_statement, new GotoChecker()));
            // One instance serves both the break and continue symbols.
            Checker breakContinueChecker = new BreakContinueStatementChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.break_statement, breakContinueChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.continue_statement, breakContinueChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.wait_for_statement, new WaitForChecker()));
            // aggregate_function receives several checkers: these three and the
            // FunctionParametersCountChecker registered further down.
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.aggregate_function, new AggregateFunctionsChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.aggregate_function, new FunctionChecker(MetadataHelper)));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.aggregate_expression, new AllExpressionUnitsTypesChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.schemabinding_option, new SchemaBindingChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.aggregate_function, new DateAddFunctionChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.readtext, new ReadWriteTextChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.writetext, new ReadWriteTextChecker()));
            // This one instance serves every create/alter view, default, rule, function, procedure
            // and trigger symbol listed below.
            Checker firstStatementInGoChecke = new FirstStatementChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_view_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_view_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_default_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_rule_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_function_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_function_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_procedure_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_procedure_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_ddl_trigger_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_ddl_trigger_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_dml_trigger_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_dml_trigger_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_logon_trigger_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_logon_trigger_statement, firstStatementInGoChecke));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.insert_into_clause, new ValuesColumnChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.insert_into_clause, new SelectInInsertChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.insert_into_clause, new InsertWithExecuteChecker()));
            // GetTwoParameters belongs to LrParserTokens rather than Nonterminal, so it is cast to
            // int to use the index-based CheckerEntry constructor.
            m_checkers.Add(new CheckerEntry((int)GrammarParserTokens.LrParserTokens.GetTwoParameters, new ParameterChecker()));
            // One fillfactor checker is shared by the alter statement, index option, column
            // constraint and index option list symbols.
            Checker fillfactorChecker = new FillfactorChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_statement, fillfactorChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.index_option, fillfactorChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.column_constraint, fillfactorChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.index_option_list, fillfactorChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.drop_statement, new DropStatementChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.drop_index_statement, new DropIndexStatementChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.drop_event_notification_statement, new DropEventNotificationChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.drop_signature_statement, new DropSignatureStatementChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_rule_statement, new CreateRuleChecker()));
            Checker checkersColumnDefinition = new ColumnDefinitionChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_table_add_rule, checkersColumnDefinition));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_table_alter_column_rule, checkersColumnDefinition));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.return_statement, new ReturnStatementChecker()));
            // One instance handles create and alter for both DDL and logon triggers.
            Checker ddlTriggerChecker = new DdlLogonTriggerChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_ddl_trigger_statement, ddlTriggerChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_logon_trigger_statement, ddlTriggerChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_ddl_trigger_statement, ddlTriggerChecker));
            // The alter logon trigger statement is routed to the same checker.
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_logon_trigger_statement, ddlTriggerChecker));
            Checker ddlTriggerEventChecker = new DdlTriggerEventChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_ddl_trigger_statement, ddlTriggerEventChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_ddl_trigger_statement, ddlTriggerEventChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.update_event, new UpdateFunctionChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.trigger_statement, new TriggerActionDuplicationChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.ddl_trigger_statement, new DdlTriggerActionDuplicationChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.ddl_event_list, new EventNotificationActionDuplicationChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.select_statement, new UnionForBrowseOptionChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.aggregate_freetext_table, new FreeTextTableChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_database_statement, new CreateAlterDatabaseRequiredOptionsChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_database_statement, new CreateAlterDatabaseRequiredOptionsChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_database_statement, new CreateDatabaseLogOnChecker()));
            Checker functionReturnsChecker = new FunctionReturnsChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_function_statement, functionReturnsChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_function_statement, functionReturnsChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.top_specification, new TopFloatChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.cursor_type_definition, new DeclareCursorChecker()));
            Checker checkerSubQueryMaxTop = new TemporaryViewChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_view_statement, checkerSubQueryMaxTop));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_view_statement, checkerSubQueryMaxTop));
            Checker checkerCurrentDepthFunction = new TemporaryFunctionChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_function_statement, checkerCurrentDepthFunction));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_function_statement, checkerCurrentDepthFunction));
            Checker checkerProcedureNumber = new CreateProcedureNumberChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_procedure_statement, checkerProcedureNumber));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_procedure_statement, checkerProcedureNumber));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.execute_statement, new ExecuteProcedureNumberChecker()));
            // One instance covers delete-from, update-from, TOP specification and insert
            // statements.
            var checkerPercent = new QueryTopValueChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.delete_from_statement, checkerPercent));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.update_from_statement, checkerPercent));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.top_specification, checkerPercent));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.insert_statement, checkerPercent));
            Checker checkerFunctionParameters = new FunctionParameterChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.function_parameter_list, checkerFunctionParameters));
            Checker checkerProcedureParameter = new ProcedureParameterChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.procedure_parameter_list, checkerProcedureParameter));
            Checker checkerSchemaName = new CreateAlterObjectNamePartChecker();
            // The checker publishes its own list of symbol indexes; each one is registered against
            // this single instance.
            foreach (int tokenIndex in CreateAlterObjectNamePartChecker.ListTokens)
            {
                m_checkers.Add(new CheckerEntry(tokenIndex, checkerSchemaName));
            }

            Checker selectEmptyAliasChecker = new SelectEmptyAliasChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_table_statement, selectEmptyAliasChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_table_statement, selectEmptyAliasChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.select_statement, selectEmptyAliasChecker));
            Checker checkerHints = new HintsChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.table_hints, checkerHints));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.join_hints_as_table_join_hints, checkerHints));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.group_by_hints, checkerHints));
            // select_statement collects many checkers in this block and in the object, offset and
            // select-into loader registrations that follow.
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.select_statement, new SelectGrammarChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.select_statement, new SelectStatementPlacementChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.select_statement, new SelectEscapeCharacterChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.select_statement, new SelectCubeRollupInGroupByAllChecker()));
            Checker checkerSelectOrderBy = new SelectOrderByChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.select_statement, checkerSelectOrderBy));
            Checker checkerSelectIntoInUnion = new SelectIntoInUnionChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.select_statement, checkerSelectIntoInUnion));
            Checker checkerExistSelect = new ExistSelectChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.expression_predicate, checkerExistSelect));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.order_by_expression, new RowsOrRangeClauseChecker()));
            // The object checker runs on select, CTE, insert-into, update, delete and merge nodes
            // through this one instance.
            var checkerObject = new ObjectChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.select_statement, checkerObject));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.with_common_table_expression, checkerObject));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.insert_into_clause, checkerObject));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.update_statement, checkerObject));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.delete_statement, checkerObject));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.merge_statement, checkerObject));

            Checker functionParametersChecker = new FunctionParametersCountChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.aggregate_function, functionParametersChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.aggregate_in_select_function, new OutputChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.insert_into_clause, new InsertIntoChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.drop_signature_statement, new DropSignatureObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.drop_trigger_statement, new DropTriggerObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_type_statement, new CreateTypeChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.type_name, new TypeExistenceChecker()));
            Checker enableDisableTriggerObjectExistenceChecker = new EnableDisableTriggerObjectExistenceChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.enable_disable_trigger_statement, enableDisableTriggerObjectExistenceChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.enable_disable_trigger_on_clause, enableDisableTriggerObjectExistenceChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.truncate_table_statement, new TruncateTableObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.update_statistics, new UpdateStatisticsObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_aggregate_statement, new CreateAggregateObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_assembly_statement, new CreateAssemblyObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_asymmetric_key_statement, new CreateAsymmetricKeyObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_broker_priority, new CreateBrokerPriorityObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_certificate_statement, new CreateCertificateObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_columnstore_index_statement, new CreateColumnStoreIndexObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_contract_statement, new CreateContractObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_database_encryption_key_statement, new CreateDatabaseEncryptionKeyObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_endpoint_statement, new CreateEndpointObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_event_notification_statement, new CreateEventNotificationObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_fulltext_catalog, new CreateFulltextCatalogObjectExistenceChecker()));
            Checker createAlterFulltextIndexObjectExistenceChecker = new CreateAlterFulltextIndexObjectExistenceChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_full_text_index, createAlterFulltextIndexObjectExistenceChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_fulltext_index_on_statement, createAlterFulltextIndexObjectExistenceChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_fulltext_stoplist, new CreateFulltextStoplistObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_message_type_statement, new CreateMessageTypeObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.add_signature_statement, new AddSignatureObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_index_statement, new AlterIndexObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_resource_governor_statement, new AlterResourceGovernorObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_index_statement, new CreateIndexExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_statistics, new CreateStatisticsObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.execute_statement, new ExecuteAsProcedureObjectExistenceChecker()));
            Checker createAlterReferencesObjectExistenceChecker = new ReferencesObjectExistenceChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_table_drop_constraint_rule, createAlterReferencesObjectExistenceChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.set_references_statement, createAlterReferencesObjectExistenceChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.set_statement, new SetObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_dml_trigger_statement, new CreateTriggerObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_dml_trigger_statement, new AlterTriggerObjectExistenceChecker()));
            var createAlterQueueObjectExistenceChecker = new CreateAlterQueueObjectExistenceChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_queue_statement, createAlterQueueObjectExistenceChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_queue_statement, createAlterQueueObjectExistenceChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_authorization_statement, new AlterAuthorizationObjectExistenceChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_schema_statement, new AlterSchemaObjectExistenceChecker()));
            var grantRevokeDenyObjectExistenceChecker = new GrantRevokeDenyObjectExistenceChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.grant_statement, grantRevokeDenyObjectExistenceChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.revoke_statement, grantRevokeDenyObjectExistenceChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.deny_statement, grantRevokeDenyObjectExistenceChecker));
            // The keys of the checker's TokenTypes dictionary are the symbols it handles; each is
            // cast to int and registered to the same instance.
            var checker = new CreateStatementChecker();
            foreach (var key in checker.TokenTypes.Keys)
            {
                m_checkers.Add(new CheckerEntry((int)key, checker));
            }

            Checker existenceSequence = new SequenceChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_sequence_statement, existenceSequence));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_sequence_statement, existenceSequence));
            Checker sequenceChecker = new CreateSequenceChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_sequence_statement, sequenceChecker));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_sequence_statement, sequenceChecker));

            Checker offsetRowsChecker = new SelectOffsetClauseChecker();
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.select_statement, offsetRowsChecker));

            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.next_value_for_function, new NextValueForFunctionChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.aggregate_result_set, new ResultSetObjectChecker()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_search_property_list_statement, new AlterSearchPropertyList()));

            // The loaders from the script-loader namespace are registered like the checkers above
            // and run through the same RunCheck dispatch.
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.use_statement, new UseStatementLoader()));

            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_table_statement, new CreateTableLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_table_statement, new AlterTableLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_view_statement, new CreateViewLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_view_statement, new CreateViewLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_procedure_statement, new CreateProcedureLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_procedure_statement, new CreateProcedureLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_function_statement, new CreateFunctionLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.alter_function_statement, new CreateFunctionLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.create_type_statement, new CreateTypeLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.drop_statement, new DropLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.select_statement, new SelectIntoLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.with_common_table_expression, new SelectIntoLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.declare_variable_list_body, new DeclareStatementLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.table_returns_declaration, new ReturnsDeclarationLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.scalar_returns_declaration, new ReturnsDeclarationLoader()));
            m_checkers.Add(new CheckerEntry(GrammarParserTokens.Nonterminal.declare_parameter_list_body, new ReturnsDeclarationLoader()));
            // The ten create/alter procedure, function and trigger symbols all share one
            // RegionLoader.
            List<int> createObjectTokens=new List<int>();
            createObjectTokens.Add((int)GrammarParserTokens.Nonterminal.create_procedure_statement);
            createObjectTokens.Add((int)GrammarParserTokens.Nonterminal.alter_procedure_statement);
            createObjectTokens.Add((int)GrammarParserTokens.Nonterminal.create_function_statement);
            createObjectTokens.Add((int)GrammarParserTokens.Nonterminal.alter_function_statement);
            createObjectTokens.Add((int)GrammarParserTokens.Nonterminal.create_ddl_trigger_statement);
            createObjectTokens.Add((int)GrammarParserTokens.Nonterminal.create_dml_trigger_statement);
            createObjectTokens.Add((int)GrammarParserTokens.Nonterminal.create_logon_trigger_statement);
            createObjectTokens.Add((int)GrammarParserTokens.Nonterminal.alter_ddl_trigger_statement);
            createObjectTokens.Add((int)GrammarParserTokens.Nonterminal.alter_dml_trigger_statement);
            createObjectTokens.Add((int)GrammarParserTokens.Nonterminal.alter_logon_trigger_statement);
            RegionLoader regionLoader = new RegionLoader();
            foreach (int token in createObjectTokens)
            {
                m_checkers.Add(new CheckerEntry(token, regionLoader));
            }
        }

        /// <summary>
        /// Builds the highlighter with a null connection string; ConnectionString then stays null
        /// and is copied as null into each combined helper.
        /// </summary>
        [CLSCompliant(false)]
        public SyntaxHighlighter(IScripting scripting)
            : this(scripting, null)
        {
        }

        [CLSCompliant(false)]
        public GrammarParser.IProgressInfo ProgressInfo
        {
            get { return m_progressInfo; }
            // The same progress sink is also handed to the logger, so both report through one
            // object.
            set { m_progressInfo = m_logger.ProgressInfo = value; }
        }

        public ReadOnlyCollection<SyntaxError> Errors
        {
            // Wraps the live list rather than copying it, so the view changes as the display
            // thread adds and removes errors.
            get { return m_errors.AsReadOnly(); }
        }

        /// <summary>
        /// Called on the display thread with each batch of new errors, before they are stored in
        /// m_errors. Exceptions it throws are logged and swallowed.
        /// </summary>
        public AddErrorEvent OnAddError { get; set; }

        /// <summary>
        /// Called on the display thread with the bounding span and the list of errors a delete
        /// action removes or hides.
        /// </summary>
        public NeedUpdateRangeEvent OnNeedUpdateRange { get; set; }

        /// <summary>
        /// Called with a batch of errors for the visible range, only when the batch's first error
        /// lies inside that range. Exceptions it throws are swallowed.
        /// </summary>
        public AddErrorEvent OnAddVisibleError { get; set; }

        public NeedUpdateRangeEvent OnNeedUpdateVisibleRange { get; set; }

        /// <summary>
        /// Highest number of add actions merged into one OnAddError batch. Setting 0 or a negative
        /// value stores 1.
        /// </summary>
        public int ErrorAtTime
        {
            get { return m_errorAtTime; }
            set
            {
                m_errorAtTime = value;
                if (m_errorAtTime < 1)
                {
                    m_errorAtTime = 1;
                }
            }
        }

        /// <summary>
        /// Cap on the total error count inside one merged delete action; values below 1 become 1.
        /// </summary>
        public int DeleteErrorAtTime
        {
            get { return m_deleteErrorAtTime; }
            set
            {
                m_deleteErrorAtTime = value;
                if (m_deleteErrorAtTime < 1)
                {
                    m_deleteErrorAtTime = 1;
                }
            }
        }

        /// <summary>
        /// Passed to the visible queue's Dequeue as its batch size; values below 1 become 1.
        /// </summary>
        public int VisibleErrorAtTime
        {
            get { return m_visibleErrorAtTime; }
            set
            {
                m_visibleErrorAtTime = value;
                if (m_visibleErrorAtTime < 1)
                {
                    m_visibleErrorAtTime = 1;
                }
            }
        }

        /// <summary>
        /// Returns a Scripting for a server and database. It is used to reach databases other than
        /// the one MetadataHelper was built for.
        /// </summary>
        [CLSCompliant(false)] public GetScripterHandler GetScripterHandler { get; set; }

        /// <summary>
        /// When set, the visible thread runs ExecuteDisplayAction through this delegate, so the
        /// caller picks the thread that does the work.
        /// </summary>
        public InvokeHandler InvokeAction { get; set; }

        internal MetadataHelper MetadataHelper { get; }

        /// <summary>
        /// Preferred source of a helper for a USE'd database in the metadata thread;
        /// GetScripterHandler is consulted only when this is null.
        /// </summary>
        internal GetMetadataHelperHandler MetadataHelperHandler { get; set; }

        private bool ExistTextChanges
        {
            get
            {
                // Waits for any in-progress change to finish before testing the collector. It
                // reports true when there is no tracker, so the display loops stop delivering once
                // the tracker is gone.
                lock (TrackerLock)
                {
                    ChangesTracker?.WaitNonChangedText();

                    return ChangesTracker == null || !ChangesTracker.TextChangeCollector.IsEmpty;
                }
            }
        }

        public string ConnectionString { get; }

        public void Initialize(GoBlockChangesTrackerSingle changesTracker)
        {
            // Passes InitializeChangesTrackerEvents so the tracker's events are hooked when the
            // base class sets the tracker up.
            Initialize(changesTracker, InitializeChangesTrackerEvents);
        }

        public void CheckScript(string script)
        {
            FormattingLogger.Instance.Info("CheckScript :: Start");
            // Old errors and pending checks are dropped, and the context is set to null so
            // BeginProcessStatement builds a fresh one for this script.
            Clear();
            m_context = null;
            using (GoBlockChangesTrackerSingle changesTracker = new GoBlockChangesTrackerSingle())
            {
                changesTracker.ProgressInfo = m_progressInfo;
                ChangesTracker = changesTracker;
                // The return value tells whether this call must hook the tracker events and must
                // therefore also unhook them and remove the processor afterwards.
                bool needFreeChangesTrackerEvents = ChangesTracker.InternalAddTokenProcessor(ProcessToken);

                if (needFreeChangesTrackerEvents)
                {
                    InitializeChangesTrackerEvents(ChangesTracker);
                }

                ChangesTracker.CheckScript(script);
                // Runs after parsing so every metadata check queued by the checkers is present. It
                // still needs ChangesTracker to resolve USE databases, so it must come before the
                // tracker is set to null.
                CheckMetadataErrors();
                if (needFreeChangesTrackerEvents)
                {
                    FreeChangesTrackerEvents(ChangesTracker);
                    ChangesTracker.InternalRemoveTokenProcessor(ProcessToken);
                }

                // Cleared before the using block disposes the temporary tracker, so ProcessToken
                // and GetCombinedHelper see null afterwards instead of a disposed tracker.
                ChangesTracker = null;
            }

            FormattingLogger.Instance.Info("CheckScript :: Finish");
        }

        public void Clear()
        {
            lock (m_errors)
            {
                m_errors.Clear();
            }

            lock (m_metadataChecks)
            {
                m_metadataChecks.Clear();
            }

            // The next statement processed is treated as the first statement of a GO block again.
            if (m_context != null)
            {
                m_context.IsFirstStatementInGo = true;
            }
        }

        public void ChangeVisibleRange(Location beginRange, Location endRange)
        {
            lock (m_beginVisibleLocation)
            {
                // Nothing is queued when the range is unchanged, which avoids a rescan of
                // m_allErrors.
                if (m_beginVisibleLocation.CompareTo(beginRange) != 0 || m_endVisibleLocation.CompareTo(endRange) != 0)
                {
                    m_beginVisibleLocation.Initialize(beginRange);
                    m_endVisibleLocation.Initialize(endRange);
                    // Queued at the front so the range change is handled before older adds, and so
                    // errors are matched against the new range.
                    AddDisplayVisibleActionAtFirst(new ChangeVisibleRangeAction());
                }
            }
        }

        public void Free(bool fullDestroy)
        {
            // The base Free is given FreeChangesTrackerEvents to unhook the events. Errors are
            // then cleared and the background threads are stopped and joined.
            Free(FreeChangesTrackerEvents);
            Clear();
            ResumeAllThreadBeforeFree();
            if (fullDestroy)
            {
                // Only a full destroy also releases the metadata helper.
                FullFree();
            }
        }

        public void Pause()
        {
            // Blocks the three threads at their next gate; work already past a gate finishes
            // first.
            m_notPauseEvent.Reset();
        }

        public void Resume()
        {
            m_notPauseEvent.Set();
        }

        public void SetMetadataHelperHandler(ScriptingLoader loader)
        {
            // A null loader leaves any handler already set in place.
            if (loader != null)
            {
                MetadataHelperHandler = loader.GetMetadataHelper;
            }
        }

        internal void AddScriptAction(ScriptAction action)
        {
            // Requires an attached tracker; with no tracker this dereferences null.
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

        /// <summary>
        /// Two paths. With no display thread (the CheckScript mode) the error is rebased onto
        /// baseLocation and appended to m_errors. Otherwise the error is queued for each running
        /// thread, and the CheckItem, if given, records what was posted so DeleteErrors can retract
        /// it later.
        /// </summary>
        internal void AddError(SyntaxError error, Location baseLocation, CheckItem item)
        {
            if (m_displayActionThread == null && m_displayVisibleActionThread == null)
            {
                if (baseLocation != null)
                {
                    GoBlockChangesTrackerSingle.AddBaseLocation(error.BeginLocation, baseLocation);
                    GoBlockChangesTrackerSingle.AddBaseLocation(error.EndLocation, baseLocation);
                }

                m_errors.Add(error);
            }
            else
            {
                lock (TrackerLock)
                {
                    // Waits for pending text changes to settle so the error is rebased against
                    // current positions. If the tracker has gone, the error is dropped.
                    ChangesTracker?.WaitNonChangedText();
                    if (ChangesTracker == null)
                        return;
                }

                lock (m_errorsLock)
                {
                    if (baseLocation != null)
                    {
                        GoBlockChangesTrackerSingle.AddBaseLocation(error.BeginLocation, baseLocation);
                        GoBlockChangesTrackerSingle.AddBaseLocation(error.EndLocation, baseLocation);
                    }
                    else {
                        lock (TrackerLock)
                        {
                            if (ChangesTracker == null)
                                return;
                            // Without an explicit base, the tracker supplies the base for both
                            // endpoints.
                            ChangesTracker.AddBaseLocation(error.BeginLocation);
                            ChangesTracker.AddBaseLocation(error.EndLocation);
                        }
                    }

                    bool addAction = false;
                    if (m_displayActionThread != null)
                    {
                        AddDisplayAction(new AddErrorAction(error));
                        item?.Errors.Add(error);
                        addAction = true;
                    }

                    if (m_displayVisibleActionThread != null)
                    {
                        if (addAction)
                        {
                            // AddErrorAction.UpdatePosition shifts the SyntaxError's own
                            // locations. Sharing one object between both queues would shift it
                            // twice on each edit, so the visible queue gets a copy.
                            error = new SyntaxError(error);
                        }

                        AddDisplayVisibleAction(new AddErrorAction(error));
                        item?.VisibleErrors.Add(error);
                    }
                }
            }
        }

        internal void AddUseStatement(Location location, string databaseName)
        {
            ChangesTracker.AddUseStatement(location, databaseName);
        }

        internal void AddMetadataCheck(CheckItem item)
        {
            // The event is set under the same lock the metadata thread uses for GetAction and
            // Reset, so a newly added item cannot be missed.
            lock (m_metadataChecks)
            {
                m_metadataChecks.Add(item);
                m_existMetadataChecks.Set();
            }
        }

        public void Dispose()
        {
           // InternalDispose returns at once if the object was already disposed, so repeated calls
           // are harmless.
           InternalDispose();
           m_disposed = true;
           GC.SuppressFinalize(this);
        }

        private void InternalDispose()
        {
            if (m_disposed)
            {
                return;
            }

            // Threads are joined before their events are closed, so no thread waits on a closed
            // handle. Threads still alive after the 500 ms joins are aborted.
            JoinThreads();
            m_existDisplayActions?.Close();
            m_existVisibleDisplayActions?.Close();
            m_existMetadataChecks?.Close();
            m_notPauseEvent?.Close();
        }

        private void JoinThreads()
        {
            // Each thread gets up to 500 ms to end. One still running is aborted and the abort is
            // logged.
            if (m_displayActionThread != null && m_displayActionThread.IsAlive && !m_displayActionThread.Join(500))
            {
                m_displayActionThread.Abort();
                FormattingLogger.Instance.Error("Thread displayActionThread was aborted");
            }

            if (m_displayVisibleActionThread != null && m_displayVisibleActionThread.IsAlive &&
                !m_displayVisibleActionThread.Join(500))
            {
                m_displayVisibleActionThread.Abort();
                FormattingLogger.Instance.Error("Thread displayVisibleActionThread was aborted");
            }

            if (m_checkMetadataThread != null && m_checkMetadataThread.IsAlive && !m_checkMetadataThread.Join(500))
            {
                m_checkMetadataThread.Abort();
                FormattingLogger.Instance.Error("Thread checkMetadataThread was aborted");
            }
        }

        protected override void ProcessToken(GrammarParserTokens.Token token)
        {
            // Holding TrackerLock stops the tracker from being swapped or set to null while a
            // token tree is being checked.
            lock (TrackerLock)
            {
                if (ChangesTracker != null)
                {
                    InternalCheck(token);
                }
            }
        }

        private static void AddErrorInList(List<SyntaxError> errors, SyntaxError error)
        {
            // BinarySearch returns the bitwise complement of the insertion point when Id is
            // absent. For Ids [2, 5, 9], inserting 7 gives ~2 = -3, ~(-3) = 2, so it lands between
            // 5 and 9. An equal Id is inserted at the matching index, so duplicates are kept.
            int index = errors.BinarySearch(error, s_errorComparer);
            if (index < 0)
            {
                index = ~index;
            }

            errors.Insert(index, error);
        }

        private static void RemoveErrorFromList(List<SyntaxError> errors, SyntaxError error)
        {
            // Removes one entry whose Id matches. A missing Id is a no-op.
            int index = errors.BinarySearch(error, s_errorComparer);
            if (index >= 0)
            {
                errors.RemoveAt(index);
            }
        }

        /// <summary>
        /// An error counts as in range when either endpoint falls inside, so an error that only
        /// overlaps an edge is included.
        /// </summary>
        private static bool IsInRange(SyntaxError error, Location startRange, Location endRange)
        {
            return IsInRange(error.BeginLocation, startRange, endRange) ||
                   IsInRange(error.EndLocation, startRange, endRange);
        }

        private static bool IsInRange(Location location, Location startRange, Location endRange)
        {
            // Both bounds are inclusive.
            return location.CompareTo(startRange) >= 0 && location.CompareTo(endRange) <= 0;
        }

        /// <summary>
        /// Applies one edit to an error list. Errors touching the updated span are taken out, and
        /// the rest are shifted by the edit. It returns a non-hide delete action covering the
        /// removed errors, or null when none were removed.
        /// </summary>
        private static DeleteVisibleErrors UpdateErrors(List<SyntaxError> errors, TextRange range, Location beginLocation,
            Location endLocation)
        {
            List<SyntaxError> removeErrors = new List<SyntaxError>();
            foreach (SyntaxError error in errors)
            {
                if (IsInRange(error, beginLocation, endLocation))
                {
                    removeErrors.Add(error);
                }
                else
                {
                    // Location.Change moves the location in place for the edit in range.
                    error.BeginLocation.Change(range);
                    error.EndLocation.Change(range);
                }
            }

            if (removeErrors.Count > 0)
            {
                // The removed errors kept their pre-edit positions, so the bounding span is
                // computed in old coordinates first.
                Location removeStartLocation = removeErrors[0].BeginLocation;
                Location removeEndLocation = removeErrors[0].EndLocation;
                foreach (SyntaxError removeError in removeErrors)
                {
                    if (removeStartLocation.CompareTo(removeError.BeginLocation) > 0)
                    {
                        removeStartLocation = removeError.BeginLocation;
                    }

                    if (removeEndLocation.CompareTo(removeError.EndLocation) < 0)
                    {
                        removeEndLocation = removeError.EndLocation;
                    }

                    RemoveErrorFromList(errors, removeError);
                }

                // An endpoint inside the edited range snaps to that range's boundary. Otherwise a
                // copy is shifted, so the removed errors' own locations stay unchanged.
                if (IsInRange(removeStartLocation, range.Start, range.End))
                {
                    removeStartLocation = new Location(range.Start);
                }
                else
                {
                    removeStartLocation = new Location(removeStartLocation);
                    removeStartLocation.Change(range);
                }

                if (IsInRange(removeEndLocation, range.Start, range.End))
                {
                    removeEndLocation = new Location(range.End);
                }
                else
                {
                    removeEndLocation = new Location(removeEndLocation);
                    removeEndLocation.Change(range);
                }

                return new DeleteVisibleErrors(removeStartLocation, removeEndLocation, removeErrors, false);
            }

            return null;
        }

        private static void UpdateActions(ExtendedQueue<DisplayAction> displayActions, TextRange range,
            bool suppressDeleteActionsForDeletedLocations)
        {
            // Each action adjusts itself to the edit. Actions returning false are collected and
            // removed after the enumeration ends, so the queue is not changed while it is being
            // walked.
            List<DisplayAction> removeActions = new List<DisplayAction>();
            foreach (DisplayAction action in displayActions)
            {
                if (!action.UpdatePosition(range, suppressDeleteActionsForDeletedLocations))
                {
                    removeActions.Add(action);
                }
            }

            foreach (DisplayAction action in removeActions)
            {
                displayActions.Remove(action);
            }
        }

        private static DeleteVisibleErrors ProcessClearErrors(List<SyntaxError> errors)
        {
            // The delete spans the whole document. It copies the errors because the list is
            // cleared on the next line.
            DeleteVisibleErrors action = new DeleteVisibleErrors(new Location(0, 0, 0),
                new Location(int.MaxValue, int.MaxValue, int.MaxValue), new List<SyntaxError>(errors), false);
            errors.Clear();
            return action;
        }

        private void AddDisplayAction(DisplayAction action)
        {
            // Enqueue and Set share the queue lock so they cannot interleave with the thread's
            // empty check and Reset.
            lock (m_displayActions)
            {
                m_displayActions.Enqueue(action);
                m_existDisplayActions.Set();
            }
        }

        private bool IsVisibleDisplayError(DisplayAction action)
        {
            DisplayErrorAction errorAction = action as DisplayErrorAction;
            // Only display and add actions qualify; a delete or range-change action gives false.
            return errorAction != null && IsInRange(errorAction.Error, m_beginVisibleLocation, m_endVisibleLocation);
        }

        /// <summary>
        /// Body of the display thread. The outer loop sleeps until actions arrive and returns once
        /// m_processChanges is false. The inner loop drains batches until the queue empties, a text
        /// change is pending, or processing stops. FinishProcessScriptChanges sets the event again
        /// after a change is processed.
        /// </summary>
        private void DisplayActionProcess()
        {
            while (true)
            {
                m_existDisplayActions.WaitOne();
                if (!m_processChanges)
                {
                    return;
                }

                while (m_processChanges)
                {
                    m_notPauseEvent.WaitOne();
                    // Pending edits would make queued positions stale, so the thread parks until
                    // the edit has been applied.
                    if (ExistTextChanges)
                    {
                        m_existDisplayActions.Reset();
                        break;
                    }

                    try
                    {
                        // The reader lock keeps UpdateLocationErrors from shifting positions while
                        // this batch is dequeued and delivered.
                        m_displayActionsLock.AcquireReaderLock(int.MaxValue);
                        try
                        {
                            List<DisplayAction> actions;
                            lock (m_displayActions)
                            {
                                if (m_displayActions.IsEmpty)
                                {
                                    // Both branches leave the inner loop. Only the running case
                                    // resets the event, so a stopping thread falls through its
                                    // next WaitOne and returns.
                                    if (!m_processChanges)
                                    {
                                        break;
                                    }

                                    m_existDisplayActions.Reset();
                                    break;
                                }

                                // A fresh helper per batch. AllowJoin accepts add actions up to
                                // ErrorAtTime, refuses to join an action whose kind differs from
                                // the first one it accepted, and merges delete actions as it
                                // accepts them.
                                DeleteErrorMergeHelper mergeHelper =
                                    new DeleteErrorMergeHelper(m_deleteErrorAtTime, m_errorAtTime);
                                actions = m_displayActions.Dequeue(mergeHelper.AllowJoin);

                                // A single delete is used as it is. Several deletes are replaced
                                // by the merged full-delete and hide-only actions the helper
                                // built.
                                if (actions.Count > 1 && actions[0].ActionType == DisplayActionType.DeleteErrors)
                                {
                                    actions = mergeHelper.GetResult();
                                }
                            }

                            switch (actions[0].ActionType)
                            {
                                case DisplayActionType.AddError:
                                {
                                    List<SyntaxError> errors = new List<SyntaxError>();
                                    foreach (DisplayAction action in actions)
                                    {
                                        AddErrorAction errorAction = action as AddErrorAction;
                                        if (errorAction != null)
                                        {
                                            errors.Add(errorAction.Error);
                                        }
                                    }

                                    if (errors.Count > 0)
                                    {
                                        // Checked again just before delivery. If an edit arrived
                                        // meanwhile, the batch is discarded rather than re-queued.
                                        m_notPauseEvent.WaitOne();
                                        if (!ExistTextChanges)
                                        {
                                            if (OnAddError != null)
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

                                            // Stored only after the callback, even when the
                                            // callback threw; each error goes to its Id-ordered
                                            // slot.
                                            lock (m_errors)
                                            {
                                                foreach (SyntaxError error in errors)
                                                {
                                                    AddErrorInList(m_errors, error);
                                                }
                                            }
                                        }
                                    }

                                    break;
                                }
                                case DisplayActionType.DeleteErrors:
                                    foreach (DisplayAction action in actions)
                                    {
                                        DeleteVisibleErrors deleteErrorsAction = action as DeleteVisibleErrors;
                                        if (deleteErrorsAction != null)
                                        {
                                            m_notPauseEvent.WaitOne();
                                            if (ExistTextChanges)
                                            {
                                                // This break leaves only the foreach, so the rest of
                                                // the batch's deletes are discarded once an edit is
                                                // pending.
                                                break;
                                            }

                                            if (OnNeedUpdateRange != null && deleteErrorsAction.DeletedErrors.Count > 0)
                                            {
                                                OnNeedUpdateRange(deleteErrorsAction.BeginLocation,
                                                    deleteErrorsAction.EndLocation, deleteErrorsAction.DeletedErrors);
                                            }

                                            // Hide-only actions only notify the callback; the
                                            // errors stay in m_errors.
                                            if (!deleteErrorsAction.IsHideOnly)
                                            {
                                                lock (m_errors)
                                                {
                                                    foreach (SyntaxError error in deleteErrorsAction.DeletedErrors)
                                                    {
                                                        RemoveErrorFromList(m_errors, error);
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
                    }
                }
            }
        }

        private void AddDisplayVisibleAction(DisplayAction action)
        {
            lock (m_displayVisibleActions)
            {
                // The event is set under the queue lock, for the same reason as in
                // AddDisplayAction.
                m_displayVisibleActions.Enqueue(action);
                m_existVisibleDisplayActions.Set();
            }
        }

        private void AddDisplayVisibleActionAtFirst(DisplayAction action)
        {
            lock (m_displayVisibleActions)
            {
                // A front-queued action is taken before older ones. When several are front-queued,
                // the last one queued runs first.
                m_displayVisibleActions.EnqueueAtFirst(action);
                m_existVisibleDisplayActions.Set();
            }
        }

        /// <summary>
        /// Body of the visible-range thread. It has the same wait, pause and edit gates as
        /// DisplayActionProcess, but the work is in ExecuteDisplayAction.
        /// m_executeDisplayActionResult becomes true when the queue has drained, which sends the
        /// loop back to waiting.
        /// </summary>
        private void DisplayVisibleActionProcess()
        {
            while (true)
            {
                m_existVisibleDisplayActions.WaitOne();
                if (!m_processChanges)
                {
                    return;
                }

                while (m_processChanges)
                {
                    m_notPauseEvent.WaitOne();
                    if (ExistTextChanges)
                    {
                        m_existVisibleDisplayActions.Reset();
                        break;
                    }

                    try
                    {
                        if (InvokeAction != null)
                        {
                            InvokeAction(ExecuteDisplayAction);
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
                    }
                }
            }
        }

        private void ExecuteDisplayAction()
        {
            m_displayActionsLock.AcquireReaderLock(int.MaxValue);
            try
            {
                List<DisplayAction> actions;
                // The range lock is taken before the queue lock, the same order ChangeVisibleRange
                // uses, so the selection predicate reads a stable range.
                lock (m_beginVisibleLocation)
                {
                    lock (m_displayVisibleActions)
                    {
                        if (m_displayVisibleActions.IsEmpty)
                        {
                            if (!m_processChanges)
                            {
                                m_executeDisplayActionResult = true;
                                return;
                            }

                            m_existVisibleDisplayActions.Reset();
                            m_executeDisplayActionResult = true;
                            return;
                        }

                        // IsVisibleDisplayError selects the actions to dequeue, and
                        // VisibleErrorAtTime is passed as the batch size.
                        actions = m_displayVisibleActions.Dequeue(IsVisibleDisplayError, VisibleErrorAtTime);
                    }
                }

                switch (actions[0].ActionType)
                {
                    case DisplayActionType.AddError:
                    case DisplayActionType.DisplayError:
                    {
                        List<SyntaxError> errors = new List<SyntaxError>();
                        foreach (DisplayAction action in actions)
                        {
                            // AddErrorAction derives from DisplayErrorAction, so this cast
                            // collects both new and re-shown errors.
                            DisplayErrorAction errorAction = action as DisplayErrorAction;
                            if (errorAction != null)
                            {
                                errors.Add(errorAction.Error);
                            }
                        }

                        if (errors.Count > 0)
                        {
                            m_notPauseEvent.WaitOne();
                            if (ExistTextChanges)
                            {
                                break;
                            }

                            if (OnAddVisibleError != null)
                            {
                                lock (m_beginVisibleLocation)
                                {
                                    // Only the first error's position decides whether the batch is
                                    // shown and recorded in m_visibleErrors.
                                    if (IsInRange(errors[0], m_beginVisibleLocation, m_endVisibleLocation))
                                    {
                                        lock (m_visibleErrors)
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
                                        }
                                    }
                                }
                            }

                            // Only genuinely new errors join m_allErrors. A DisplayErrorAction
                            // re-shows an error that is already there, so re-adding it would
                            // duplicate it.
                            foreach (DisplayAction action in actions)
                            {
                                AddErrorAction addAction = action as AddErrorAction;
                                if (addAction != null)
                                {
                                    lock (m_allErrors)
                                    {
                                        AddErrorInList(m_allErrors, addAction.Error);
                                    }
                                }
                            }
                        }

                        break;
                    }
                    case DisplayActionType.DeleteErrors:
                        // Only the first action of the batch is handled in this branch.
                        DeleteVisibleErrors deleteErrorsAction = actions[0] as DeleteVisibleErrors;
                        if (deleteErrorsAction != null)
                        {
                            m_notPauseEvent.WaitOne();
                            if (ExistTextChanges)
                            {
                                break;
                            }

                            if (OnNeedUpdateVisibleRange != null && deleteErrorsAction.DeletedErrors.Count > 0)
                            {
                                OnNeedUpdateVisibleRange(deleteErrorsAction.BeginLocation,
                                    deleteErrorsAction.EndLocation, deleteErrorsAction.DeletedErrors);
                            }

                            // Hide-only actions come from range changes. The errors leave the
                            // screen but stay in m_allErrors so they can reappear.
                            if (!deleteErrorsAction.IsHideOnly)
                            {
                                lock (m_allErrors)
                                {
                                    foreach (SyntaxError error in deleteErrorsAction.DeletedErrors)
                                    {
                                        RemoveErrorFromList(m_allErrors, error);
                                    }
                                }

                                lock (m_visibleErrors)
                                {
                                    foreach (SyntaxError error in deleteErrorsAction.DeletedErrors)
                                    {
                                        RemoveErrorFromList(m_visibleErrors, error);
                                    }
                                }
                            }
                        }

                        break;
                    case DisplayActionType.ChangeVisibleRange:
                        ChangeVisibleRangeAction changeVisibleRangeAction = actions[0] as ChangeVisibleRangeAction;
                        if (changeVisibleRangeAction != null)
                        {
                            m_notPauseEvent.WaitOne();
                            if (ExistTextChanges)
                            {
                                break;
                            }

                            // Errors that have entered the range are front-queued as display
                            // actions and not shown on the spot, so they go through the normal
                            // pause and edit gates.
                            foreach (SyntaxError error in m_allErrors)
                            {
                                if (IsInRange(error, m_beginVisibleLocation, m_endVisibleLocation))
                                {
                                    if (!m_visibleErrors.Contains(error))
                                    {
                                        AddDisplayVisibleActionAtFirst(new DisplayErrorAction(error));
                                    }
                                }
                            }

                            {
                                // Errors now outside the range are taken out of m_visibleErrors. A
                                // single hide-only action spanning all of them is front-queued, so
                                // the caller clears that area without the errors being forgotten.
                                List<SyntaxError> removeErrors = new List<SyntaxError>();
                                foreach (SyntaxError error in m_visibleErrors)
                                {
                                    if (!IsInRange(error, m_beginVisibleLocation, m_endVisibleLocation))
                                    {
                                        removeErrors.Add(error);
                                    }
                                }

                                if (removeErrors.Count > 0)
                                {
                                    Location removeStartLocation = removeErrors[0].BeginLocation;
                                    Location removeEndLocation = removeErrors[0].EndLocation;
                                    foreach (SyntaxError error in removeErrors)
                                    {
                                        m_visibleErrors.Remove(error);
                                        if (removeStartLocation.CompareTo(error.BeginLocation) > 0)
                                        {
                                            removeStartLocation = error.BeginLocation;
                                        }

                                        if (removeEndLocation.CompareTo(error.EndLocation) < 0)
                                        {
                                            removeEndLocation = error.EndLocation;
                                        }
                                    }

                                    AddDisplayVisibleActionAtFirst(new DeleteVisibleErrors(removeStartLocation,
                                        removeEndLocation, removeErrors, true));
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

            // False tells DisplayVisibleActionProcess to call again, because more actions may
            // remain.
            m_executeDisplayActionResult = false;
        }

        /// <summary>
        /// Applies one edit to both queues and both error lists under the writer lock, so neither
        /// display thread runs during the shift. Errors touching the span from beginLocation to
        /// endLocation are removed and delete actions for them are queued.
        /// </summary>
        private void UpdateLocationErrors(TextRange range, Location beginLocation, Location endLocation)
        {
            try
            {
                m_displayActionsLock.AcquireWriterLock(int.MaxValue);
                try
                {
                    lock (m_displayActions)
                    {
                        // On the main queue, a delete action hit by a removal is widened to the
                        // whole document (suppress is false).
                        UpdateActions(m_displayActions, range, false);
                    }

                    lock (m_displayVisibleActions)
                    {
                        // On the visible queue, a delete action whose span collapses under a
                        // removal is dropped instead of widened.
                        UpdateActions(m_displayVisibleActions, range, true);
                    }

                    lock (m_allErrors)
                    {
                        DeleteVisibleErrors action = UpdateErrors(m_allErrors, range, beginLocation, endLocation);
                        if (action != null)
                        {
                            // m_allErrors feeds the visible thread and m_errors feeds the main
                            // thread, so each delete goes to the queue that owns that list.
                            AddDisplayVisibleAction(action);
                        }
                    }

                    lock (m_errors)
                    {
                        DeleteVisibleErrors action = UpdateErrors(m_errors, range, beginLocation, endLocation);
                        if (action != null)
                        {
                            AddDisplayAction(action);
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
            }
        }

        private void InitializeChangesTrackerEvents(GoBlockChangesTrackerSingle changesTracker)
        {
            // Must stay in step with FreeChangesTrackerEvents, which unhooks exactly these
            // handlers.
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

        /// <summary>
        /// Body of the metadata thread. Each round takes one action from the collection: Remove
        /// retracts the item's posted errors; Add runs the check once every GO block before the
        /// item has been processed. Re-running an item deletes its previous errors first, and the
        /// new errors are posted with the item so it records them again.
        /// </summary>
        private void CheckMetadataErrorsThread()
        {
            while (true)
            {
                // Pause is checked before the work event, so a paused thread does not consume a
                // pending item.
                m_notPauseEvent.WaitOne();
                m_existMetadataChecks.WaitOne();
                if (!m_processChanges)
                {
                    break;
                }

                KeyValuePair<OperationTypes, CheckItem> pair;
                lock (m_metadataChecks)
                {
                    pair = m_metadataChecks.GetAction();
                    // None means nothing is ready. The event is reset under the lock so a
                    // concurrent AddMetadataCheck cannot be lost.
                    if (pair.Key == OperationTypes.None)
                    {
                        m_existMetadataChecks.Reset();
                        continue;
                    }
                }

                if (pair.Key == OperationTypes.Remove)
                {
                    DeleteErrors(pair.Value);
                }
                else if (pair.Key == OperationTypes.Add)
                {
                    bool executeLater;
                    lock (TrackerLock)
                    {
                        if (ChangesTracker == null)
                        {
                            // Leaves the while loop, so the thread ends once the tracker is gone.
                            break;
                        }

                        lock (ChangesTracker.GoBlockCollector)
                        {
                            // Metadata from earlier blocks is not complete until all of them are
                            // processed, so the check waits in that case.
                            executeLater =
                                ChangesTracker.GoBlockCollector.GetBlocksStatusBefore(pair.Value.BaseLocation) !=
                                GoBlockCollector.BlocksStatus.AllBlocksProcessed;
                        }
                    }

                    if (executeLater)
                    {
                        lock (m_metadataChecks)
                        {
                            // The item is put back and retried after a 500 ms sleep.
                            m_metadataChecks.BringBackUpdateAction(pair.Value);
                        }

                        //Sleep to wait for changes
                        Thread.Sleep(500);
                    }
                    else
                    {
                        string database;
                        lock (TrackerLock)
                        {
                            if (ChangesTracker == null)
                            {
                                break;
                            }

                            database = ChangesTracker.InternalGetUseDatabaseWithLock(pair.Value.BaseLocation);
                        }

                        MetadataHelper trackerMetadataHelper = null;
                        // With no USE database the default helper is used. Otherwise
                        // MetadataHelperHandler is tried, then GetScripterHandler. A null result
                        // from either falls back to a helper over an empty Scripting, and with
                        // neither handler set the helper stays null.
                        if (string.IsNullOrEmpty(database))
                        {
                            trackerMetadataHelper = MetadataHelper;
                        }
                        else if (MetadataHelperHandler != null)
                        {
                            trackerMetadataHelper =
                                MetadataHelperHandler(MetadataHelper.Scripting.Description.ServerName, database) ??
                                new MetadataHelper(new Scripting.Scripting());
                        }
                        else if (GetScripterHandler != null)
                        {
                            trackerMetadataHelper = new MetadataHelper(
                                GetScripterHandler(MetadataHelper.Scripting.Description.ServerName, database) ??
                                new Scripting.Scripting());
                        }

                        // Previous errors are retracted before the new run. The item's records are
                        // cleared afterwards, and the AddError calls below refill them.
                        DeleteErrors(pair.Value);
                        ExecuteCheck(pair.Value, database, trackerMetadataHelper);
                        pair.Value.Errors.Clear();
                        pair.Value.VisibleErrors.Clear();

                        foreach (SyntaxError error in pair.Value.TempErrors)
                        {
                            AddError(error, pair.Value.BaseLocation, pair.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the item once with the combined helper. If the check reports databases it could not
        /// load, a second helper that adds those databases is built and the item runs again from
        /// empty TempErrors. Example: a check in database A reports B as not loaded; if B exists
        /// and GetScripterHandler gives B's Scripting, the helper count is 2 and the check is
        /// repeated.
        /// </summary>
        private void ExecuteCheck(CheckItem item, string database, MetadataHelper liveDatabaseHelper, bool inThread = true)
        {
            item.TempErrors.Clear();
            CheckResult result = item.Check(GetCombinedHelper(item, database, liveDatabaseHelper, inThread));

            if (result.IsSucceeded) return;

            MetadataHelper combinedLiveHelper = GetCombinedLiveHelper(liveDatabaseHelper, result.NotLoadedDatabases);

            // Null means no extra database could be added, so the first run's TempErrors are kept.
            if (combinedLiveHelper == null) return;

            item.TempErrors.Clear();
            item.Check(GetCombinedHelper(item, database, combinedLiveHelper, inThread));
        }

        private MetadataHelper GetCombinedLiveHelper(MetadataHelper generalHelper, IEnumerable<string> dbNames)
        {
            CombinedMetadataHelper combinedMetadataHelper = new CombinedMetadataHelper();
            combinedMetadataHelper.AddMetadataHelper(generalHelper);

            if (this.GetScripterHandler != null)
            {
                foreach (string dbName in dbNames)
                {
                    // The live helper's own database is skipped, and so is any database the live
                    // helper does not list.
                    if (generalHelper.Description != null && StringHelper.CaseInsensitiveEqualsString(dbName, generalHelper.Description.Name)) continue;

                    if (generalHelper.ExistDatabase(dbName))
                    {
                        Scripting.Scripting dbScripting = GetScripterHandler.Invoke(MetadataHelper.Scripting.Description.ServerName, dbName);

                        if(dbScripting != null)
                        {
                            combinedMetadataHelper.AddMetadataHelper(new MetadataHelper(dbScripting));
                        }
                    }
                }
            }

            // The live helper alone (count 1) adds nothing new, so null signals that no second run
            // is needed.
            return combinedMetadataHelper.MetadataHelpersCount > 1 ? combinedMetadataHelper : null;
        }

        /// <summary>
        /// Layers, in this order: script objects visible at the item's location, with the
        /// description switched to the USE'd database; system objects for the server version when
        /// available; then table variables at the location. With no tracker an empty helper is
        /// returned.
        /// </summary>
        private CombinedMetadataHelper GetCombinedHelper(CheckItem item, string database, MetadataHelper liveDatabaseHelper, bool inThread)
        {
            CombinedMetadataHelper helper = new CombinedMetadataHelper();
            lock (TrackerLock)
            {
                if (ChangesTracker == null)
                {
                    return helper;
                }

                RefactoringMetadataProvider refactoringMetadataProvider =
                    new RefactoringMetadataProvider(GetScripterHandler, ChangesTracker.InternalGetVariables);
                ScriptObjectMetadataHelper metadataHelper;
                lock(ChangesTracker.GlobalScriptContext)
                {
                    // The global script context is shared with the tracker's processing, so it is
                    // read under its own lock.
                    metadataHelper = ChangesTracker.GlobalScriptContext.GetMetadataHelper(item.BaseLocation, MetadataHelper.Description, refactoringMetadataProvider, liveDatabaseHelper);
                }
                InitializeDatabaseMetadata(metadataHelper, MetadataHelper.Description, liveDatabaseHelper, refactoringMetadataProvider, database);
                helper.AddMetadataHelper(metadataHelper);
                ScriptObjectMetadataHelper systemObjectHelper =
                    SystemObjectsLoader.GetSystemObjectMetadata(MetadataHelper.Description.ServerVersion);
                if (systemObjectHelper != null)
                {
                    helper.AddMetadataHelper(systemObjectHelper);
                }

                ScriptObjectMetadataHelper tableVariableMetadataHelper =
                    ChangesTracker.GetTableVariableMetadata(item.BaseLocation, inThread, helper);
                if (tableVariableMetadataHelper != null)
                {
                    helper.AddMetadataHelper(tableVariableMetadataHelper);
                }

                helper.ConnectionString = ConnectionString;
            }

            return helper;
        }

        internal static void InitializeDatabaseMetadata(ScriptObjectMetadataHelper scriptObjectMetadataHelper, DbDescription dbDescription, MetadataHelper liveDatabaseHelper, RefactoringMetadataProvider refactoringMetadataProvider, string database)
        {
            // The description for the named database replaces the one the helper was built with.
            scriptObjectMetadataHelper.ChangeDbDescription(refactoringMetadataProvider.GetDbDescription(dbDescription, database));

            if (liveDatabaseHelper != null)
            {
                // Without a live helper the database list and case sensitivity are left unchanged.
                scriptObjectMetadataHelper.SetDatabases(liveDatabaseHelper.Databases);
                scriptObjectMetadataHelper.IsCaseInsensitive = liveDatabaseHelper.IsCaseInsensitive;
            }
        }

        /// <summary>
        /// Synchronous form of the metadata thread, used by CheckScript. It walks m_metadataChecks
        /// without locking, which relies on no metadata thread running.
        /// </summary>
        private void CheckMetadataErrors()
        {
            foreach (CheckItem item in m_metadataChecks)
            {
                string database = ChangesTracker.InternalGetUseDatabase(item.BaseLocation);
                MetadataHelper trackerMetadataHelper;
                // A missing USE database, or one matching the default name (case-insensitive),
                // uses the default helper.
                if (string.IsNullOrEmpty(database) || string.Equals(MetadataHelper.Description.Name, database, StringComparison.OrdinalIgnoreCase))
                {
                    trackerMetadataHelper = MetadataHelper;
                }
                else if (this.GetScripterHandler != null)
                {
                    trackerMetadataHelper = new MetadataHelper(
                        this.GetScripterHandler(MetadataHelper.Scripting.Description.ServerName, database));
                }
                else
                {
                    // With no way to script another database, an offline helper with server
                    // version 110 and the default helper's database list stands in.
                    trackerMetadataHelper = new MetadataHelper(new Scripting.Scripting()
                    {
                        Description = {ServerVersion = 110}
                    });
                    trackerMetadataHelper.SetDatabases(MetadataHelper.Databases);
                }

                ExecuteCheck(item, database, trackerMetadataHelper, false);

                foreach (SyntaxError error in item.TempErrors)
                {
                    // No CheckItem is passed, so nothing records these errors for later
                    // retraction.
                    AddError(error, item.BaseLocation, null);
                }
            }
        }

        private void DeleteErrors(CheckItem item)
        {
            // VisibleErrors is only examined when Errors has entries.
            if (item.Errors.Count == 0)
            {
                return;
            }

            lock (m_errorsLock)
            {
                foreach (SyntaxError error in item.Errors)
                {
                    // Each error gets its own delete action spanning just its own location. The
                    // main thread's merge helper can join them again up to DeleteErrorAtTime.
                    List<SyntaxError> errors = new List<SyntaxError>();
                    errors.Add(error);
                    AddDisplayAction(new DeleteVisibleErrors(error.BeginLocation, error.EndLocation, errors, false));
                }

                foreach (SyntaxError error in item.VisibleErrors)
                {
                    List<SyntaxError> errors = new List<SyntaxError>();
                    errors.Add(error);
                    AddDisplayVisibleAction(new DeleteVisibleErrors(error.BeginLocation, error.EndLocation, errors,
                        false));
                }
            }
        }

        private void FinishProcessScriptChanges()
        {
            // Wakes threads that parked while an edit was pending, but only when work is queued.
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
            // Only the main display thread's event is reset; the visible and metadata events are
            // left as they are.
            m_existDisplayActions.Reset();
        }

        private void TraceAlways(Exception exception)
        {
            m_logger.TraceAlways(exception.Message);
        }

        private void BeginProcessStatement()
        {
            // Only the first statement builds a context; later statements in the same block reuse
            // it.
            if (m_context == null)
            {
                m_context = new CheckerContext(this);
            }
        }

        private void ResumeAllThreadBeforeFree()
        {
            // The flag is cleared first so every woken thread sees it and returns. Resume releases
            // paused threads, and each event is set so no thread stays blocked before the joins.
            m_processChanges = false;
            Resume();
            m_existDisplayActions.Set();
            m_existVisibleDisplayActions.Set();
            m_existMetadataChecks.Set();
            JoinThreads();
        }

        private void UpdateDataAfterProcessScriptChange(TextRange range, Location beginUpdate, Location endUpdate)
        {
            // Errors and queues are updated before the metadata checks, which are only
            // re-signalled when UpdateLocation reports a change.
            UpdateLocationErrors(range, beginUpdate, endUpdate);
            lock (m_metadataChecks)
            {
                if (m_metadataChecks.UpdateLocation(range, beginUpdate, endUpdate))
                {
                    m_existMetadataChecks.Set();
                }
            }
        }

        private void InternalCheck(GrammarParserTokens.Token token)
        {
            // Pre-order walk: a node's checkers run before its children are visited.
            m_checkers.RunCheck(token, m_context);
            if (token.IsNonterminal)
            {
                // An empty nonterminal has no children to visit.
                if (token.AsNonterminal.Empty)
                {
                    return;
                }

                for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
                {
                    InternalCheck(token.AsNonterminal.Tokens[i]);
                }

                // After a whole start-symbol subtree has been walked, later statements in the
                // block are no longer first in the GO block.
                if (token.Symbol.Index == (int)GrammarParserTokens.Nonterminal.lr_parser_start_symbol)
                {
                    m_context.IsFirstStatementInGo = false;
                }
            }
        }

        private void EndProcessGoBlock(GoBlock endProcessingBlock, GoBlock beginProcessingBlock)
        {
            // The finished block's context is post-processed, then replaced so no state crosses a
            // GO boundary.
            m_context?.PostProcess();
            m_context = new CheckerContext(this);
        }

        private void OnErrorAction(GrammarParser.ParserState action, GrammarParser.LRState currentState,
            GrammarParser.Location beginLocation, GrammarParser.Location endLocation, string errorMessage)
        {
            // Parser locations are converted to this library's Location. No base location is
            // given, so in threaded mode the tracker rebases them.
            SyntaxError error = new SyntaxError(errorMessage, new Location(beginLocation), new Location(endLocation));
            AddError(error);
        }

        private void PostProcessAfterRunCheck()
        {
            m_context?.PostProcess();
        }

        private void FullFree()
        {
            MetadataHelper?.Free();
        }

        private void BeforeTrackerInitialization()
        {
            // Threads are stopped before the queues are cleared, so nothing is dequeued mid-reset.
            ResumeAllThreadBeforeFree();
            lock (m_displayActions)
            {
                m_displayActions.Clear();
            }

            lock (m_displayVisibleActions)
            {
                m_displayVisibleActions.Clear();
            }

            lock (m_allErrors)
            {
                if (m_allErrors.Count > 0)
                {
                    // Clear-all deletes are queued after the queues are emptied, so they survive
                    // and tell the callers to drop the old errors once the threads restart.
                    AddDisplayVisibleAction(ProcessClearErrors(m_allErrors));
                }
            }

            lock (m_errors)
            {
                if (m_errors.Count > 0)
                {
                    AddDisplayAction(ProcessClearErrors(m_errors));
                }
            }

            lock (m_metadataChecks)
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
            // A fresh lock and reset events are prepared before the threads start. The metadata
            // event is not reset, so checks queued during initialization are picked up.
            m_displayActionsLock = new ReaderWriterLock();
            m_processChanges = true;
            m_existDisplayActions.Reset();
            m_displayActionThread = new Thread(DisplayActionProcess)
            {
                Name = "Process display actions",
                Priority = ThreadPriority.Lowest
            };
            m_displayActionThread.Start();

            m_existVisibleDisplayActions.Reset();
            m_displayVisibleActionThread = new Thread(DisplayVisibleActionProcess)
            {
                Name = "Process display visible actions",
                Priority = ThreadPriority.Lowest
            };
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
            // BeginProcessStatement then creates a fresh context for the block being checked.
            m_context = null;
        }

        internal delegate void AddScriptActionHandler(ScriptAction action);

        /// <summary>
        /// AddError carries a new error; DisplayError re-shows one already known to the visible
        /// thread; DeleteErrors removes or hides a span; ChangeVisibleRange makes the visible
        /// thread rescan its errors.
        /// </summary>
        private enum DisplayActionType
        {
            AddError,
            DisplayError,
            DeleteErrors,
            ChangeVisibleRange
        }

        /// <summary>
        /// UpdatePosition adjusts the action for one edit. False makes UpdateActions drop the
        /// action from its queue.
        /// </summary>
        private abstract class DisplayAction
        {
            internal abstract DisplayActionType ActionType { get; }

            internal abstract bool UpdatePosition(TextRange range, bool suppressDeleteActionForDeletedLocation);
        }

        /// <summary>
        /// Given a server name and a database, returns a helper for that database; the metadata
        /// thread replaces a null result with an empty helper.
        /// </summary>
        internal delegate MetadataHelper GetMetadataHelperHandler(string server, string database);

        private class DisplayErrorAction : DisplayAction
        {
            internal DisplayErrorAction(SyntaxError error)
            {
                Error = error;
            }

            internal override DisplayActionType ActionType
            {
                get { return DisplayActionType.DisplayError; }
            }

            internal SyntaxError Error { get; }

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "Display error: {0}", Error.Id);
            }

            /// <summary>
            /// Every path returns false, so each queued display action is dropped whenever
            /// UpdateActions runs for an edit.
            /// </summary>
            internal override bool UpdatePosition(TextRange range, bool suppressDeleteActionForDeletedLocation)
            {
                if (Error != null && range.OperationType == OperationTypes.Remove)
                {
                    if (IsInRange(Error, range.Start, range.End))
                    {
                        return false;
                    }
                }

                return false;
            }
        }

        private class AddErrorAction : DisplayErrorAction
        {
            internal AddErrorAction(SyntaxError error)
                : base(error)
            {
            }

            internal override DisplayActionType ActionType
            {
                get { return DisplayActionType.AddError; }
            }

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "Add error: {0}", Error.Id);
            }

            /// <summary>
            /// Dropped when a removal covers either endpoint. Otherwise the SyntaxError's own
            /// locations are shifted in place, which is why AddError gives the visible queue a
            /// copy.
            /// </summary>
            internal override bool UpdatePosition(TextRange range, bool suppressDeleteActionForDeletedLocation)
            {
                if (Error != null)
                {
                    if (range.OperationType == OperationTypes.Remove)
                    {
                        if (IsInRange(Error, range.Start, range.End))
                        {
                            return false;
                        }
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
            /// Snapshot of the errors at construction. DeletedErrors can grow later through
            /// MergeActions, and ToString prints both lists.
            /// </summary>
            private readonly List<SyntaxError> m_actualErrors;

            internal DeleteVisibleErrors(Location beginLocation, Location endLocation, List<SyntaxError> deletedErrors,
                bool isHideOnly)
            {
                BeginLocation = beginLocation;
                EndLocation = endLocation;
                DeletedErrors = deletedErrors;
                m_actualErrors = new List<SyntaxError>(deletedErrors);
                IsHideOnly = isHideOnly;
            }

            internal override DisplayActionType ActionType
            {
                get { return DisplayActionType.DeleteErrors; }
            }

            public Location BeginLocation { get; private set; }

            public List<SyntaxError> DeletedErrors { get; }

            public Location EndLocation { get; private set; }

            internal bool IsHideOnly { get; }

            public override string ToString()
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine(IsHideOnly ? "Hide errors:" : "Delete errors:");
                foreach (SyntaxError deletedError in DeletedErrors)
                {
                    builder.Append(deletedError.Id);
                    builder.Append(", ");
                }

                if (!IsHideOnly)
                {
                    builder.AppendLine();
                    builder.Append("Actual errors:");
                    foreach (SyntaxError deletedError in m_actualErrors)
                    {
                        builder.Append(deletedError.Id);
                        builder.Append(", ");
                    }
                }

                return builder.ToString();
            }

            /// <summary>
            /// On a removal, an endpoint inside the removed span snaps across it: the begin moves
            /// to range.End and the end moves to range.Start. An action lying wholly inside a
            /// non-empty removed span ends with begin after end, and with suppression it is
            /// dropped.
            /// </summary>
            internal override bool UpdatePosition(TextRange range, bool suppressDeleteActionForDeletedLocation)
            {
                if (range.OperationType == OperationTypes.Remove)
                {
                    if (IsInRange(BeginLocation, range.Start, range.End))
                    {
                        BeginLocation = new Location(range.End);
                    }
                    else
                    {
                        BeginLocation.Change(range);
                    }

                    if (IsInRange(EndLocation, range.Start, range.End))
                    {
                        EndLocation = new Location(range.Start);
                    }
                    else
                    {
                        EndLocation.Change(range);
                    }

                    if (suppressDeleteActionForDeletedLocation)
                    {
                        return BeginLocation.CompareTo(EndLocation) <= 0;
                    }

                    // Without suppression the action is widened to the whole document, so its
                    // callback update covers any area the removal may have affected.
                    BeginLocation = new Location(0, 0, 0);
                    EndLocation = new Location(int.MaxValue, int.MaxValue, int.MaxValue);
                }
                else
                {
                    BeginLocation.Change(range);
                    EndLocation.Change(range);
                }

                return true;
            }
        }

        private class ChangeVisibleRangeAction : DisplayAction
        {
            internal override DisplayActionType ActionType
            {
                get { return DisplayActionType.ChangeVisibleRange; }
            }

            /// <summary>
            /// Always kept, because it reads the current range only when it executes.
            /// </summary>
            internal override bool UpdatePosition(TextRange range, bool suppressDeleteActionForDeletedLocation)
            {
                return true;
            }
        }

        private class SyntaxErrorComparer : IComparer<SyntaxError>
        {
            public int Compare(SyntaxError x, SyntaxError y)
            {
                if (x == null)
                {
                    throw new ArgumentNullException("x");
                }

                if (y == null)
                {
                    throw new ArgumentNullException("y");
                }

                // Order rests only on Id, so errors with equal Ids compare as equal.
                return x.Id.CompareTo(y.Id);
            }
        }

        /// <summary>
        /// Used as the predicate for one Dequeue call. A batch is either all adds or all deletes:
        /// m_addSequence is unset until the first action and then fixes the kind. Adds are capped
        /// by a countdown; deletes are merged into a full-delete accumulator and a hide-only
        /// accumulator.
        /// </summary>
        private class DeleteErrorMergeHelper
        {
            private readonly int m_maxDeleteErrorCount;
            private bool? m_addSequence;
            private int m_maxAddErrorCount;
            private DeleteVisibleErrors m_result;
            private DeleteVisibleErrors m_resultHideOnly;

            internal DeleteErrorMergeHelper(int maxDeleteDeleteErrorsAtTime, int maxAddErrorAtTime)
            {
                m_maxDeleteErrorCount = maxDeleteDeleteErrorsAtTime;
                m_maxAddErrorCount = maxAddErrorAtTime;
            }

            internal bool AllowJoin(DisplayAction action)
            {
                switch (action.ActionType)
                {
                    case DisplayActionType.AddError:
                    case DisplayActionType.DisplayError:
                    {
                        if (!m_addSequence.HasValue)
                        {
                            m_addSequence = true;
                        }
                        else if (!m_addSequence.Value)
                        {
                            return false;
                        }

                        // The countdown refuses the add that takes it below zero. With ErrorAtTime
                        // 3, the fourth add makes it -1 and is refused.
                        m_maxAddErrorCount--;
                        if (m_maxAddErrorCount < 0)
                        {
                            return false;
                        }

                        break;
                    }
                    case DisplayActionType.DeleteErrors:
                    {
                        return AllowJoinDeleteErrorActions(action);
                    }
                    default:
                    {
                        return false;
                    }
                }

                return true;
            }

            internal List<DisplayAction> GetResult()
            {
                // The full-delete action comes first and the hide-only action second; either may
                // be absent.
                List<DisplayAction> actions = new List<DisplayAction>();
                if (m_result != null)
                {
                    actions.Add(m_result);
                }

                if (m_resultHideOnly != null)
                {
                    actions.Add(m_resultHideOnly);
                }

                return actions;
            }

            private bool AllowJoinDeleteErrorActions(DisplayAction action)
            {
                if (!m_addSequence.HasValue)
                {
                    m_addSequence = false;
                }
                else if (m_addSequence.Value)
                {
                    return false;
                }

                DeleteVisibleErrors deleteErrorsAction = action as DeleteVisibleErrors;
                if (deleteErrorsAction == null || deleteErrorsAction.DeletedErrors == null)
                {
                    return false;
                }

                if (deleteErrorsAction.IsHideOnly)
                {
                    // Each kind merges only into its own accumulator, so hide-only and full
                    // deletes never mix.
                    if (!AllowMergeActions(m_resultHideOnly, deleteErrorsAction))
                    {
                        return false;
                    }

                    m_resultHideOnly = MergeActions(m_resultHideOnly, deleteErrorsAction);
                }
                else
                {
                    if (!AllowMergeActions(m_result, deleteErrorsAction))
                    {
                        return false;
                    }

                    m_result = MergeActions(m_result, deleteErrorsAction);
                }

                return true;
            }

            private bool AllowMergeActions(DeleteVisibleErrors action1, DeleteVisibleErrors action2)
            {
                if (action1 == null || action2 == null)
                {
                    // The first action merges however many errors it holds. A later one joins only
                    // while the combined count stays within the cap. With a cap of 5 and actions
                    // of 2, 2 and 2 errors, the totals go 2, then 4, and the third (4 + 2 = 6) is
                    // refused.
                    return true;
                }

                if (action1.DeletedErrors == null || action2.DeletedErrors == null)
                {
                    return false;
                }

                return action1.DeletedErrors.Count + action2.DeletedErrors.Count <= m_maxDeleteErrorCount;
            }

            private static DeleteVisibleErrors MergeActions(DeleteVisibleErrors action1, DeleteVisibleErrors action2)
            {
                if (action1 == null)
                {
                    // The first merge clones the locations and the list, so widening and appending
                    // later do not change the queued action's own data.
                    return new DeleteVisibleErrors(action2.BeginLocation.Clone(), action2.EndLocation.Clone(),
                        new List<SyntaxError>(action2.DeletedErrors), action2.IsHideOnly);
                }

                if (action2 == null)
                {
                    return action1;
                }

                if (action1.BeginLocation.CompareTo(action2.BeginLocation) > 0)
                {
                    // Initialize copies the value into action1's cloned location, widening the
                    // span to cover both actions.
                    action1.BeginLocation.Initialize(action2.BeginLocation);
                }

                if (action1.EndLocation.CompareTo(action2.EndLocation) < 0)
                {
                    action1.EndLocation.Initialize(action2.EndLocation);
                }

                action1.DeletedErrors.AddRange(action2.DeletedErrors);

                return action1;
            }
        }
    }
}

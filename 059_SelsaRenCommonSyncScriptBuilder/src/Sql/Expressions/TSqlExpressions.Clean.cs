/*
 * Walks SQL Server ScriptDom syntax trees for broker priority, full-text stop list, cryptographic
 * provider, event session, resource governor, spatial index, server configuration and availability
 * group statements. Each overload handles its node's inherited part first, by casting to the base
 * type, and then recurses into each child property and list in turn. Base-type overloads called
 * with a true flag check the node's runtime type and pass it to the most specific handler. That
 * handler calls back into the base overload with false, so the base part runs once and the walk
 * cannot loop. Null nodes and null lists end a branch quietly, so callers never need to check
 * properties before passing them.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Cleans Database references to tokens.
    /// </summary>
    public partial class TokensRefererencesCleaner
    {
        /// <summary>
        /// Adds no properties of its own. It passes the node to the BrokerPriorityStatement
        /// overload with false, so only the shared base handling runs.
        /// </summary>
        private static void CleanType(CreateBrokerPriorityStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((BrokerPriorityStatement)(statement), false);
        }

        private static void CleanType(AlterBrokerPriorityStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((BrokerPriorityStatement)(statement), false);
        }

        /// <summary>
        /// Handles the fragment-level part of the parameter first and then its value. The overload
        /// for the value is chosen from the property's declared type, because every overload here
        /// is resolved at compile time.
        /// </summary>
        private static void CleanType(BrokerPriorityParameter statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)(statement), false);
            CleanType(statement.ParameterValue, true);
        }

        /// <summary>
        /// An empty or null list does nothing. Null elements are passed on and stopped by the
        /// element overload's own null check. Each element gets true so that any overload able to
        /// dispatch on runtime type can still do so.
        /// </summary>
        private static void CleanEnumerable(System.Collections.Generic.IList<BrokerPriorityParameter> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((BrokerPriorityParameter)(prop), true);
            }
        }

        /// <summary>
        /// This is a public entry point into the private walkers. It visits the base statement,
        /// then the stop list's name, database name, source stop list name and owner, each as an
        /// Identifier. Any of these properties may be null.
        /// </summary>
        public static void Clean(CreateFullTextStopListStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            // The false flag selects the plain TSqlStatement handling. It stops any runtime-type
            // dispatch that could route the node back into a statement-specific overload.
            CleanType((TSqlStatement)(statement), false);
            CleanType((Identifier)(statement.Name), true);
            CleanType((Identifier)(statement.DatabaseName), true);
            CleanType((Identifier)(statement.SourceStopListName), true);
            CleanType((Identifier)(statement.Owner), true);
        }

        /// <summary>
        /// This public entry point visits only the name and the single Action node. The stop word
        /// and language inside that action are reached through the FullTextStopListAction overload.
        /// </summary>
        public static void Clean(AlterFullTextStopListStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)(statement), false);
            CleanType((Identifier)(statement.Name), true);
            CleanType((FullTextStopListAction)(statement.Action), true);
        }

        /// <summary>
        /// The stop word is visited as a Literal and the language term as an
        /// IdentifierOrValueExpression. Either may be null when the action does not carry it.
        /// </summary>
        private static void CleanType(FullTextStopListAction statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)(statement), false);
            CleanType((Literal)(statement.StopWord), true);
            CleanType((IdentifierOrValueExpression)(statement.LanguageTerm), true);
        }

        /// <summary>
        /// The create and alter provider overloads walk the same two children, the name and then
        /// File. File's overload is picked from its declared type.
        /// </summary>
        private static void CleanType(CreateCryptographicProviderStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)(statement), false);
            CleanType((Identifier)(statement.Name), true);
            CleanType(statement.File, true);
        }

        private static void CleanType(AlterCryptographicProviderStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)(statement), false);
            CleanType((Identifier)(statement.Name), true);
            CleanType(statement.File, true);
        }

        /// <summary>
        /// This is the central handler for both create and alter event sessions. With typeTest true
        /// it forwards to the derived overload, which comes back here with false to walk the shared
        /// children. For example, an AlterEventSessionStatement arriving with true goes to the
        /// alter overload, back here with false for the name, events, targets and options, and then
        /// the drop lists run.
        /// </summary>
        private static void CleanType(EventSessionStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                // The test accepts the exact type or any subclass, so the first branch that
                // matches decides the route. Putting a more general type ahead of a more specific
                // one would hide the specific handler.
                if (statement.GetType() == typeof(CreateEventSessionStatement) || statement.GetType().IsSubclassOf(typeof(CreateEventSessionStatement)))
                {
                    CleanType((CreateEventSessionStatement)(statement), true);
                    // Returning here matters because the derived handler has already walked the
                    // shared children through its false call. Falling through would visit the name
                    // and lists a second time.
                    return;
                }
                if (statement.GetType() == typeof(AlterEventSessionStatement) || statement.GetType().IsSubclassOf(typeof(AlterEventSessionStatement)))
                {
                    CleanType((AlterEventSessionStatement)(statement), true);
                    return;
                }
            }
            // This point is reached when typeTest is false, or when the runtime type matches
            // neither branch. Such nodes get only the base handling and the shared children.
            CleanType((TSqlStatement)(statement), false);
            CleanType((Identifier)(statement.Name), true);
            CleanEnumerable(statement.EventDeclarations, true);
            CleanEnumerable(statement.TargetDeclarations, true);
            CleanEnumerable(statement.SessionOptions, true);
        }

        /// <summary>
        /// A create session adds nothing beyond the shared event session children, so it just calls
        /// the base overload with false.
        /// </summary>
        private static void CleanType(CreateEventSessionStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((EventSessionStatement)(statement), false);
        }

        /// <summary>
        /// The shared part runs first, through the base overload with false. The drop-event and
        /// drop-target name lists are walked afterwards, each element as an EventSessionObjectName.
        /// </summary>
        private static void CleanType(AlterEventSessionStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((EventSessionStatement)(statement), false);
            CleanEnumerable(statement.DropEventDeclarations, true);
            CleanEnumerable(statement.DropTargetDeclarations, true);
        }

        private static void CleanEnumerable(System.Collections.Generic.IList<EventSessionObjectName> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((EventSessionObjectName)(prop), true);
            }
        }

        /// <summary>
        /// The fragment part runs first, then the object name, the SET parameter list, the action
        /// parameter list and finally the predicate. The cast to BooleanExpression makes the
        /// compiler pick that overload for the predicate.
        /// </summary>
        private static void CleanType(EventDeclaration statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)(statement), false);
            CleanType((EventSessionObjectName)(statement.ObjectName), true);
            CleanEnumerable(statement.EventDeclarationSetParameters, true);
            CleanEnumerable(statement.EventDeclarationActionParameters, true);
            CleanType((BooleanExpression)(statement.EventDeclarationPredicateParameter), true);
        }

        /// <summary>
        /// Visits the event field through its declared-type overload. The event value is cast to
        /// ScalarExpression so the general scalar-expression overload handles it.
        /// </summary>
        private static void CleanType(EventDeclarationSetParameter statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)(statement), false);
            CleanType(statement.EventField, true);
            CleanType((ScalarExpression)(statement.EventValue), true);
        }

        private static void CleanEnumerable(System.Collections.Generic.IList<EventDeclarationSetParameter> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((EventDeclarationSetParameter)(prop), true);
            }
        }

        private static void CleanEnumerable(System.Collections.Generic.IList<EventDeclaration> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((EventDeclaration)(prop), true);
            }
        }

        /// <summary>
        /// A target mirrors an event declaration without actions or a predicate. It visits the
        /// fragment, then the object name, then its parameter list.
        /// </summary>
        private static void CleanType(TargetDeclaration statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)(statement), false);
            CleanType((EventSessionObjectName)(statement.ObjectName), true);
            CleanEnumerable(statement.TargetDeclarationParameters, true);
        }

        private static void CleanEnumerable(System.Collections.Generic.IList<TargetDeclaration> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((TargetDeclaration)(prop), true);
            }
        }

        /// <summary>
        /// Dispatches on five session option kinds. Each matched handler calls back with false and
        /// reaches the TSqlFragment handling below exactly once. For example, an OnOffSessionOption
        /// taken from SessionOptions matches the fifth test, goes to its own overload, returns here
        /// with false and skips all tests.
        /// </summary>
        private static void CleanType(SessionOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(EventRetentionSessionOption) || statement.GetType().IsSubclassOf(typeof(EventRetentionSessionOption)))
                {
                    CleanType((EventRetentionSessionOption)(statement), true);
                    return;
                }
                if (statement.GetType() == typeof(MemoryPartitionSessionOption) || statement.GetType().IsSubclassOf(typeof(MemoryPartitionSessionOption)))
                {
                    CleanType((MemoryPartitionSessionOption)(statement), true);
                    return;
                }
                if (statement.GetType() == typeof(LiteralSessionOption) || statement.GetType().IsSubclassOf(typeof(LiteralSessionOption)))
                {
                    CleanType((LiteralSessionOption)(statement), true);
                    return;
                }
                if (statement.GetType() == typeof(MaxDispatchLatencySessionOption) || statement.GetType().IsSubclassOf(typeof(MaxDispatchLatencySessionOption)))
                {
                    CleanType((MaxDispatchLatencySessionOption)(statement), true);
                    return;
                }
                if (statement.GetType() == typeof(OnOffSessionOption) || statement.GetType().IsSubclassOf(typeof(OnOffSessionOption)))
                {
                    CleanType((OnOffSessionOption)(statement), true);
                    return;
                }
            }
            // Unmatched runtime types, and every call made with false, get only fragment-level
            // handling. A session option has no other shared children to visit.
            CleanType((TSqlFragment)(statement), false);
        }

        /// <summary>
        /// The retention, memory partition and on/off option overloads add no children. They exist
        /// so that the dispatch above has a specific target for each kind.
        /// </summary>
        private static void CleanType(EventRetentionSessionOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SessionOption)(statement), false);
        }

        private static void CleanType(MemoryPartitionSessionOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SessionOption)(statement), false);
        }

        /// <summary>
        /// The literal option visits its base part first and then its Value through that property's
        /// declared-type overload.
        /// </summary>
        private static void CleanType(LiteralSessionOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SessionOption)(statement), false);
            CleanType(statement.Value, true);
        }

        /// <summary>
        /// The dispatch-latency value is cast to Literal so that the Literal overload is used.
        /// </summary>
        private static void CleanType(MaxDispatchLatencySessionOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SessionOption)(statement), false);
            CleanType((Literal)(statement.Value), true);
        }

        private static void CleanType(OnOffSessionOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SessionOption)(statement), false);
        }

        private static void CleanEnumerable(System.Collections.Generic.IList<SessionOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((SessionOption)(prop), true);
            }
        }

        /// <summary>
        /// Visits the classifier function's name as a SchemaObjectName. The property may be null,
        /// and the overload returns early in that case.
        /// </summary>
        private static void CleanType(AlterResourceGovernorStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)(statement), false);
            CleanType((SchemaObjectName)(statement.ClassifierFunction), true);
        }

        /// <summary>
        /// Children are visited in a fixed order: name, target object, spatial column, option list,
        /// then the filegroup clause. Each child is passed with true, so nodes that dispatch on
        /// runtime type can reach their specific handlers.
        /// </summary>
        private static void CleanType(CreateSpatialIndexStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)(statement), false);
            CleanType((Identifier)(statement.Name), true);
            CleanType(statement.Object, true);
            CleanType(statement.SpatialColumnName, true);
            CleanEnumerable(statement.SpatialIndexOptions, true);
            CleanType(statement.OnFileGroup, true);
        }

        /// <summary>
        /// Dispatches on four spatial option kinds, using the same exact-or-subclass test and
        /// return-after-match pattern as the session options.
        /// </summary>
        private static void CleanType(SpatialIndexOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(SpatialIndexRegularOption) || statement.GetType().IsSubclassOf(typeof(SpatialIndexRegularOption)))
                {
                    CleanType((SpatialIndexRegularOption)(statement), true);
                    return;
                }
                if (statement.GetType() == typeof(BoundingBoxSpatialIndexOption) || statement.GetType().IsSubclassOf(typeof(BoundingBoxSpatialIndexOption)))
                {
                    CleanType((BoundingBoxSpatialIndexOption)(statement), true);
                    return;
                }
                if (statement.GetType() == typeof(GridsSpatialIndexOption) || statement.GetType().IsSubclassOf(typeof(GridsSpatialIndexOption)))
                {
                    CleanType((GridsSpatialIndexOption)(statement), true);
                    return;
                }
                if (statement.GetType() == typeof(CellsPerObjectSpatialIndexOption) || statement.GetType().IsSubclassOf(typeof(CellsPerObjectSpatialIndexOption)))
                {
                    CleanType((CellsPerObjectSpatialIndexOption)(statement), true);
                    return;
                }
            }
            CleanType((TSqlFragment)(statement), false);
        }

        private static void CleanType(SpatialIndexRegularOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SpatialIndexOption)(statement), false);
            // The wrapped general index option is cast to IndexOption, so the compiler selects the
            // IndexOption overload.
            CleanType((IndexOption)(statement.Option), true);
        }

        private static void CleanType(BoundingBoxSpatialIndexOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SpatialIndexOption)(statement), false);
            CleanEnumerable(statement.BoundingBoxParameters, true);
        }

        /// <summary>
        /// Each bounding-box coordinate value is walked as a ScalarExpression.
        /// </summary>
        private static void CleanType(BoundingBoxParameter statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)(statement), false);
            CleanType((ScalarExpression)(statement.Value), true);
        }

        private static void CleanEnumerable(System.Collections.Generic.IList<BoundingBoxParameter> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((BoundingBoxParameter)(prop), true);
            }
        }

        private static void CleanType(GridsSpatialIndexOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SpatialIndexOption)(statement), false);
            CleanEnumerable(statement.GridParameters, true);
        }

        /// <summary>
        /// A grid parameter gets only fragment-level handling. Walking GridParameters therefore
        /// touches each entry once through TSqlFragment.
        /// </summary>
        private static void CleanType(GridParameter statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)(statement), false);
        }

        private static void CleanEnumerable(System.Collections.Generic.IList<GridParameter> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((GridParameter)(prop), true);
            }
        }

        /// <summary>
        /// The cells-per-object count is walked as a Literal after the base spatial option
        /// handling.
        /// </summary>
        private static void CleanType(CellsPerObjectSpatialIndexOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SpatialIndexOption)(statement), false);
            CleanType((Literal)(statement.Value), true);
        }

        private static void CleanEnumerable(System.Collections.Generic.IList<SpatialIndexOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((SpatialIndexOption)(prop), true);
            }
        }

        /// <summary>
        /// Only the process affinity range list is walked below the statement itself. Each range is
        /// passed with true.
        /// </summary>
        private static void CleanType(AlterServerConfigurationStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)(statement), false);
            CleanEnumerable(statement.ProcessAffinityRanges, true);
        }

        private static void CleanEnumerable(System.Collections.Generic.IList<ProcessAffinityRange> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((ProcessAffinityRange)(prop), true);
            }
        }

        /// <summary>
        /// The buffer pool extension statement only walks its option list. Each option may dispatch
        /// to the container or size handler.
        /// </summary>
        private static void CleanType(AlterServerConfigurationSetBufferPoolExtensionStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)(statement), false);
            CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// The fall-through path visits OptionValue too. Both derived handlers call here with
        /// false, so every buffer pool option's value is walked exactly once whatever its kind.
        /// </summary>
        private static void CleanType(AlterServerConfigurationBufferPoolExtensionOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(AlterServerConfigurationBufferPoolExtensionContainerOption) || statement.GetType().IsSubclassOf(typeof(AlterServerConfigurationBufferPoolExtensionContainerOption)))
                {
                    CleanType((AlterServerConfigurationBufferPoolExtensionContainerOption)(statement), true);
                    return;
                }
                if (statement.GetType() == typeof(AlterServerConfigurationBufferPoolExtensionSizeOption) || statement.GetType().IsSubclassOf(typeof(AlterServerConfigurationBufferPoolExtensionSizeOption)))
                {
                    CleanType((AlterServerConfigurationBufferPoolExtensionSizeOption)(statement), true);
                    return;
                }
            }
            CleanType((TSqlFragment)(statement), false);
            CleanType((OptionValue)(statement.OptionValue), true);
        }

        private static void CleanType(AlterServerConfigurationBufferPoolExtensionContainerOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            // A container option first runs the base handling, which includes its OptionValue. It
            // then walks Suboptions through the same list overload, so nested options dispatch
            // again. The recursion ends when the tree does.
            CleanType((AlterServerConfigurationBufferPoolExtensionOption)(statement), false);
            CleanEnumerable(statement.Suboptions, true);
        }

        private static void CleanEnumerable(System.Collections.Generic.IList<AlterServerConfigurationBufferPoolExtensionOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((AlterServerConfigurationBufferPoolExtensionOption)(prop), true);
            }
        }

        private static void CleanType(AlterServerConfigurationBufferPoolExtensionSizeOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((AlterServerConfigurationBufferPoolExtensionOption)(statement), false);
        }

        /// <summary>
        /// Dispatches to the on/off or literal value handler. For example, an OnOffOptionValue
        /// passed with true matches the first test, its overload calls back with false, and only
        /// fragment handling runs, then returns.
        /// </summary>
        private static void CleanType(OptionValue statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(OnOffOptionValue) || statement.GetType().IsSubclassOf(typeof(OnOffOptionValue)))
                {
                    CleanType((OnOffOptionValue)(statement), true);
                    return;
                }
                if (statement.GetType() == typeof(LiteralOptionValue) || statement.GetType().IsSubclassOf(typeof(LiteralOptionValue)))
                {
                    CleanType((LiteralOptionValue)(statement), true);
                    return;
                }
            }
            CleanType((TSqlFragment)(statement), false);
        }

        private static void CleanType(OnOffOptionValue statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((OptionValue)(statement), false);
        }

        /// <summary>
        /// Besides the base part, a literal option value visits its Value through that property's
        /// declared-type overload.
        /// </summary>
        private static void CleanType(LiteralOptionValue statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((OptionValue)(statement), false);
            CleanType(statement.Value, true);
        }

        /// <summary>
        /// The diagnostics log statement, like the failover-cluster and HADR statements below, only
        /// walks its Options list after the statement part.
        /// </summary>
        private static void CleanType(AlterServerConfigurationSetDiagnosticsLogStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)(statement), false);
            CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// Only the max-size option has its own handler. Every other runtime type falls through to
        /// the fragment and OptionValue handling directly.
        /// </summary>
        private static void CleanType(AlterServerConfigurationDiagnosticsLogOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(AlterServerConfigurationDiagnosticsLogMaxSizeOption) || statement.GetType().IsSubclassOf(typeof(AlterServerConfigurationDiagnosticsLogMaxSizeOption)))
                {
                    CleanType((AlterServerConfigurationDiagnosticsLogMaxSizeOption)(statement), true);
                    return;
                }
            }
            CleanType((TSqlFragment)(statement), false);
            CleanType((OptionValue)(statement.OptionValue), true);
        }

        private static void CleanType(AlterServerConfigurationDiagnosticsLogMaxSizeOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((AlterServerConfigurationDiagnosticsLogOption)(statement), false);
        }

        private static void CleanEnumerable(System.Collections.Generic.IList<AlterServerConfigurationDiagnosticsLogOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((AlterServerConfigurationDiagnosticsLogOption)(prop), true);
            }
        }

        private static void CleanType(AlterServerConfigurationSetFailoverClusterPropertyStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)(statement), false);
            CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// Failover cluster and HADR options have no dispatch. Each one visits the fragment part
        /// and then its OptionValue, which can itself dispatch by runtime type.
        /// </summary>
        private static void CleanType(AlterServerConfigurationFailoverClusterPropertyOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)(statement), false);
            CleanType((OptionValue)(statement.OptionValue), true);
        }

        private static void CleanEnumerable(System.Collections.Generic.IList<AlterServerConfigurationFailoverClusterPropertyOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((AlterServerConfigurationFailoverClusterPropertyOption)(prop), true);
            }
        }

        private static void CleanType(AlterServerConfigurationSetHadrClusterStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)(statement), false);
            CleanEnumerable(statement.Options, true);
        }

        private static void CleanType(AlterServerConfigurationHadrClusterOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)(statement), false);
            CleanType((OptionValue)(statement.OptionValue), true);
        }

        private static void CleanEnumerable(System.Collections.Generic.IList<AlterServerConfigurationHadrClusterOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (var prop in statement)
            {
                CleanType((AlterServerConfigurationHadrClusterOption)(prop), true);
            }
        }

        /// <summary>
        /// This is the shared handler for availability group statements. The create and alter forms
        /// are routed to their own overloads, which return here with false to walk the name,
        /// options, databases and replicas in that order.
        /// </summary>
        private static void CleanType(AvailabilityGroupStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(CreateAvailabilityGroupStatement) || statement.GetType().IsSubclassOf(typeof(CreateAvailabilityGroupStatement)))
                {
                    CleanType((CreateAvailabilityGroupStatement)(statement), true);
                    return;
                }
                if (statement.GetType() == typeof(AlterAvailabilityGroupStatement) || statement.GetType().IsSubclassOf(typeof(AlterAvailabilityGroupStatement)))
                {
                    CleanType((AlterAvailabilityGroupStatement)(statement), true);
                    return;
                }
            }
            CleanType((TSqlStatement)(statement), false);
            CleanType((Identifier)(statement.Name), true);
            CleanEnumerable(statement.Options, true);
            CleanEnumerable(statement.Databases, true);
            CleanEnumerable(statement.Replicas, true);
        }

        /// <summary>
        /// A create statement adds nothing beyond the shared availability group children, so only
        /// the base overload runs, with false.
        /// </summary>
        private static void CleanType(CreateAvailabilityGroupStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((AvailabilityGroupStatement)(statement), false);
        }
    }
}

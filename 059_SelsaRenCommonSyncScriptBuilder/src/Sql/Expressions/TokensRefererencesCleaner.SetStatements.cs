/*
 * Walks T-SQL syntax trees from the ScriptDom parser node by node, with one overload per node
 * type, covering statistics, cursor, key, drop, error, kill and SET statements plus CREATE
 * DATABASE. Each CleanType overload returns on null, first runs the overload for the node's base
 * type with typeTest false, then visits its child nodes and lists with typeTest true. Overloads
 * for shared base types use typeTest to look at the runtime type and forward to the matching
 * derived overload. That derived overload calls back into the base with false, so dispatch happens
 * once per node. CleanEnumerable overloads feed each list item to the item overload, and the
 * public Clean method starts a walk from a CREATE DATABASE statement.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    public partial class TokensRefererencesCleaner
    {
        /// <summary>
        /// A null list is skipped and an empty one does nothing; otherwise each range is visited in
        /// list order with typeTest true, so the item overload may dispatch on the item's runtime
        /// type.
        /// </summary>
        private static void CleanEnumerable(System.Collections.Generic.IList<StatisticsPartitionRange> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (StatisticsPartitionRange item in statement)
            {
                CleanType(item, true);
            }
        }
        /// <summary>
        /// Has no child nodes of its own, so only the StatisticsOption part is visited.
        /// </summary>
        private static void CleanType(OnOffStatisticsOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            // Passing false makes the base overload treat the node only as a StatisticsOption
            // instead of inspecting its runtime type again.
            CleanType((StatisticsOption)statement, false);
        }
        /// <summary>
        /// Visits the shared option part first, then the literal value node; a null literal is
        /// skipped by the literal overload's own null check.
        /// </summary>
        private static void CleanType(LiteralStatisticsOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((StatisticsOption)statement, false);
            CleanType(statement.Literal, true);
        }
        /// <summary>
        /// Each option goes in with typeTest true, so an OnOffStatisticsOption or
        /// LiteralStatisticsOption held as StatisticsOption can reach its own overload.
        /// </summary>
        private static void CleanEnumerable(System.Collections.Generic.IList<StatisticsOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (StatisticsOption item in statement)
            {
                CleanType(item, true);
            }
        }
        /// <summary>
        /// Order is statement part, then the target object name, then the SubElements list, then
        /// the options list; for example, two options are visited after every sub element.
        /// </summary>
        private static void CleanType(UpdateStatisticsStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            // The statement part is always visited before the node's own children, the same order
            // used by every overload here.
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.SchemaObjectName, true);
            CleanEnumerable(statement.SubElements, true);
            CleanEnumerable(statement.StatisticsOptions, true);
        }
        /// <summary>
        /// The returned expression is optional; when it is null the expression overload returns at
        /// once, so nothing beyond the statement part is visited.
        /// </summary>
        private static void CleanType(ReturnStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Expression, true);
        }
        /// <summary>
        /// Visits the cursor name and then the full cursor definition, which in turn walks the
        /// options and the SELECT.
        /// </summary>
        private static void CleanType(DeclareCursorStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            CleanType(statement.CursorDefinition, true);
        }
        /// <summary>
        /// A cursor definition is a fragment rather than a statement, so its base step goes to the
        /// TSqlFragment overload.
        /// </summary>
        private static void CleanType(CursorDefinition statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)statement, false);
            // Options are visited before the SELECT, so the whole option list is handled before
            // the query.
            CleanEnumerable(statement.Options, true);
            CleanType(statement.Select, true);
        }
        private static void CleanType(CursorOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)statement, false);
        }
        /// <summary>
        /// Null list skipped; each cursor option is visited in order through the CursorOption
        /// overload.
        /// </summary>
        private static void CleanEnumerable(System.Collections.Generic.IList<CursorOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (CursorOption item in statement)
            {
                CleanType(item, true);
            }
        }
        /// <summary>
        /// Visits variable, identifier, parameter list, expression and cursor definition in that
        /// order; any of these that is null is skipped by the receiving overload's own null check,
        /// so no checks are needed here.
        /// </summary>
        private static void CleanType(SetVariableStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Variable, true);
            CleanType(statement.Identifier, true);
            CleanEnumerable(statement.Parameters, true);
            CleanType(statement.Expression, true);
            CleanType(statement.CursorDefinition, true);
        }
        /// <summary>
        /// Dispatcher for cursor statements: with typeTest true it forwards OPEN, CLOSE, DEALLOCATE
        /// and FETCH nodes to their own overloads, which then call back here with false to visit
        /// the shared part.
        /// </summary>
        private static void CleanType(CursorStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            // When typeTest is false the caller is a derived overload that has already chosen the
            // type, so dispatch is skipped.
            if (typeTest)
            {
                // An exact type or any subclass counts as a match; the checks run in this order
                // and the first match wins and returns.
                if (statement.GetType() == typeof(OpenCursorStatement)
                    || statement.GetType().IsSubclassOf(typeof(OpenCursorStatement)))
                {
                    CleanType((OpenCursorStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(CloseCursorStatement)
                    || statement.GetType().IsSubclassOf(typeof(CloseCursorStatement)))
                {
                    CleanType((CloseCursorStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(DeallocateCursorStatement)
                    || statement.GetType().IsSubclassOf(typeof(DeallocateCursorStatement)))
                {
                    CleanType((DeallocateCursorStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(FetchCursorStatement)
                    || statement.GetType().IsSubclassOf(typeof(FetchCursorStatement)))
                {
                    CleanType((FetchCursorStatement)statement, true);
                    return;
                }
            }
            // Reached when typeTest is false or the runtime type matches none of the four checks;
            // then only the statement part and the cursor reference are visited.
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Cursor, true);
        }
        /// <summary>
        /// Nothing beyond the CursorStatement part; false is required because with true the
        /// CursorStatement overload would see an OpenCursorStatement and forward straight back
        /// here, recursing until the stack overflows.
        /// </summary>
        private static void CleanType(OpenCursorStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((CursorStatement)statement, false);
        }
        private static void CleanType(CloseCursorStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((CursorStatement)statement, false);
        }
        private static void CleanType(DeallocateCursorStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((CursorStatement)statement, false);
        }
        /// <summary>
        /// Example: a FETCH node held as CursorStatement with typeTest true is forwarded here; this
        /// calls the CursorStatement overload with false, which visits the statement part and
        /// cursor, then control returns to visit the fetch type and INTO variables.
        /// </summary>
        private static void CleanType(FetchCursorStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((CursorStatement)statement, false);
            CleanType(statement.FetchType, true);
            CleanEnumerable(statement.IntoVariables, true);
        }
        /// <summary>
        /// Only the row offset expression is a child; a null offset is skipped by its overload.
        /// </summary>
        private static void CleanType(FetchType statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.RowOffset, true);
        }
        /// <summary>
        /// Used for the INTO targets of FETCH; null list skipped, variables visited in order.
        /// </summary>
        private static void CleanEnumerable(System.Collections.Generic.IList<VariableReference> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (VariableReference item in statement)
            {
                CleanType(item, true);
            }
        }
        /// <summary>
        /// Visits the key name, then the decryption mechanism with its identifier and password or
        /// signature.
        /// </summary>
        private static void CleanType(OpenSymmetricKeyStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            CleanType(statement.DecryptionMechanism, true);
        }
        /// <summary>
        /// A fragment, not a statement; identifier is visited before the password or signature
        /// value.
        /// </summary>
        private static void CleanType(CryptoMechanism statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.Identifier, true);
            CleanType(statement.PasswordOrSignature, true);
        }
        /// <summary>
        /// Visits only the statement part and the key name.
        /// </summary>
        private static void CleanType(CloseSymmetricKeyStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
        }
        /// <summary>
        /// The password node is the only child visited after the statement part.
        /// </summary>
        private static void CleanType(OpenMasterKeyStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Password, true);
        }
        /// <summary>
        /// No child nodes, so only the statement part is visited.
        /// </summary>
        private static void CleanType(CloseMasterKeyStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
        }
        /// <summary>
        /// Each database name in the list is visited in order after the statement part.
        /// </summary>
        private static void CleanType(DropDatabaseStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanEnumerable(statement.Databases, true);
        }
        /// <summary>
        /// Only DropStatisticsStatement is checked; any other runtime type, or typeTest false,
        /// takes the shared path below.
        /// </summary>
        private static void CleanType(DropChildObjectsStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(DropStatisticsStatement)
                    || statement.GetType().IsSubclassOf(typeof(DropStatisticsStatement)))
                {
                    CleanType((DropStatisticsStatement)statement, true);
                    return;
                }
            }
            // A DROP STATISTICS node reaches this line through its own overload with false, so its
            // Objects list is visited exactly once.
            CleanType((TSqlStatement)statement, false);
            CleanEnumerable(statement.Objects, true);
        }
        private static void CleanType(DropStatisticsStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((DropChildObjectsStatement)statement, false);
        }
        /// <summary>
        /// Null list skipped; each child object name is visited in order.
        /// </summary>
        private static void CleanEnumerable(System.Collections.Generic.IList<ChildObjectName> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (ChildObjectName item in statement)
            {
                CleanType(item, true);
            }
        }
        /// <summary>
        /// Each drop clause is visited through the list overload, which dispatches on the clause's
        /// runtime type.
        /// </summary>
        private static void CleanType(DropIndexStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanEnumerable(statement.DropIndexClauses, true);
        }
        /// <summary>
        /// Dispatcher for drop index clauses; with typeTest true it forwards to the backwards
        /// compatible or the current clause overload.
        /// </summary>
        private static void CleanType(DropIndexClauseBase statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(BackwardsCompatibleDropIndexClause)
                    || statement.GetType().IsSubclassOf(typeof(BackwardsCompatibleDropIndexClause)))
                {
                    CleanType((BackwardsCompatibleDropIndexClause)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(DropIndexClause)
                    || statement.GetType().IsSubclassOf(typeof(DropIndexClause)))
                {
                    CleanType((DropIndexClause)statement, true);
                    return;
                }
            }
            // Fallback path visits only the fragment part and no child nodes; both derived
            // overloads reach it with false before visiting their own children.
            CleanType((TSqlFragment)statement, false);
        }
        private static void CleanType(BackwardsCompatibleDropIndexClause statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((DropIndexClauseBase)statement, false);
            CleanType(statement.Index, true);
        }
        /// <summary>
        /// Visits index name, then the owning object, then the clause options, each after the
        /// shared fragment part.
        /// </summary>
        private static void CleanType(DropIndexClause statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((DropIndexClauseBase)statement, false);
            CleanType(statement.Index, true);
            CleanType(statement.Object, true);
            CleanEnumerable(statement.Options, true);
        }
        /// <summary>
        /// Items go in with typeTest true so that each clause, held as DropIndexClauseBase, reaches
        /// its derived overload.
        /// </summary>
        private static void CleanEnumerable(System.Collections.Generic.IList<DropIndexClauseBase> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (DropIndexClauseBase item in statement)
            {
                CleanType(item, true);
            }
        }
        /// <summary>
        /// Only the schema name is visited after the statement part.
        /// </summary>
        private static void CleanType(DropSchemaStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Schema, true);
        }
        /// <summary>
        /// Only two parameters are visited, against three plus an optional list in the
        /// RaiseErrorStatement overload below.
        /// </summary>
        private static void CleanType(RaiseErrorLegacyStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.FirstParameter, true);
            CleanType(statement.SecondParameter, true);
        }
        /// <summary>
        /// Three fixed parameters in order, then the optional parameter list; a null list is
        /// skipped by CleanEnumerable.
        /// </summary>
        private static void CleanType(RaiseErrorStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.FirstParameter, true);
            CleanType(statement.SecondParameter, true);
            CleanType(statement.ThirdParameter, true);
            CleanEnumerable(statement.OptionalParameters, true);
        }
        /// <summary>
        /// Error number, message and state are visited in that order; any that is null is skipped
        /// by the expression overload.
        /// </summary>
        private static void CleanType(ThrowStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.ErrorNumber, true);
            CleanType(statement.Message, true);
            CleanType(statement.State, true);
        }
        /// <summary>
        /// Visits the database name after the statement part.
        /// </summary>
        private static void CleanType(UseStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.DatabaseName, true);
        }
        /// <summary>
        /// The single parameter node is visited after the statement part.
        /// </summary>
        private static void CleanType(KillStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Parameter, true);
        }
        /// <summary>
        /// Visits the subscription id after the statement part.
        /// </summary>
        private static void CleanType(KillQueryNotificationSubscriptionStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.SubscriptionId, true);
        }
        /// <summary>
        /// Visits the job id after the statement part.
        /// </summary>
        private static void CleanType(KillStatsJobStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.JobId, true);
        }
        /// <summary>
        /// Visits the duration node after the statement part; a null duration is skipped.
        /// </summary>
        private static void CleanType(CheckpointStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Duration, true);
        }
        /// <summary>
        /// No child nodes, so only the statement part is visited.
        /// </summary>
        private static void CleanType(ReconfigureStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
        }
        /// <summary>
        /// No child nodes, so only the statement part is visited.
        /// </summary>
        private static void CleanType(ShutdownStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
        }
        /// <summary>
        /// Visits the user name after the statement part.
        /// </summary>
        private static void CleanType(SetUserStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.UserName, true);
        }
        /// <summary>
        /// Visits the table name after the statement part.
        /// </summary>
        private static void CleanType(TruncateTableStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.TableName, true);
        }
        /// <summary>
        /// Dispatcher for SET ON/OFF statements; with typeTest true it forwards four derived kinds,
        /// checked in order with the first match winning.
        /// </summary>
        private static void CleanType(SetOnOffStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(PredicateSetStatement)
                    || statement.GetType().IsSubclassOf(typeof(PredicateSetStatement)))
                {
                    CleanType((PredicateSetStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(SetStatisticsStatement)
                    || statement.GetType().IsSubclassOf(typeof(SetStatisticsStatement)))
                {
                    CleanType((SetStatisticsStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(SetOffsetsStatement)
                    || statement.GetType().IsSubclassOf(typeof(SetOffsetsStatement)))
                {
                    CleanType((SetOffsetsStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(SetIdentityInsertStatement)
                    || statement.GetType().IsSubclassOf(typeof(SetIdentityInsertStatement)))
                {
                    CleanType((SetIdentityInsertStatement)statement, true);
                    return;
                }
            }
            // No child nodes of this type are visited here; only SetIdentityInsertStatement adds a
            // child, the table, in its own overload.
            CleanType((TSqlStatement)statement, false);
        }
        /// <summary>
        /// Nothing beyond the SetOnOffStatement part; false stops the dispatcher from forwarding
        /// back here.
        /// </summary>
        private static void CleanType(PredicateSetStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SetOnOffStatement)statement, false);
        }
        private static void CleanType(SetStatisticsStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SetOnOffStatement)statement, false);
        }
        private static void CleanType(SetOffsetsStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SetOnOffStatement)statement, false);
        }
        /// <summary>
        /// The table name is visited after the shared SET part, which reaches the statement part
        /// first.
        /// </summary>
        private static void CleanType(SetIdentityInsertStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SetOnOffStatement)statement, false);
            CleanType(statement.Table, true);
        }
        /// <summary>
        /// Visits the row count node after the statement part.
        /// </summary>
        private static void CleanType(SetRowCountStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.NumberRows, true);
        }
        /// <summary>
        /// Each command in the list is dispatched on its runtime type through the SetCommand
        /// overload.
        /// </summary>
        private static void CleanType(SetCommandStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanEnumerable(statement.Commands, true);
        }
        /// <summary>
        /// Dispatcher for SET commands; forwards general and FIPS flagger commands, else visits
        /// only the fragment part.
        /// </summary>
        private static void CleanType(SetCommand statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(GeneralSetCommand)
                    || statement.GetType().IsSubclassOf(typeof(GeneralSetCommand)))
                {
                    CleanType((GeneralSetCommand)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(SetFipsFlaggerCommand)
                    || statement.GetType().IsSubclassOf(typeof(SetFipsFlaggerCommand)))
                {
                    CleanType((SetFipsFlaggerCommand)statement, true);
                    return;
                }
            }
            CleanType((TSqlFragment)statement, false);
        }
        /// <summary>
        /// The parameter node is visited after the shared SetCommand part.
        /// </summary>
        private static void CleanType(GeneralSetCommand statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SetCommand)statement, false);
            CleanType(statement.Parameter, true);
        }
        /// <summary>
        /// No child nodes beyond the shared SetCommand part.
        /// </summary>
        private static void CleanType(SetFipsFlaggerCommand statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((SetCommand)statement, false);
        }
        /// <summary>
        /// Items are passed with typeTest true so each reaches its derived overload.
        /// </summary>
        private static void CleanEnumerable(System.Collections.Generic.IList<SetCommand> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (SetCommand item in statement)
            {
                CleanType(item, true);
            }
        }
        /// <summary>
        /// No child nodes, so only the statement part is visited.
        /// </summary>
        private static void CleanType(SetTransactionIsolationLevelStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
        }
        /// <summary>
        /// Visits the text size node after the statement part.
        /// </summary>
        private static void CleanType(SetTextSizeStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.TextSize, true);
        }
        /// <summary>
        /// Visits the level node after the statement part.
        /// </summary>
        private static void CleanType(SetErrorLevelStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Level, true);
        }
        /// <summary>
        /// Public entry point named Clean rather than CleanType; a null statement returns with
        /// nothing visited, otherwise the name, containment, file groups, log files, options,
        /// snapshot, copy source and collation are visited in that order.
        /// </summary>
        public static void Clean(CreateDatabaseStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.DatabaseName, true);
            CleanType(statement.Containment, true);
            CleanEnumerable(statement.FileGroups, true);
            CleanEnumerable(statement.LogOn, true);
            CleanEnumerable(statement.Options, true);
            CleanType(statement.DatabaseSnapshot, true);
            CleanType(statement.CopyOf, true);
            CleanType(statement.Collation, true);
        }
        /// <summary>
        /// Has no child nodes of its own, so only the DatabaseOption part is visited, with false to
        /// skip type dispatch there.
        /// </summary>
        private static void CleanType(ContainmentDatabaseOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((DatabaseOption)statement, false);
        }
    }
}

/*
 * Walks T-SQL ScriptDom syntax trees for availability-group, federation, disk, columnstore-index
 * and application-role nodes, handing each reachable child to the matching CleanType or
 * CleanEnumerable overload of this partial class. Each overload returns at once on null, calls the
 * overload for the node's base type with typeTest false, then visits the node's child properties
 * and lists with typeTest true. When typeTest is true, an overload taking a base type checks the
 * runtime type and forwards to the matching derived-type overload, which calls back with false so
 * the base part is processed once without forwarding again. Overloads are picked at compile time
 * from the static type, so the casts decide which method runs. Clean for a columnstore index
 * statement is the only public entry shown here.
 */
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    public partial class TokensRefererencesCleaner
    {
        /// <summary>
        /// The fields shared with the base availability-group statement are handled first, then the
        /// action is passed with typeTest true so a failover action can reach its own overload.
        /// </summary>
        static void CleanType(AlterAvailabilityGroupStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            // The cast selects the AvailabilityGroupStatement overload; without it, overload
            // resolution would pick this same method again and recurse without end.
            CleanType((AvailabilityGroupStatement)statement, false);
            CleanType(statement.Action, true);
        }
        static void CleanType(AlterAvailabilityGroupAction statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            // typeTest is true only when the caller wants the runtime type resolved; derived
            // overloads pass false so this branch is skipped. For example, a failover action
            // arriving with true is forwarded below, its overload calls back here with false, and
            // the call then lands on the TSqlFragment handling.
            if (typeTest) {
                // Comparing for equality or using IsSubclassOf matches the exact type and any type
                // derived from it; every other action kind falls through to the generic fragment
                // handling.
                if (statement.GetType() == typeof(AlterAvailabilityGroupFailoverAction) || statement.GetType().IsSubclassOf(typeof(AlterAvailabilityGroupFailoverAction)))
                {
                    CleanType((AlterAvailabilityGroupFailoverAction)statement, true);
                    return;
                }
            }
            CleanType((TSqlFragment)statement, false);
        }
        static void CleanType(AlterAvailabilityGroupFailoverAction statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((AlterAvailabilityGroupAction)statement, false);
            // A null Options list is skipped inside CleanEnumerable; otherwise each option is
            // visited with typeTest true.
            CleanEnumerable(statement.Options, true);
        }
        static void CleanType(AlterAvailabilityGroupFailoverOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)statement, false);
            // The option's Value is visited only after its fragment part.
            CleanType(statement.Value, true);
        }
        /// <summary>
        /// Items are visited in list order; an empty list does nothing, and a null element is
        /// absorbed by the null check of the per-item overload.
        /// </summary>
        static void CleanEnumerable(IList<AlterAvailabilityGroupFailoverOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (AlterAvailabilityGroupFailoverOption item in statement)
            {
                CleanType(item, true);
            }
        }
        /// <summary>
        /// Only LiteralAvailabilityGroupOption has a dedicated path; any other option kind, or any
        /// call with typeTest false, is handled only as a TSqlFragment.
        /// </summary>
        static void CleanType(AvailabilityGroupOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest) {
                if (statement.GetType() == typeof(LiteralAvailabilityGroupOption) || statement.GetType().IsSubclassOf(typeof(LiteralAvailabilityGroupOption)))
                {
                    CleanType((LiteralAvailabilityGroupOption)statement, true);
                    return;
                }
            }
            CleanType((TSqlFragment)statement, false);
        }
        static void CleanType(LiteralAvailabilityGroupOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            // Passing false keeps the base overload from testing the type again, which would
            // forward straight back here and loop forever.
            CleanType((AvailabilityGroupOption)statement, false);
            CleanType(statement.Value, true);
        }
        static void CleanEnumerable(IList<AvailabilityGroupOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (AvailabilityGroupOption item in statement)
            {
                CleanType(item, true);
            }
        }
        /// <summary>
        /// A replica visits its own fragment part, then ServerName, then each entry of its option
        /// list.
        /// </summary>
        static void CleanType(AvailabilityReplica statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.ServerName, true);
            CleanEnumerable(statement.Options, true);
        }
        static void CleanType(AvailabilityReplicaOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest) {
                // The five checks run in this order and the first match returns. A
                // FailoverModeReplicaOption, for example, fails the first two tests and is
                // forwarded by the third; a replica option of any other runtime type falls through
                // to the TSqlFragment handling.
                if (statement.GetType() == typeof(LiteralReplicaOption) || statement.GetType().IsSubclassOf(typeof(LiteralReplicaOption)))
                {
                    CleanType((LiteralReplicaOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AvailabilityModeReplicaOption) || statement.GetType().IsSubclassOf(typeof(AvailabilityModeReplicaOption)))
                {
                    CleanType((AvailabilityModeReplicaOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(FailoverModeReplicaOption) || statement.GetType().IsSubclassOf(typeof(FailoverModeReplicaOption)))
                {
                    CleanType((FailoverModeReplicaOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(PrimaryRoleReplicaOption) || statement.GetType().IsSubclassOf(typeof(PrimaryRoleReplicaOption)))
                {
                    CleanType((PrimaryRoleReplicaOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(SecondaryRoleReplicaOption) || statement.GetType().IsSubclassOf(typeof(SecondaryRoleReplicaOption)))
                {
                    CleanType((SecondaryRoleReplicaOption)statement, true);
                    return;
                }
            }
            CleanType((TSqlFragment)statement, false);
        }
        static void CleanType(LiteralReplicaOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((AvailabilityReplicaOption)statement, false);
            CleanType(statement.Value, true);
        }
        /// <summary>
        /// This and the next three option kinds have no children visited here; each only routes
        /// back to the base overload with false, which then reaches the TSqlFragment handling.
        /// </summary>
        static void CleanType(AvailabilityModeReplicaOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((AvailabilityReplicaOption)statement, false);
        }
        static void CleanType(FailoverModeReplicaOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((AvailabilityReplicaOption)statement, false);
        }
        static void CleanType(PrimaryRoleReplicaOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((AvailabilityReplicaOption)statement, false);
        }
        static void CleanType(SecondaryRoleReplicaOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((AvailabilityReplicaOption)statement, false);
        }
        static void CleanEnumerable(IList<AvailabilityReplicaOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (AvailabilityReplicaOption item in statement)
            {
                CleanType(item, true);
            }
        }
        /// <summary>
        /// Each replica goes through the AvailabilityReplica overload, which in turn walks that
        /// replica's own option list.
        /// </summary>
        static void CleanEnumerable(IList<AvailabilityReplica> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (AvailabilityReplica item in statement)
            {
                CleanType(item, true);
            }
        }
        /// <summary>
        /// Federation statements take the TSqlStatement path for their shared statement fields
        /// before visiting Name, DistributionName and DataType in that order.
        /// </summary>
        static void CleanType(CreateFederationStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            CleanType(statement.DistributionName, true);
            CleanType(statement.DataType, true);
        }
        /// <summary>
        /// Same pattern as the CREATE form, with Boundary visited in place of the data type.
        /// </summary>
        static void CleanType(AlterFederationStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            CleanType(statement.DistributionName, true);
            CleanType(statement.Boundary, true);
        }
        /// <summary>
        /// The federation name, distribution name and Value are visited after the statement part,
        /// each with typeTest true.
        /// </summary>
        static void CleanType(UseFederationStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.FederationName, true);
            CleanType(statement.DistributionName, true);
            CleanType(statement.Value, true);
        }
        /// <summary>
        /// A disk statement has only the statement part and its option list; each option then
        /// visits its fragment part and afterwards its Value.
        /// </summary>
        static void CleanType(DiskStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanEnumerable(statement.Options, true);
        }
        static void CleanType(DiskStatementOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.Value, true);
        }
        static void CleanEnumerable(IList<DiskStatementOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (DiskStatementOption item in statement)
            {
                CleanType(item, true);
            }
        }
        /// <summary>
        /// After the statement part this visits Name, OnName, the column list, the index options
        /// and the filegroup or partition scheme, in that order; null properties and null lists are
        /// skipped by the callees, so a partly filled statement is accepted.
        /// </summary>
        public static void Clean(CreateColumnStoreIndexStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            CleanType(statement.OnName, true);
            CleanEnumerable(statement.Columns, true);
            CleanEnumerable(statement.IndexOptions, true);
            CleanType(statement.OnFileGroupOrPartitionScheme, true);
        }
        /// <summary>
        /// Application role options follow the same fragment-then-Value order as the other option
        /// kinds.
        /// </summary>
        static void CleanType(ApplicationRoleOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.Value, true);
        }
        /// <summary>
        /// Visits every application role option in list order, passing typeTest true; a null list
        /// returns without work.
        /// </summary>
        static void CleanEnumerable(IList<ApplicationRoleOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (ApplicationRoleOption item in statement)
            {
                CleanType(item, true);
            }
        }
    }
}

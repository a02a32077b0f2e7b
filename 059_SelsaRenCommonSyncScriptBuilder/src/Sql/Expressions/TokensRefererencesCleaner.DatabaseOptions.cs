/*
 * Walks ScriptDom syntax trees for database options, file groups, file declarations, change
 * tracking details and ALTER DATABASE statements, visiting every node so the class can clear its
 * token references. An overload called with typeTest true first narrows a node to its most derived
 * runtime type and forwards it to that type's handler. Each handler then calls its base type's
 * handler with typeTest false and afterwards visits its own child nodes with typeTest true. This
 * way each node climbs once up to the TSqlFragment or TSqlStatement overload, while each child
 * starts its own dispatch. CleanEnumerable overloads feed list elements into the same dispatch,
 * and all methods are static, keep no state and return at once on null.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Clears all tokens references present in query.
    /// When you parse a query to the ScriptDom parser, each node has a reference to a TSqlParserToken in memory.
    /// When generating text from script dom, it is better to clear those to remove any garbage that may be there due to reusing nodes.
    /// </summary>
    public partial class TokensRefererencesCleaner
    {

        #region Generated: Cleaner Engine

        /// <summary>
        /// Dispatches a DatabaseOption to the handler for its runtime type, or cleans it only as a
        /// plain fragment when typeTest is false or no listed type matches.
        /// </summary>
        private static void CleanType(DatabaseOption statement, bool typeTest)
        {
            // Every handler returns on null, so callers can pass optional child properties such as
            // a missing timeout or file group without checking them first.
            if (statement == null) return;
            // With typeTest false the caller is already a derived handler climbing to its base, so
            // dispatching again would send the node back down to that same handler and recurse
            // until the stack overflows.
            if (typeTest)
            {
                // Each test accepts the exact type or any subclass, and the first match wins; if
                // one listed type ever derived from another, the more derived one would have to
                // come first or it would never be reached.
                if (statement.GetType() == typeof(OnOffDatabaseOption) || statement.GetType().IsSubclassOf(typeof(OnOffDatabaseOption)))
                {
                    // The explicit cast selects the overload at compile time, and passing true
                    // lets that handler narrow further, for example from OnOffDatabaseOption down
                    // to AutoCreateStatisticsDatabaseOption.
                    CleanType((OnOffDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(ContainmentDatabaseOption) || statement.GetType().IsSubclassOf(typeof(ContainmentDatabaseOption)))
                {
                    CleanType((ContainmentDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(HadrDatabaseOption) || statement.GetType().IsSubclassOf(typeof(HadrDatabaseOption)))
                {
                    CleanType((HadrDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(DelayedDurabilityDatabaseOption) || statement.GetType().IsSubclassOf(typeof(DelayedDurabilityDatabaseOption)))
                {
                    CleanType((DelayedDurabilityDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(CursorDefaultDatabaseOption) || statement.GetType().IsSubclassOf(typeof(CursorDefaultDatabaseOption)))
                {
                    CleanType((CursorDefaultDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(RecoveryDatabaseOption) || statement.GetType().IsSubclassOf(typeof(RecoveryDatabaseOption)))
                {
                    CleanType((RecoveryDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(TargetRecoveryTimeDatabaseOption) || statement.GetType().IsSubclassOf(typeof(TargetRecoveryTimeDatabaseOption)))
                {
                    CleanType((TargetRecoveryTimeDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(PageVerifyDatabaseOption) || statement.GetType().IsSubclassOf(typeof(PageVerifyDatabaseOption)))
                {
                    CleanType((PageVerifyDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(PartnerDatabaseOption) || statement.GetType().IsSubclassOf(typeof(PartnerDatabaseOption)))
                {
                    CleanType((PartnerDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(WitnessDatabaseOption) || statement.GetType().IsSubclassOf(typeof(WitnessDatabaseOption)))
                {
                    CleanType((WitnessDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(ParameterizationDatabaseOption) || statement.GetType().IsSubclassOf(typeof(ParameterizationDatabaseOption)))
                {
                    CleanType((ParameterizationDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(LiteralDatabaseOption) || statement.GetType().IsSubclassOf(typeof(LiteralDatabaseOption)))
                {
                    CleanType((LiteralDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(IdentifierDatabaseOption) || statement.GetType().IsSubclassOf(typeof(IdentifierDatabaseOption)))
                {
                    CleanType((IdentifierDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(ChangeTrackingDatabaseOption) || statement.GetType().IsSubclassOf(typeof(ChangeTrackingDatabaseOption)))
                {
                    CleanType((ChangeTrackingDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(FileStreamDatabaseOption) || statement.GetType().IsSubclassOf(typeof(FileStreamDatabaseOption)))
                {
                    CleanType((FileStreamDatabaseOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(MaxSizeDatabaseOption) || statement.GetType().IsSubclassOf(typeof(MaxSizeDatabaseOption)))
                {
                    CleanType((MaxSizeDatabaseOption)statement, true);
                    return;
                }
            }
            // Reached when no listed subtype matched or the call came from a derived handler with
            // false; the node is handed to the fragment level with false, so it is not dispatched
            // again.
            CleanType((TSqlFragment)statement, false);
        }

        /// <summary>
        /// Second level of dispatch for on/off options, which narrows to the statistics option.
        /// Worked trace: an AutoCreateStatisticsDatabaseOption passed as DatabaseOption with true
        /// matches the OnOff branch as a subclass, then matches here, runs its own handler, and
        /// climbs back through this method and the DatabaseOption method with false before it
        /// reaches TSqlFragment.
        /// </summary>
        private static void CleanType(OnOffDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(AutoCreateStatisticsDatabaseOption) || statement.GetType().IsSubclassOf(typeof(AutoCreateStatisticsDatabaseOption)))
                {
                    CleanType((AutoCreateStatisticsDatabaseOption)statement, true);
                    return;
                }
            }
            // Climbs to DatabaseOption with false, which skips that method's type tests and goes
            // straight to the TSqlFragment call.
            CleanType((DatabaseOption)statement, false);
        }

        /// <summary>
        /// No subtype is tested here, so the flag has no effect and the handler only climbs to its
        /// base.
        /// </summary>
        private static void CleanType(AutoCreateStatisticsDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            // Passing false is what keeps the OnOff handler from matching this same type again and
            // calling back into this method without end.
            CleanType((OnOffDatabaseOption)statement, false);
        }

        /// <summary>
        /// Narrows availability-group HADR options; any other HADR option is cleaned only through
        /// its base chain.
        /// </summary>
        private static void CleanType(HadrDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(HadrAvailabilityGroupDatabaseOption) || statement.GetType().IsSubclassOf(typeof(HadrAvailabilityGroupDatabaseOption)))
                {
                    CleanType((HadrAvailabilityGroupDatabaseOption)statement, true);
                    return;
                }
            }
            CleanType((DatabaseOption)statement, false);
        }

        /// <summary>
        /// Cleans the base chain first, then the group name, which is the only child node this
        /// option type adds.
        /// </summary>
        private static void CleanType(HadrAvailabilityGroupDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((HadrDatabaseOption)statement, false);
            // The property's static type selects the overload at compile time, and true lets that
            // overload apply its own subtype dispatch.
            CleanType(statement.GroupName, true);
        }

        /// <summary>
        /// Has no child nodes to visit, so cleaning the inherited fragment data through the base
        /// chain is all that is needed.
        /// </summary>
        private static void CleanType(DelayedDurabilityDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DatabaseOption)statement, false);
        }

        private static void CleanType(CursorDefaultDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DatabaseOption)statement, false);
        }

        private static void CleanType(RecoveryDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DatabaseOption)statement, false);
        }

        /// <summary>
        /// The recovery time is a child fragment of its own and is visited after the base chain.
        /// </summary>
        private static void CleanType(TargetRecoveryTimeDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DatabaseOption)statement, false);
            // A null recovery time ends at the null check of the called overload.
            CleanType(statement.RecoveryTime, true);
        }

        private static void CleanType(PageVerifyDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DatabaseOption)statement, false);
        }

        /// <summary>
        /// The partner server and the timeout are separate child nodes, and each is dispatched by
        /// its own static type.
        /// </summary>
        private static void CleanType(PartnerDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DatabaseOption)statement, false);
            CleanType(statement.PartnerServer, true);
            CleanType(statement.Timeout, true);
        }

        /// <summary>
        /// Cleans the base chain, then the witness server node.
        /// </summary>
        private static void CleanType(WitnessDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DatabaseOption)statement, false);
            CleanType(statement.WitnessServer, true);
        }

        private static void CleanType(ParameterizationDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DatabaseOption)statement, false);
        }

        /// <summary>
        /// The literal and identifier options differ only in the static type of Value, which picks
        /// a different overload for the same call shape.
        /// </summary>
        private static void CleanType(LiteralDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DatabaseOption)statement, false);
            CleanType(statement.Value, true);
        }

        /// <summary>
        /// Value here is the identifier-typed property, so this call resolves to a different
        /// overload from the one in the literal option handler.
        /// </summary>
        private static void CleanType(IdentifierDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DatabaseOption)statement, false);
            CleanType(statement.Value, true);
        }

        /// <summary>
        /// Change tracking options carry a list of detail nodes, and each detail is dispatched to
        /// its own handler.
        /// </summary>
        private static void CleanType(ChangeTrackingDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DatabaseOption)statement, false);
            // A null list is ignored by CleanEnumerable, and an empty list leaves only the base
            // chain cleaned.
            CleanEnumerable(statement.Details, true);
        }

        /// <summary>
        /// Detail nodes form their own small hierarchy rooted directly at TSqlFragment, with the
        /// same dispatch pattern as the database option methods.
        /// </summary>
        private static void CleanType(ChangeTrackingOptionDetail statement, bool typeTest)
        {
            if (statement == null) return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(AutoCleanupChangeTrackingOptionDetail) || statement.GetType().IsSubclassOf(typeof(AutoCleanupChangeTrackingOptionDetail)))
                {
                    CleanType((AutoCleanupChangeTrackingOptionDetail)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(ChangeRetentionChangeTrackingOptionDetail) || statement.GetType().IsSubclassOf(typeof(ChangeRetentionChangeTrackingOptionDetail)))
                {
                    CleanType((ChangeRetentionChangeTrackingOptionDetail)statement, true);
                    return;
                }
            }
            // An unmatched detail type is cleaned only as a plain fragment.
            CleanType((TSqlFragment)statement, false);
        }

        private static void CleanType(AutoCleanupChangeTrackingOptionDetail statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((ChangeTrackingOptionDetail)statement, false);
        }

        /// <summary>
        /// The retention period is the only child node this detail type adds, and it is visited
        /// after the base chain.
        /// </summary>
        private static void CleanType(ChangeRetentionChangeTrackingOptionDetail statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((ChangeTrackingOptionDetail)statement, false);
            CleanType(statement.RetentionPeriod, true);
        }

        /// <summary>
        /// Passes each element with true, because the list holds the base type and each element
        /// needs narrowing to its runtime subtype.
        /// </summary>
        private static void CleanEnumerable(IList<ChangeTrackingOptionDetail> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (ChangeTrackingOptionDetail fragment in statement)
            {
                // A null element is stopped by the null check in the detail handler.
                CleanType(fragment, true);
            }
        }

        /// <summary>
        /// The directory name is visited after the base chain and may be null.
        /// </summary>
        private static void CleanType(FileStreamDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DatabaseOption)statement, false);
            CleanType(statement.DirectoryName, true);
        }

        /// <summary>
        /// The max size value is a child fragment and is visited after the base chain.
        /// </summary>
        private static void CleanType(MaxSizeDatabaseOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DatabaseOption)statement, false);
            CleanType(statement.MaxSize, true);
        }

        /// <summary>
        /// A file group is cleaned as a fragment, then its name, then each file declaration in it,
        /// each going down through its own options.
        /// </summary>
        private static void CleanType(FileGroupDefinition statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            // Starts dispatch for the file group name using the overload chosen by the property's
            // static type.
            CleanType(statement.Name, true);
            CleanEnumerable(statement.FileDeclarations, true);
        }

        /// <summary>
        /// A file declaration has no child fragments of its own apart from its option list.
        /// </summary>
        private static void CleanType(FileDeclaration statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            // Each option in the list is narrowed to its concrete kind by the
            // FileDeclarationOption dispatcher.
            CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// Narrows file declaration options to the five listed kinds; an option of another type is
        /// cleaned only as a fragment.
        /// </summary>
        private static void CleanType(FileDeclarationOption statement, bool typeTest)
        {
            if (statement == null) return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(NameFileDeclarationOption) || statement.GetType().IsSubclassOf(typeof(NameFileDeclarationOption)))
                {
                    CleanType((NameFileDeclarationOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(FileNameFileDeclarationOption) || statement.GetType().IsSubclassOf(typeof(FileNameFileDeclarationOption)))
                {
                    CleanType((FileNameFileDeclarationOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(SizeFileDeclarationOption) || statement.GetType().IsSubclassOf(typeof(SizeFileDeclarationOption)))
                {
                    CleanType((SizeFileDeclarationOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(MaxSizeFileDeclarationOption) || statement.GetType().IsSubclassOf(typeof(MaxSizeFileDeclarationOption)))
                {
                    CleanType((MaxSizeFileDeclarationOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(FileGrowthFileDeclarationOption) || statement.GetType().IsSubclassOf(typeof(FileGrowthFileDeclarationOption)))
                {
                    CleanType((FileGrowthFileDeclarationOption)statement, true);
                    return;
                }
            }
            // Also the point where every concrete option handler arrives, through its call with
            // false.
            CleanType((TSqlFragment)statement, false);
        }

        /// <summary>
        /// Each concrete file option climbs to the FileDeclarationOption handler with false and
        /// then cleans the single value node it carries.
        /// </summary>
        private static void CleanType(NameFileDeclarationOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((FileDeclarationOption)statement, false);
            CleanType(statement.LogicalFileName, true);
        }

        private static void CleanType(FileNameFileDeclarationOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((FileDeclarationOption)statement, false);
            CleanType(statement.OSFileName, true);
        }

        private static void CleanType(SizeFileDeclarationOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((FileDeclarationOption)statement, false);
            CleanType(statement.Size, true);
        }

        private static void CleanType(MaxSizeFileDeclarationOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((FileDeclarationOption)statement, false);
            CleanType(statement.MaxSize, true);
        }

        /// <summary>
        /// The growth increment is visited last, after the base chain.
        /// </summary>
        private static void CleanType(FileGrowthFileDeclarationOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((FileDeclarationOption)statement, false);
            CleanType(statement.GrowthIncrement, true);
        }

        /// <summary>
        /// Each entry goes through the FileDeclarationOption dispatcher, so every concrete option
        /// kind reaches its own handler.
        /// </summary>
        private static void CleanEnumerable(IList<FileDeclarationOption> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (FileDeclarationOption fragment in statement)
            {
                CleanType(fragment, true);
            }
        }

        /// <summary>
        /// Walks declarations in list order; a null list does nothing.
        /// </summary>
        private static void CleanEnumerable(IList<FileDeclaration> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (FileDeclaration fragment in statement)
            {
                CleanType(fragment, true);
            }
        }

        /// <summary>
        /// Each file group in turn visits its name and its declarations.
        /// </summary>
        private static void CleanEnumerable(IList<FileGroupDefinition> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (FileGroupDefinition fragment in statement)
            {
                CleanType(fragment, true);
            }
        }

        /// <summary>
        /// Sends each option through the DatabaseOption dispatcher, which sorts it by runtime type.
        /// </summary>
        private static void CleanEnumerable(IList<DatabaseOption> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (DatabaseOption fragment in statement)
            {
                CleanType(fragment, true);
            }
        }

        /// <summary>
        /// Entry point for ALTER DATABASE statements, which narrows to one of ten statement kinds;
        /// with false, or for an unmatched kind, it cleans the statement as a TSqlStatement and
        /// then visits the database name.
        /// </summary>
        private static void CleanType(AlterDatabaseStatement statement, bool typeTest)
        {
            if (statement == null) return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(AlterDatabaseCollateStatement) || statement.GetType().IsSubclassOf(typeof(AlterDatabaseCollateStatement)))
                {
                    CleanType((AlterDatabaseCollateStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterDatabaseRebuildLogStatement) || statement.GetType().IsSubclassOf(typeof(AlterDatabaseRebuildLogStatement)))
                {
                    CleanType((AlterDatabaseRebuildLogStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterDatabaseAddFileStatement) || statement.GetType().IsSubclassOf(typeof(AlterDatabaseAddFileStatement)))
                {
                    CleanType((AlterDatabaseAddFileStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterDatabaseAddFileGroupStatement) || statement.GetType().IsSubclassOf(typeof(AlterDatabaseAddFileGroupStatement)))
                {
                    CleanType((AlterDatabaseAddFileGroupStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterDatabaseRemoveFileGroupStatement) || statement.GetType().IsSubclassOf(typeof(AlterDatabaseRemoveFileGroupStatement)))
                {
                    CleanType((AlterDatabaseRemoveFileGroupStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterDatabaseRemoveFileStatement) || statement.GetType().IsSubclassOf(typeof(AlterDatabaseRemoveFileStatement)))
                {
                    CleanType((AlterDatabaseRemoveFileStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterDatabaseModifyNameStatement) || statement.GetType().IsSubclassOf(typeof(AlterDatabaseModifyNameStatement)))
                {
                    CleanType((AlterDatabaseModifyNameStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterDatabaseModifyFileStatement) || statement.GetType().IsSubclassOf(typeof(AlterDatabaseModifyFileStatement)))
                {
                    CleanType((AlterDatabaseModifyFileStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterDatabaseModifyFileGroupStatement) || statement.GetType().IsSubclassOf(typeof(AlterDatabaseModifyFileGroupStatement)))
                {
                    CleanType((AlterDatabaseModifyFileGroupStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterDatabaseSetStatement) || statement.GetType().IsSubclassOf(typeof(AlterDatabaseSetStatement)))
                {
                    CleanType((AlterDatabaseSetStatement)statement, true);
                    return;
                }
            }
            // Climbs to the TSqlStatement level with false, so the statement is not dispatched
            // again there.
            CleanType((TSqlStatement)statement, false);
            // Each derived statement handler calls this method with false, so the database name is
            // visited once for every statement kind through this one line.
            CleanType(statement.DatabaseName, true);
        }

        /// <summary>
        /// Base chain first, so the database name is cleaned before the collation node.
        /// </summary>
        private static void CleanType(AlterDatabaseCollateStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((AlterDatabaseStatement)statement, false);
            CleanType(statement.Collation, true);
        }

        private static void CleanType(AlterDatabaseRebuildLogStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((AlterDatabaseStatement)statement, false);
            CleanType(statement.FileDeclaration, true);
        }

        /// <summary>
        /// Cleans the statement base, then every declared file, then the target file group, which
        /// may be null.
        /// </summary>
        private static void CleanType(AlterDatabaseAddFileStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((AlterDatabaseStatement)statement, false);
            // Each declaration goes down into its option list through the FileDeclaration handler.
            CleanEnumerable(statement.FileDeclarations, true);
            // FileGroup is visited after the declarations; the order has no effect on the result,
            // since each node is cleaned on its own.
            CleanType(statement.FileGroup, true);
        }

        private static void CleanType(AlterDatabaseAddFileGroupStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((AlterDatabaseStatement)statement, false);
            CleanType(statement.FileGroup, true);
        }

        /// <summary>
        /// Add and remove file group statements follow the same shape: base chain, then the single
        /// file group node.
        /// </summary>
        private static void CleanType(AlterDatabaseRemoveFileGroupStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((AlterDatabaseStatement)statement, false);
            CleanType(statement.FileGroup, true);
        }

        private static void CleanType(AlterDatabaseRemoveFileStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((AlterDatabaseStatement)statement, false);
            CleanType(statement.File, true);
        }

        /// <summary>
        /// Cleans the current database name through the base chain and then the new name, which is
        /// a separate node.
        /// </summary>
        private static void CleanType(AlterDatabaseModifyNameStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((AlterDatabaseStatement)statement, false);
            CleanType(statement.NewDatabaseName, true);
        }

        /// <summary>
        /// Cleans the base chain, then the single file declaration and its options.
        /// </summary>
        private static void CleanType(AlterDatabaseModifyFileStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((AlterDatabaseStatement)statement, false);
            CleanType(statement.FileDeclaration, true);
        }

        #endregion

    }
}

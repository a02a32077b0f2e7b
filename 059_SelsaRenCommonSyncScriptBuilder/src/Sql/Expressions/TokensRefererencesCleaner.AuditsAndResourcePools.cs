/*
 * Walks ScriptDom syntax trees for master key backup and restore, audit specifications, server
 * audits, database encryption keys, resource pools, workload groups and broker priorities, passing
 * each node to its CleanType overload. Each overload returns at once on null. When typeTest is
 * true and the node's runtime type matches a listed derived type, the overload hands it to that
 * type's overload and returns. Otherwise it forwards the node to its base type's overload with
 * typeTest false, then visits its own child properties with typeTest true. The CleanEnumerable
 * overloads apply the same per-item call to lists, so one call on a root statement reaches every
 * listed child.
 */
namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    using System;
    using System.Collections.Generic;
    using Microsoft.SqlServer.TransactSql.ScriptDom;

    public partial class TokensRefererencesCleaner
    {
        /// <summary>
        /// Cleans the specified statement.
        /// </summary>
        private static void CleanType(BackupServiceMasterKeyStatement statement, bool typeTest)
        {
            // Every overload here starts with this guard, so callers can pass optional properties
            // such as NewName or PredicateExpression without checking them; a null node is
            // skipped.
            if (statement == null)
                return;

            // The false flag asks the base overload not to dispatch again on the runtime type. If
            // a dispatching base overload were given true, it would route this same object
            // straight back here.
            CleanType((BackupRestoreMasterKeyStatementBase)statement, false);
        }

        /// <summary>
        /// Cleans the specified statement.
        /// </summary>
        private static void CleanType(RestoreServiceMasterKeyStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            // This passes the statement on to the shared backup/restore overload and adds no child
            // visits of its own.
            CleanType((BackupRestoreMasterKeyStatementBase)statement, false);
        }

        private static void CleanType(BackupMasterKeyStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            // The backup form here visits nothing beyond the shared base members.
            CleanType((BackupRestoreMasterKeyStatementBase)statement, false);
        }

        private static void CleanType(RestoreMasterKeyStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((BackupRestoreMasterKeyStatementBase)statement, false);
            // The password is visited after the shared members. Among the four master key
            // overloads, this is the only one that reaches a child node of its own.
            CleanType(statement.EncryptionPassword, true);
        }

        private static void CleanType(TSqlStatementSnippet statement, bool typeTest)
        {
            if (statement == null)
                return;

            // A snippet gets only statement-level handling; no child properties are visited here.
            CleanType((TSqlStatement)statement, false);
        }

        private static void CleanType(AuditSpecificationStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            // Dispatch runs only when the caller passes true. Derived overloads call back in with
            // false, which skips this block and avoids endless mutual recursion.
            if (typeTest)
            {
                // Matching on the exact type or any subclass lets types derived from these classes
                // reach the nearest listed overload. Tests run in order, and the first match wins.
                if (statement.GetType() == typeof(CreateDatabaseAuditSpecificationStatement) || statement.GetType().IsSubclassOf(typeof(CreateDatabaseAuditSpecificationStatement)))
                {
                    // As an example, a CreateDatabaseAuditSpecificationStatement arriving here
                    // with true goes to its own overload. That overload calls back with false,
                    // which runs the member visits below. The return that follows stops those
                    // members from being visited a second time.
                    CleanType((CreateDatabaseAuditSpecificationStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterDatabaseAuditSpecificationStatement) || statement.GetType().IsSubclassOf(typeof(AlterDatabaseAuditSpecificationStatement)))
                {
                    CleanType((AlterDatabaseAuditSpecificationStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(CreateServerAuditSpecificationStatement) || statement.GetType().IsSubclassOf(typeof(CreateServerAuditSpecificationStatement)))
                {
                    CleanType((CreateServerAuditSpecificationStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterServerAuditSpecificationStatement) || statement.GetType().IsSubclassOf(typeof(AlterServerAuditSpecificationStatement)))
                {
                    CleanType((AlterServerAuditSpecificationStatement)statement, true);
                    return;
                }

            }
            
            // This code is reached when typeTest is false, or when the runtime type matches none
            // of the four listed types. The statement-level part comes first, then the parts list,
            // the specification name and the audit name, in that order.
            CleanType((TSqlStatement)statement, false);
            CleanEnumerable(statement.Parts, true);
            CleanType(statement.SpecificationName, true);
            CleanType(statement.AuditName, true);
        }

        private static void CleanType(CreateDatabaseAuditSpecificationStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            // This adds no members of its own, so it only reroutes to the shared audit
            // specification members.
            CleanType((AuditSpecificationStatement)statement, false);
        }

        private static void CleanType(AlterDatabaseAuditSpecificationStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((AuditSpecificationStatement)statement, false);
        }

        private static void CleanType(CreateServerAuditSpecificationStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((AuditSpecificationStatement)statement, false);
        }

        private static void CleanType(AlterServerAuditSpecificationStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((AuditSpecificationStatement)statement, false);
        }

        private static void CleanType(AuditSpecificationPart statement, bool typeTest)
        {
            if (statement == null)
                return;

            // A part is handled as a plain fragment and then as its single Details node.
            CleanType((TSqlFragment)statement, false);
            // Details is passed with true so that it reaches the action or group-reference
            // overload that matches its runtime type.
            CleanType(statement.Details, true);
        }

        private static void CleanType(AuditSpecificationDetail statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // Only two detail kinds are told apart. Any other subtype falls through to
                // fragment-level handling below.
                if (statement.GetType() == typeof(AuditActionSpecification) || statement.GetType().IsSubclassOf(typeof(AuditActionSpecification)))
                {
                    CleanType((AuditActionSpecification)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AuditActionGroupReference) || statement.GetType().IsSubclassOf(typeof(AuditActionGroupReference)))
                {
                    CleanType((AuditActionGroupReference)statement, true);
                    return;
                }

            }
            
            // This line runs for the false path used by both derived overloads, and for a detail
            // whose type matches neither test.
            CleanType((TSqlFragment)statement, false);
        }

        private static void CleanType(AuditActionSpecification statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((AuditSpecificationDetail)statement, false);
            // Actions and principals are lists and go through CleanEnumerable. The target object
            // is visited last and is skipped if null.
            CleanEnumerable(statement.Actions, true);
            CleanEnumerable(statement.Principals, true);
            CleanType(statement.TargetObject, true);
        }

        private static void CleanType(DatabaseAuditAction statement, bool typeTest)
        {
            if (statement == null)
                return;

            // A database audit action gets only fragment-level handling here.
            CleanType((TSqlFragment)statement, false);
        }

        private static void CleanEnumerable(IList<DatabaseAuditAction> statement, bool typeTest)
        {
            if (statement == null)
                return;

            // Each item is passed with true, so a list that mixes subtypes still sends every
            // element to its own overload. An empty list does nothing, and a null element is
            // skipped by the item overload's guard.
            foreach (DatabaseAuditAction item in statement)
            {
                CleanType(item, true);
            }
        }

        private static void CleanType(AuditActionGroupReference statement, bool typeTest)
        {
            if (statement == null)
                return;

            // A group reference adds no child visits beyond the shared detail handling.
            CleanType((AuditSpecificationDetail)statement, false);
        }

        private static void CleanEnumerable(IList<AuditSpecificationPart> statement, bool typeTest)
        {
            if (statement == null)
                return;

            // Parts are visited in list order, with the same null and empty handling as the other
            // list walkers.
            foreach (AuditSpecificationPart item in statement)
            {
                CleanType(item, true);
            }
        }

        private static void CleanType(ServerAuditStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            // Create and alter server audit statements are told apart here. Any other subtype is
            // handled as a plain server audit statement.
            if (typeTest)
            {
                if (statement.GetType() == typeof(CreateServerAuditStatement) || statement.GetType().IsSubclassOf(typeof(CreateServerAuditStatement)))
                {
                    CleanType((CreateServerAuditStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterServerAuditStatement) || statement.GetType().IsSubclassOf(typeof(AlterServerAuditStatement)))
                {
                    CleanType((AlterServerAuditStatement)statement, true);
                    return;
                }

            }
            
            // The shared server audit members are visited in a fixed order: name, target, option
            // list, then predicate expression. Any of these may be null.
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.AuditName, true);
            CleanType(statement.AuditTarget, true);
            CleanEnumerable(statement.Options, true);
            CleanType(statement.PredicateExpression, true);
        }

        private static void CleanType(CreateServerAuditStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((ServerAuditStatement)statement, false);
        }

        private static void CleanType(AlterServerAuditStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((ServerAuditStatement)statement, false);
            // The new name belongs only to the alter form, so it is visited after all the shared
            // members that the base call covered.
            CleanType(statement.NewName, true);
        }

        private static void CleanType(AuditTarget statement, bool typeTest)
        {
            if (statement == null)
                return;

            // A target is handled as a fragment, and then each of its options is visited with
            // dispatch turned on.
            CleanType((TSqlFragment)statement, false);
            CleanEnumerable(statement.TargetOptions, true);
        }

        private static void CleanType(AuditTargetOption statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // There are four option kinds. Each has a distinct overload, and the first three
                // each visit one value node of their own.
                if (statement.GetType() == typeof(MaxSizeAuditTargetOption) || statement.GetType().IsSubclassOf(typeof(MaxSizeAuditTargetOption)))
                {
                    CleanType((MaxSizeAuditTargetOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(MaxRolloverFilesAuditTargetOption) || statement.GetType().IsSubclassOf(typeof(MaxRolloverFilesAuditTargetOption)))
                {
                    CleanType((MaxRolloverFilesAuditTargetOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(LiteralAuditTargetOption) || statement.GetType().IsSubclassOf(typeof(LiteralAuditTargetOption)))
                {
                    CleanType((LiteralAuditTargetOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(OnOffAuditTargetOption) || statement.GetType().IsSubclassOf(typeof(OnOffAuditTargetOption)))
                {
                    CleanType((OnOffAuditTargetOption)statement, true);
                    return;
                }

            }
            
            // This code is reached for the false path or for an option type that is not listed
            // above.
            CleanType((TSqlFragment)statement, false);
        }

        private static void CleanType(MaxSizeAuditTargetOption statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((AuditTargetOption)statement, false);
            // Size is the only child that this option kind adds.
            CleanType(statement.Size, true);
        }

        private static void CleanType(MaxRolloverFilesAuditTargetOption statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((AuditTargetOption)statement, false);
            // The rollover option visits its Value node after the shared option handling.
            CleanType(statement.Value, true);
        }

        private static void CleanType(LiteralAuditTargetOption statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((AuditTargetOption)statement, false);
            // The literal option also exposes its payload as Value, which is visited the same way.
            CleanType(statement.Value, true);
        }

        private static void CleanType(OnOffAuditTargetOption statement, bool typeTest)
        {
            if (statement == null)
                return;

            // On/off options have no child node visited here beyond the shared handling.
            CleanType((AuditTargetOption)statement, false);
        }

        private static void CleanEnumerable(IList<AuditTargetOption> statement, bool typeTest)
        {
            if (statement == null)
                return;

            // Each target option is sent with true, so a MaxSizeAuditTargetOption in this list
            // reaches the overload that visits its Size.
            foreach (AuditTargetOption item in statement)
            {
                CleanType(item, true);
            }
        }

        private static void CleanType(AuditOption statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // Audit options use the same first-match dispatch over four listed kinds.
                if (statement.GetType() == typeof(QueueDelayAuditOption) || statement.GetType().IsSubclassOf(typeof(QueueDelayAuditOption)))
                {
                    CleanType((QueueDelayAuditOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AuditGuidAuditOption) || statement.GetType().IsSubclassOf(typeof(AuditGuidAuditOption)))
                {
                    CleanType((AuditGuidAuditOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(OnFailureAuditOption) || statement.GetType().IsSubclassOf(typeof(OnFailureAuditOption)))
                {
                    CleanType((OnFailureAuditOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(StateAuditOption) || statement.GetType().IsSubclassOf(typeof(StateAuditOption)))
                {
                    CleanType((StateAuditOption)statement, true);
                    return;
                }

            }
            
            CleanType((TSqlFragment)statement, false);
        }

        private static void CleanType(QueueDelayAuditOption statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((AuditOption)statement, false);
            // Delay is the only child visited for a queue delay option.
            CleanType(statement.Delay, true);
        }

        private static void CleanType(AuditGuidAuditOption statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((AuditOption)statement, false);
            // The GUID option visits its Guid node after the shared option handling.
            CleanType(statement.Guid, true);
        }

        private static void CleanType(OnFailureAuditOption statement, bool typeTest)
        {
            if (statement == null)
                return;

            // On-failure and state options add nothing beyond the shared option handling.
            CleanType((AuditOption)statement, false);
        }

        private static void CleanType(StateAuditOption statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((AuditOption)statement, false);
        }

        private static void CleanEnumerable(IList<AuditOption> statement, bool typeTest)
        {
            if (statement == null)
                return;

            foreach (AuditOption item in statement)
            {
                // Options are visited in list order, and each one is dispatched by its runtime
                // type.
                CleanType(item, true);
            }
        }

        private static void CleanType(DatabaseEncryptionKeyStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // Only create and alter forms are listed. DropDatabaseEncryptionKeyStatement is
                // handled by its own overload below and is not reached through this dispatch.
                if (statement.GetType() == typeof(CreateDatabaseEncryptionKeyStatement) || statement.GetType().IsSubclassOf(typeof(CreateDatabaseEncryptionKeyStatement)))
                {
                    CleanType((CreateDatabaseEncryptionKeyStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterDatabaseEncryptionKeyStatement) || statement.GetType().IsSubclassOf(typeof(AlterDatabaseEncryptionKeyStatement)))
                {
                    CleanType((AlterDatabaseEncryptionKeyStatement)statement, true);
                    return;
                }

            }
            
            CleanType((TSqlStatement)statement, false);
            // The encryptor is the only child visited for both the create and the alter form.
            CleanType(statement.Encryptor, true);
        }

        private static void CleanType(CreateDatabaseEncryptionKeyStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((DatabaseEncryptionKeyStatement)statement, false);
        }

        private static void CleanType(AlterDatabaseEncryptionKeyStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((DatabaseEncryptionKeyStatement)statement, false);
        }

        private static void CleanType(DropDatabaseEncryptionKeyStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            // The drop form is cast straight to TSqlStatement here, so none of the encryption key
            // members above apply to it.
            CleanType((TSqlStatement)statement, false);
        }

        private static void CleanType(ResourcePoolStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // Create and alter resource pool statements share every visited member, so both
                // overloads simply forward to the base visits below.
                if (statement.GetType() == typeof(CreateResourcePoolStatement) || statement.GetType().IsSubclassOf(typeof(CreateResourcePoolStatement)))
                {
                    CleanType((CreateResourcePoolStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterResourcePoolStatement) || statement.GetType().IsSubclassOf(typeof(AlterResourcePoolStatement)))
                {
                    CleanType((AlterResourcePoolStatement)statement, true);
                    return;
                }

            }
            
            CleanType((TSqlStatement)statement, false);
            // The pool name is visited first, then every parameter in the pool's parameter list.
            CleanType(statement.Name, true);
            CleanEnumerable(statement.ResourcePoolParameters, true);
        }

        private static void CleanType(CreateResourcePoolStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((ResourcePoolStatement)statement, false);
        }

        private static void CleanType(AlterResourcePoolStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((ResourcePoolStatement)statement, false);
        }

        private static void CleanType(ResourcePoolParameter statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlFragment)statement, false);
            // A parameter can carry a plain value, an affinity specification or neither. Each
            // child is visited only when it is not null.
            CleanType(statement.ParameterValue, true);
            CleanType(statement.AffinitySpecification, true);
        }

        private static void CleanType(ResourcePoolAffinitySpecification statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlFragment)statement, false);
            // The affinity value comes before the ranges list. Each range is dispatched so that
            // process ranges reach their own overload.
            CleanType(statement.ParameterValue, true);
            CleanEnumerable(statement.PoolAffinityRanges, true);
        }

        private static void CleanType(LiteralRange statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // ProcessAffinityRange is the only listed subtype. Any other range is handled as a
                // plain LiteralRange.
                if (statement.GetType() == typeof(ProcessAffinityRange) || statement.GetType().IsSubclassOf(typeof(ProcessAffinityRange)))
                {
                    CleanType((ProcessAffinityRange)statement, true);
                    return;
                }

            }
            
            CleanType((TSqlFragment)statement, false);
            // Both ends of the range are visited, From before To, and each is skipped if null.
            CleanType(statement.From, true);
            CleanType(statement.To, true);
        }

        private static void CleanType(ProcessAffinityRange statement, bool typeTest)
        {
            if (statement == null)
                return;

            // A process range adds no members and is visited like any other literal range.
            CleanType((LiteralRange)statement, false);
        }

        private static void CleanEnumerable(IList<LiteralRange> statement, bool typeTest)
        {
            if (statement == null)
                return;

            // Ranges are visited in list order, with dispatch turned on for each item.
            foreach (LiteralRange item in statement)
            {
                CleanType(item, true);
            }
        }

        private static void CleanEnumerable(IList<ResourcePoolParameter> statement, bool typeTest)
        {
            if (statement == null)
                return;

            // Each pool parameter is handled by the ResourcePoolParameter overload, which has no
            // subtype dispatch of its own.
            foreach (ResourcePoolParameter item in statement)
            {
                CleanType(item, true);
            }
        }

        private static void CleanType(WorkloadGroupStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // Workload group statements follow the same create/alter split as resource pools.
                if (statement.GetType() == typeof(CreateWorkloadGroupStatement) || statement.GetType().IsSubclassOf(typeof(CreateWorkloadGroupStatement)))
                {
                    CleanType((CreateWorkloadGroupStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterWorkloadGroupStatement) || statement.GetType().IsSubclassOf(typeof(AlterWorkloadGroupStatement)))
                {
                    CleanType((AlterWorkloadGroupStatement)statement, true);
                    return;
                }

            }
            
            CleanType((TSqlStatement)statement, false);
            // The visit order is group name, parameter list, and then the pool name that the group
            // refers to, which may be null.
            CleanType(statement.Name, true);
            CleanEnumerable(statement.WorkloadGroupParameters, true);
            CleanType(statement.PoolName, true);
        }

        private static void CleanType(CreateWorkloadGroupStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((WorkloadGroupStatement)statement, false);
        }

        private static void CleanType(AlterWorkloadGroupStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((WorkloadGroupStatement)statement, false);
        }

        private static void CleanType(WorkloadGroupParameter statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // Resource parameters carry a value node. Importance parameters carry no child
                // that is visited here.
                if (statement.GetType() == typeof(WorkloadGroupResourceParameter) || statement.GetType().IsSubclassOf(typeof(WorkloadGroupResourceParameter)))
                {
                    CleanType((WorkloadGroupResourceParameter)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(WorkloadGroupImportanceParameter) || statement.GetType().IsSubclassOf(typeof(WorkloadGroupImportanceParameter)))
                {
                    CleanType((WorkloadGroupImportanceParameter)statement, true);
                    return;
                }

            }
            
            CleanType((TSqlFragment)statement, false);
        }

        private static void CleanType(WorkloadGroupResourceParameter statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((WorkloadGroupParameter)statement, false);
            // ParameterValue is the only child that the resource form adds.
            CleanType(statement.ParameterValue, true);
        }

        private static void CleanType(WorkloadGroupImportanceParameter statement, bool typeTest)
        {
            if (statement == null)
                return;

            // Importance parameters get only the shared parameter handling.
            CleanType((WorkloadGroupParameter)statement, false);
        }

        private static void CleanEnumerable(IList<WorkloadGroupParameter> statement, bool typeTest)
        {
            if (statement == null)
                return;

            foreach (WorkloadGroupParameter item in statement)
            {
                // Each parameter is sent with true so that it reaches the resource or importance
                // overload.
                CleanType(item, true);
            }
        }

        private static void CleanType(BrokerPriorityStatement statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // Broker priority statements are split into create and alter forms, and both share
                // the members visited below.
                if (statement.GetType() == typeof(CreateBrokerPriorityStatement) || statement.GetType().IsSubclassOf(typeof(CreateBrokerPriorityStatement)))
                {
                    CleanType((CreateBrokerPriorityStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterBrokerPriorityStatement) || statement.GetType().IsSubclassOf(typeof(AlterBrokerPriorityStatement)))
                {
                    CleanType((AlterBrokerPriorityStatement)statement, true);
                    return;
                }

            }
            
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            // After the name, the parameter list is handed to its CleanEnumerable overload, which
            // visits each entry in list order.
            CleanEnumerable(statement.BrokerPriorityParameters, true);
        }
    }
}

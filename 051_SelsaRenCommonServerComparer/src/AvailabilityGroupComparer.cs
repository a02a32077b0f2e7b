/*
 * Compares an availability group on master and target, then descends into its child collections.
 * After the base comparison reports Equal, the group's own properties are checked by name. Then
 * each child collection that is not ignored (replicas, databases, replica states, listeners) is
 * compared through a collection comparer obtained from ComparerFactory. Child results are appended
 * to the shared options.Resultset rather than attached to the returned group result, so one flat
 * list collects every level of the comparison.
 */
using SelsaRen.Common.ServerLoader;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class AvailabilityGroupComparer : BaseComparer<AvailabilityGroup>
    {
        public override ComparedObject CompareObjects(AvailabilityGroup master, AvailabilityGroup target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }
            ComparedObject co = base.CompareObjects(master, target, options);
            co.Type = ObjectType.AVAILABILITYGROUP;
            // Children are only visited for groups whose base comparison is Equal, so a
            // master-only or target-only group produces no child entries.
            if (co.Result == ComparisonResult.Equal)
            { 
				CompareProps<AvailabilityGroupAutomatedBackupPreference> ("AutomatedBackupPreference",  co);
				CompareProps<AvailabilityGroupFailureConditionLevel> ("FailureConditionLevel",  co);
				CompareProps<int> ("HealthCheckTimeout",  co);
				CompareProps<int> ("ID",  co);
				CompareProps<AvailabilityReplicaRole> ("LocalReplicaRole",  co);
				CompareString ("PrimaryReplicaServerName",  co, options);
				CompareProps<Guid> ("UniqueId",  co);
                // Each child type is skipped entirely when options.IgnoreObjectType marks it, and
                // the four collections are compared in the order written. Their results are added
                // to options.Resultset, not to co.
                if (!options.IgnoreObjectType [ObjectType.AVAILABILITYREPLICA]) 
                { 
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(AvailabilityReplicaCollection)).CompareObjects(master.AvailabilityReplicas, target.AvailabilityReplicas, options)); 
                } 	
                if (!options.IgnoreObjectType [ObjectType.AVAILABILITYDATABASE]) 
                { 
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(AvailabilityDatabaseCollection)).CompareObjects(master.AvailabilityDatabases, target.AvailabilityDatabases, options)); 
                } 	
                if (!options.IgnoreObjectType [ObjectType.DATABASEREPLICASTATE]) 
                { 
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(DatabaseReplicaStateCollection)).CompareObjects(master.DatabaseReplicaStates, target.DatabaseReplicaStates, options)); 
                } 	
                if (!options.IgnoreObjectType [ObjectType.AVAILABILITYGROUPLISTENER]) 
                { 
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(AvailabilityGroupListenerCollection)).CompareObjects(master.AvailabilityGroupListeners, target.AvailabilityGroupListeners, options)); 
                } 	
				// Name is checked after the child collections, so the child results are already in
				// options.Resultset by then.
				CompareString ("Name",  co, options);
            }
			return co;
        }
	}
}

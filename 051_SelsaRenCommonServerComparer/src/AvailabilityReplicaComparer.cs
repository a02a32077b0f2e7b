/*
 * Compares an availability replica on master and target. It has no child collections, so
 * everything is recorded on the returned ComparedObject. After an Equal base comparison, it checks
 * modes, states, timeouts, timestamps, connection error details and routing settings by property
 * name.
 */
using SelsaRen.Common.ServerLoader;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class AvailabilityReplicaComparer : BaseComparer<AvailabilityReplica>
    {
        public override ComparedObject CompareObjects(AvailabilityReplica master, AvailabilityReplica target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }
            ComparedObject co = base.CompareObjects(master, target, options);
            co.Type = ObjectType.AVAILABILITYREPLICA;
            // The property checks below run only when the base comparison says Equal.
            if (co.Result == ComparisonResult.Equal)
            { 
				CompareProps<AvailabilityReplicaAvailabilityMode> ("AvailabilityMode",  co);
				CompareProps<int> ("BackupPriority",  co);
				CompareProps<AvailabilityReplicaConnectionModeInPrimaryRole> ("ConnectionModeInPrimaryRole",  co);
				CompareProps<AvailabilityReplicaConnectionModeInSecondaryRole> ("ConnectionModeInSecondaryRole",  co);
				CompareProps<AvailabilityReplicaConnectionState> ("ConnectionState",  co);
				// Creation, modification and last-error timestamps are compared with
				// CompareProps<DateTime> like any other property.
				CompareProps<DateTime> ("CreateDate",  co);
				CompareProps<DateTime> ("DateLastModified",  co);
				CompareString ("EndpointUrl",  co, options);
				CompareProps<AvailabilityReplicaFailoverMode> ("FailoverMode",  co);
				CompareProps<AvailabilityReplicaJoinState> ("JoinState",  co);
				// Error description, endpoint, owner and routing URL are strings, so they go
				// through CompareString with the options.
				CompareString ("LastConnectErrorDescription",  co, options);
				CompareProps<int> ("LastConnectErrorNumber",  co);
				CompareProps<DateTime> ("LastConnectErrorTimestamp",  co);
				CompareProps<ClusterMemberState> ("MemberState",  co);
				CompareProps<AvailabilityReplicaOperationalState> ("OperationalState",  co);
				CompareString ("Owner",  co, options);
				CompareProps<int> ("QuorumVoteCount",  co);
				CompareString ("ReadonlyRoutingConnectionUrl",  co, options);
				CompareProps<AvailabilityReplicaRole> ("Role",  co);
				CompareProps<AvailabilityReplicaRollupRecoveryState> ("RollupRecoveryState",  co);
				CompareProps<AvailabilityReplicaRollupSynchronizationState> ("RollupSynchronizationState",  co);
				CompareProps<int> ("SessionTimeout",  co);
				CompareProps<Guid> ("UniqueId",  co);
				// ReadonlyRoutingList is compared as a collection of strings through
				// CompareStringCollection, which also receives the options.
				CompareStringCollection ("ReadonlyRoutingList",  co, options);
				// Name is compared last, after all the typed and collection checks.
				CompareString ("Name",  co, options);
            }
			return co;
        }
	}
}

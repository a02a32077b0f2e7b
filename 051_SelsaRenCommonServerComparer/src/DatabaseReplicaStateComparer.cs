/*
 * Compares a database replica state on master and target. After an Equal base comparison, it
 * checks identifiers, names, flags, LSNs, timestamps, queue sizes, rates and state enums property
 * by property, recording the outcome on the returned ComparedObject.
 */
using SelsaRen.Common.ServerLoader;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class DatabaseReplicaStateComparer : BaseComparer<DatabaseReplicaState>
    {
        public override ComparedObject CompareObjects(DatabaseReplicaState master, DatabaseReplicaState target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }
            ComparedObject co = base.CompareObjects(master, target, options);
            co.Type = ObjectType.DATABASEREPLICASTATE;
            // The property checks run only for pairs whose base comparison is Equal.
            if (co.Result == ComparisonResult.Equal)
            { 
				// Group, replica and database names are strings, compared under the options; their
				// Guid ids are compared separately through CompareProps<Guid>.
				CompareString ("AvailabilityDatabaseName",  co, options);
				// CompareProps receives only this string to identify the property, so
				// AvailabilityDateabaseId is kept exactly as written.
				CompareProps<Guid> ("AvailabilityDateabaseId",  co);
				CompareProps<Guid> ("AvailabilityGroupId",  co);
				CompareString ("AvailabilityGroupName",  co, options);
				CompareProps<Guid> ("AvailabilityReplicaId",  co);
				CompareString ("AvailabilityReplicaServerName",  co, options);
				CompareProps<int> ("DatabaseId",  co);
				// Log sequence numbers are compared with decimal as the type argument; each LSN is
				// paired with a matching time field below.
				CompareProps<decimal> ("EndOfLogLSN",  co);
				CompareProps<int> ("EstimatedDataLoss",  co);
				CompareProps<double> ("EstimatedRecoveryTime",  co);
				// Send rates and queue sizes are compared as long; estimated recovery time and
				// synchronization performance are compared as double.
				CompareProps<long> ("FileStreamSendRate",  co);
				CompareProps<bool> ("IsFailoverReady",  co);
				CompareProps<bool> ("IsJoined",  co);
				CompareProps<bool> ("IsLocal",  co);
				CompareProps<bool> ("IsSuspended",  co);
				CompareProps<decimal> ("LastCommitLSN",  co);
				CompareProps<DateTime> ("LastCommitTime",  co);
				CompareProps<decimal> ("LastHardenedLSN",  co);
				CompareProps<DateTime> ("LastHardenedTime",  co);
				CompareProps<decimal> ("LastReceivedLSN",  co);
				CompareProps<DateTime> ("LastReceivedTime",  co);
				CompareProps<decimal> ("LastRedoneLSN",  co);
				CompareProps<DateTime> ("LastRedoneTime",  co);
				CompareProps<decimal> ("LastSentLSN",  co);
				CompareProps<DateTime> ("LastSentTime",  co);
				CompareProps<long> ("LogSendQueueSize",  co);
				CompareProps<long> ("LogSendRate",  co);
				CompareProps<decimal> ("RecoveryLSN",  co);
				CompareProps<long> ("RedoQueueSize",  co);
				CompareProps<long> ("RedoRate",  co);
				// Availability mode, role, suspend reason and synchronization state are compared
				// as their enum types.
				CompareProps<AvailabilityReplicaAvailabilityMode> ("ReplicaAvailabilityMode",  co);
				CompareProps<AvailabilityReplicaRole> ("ReplicaRole",  co);
				CompareProps<DatabaseReplicaSuspendReason> ("SuspendReason",  co);
				CompareProps<double> ("SynchronizationPerformance",  co);
				CompareProps<AvailabilityDatabaseSynchronizationState> ("SynchronizationState",  co);
				CompareProps<decimal> ("TruncationLSN",  co);
				CompareString ("Name",  co, options);
            }
			return co;
        }
	}
}

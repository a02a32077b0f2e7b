/*
 * Compares an availability database on the master side with its match on the target side and
 * returns a ComparedObject for it. The base comparison runs first, and the property checks below
 * run only when it reports Equal.
 */
using SelsaRen.Common.ServerLoader;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class AvailabilityDatabaseComparer : BaseComparer<AvailabilityDatabase>
    {
        public override ComparedObject CompareObjects(AvailabilityDatabase master, AvailabilityDatabase target, ComparisonOptions options)
        {
            // When both sides are absent there is nothing to report, so no result is returned; if
            // only one side is missing, the base comparison still runs.
            if (master == null && target == null)
            {
                return null;
            }
            ComparedObject co = base.CompareObjects(master, target, options);
            co.Type = ObjectType.AVAILABILITYDATABASE;
            // A non-Equal base result is returned without the per-property checks; strings go
            // through CompareString with options, other values through CompareProps typed by the
            // property's value type.
            if (co.Result == ComparisonResult.Equal)
            { 
				CompareProps<bool> ("IsFailoverReady",  co);
				CompareProps<bool> ("IsJoined",  co);
				CompareProps<bool> ("IsPendingSecondarySuspend",  co);
				CompareProps<bool> ("IsSuspended",  co);
				CompareProps<decimal> ("RecoveryLSN",  co);
				CompareProps<AvailabilityDatabaseSynchronizationState> ("SynchronizationState",  co);
				CompareProps<decimal> ("TruncationLSN",  co);
				CompareProps<Guid> ("UniqueId",  co);
				CompareString ("Name",  co, options);
            }
			return co;
        }
	}
}

/*
 * Compares a target server on master and target. After an Equal base comparison, it checks its
 * dates, id, location, polling settings, time zone adjustment, status and name.
 */
using SelsaRen.Common.ServerLoader;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class TargetServerComparer : BaseComparer<TargetServer>
    {
        public override ComparedObject CompareObjects(TargetServer master, TargetServer target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }
            ComparedObject co = base.CompareObjects(master, target, options);
            co.Type = ObjectType.TARGETSERVER;
            if (co.Result == ComparisonResult.Equal)
            { 
				// The enlist, last-poll and local time values are compared with
				// CompareProps<DateTime> like the integer and status fields.
				CompareProps<DateTime> ("EnlistDate",  co);
				CompareProps<int> ("ID",  co);
				CompareProps<DateTime> ("LastPollDate",  co);
				CompareProps<DateTime> ("LocalTime",  co);
				// Location is the only field before Name compared through CompareString with the
				// options.
				CompareString ("Location",  co, options);
				CompareProps<int> ("PendingInstructions",  co);
				CompareProps<int> ("PollingInterval",  co);
				CompareProps<int> ("TimeZoneAdjustment",  co);
				CompareProps<TargetServerStatus> ("Status",  co);
				CompareString ("Name",  co, options);
            }
			return co;
        }
	}
}

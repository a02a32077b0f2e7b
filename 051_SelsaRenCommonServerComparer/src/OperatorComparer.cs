using System;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Provides comparison functionality between two Operator instances
    /// </summary>
    public class OperatorComparer : BaseComparer<Operator>
    {
        /// <summary>
		/// Compares the source Operator against the target Operator
        /// </summary>
        public override ComparedObject CompareObjects(Operator master, Operator target, ComparisonOptions options)
        {            
            // if both are null => no comparison needed
            if (null == master && null == target) return null;
            // Operators are compared from the job server comparer when the OPERATOR type is not
            // ignored.
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.OPERATOR;

            // The property checks are skipped unless both sides are present.
            if (result.Result == ComparisonResult.Equal)
            {
                // compare generic properties
                CompareString("CategoryName", result, options);
                CompareString("EmailAddress", result, options);
                CompareProps<Boolean>("Enabled", result);
                CompareProps<Int32>("ID", result);
                // The last notification dates record activity, so they can differ without any
                // change to the configuration.
                CompareProps<DateTime>("LastEmailDate", result);
                CompareProps<DateTime>("LastNetSendDate", result);
                CompareProps<DateTime>("LastPagerDate", result);
                CompareString("NetSendAddress", result, options);
                CompareString("PagerAddress", result, options);
                // PagerDays is a WeekDays value compared as a whole; the per-day start and end
                // times are compared separately whichever days are set.
                CompareProps<WeekDays>("PagerDays", result);
                CompareProps<TimeSpan>("SaturdayPagerEndTime", result);
                CompareProps<TimeSpan>("SaturdayPagerStartTime", result);
                CompareProps<TimeSpan>("SundayPagerEndTime", result);
                CompareProps<TimeSpan>("SundayPagerStartTime", result);
                CompareProps<TimeSpan>("WeekdayPagerEndTime", result);
                CompareProps<TimeSpan>("WeekdayPagerStartTime", result);
                CompareString("Name", result, options);
            } 
            return result;
		}
    }
}

/*
 * Compares two Alert objects. The base comparer sets the outcome first, and the result is then
 * tagged as an alert. When that outcome is Equal, each alert setting is checked by name, and every
 * difference is recorded on the same result object. String settings go through CompareString
 * together with the options. All other settings go through CompareProps, typed by their value
 * type.
 */
using System;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Provides comparison functionality between two Alert instances
    /// </summary>
    public class AlertComparer : BaseComparer<Alert>
    {
        /// <summary>
		/// Compares the source Alert against the target Alert
        /// </summary>
        public override ComparedObject CompareObjects(Alert master, Alert target, ComparisonOptions options)
        {            
            // if both are null => no comparison needed
            if (null == master && null == target) return null;
            // The result is dereferenced on the next line without a null check, so this relies on
            // the base returning an object whenever at least one side is non-null.
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.ALERT;

            // Property-level detail is gathered only for alerts present on both sides.
            if (result.Result == ComparisonResult.Equal)
            {
                // compare generic properties
                CompareProps<AlertType>("AlertType", result);
                // CompareString receives the options, so text settings can be compared under them;
                // the typed CompareProps calls never take the options.
                CompareString("CategoryName", result, options);
                CompareProps<DateTime>("CountResetDate", result);
                CompareString("DatabaseName", result, options);
                CompareProps<Int32>("DelayBetweenResponses", result);
                CompareString("EventDescriptionKeyword", result, options);
                CompareString("EventSource", result, options);
                CompareProps<Int32>("HasNotification", result);
                CompareProps<Int32>("ID", result);
                CompareProps<NotifyMethods>("IncludeEventDescription", result);
                CompareProps<Boolean>("IsEnabled", result);
                CompareProps<Guid>("JobID", result);
                CompareString("JobName", result, options);
                CompareProps<DateTime>("LastOccurrenceDate", result);
                CompareProps<DateTime>("LastResponseDate", result);
                CompareProps<Int32>("MessageID", result);
                CompareString("NotificationMessage", result, options);
                CompareProps<Int32>("OccurrenceCount", result);
                CompareString("PerformanceCondition", result, options);
                CompareProps<Int32>("Severity", result);
                CompareString("WmiEventNamespace", result, options);
                CompareString("WmiEventQuery", result, options);
                CompareString("Name", result, options);
            } 
            // The result is returned even when it is not Equal; it then carries only the base
            // outcome and the ALERT type, with no property detail.
            return result;
		}
    }
}

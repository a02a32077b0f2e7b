using System;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Provides comparison functionality between two AlertSystem instances
    /// </summary>
    public class AlertSystemComparer : BaseComparer<AlertSystem>
    {
        /// <summary>
		/// Compares the source AlertSystem against the target AlertSystem
        /// </summary>
        public override ComparedObject CompareObjects(AlertSystem master, AlertSystem target, ComparisonOptions options)
        {            
            // if both are null => no comparison needed
            if (null == master && null == target) return null;
            // The alert system is a single object per server, not a collection, and is compared
            // through the same base result.
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.ALERTSYSTEM;

            // The fail-safe, forwarding and pager settings are checked only when both sides
            // are present.
            if (result.Result == ComparisonResult.Equal)
            {
                // compare generic properties
                CompareString("FailSafeEmailAddress", result, options);
                CompareString("FailSafeNetSendAddress", result, options);
                CompareString("FailSafeOperator", result, options);
                CompareString("FailSafePagerAddress", result, options);
                CompareString("ForwardingServer", result, options);
                // ForwardingSeverity is compared as a plain integer, with no range handling.
                CompareProps<Int32>("ForwardingSeverity", result);
                CompareProps<Boolean>("IsForwardedAlways", result);
                // NotificationMethod is a NotifyMethods value compared as a whole, so any
                // combination of methods that differs counts as one difference.
                CompareProps<NotifyMethods>("NotificationMethod", result);
                CompareString("PagerCCTemplate", result, options);
                CompareProps<Boolean>("PagerSendSubjectOnly", result);
                CompareString("PagerSubjectTemplate", result, options);
                CompareString("PagerToTemplate", result, options);
                CompareString("Name", result, options);
            } 
            return result;
		}
    }
}

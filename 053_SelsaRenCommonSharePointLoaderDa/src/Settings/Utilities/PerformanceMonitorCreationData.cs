/*
 * Wraps one performance counter entry used by the HTTP throttle settings: the category, counter
 * and instance names, plus the associated health score calculator held as a generic
 * AutoSerializingBaseItem.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Diagnostics;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Utilities
{
    public class PerformanceMonitorCreationData : AutoSerializingBaseItem
    {
        internal PerformanceMonitorCreationData(object spObject) : base(spObject)
        {
           
        }

        #region Properties

        public AutoSerializingBaseItem AssociatedHealthScoreCalculator { get; internal set; }

        public string Category { get; internal set; }

        public string Counter { get; internal set; }
                
        public string Instance { get; internal set; }
        
        #endregion
    }
}

/*
 * Serializable before/after settings: the databases to track, filter conditions, and whether the
 * filters apply. The constructor creates only the filter list and leaves BeforeAfterDatabases
 * null. GetEmpty also sets an empty database array, which is safe to enumerate.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Audit.Shared.Alerts;

namespace SelsaRen.Audit.Shared
{
    [Serializable]
    public class BeforeAfterConfiguration
    {
        #region Properties

        public BeforeAfterDatabase[] BeforeAfterDatabases { get; set; }

        public List<Condition> FilterConditions { get; set; }

        /// <summary>
        /// Whether to apply filters to the before/after results
        /// </summary>
        public bool IsFilterApplied { get; set; }

        #endregion Properties

        public BeforeAfterConfiguration()
        {
            FilterConditions = new List<Condition>();
        }

        /// <summary>
        /// Returns an empty database array, an empty filter list and IsFilterApplied false.
        /// </summary>
        public static BeforeAfterConfiguration GetEmpty()
        {
            var d = new BeforeAfterConfiguration();
            d.BeforeAfterDatabases = new BeforeAfterDatabase[0];
            return d;
        }
    }
}

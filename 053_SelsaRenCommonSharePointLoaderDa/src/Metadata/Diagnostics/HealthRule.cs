/*
 * Plain data holder for one health rule: category, enabled and auto-repair flags, number,
 * schedule, scope, title and version. It has no base class, and its constructor takes no
 * SharePoint object.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics
{
    public class HealthRule
    {
        public HealthRule() { }

        #region Properties
        public String Category { get; internal set; }


        public Boolean Enabled { get; internal set; }


        public Boolean RepairAuto { get; internal set; }


        public Int32 RuleNo { get; internal set; }


        public String Schedule { get; internal set; }


        public String Scope { get; internal set; }


        public String Title { get; internal set; }


        /// <summary>
        /// Kept as a string, not as a System.Version.
        /// </summary>
        public String Version { get; internal set; }

        #endregion
    }
}

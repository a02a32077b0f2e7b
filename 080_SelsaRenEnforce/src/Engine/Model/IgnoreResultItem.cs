using System;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// Class that contain information of true-ignored violation.
    /// </summary>
    public class IgnoreResultItem
    {
        /// <summary>
        /// Table name.
        /// </summary>
        public String ObjectName { get; set; }

        /// <summary>
        /// Owner name.
        /// </summary>
        public String OwnerOrSchema { get; set; }

        /// <summary>
        /// String with line and column information.
        /// </summary>
        public String Position { get; set; }

        /// <summary>
        /// Reason of ignore.
        /// </summary>
        public String Reason { get; set; } = string.Empty;

        /// <summary>
        /// Rule guid of violation.
        /// </summary>
        public Guid RuleGuid { get; set; }
    }
}

using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Matching operation
    /// </summary>
    [Serializable]
    [DataContract]
    public enum MatchingOperation
    {
        /// <summary>
        /// Equals
        /// </summary>
        [Description("is")]
        [EnumMember]
        Equals,
        /// <summary>
        /// Not equals
        /// </summary>
        [Description("is not")]
        [EnumMember]
        NotEquals,
        /// <summary>
        /// Contains
        /// </summary>
        [Description("contains")]
        [EnumMember]
        Contains,
        /// <summary>
        /// Does not contain
        /// </summary>
        [Description("does not contain")]
        [EnumMember]
        NotContains,
        /// <summary>
        /// Greater
        /// </summary>
        [Description("greater than")]
        [EnumMember]
        GreaterThan,
        /// <summary>
        /// Lesser
        /// </summary>
        [Description("less than")]
        [EnumMember]
        LessThan
    }
}

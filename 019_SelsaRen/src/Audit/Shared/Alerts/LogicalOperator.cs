using System;
using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Logical operator
    /// </summary>
    [Serializable]
    [DataContract]
    public enum LogicalOperator
    {
        /// <summary>
        /// And
        /// </summary>
        [EnumMember]
        And,
        /// <summary>
        /// Or
        /// </summary>
        [EnumMember]
        Or
    }
}

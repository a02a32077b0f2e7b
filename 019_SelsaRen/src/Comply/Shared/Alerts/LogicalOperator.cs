using System;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Types of logical operators
    /// </summary>
    [Serializable()]
    [DataContract]
    public enum LogicalOperator
    {
        /// <summary>
        /// Joins filter conditions; And needs every condition true, Or needs any one.
        /// </summary>
        [EnumMember]
        And,
        [EnumMember]
        Or
    }
}

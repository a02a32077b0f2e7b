using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Alert severity
    /// </summary>
    [DataContract]
    public enum Severity
    {
        /// <summary>
        /// Low severity
        /// </summary>
        [EnumMember]
        Low,
        /// <summary>
        /// Medium severity
        /// </summary>
        [EnumMember]
        Medium,
        /// <summary>
        /// High severity
        /// </summary>
        [EnumMember]
        High
    }
}

using System.ComponentModel;
using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Disk space unit type
    /// </summary>
    [DataContract]
    public enum DiskSpaceUnit
    {
        /// <summary>
        /// Kilobyte
        /// </summary>
        [Description("kilobyte(s)")]
        [EnumMember]
        Kilobyte,
        /// <summary>
        /// Megabyte
        /// </summary>
        [Description("megabyte(s)")]
        [EnumMember]
        Megabyte,
        /// <summary>
        /// Gigabyte
        /// </summary>
        [Description("gigabyte(s)")]
        [EnumMember]
        Gigabyte,
        /// <summary>
        /// Terabyte
        /// </summary>
        [Description("terabyte(s)")]
        [EnumMember]
        Terabyte
    }
}

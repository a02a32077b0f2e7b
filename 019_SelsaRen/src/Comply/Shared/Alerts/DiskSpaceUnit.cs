/*
 * Lists the units for disk sizes. Each Description holds a display label such as "megabyte(s)",
 * and EnumMember serializes each unit by name.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SelsaRen.Comply.Shared.Alerts
{
    [DataContract]
    public enum DiskSpaceUnit
    {
        [EnumMember]
        [Description("kilobyte(s)")]
        Kilobyte,
        [EnumMember]
        [Description("megabyte(s)")]
        Megabyte,
        [EnumMember]
        [Description("gigabyte(s)")]
        Gigabyte,
        [EnumMember]
        [Description("terabyte(s)")]
        Terabyte
    }
}

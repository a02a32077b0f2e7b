/*
 * Bit flags that can be combined: Jobs | Instances is 3, and all three together are 7. No member
 * stands for zero.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Manage.Shared.Enums
{
    [Flags]
    [DataContract]
    public enum SyncFlagsEnum
    {
        [EnumMember]
        Jobs = 1,
        [EnumMember]
        Instances = 2,
        [EnumMember]
        EmailConfiguration = 4,
    }
}

/*
 * Job states marked for data contract serialization, with every member included through
 * EnumMember.
 */
using System.Runtime.Serialization;

namespace SelsaRen.Manage.Shared.Enums
{
    [DataContract]
    public enum JobStatusEnum
    {
        [EnumMember]
        Idle,
        [EnumMember]
        Running,
        [EnumMember]
        Active
    }
}

/*
 * Holds an optional day count for filtering activities, where null means unset. It derives from
 * EncryptedSerializer, as Activity does.
 */
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using System.Runtime.Serialization;

namespace SelsaRen.Manage.Shared.Activities
{
    public class ActivityFilter : EncryptedSerializer<ActivityFilter>
    {
        [DataMember]
        public int? LastNDays { get; set; }
    }
}

/*
 * Carries a job's notification settings: the events to notify on, a threshold count, and email
 * addresses that each have a Checker flag. JobInfo reports only the checked addresses and shows
 * EventCount as the limit for the Dependent event.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.Shared.Info
{
    [DataContract]
    public class NotificationInfo
    {
        public NotificationInfo()
        {

        }

        #region Properties

        [DataMember(EmitDefaultValue = false)]
        public List<NotifyEvents> NotifyOn { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<EmailAddress> NotifyEmails { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int EventCount { get; set; }

        public NotificationInfo(List<NotifyEvents> notifyEvents, int eventCount, List < EmailAddress > notifyEmails)
        {
            NotifyOn = notifyEvents;
            NotifyEmails = notifyEmails;
            EventCount = eventCount;
        }
        #endregion Properties
    }

    public class EmailAddress
    {
        #region Properties
        public string Email { get; set; }

        public bool Checker { get; set; }
        #endregion Properties

    }
}

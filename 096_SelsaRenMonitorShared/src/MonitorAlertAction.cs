/*
 * Serializable settings for one action in an alert action profile: its order, enablement, text,
 * type and SNMP or email profile links. It also holds the email frequency and per-severity email
 * filters, and computes the next email send time.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public sealed class MonitorAlertAction : MonitorPoco<MonitorAlertAction>
    {
        private DateTimeOffset m_nextSendEmailTime;

        [DataMember, Updatable] public string ActionText { get; set; }
        [DataMember, Updatable] public AlertActionType ActionType { get; set; }
        [DataMember, Updatable] public bool Enabled { get; set; }
        [DataMember] public override Guid Id { get; set; }
        [DataMember, Updatable] public int OrderNumber { get; set; }
        [DataMember, Updatable] public Guid ProfileId { get; set; }
        [DataMember, Updatable] public Guid? SnmpSettingsId { get; set; }

        [DataMember, Updatable] public Guid? EmailProfileId { get; set; }
        [DataMember, Updatable] public EmailFrequencyType EmailFrequencyType { get; set; }
        [DataMember, Updatable] public int NumberOfMinutes { get; set; }
        [DataMember, Updatable] public DateTimeOffset LastEmailScheduledTime { get; set; }
        [DataMember, Updatable] public bool EmailHighAlerts { get; set; }
        [DataMember, Updatable] public bool EmailMediumAlerts { get; set; }
        [DataMember, Updatable] public bool EmailLowAlerts { get; set; }

        /// <summary>
        /// Recomputed on every read from the current clock, then stored in m_nextSendEmailTime
        /// before being returned.
        /// </summary>
        public DateTimeOffset NextSendEmailTime
        {
            get
            {
                m_nextSendEmailTime = CalculateNextSendEmailTime();
                return m_nextSendEmailTime;
            }
        }

        /// <summary>
        /// Only the NumberOfMinutes frequency yields a time; other types return
        /// DateTimeOffset.MinValue. If the last scheduled time plus the interval has already
        /// passed, the current time is returned. Example: last 10:00 with 15 minutes gives 10:20
        /// when now is 10:20, and 10:15 when now is 10:05.
        /// </summary>
        private DateTimeOffset CalculateNextSendEmailTime()
        {
            if (EmailFrequencyType == EmailFrequencyType.NumberOfMinutes)
            {
                var utcNow = DateTimeOffset.Now;

                if (LastEmailScheduledTime.AddMinutes(NumberOfMinutes) < utcNow)
                {
                    return utcNow;
                }
                else
                {
                    return LastEmailScheduledTime.AddMinutes(NumberOfMinutes);
                }
            }

            return DateTimeOffset.MinValue;
        }

        public static string TABLE_NAME = "SelsaRen.MonitorAlertActions";
    }
}

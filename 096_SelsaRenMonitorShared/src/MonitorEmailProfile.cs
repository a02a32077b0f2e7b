/*
 * Describes a named email recipient profile with To and Cc addresses, linked to its SMTP settings
 * by SmtpSettingsId, as a serializable data contract record.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public sealed class MonitorEmailProfile : MonitorPoco<MonitorEmailProfile>
    {
        [DataMember]
        public override Guid Id { get; set; }
        [DataMember]
        [Updatable]
        public string Name { get; set; }
        [DataMember]
        [Updatable]
        public string ToAddress { get; set; }
        [DataMember]
        [Updatable]
        public string CcAddress { get; set; }
        [DataMember]
        [Updatable]
        public Guid SmtpSettingsId { get; set; }
        /// <summary>
        /// Has no DataMember attribute, so this flag does not travel through the data contract
        /// serializer.
        /// </summary>
        public bool EmailAlertAction { get; set; }
        public MonitorEmailProfile()
        {
        }

        public static string TABLE_NAME = "SelsaRen.MonitorEmailProfiles";
    }
}

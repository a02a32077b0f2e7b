using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SelsaRen.Audit.Shared.Email;

namespace SelsaRen.Audit.Shared.Alerts
{
    [DataContract]
    public class AlertReportOptions : IExtensibleDataObject
    {
        public AlertReportOptions()
        {
            NotificationOptions = InformMe.ThroughGui;
        }

        #region Email

        [DataMember]
        [XmlIgnore]
        public string EmailBcc { get; set; }
        [DataMember]
        [XmlIgnore]
        public string EmailCc { get; set; }
        [DataMember]
        [XmlIgnore]
        public List<EmailRecipient> EmailRecipientList { get; set; }
        [DataMember]
        [XmlIgnore]
        public string EmailTo { get; set; }
        #endregion Email

        public ExtensionDataObject ExtensionData { get; set; }

        #region UI
        [DataMember]
        /// <summary>
        /// Where to inform admin about alert occurrance
        /// </summary>
        public InformMe NotificationOptions { get; set; }

        [DataMember]
        /// <summary>
        /// Severity of the alert
        /// </summary>
        public Severity Severity { get; set; }
        [DataMember]
        /// <summary>
        /// When activated, anticipates that alert description is unique among all reports
        /// </summary>
        public bool ShouldBeAggregated { get; set; }

        [DataMember]
        [Obsolete("Use Alert object Description property")]
        /// <summary>
        /// Alert description supplied by the user.
        /// </summary>
        public string Summary { get; set; }
        [DataMember]
        /// <summary>
        /// Indicates whether more than one report from this alert should be thrown until certain event occurs (i.e. alert is turned off)
        /// </summary>
        public bool ThrottleReports { get; set; }

        [DataMember]
        /// <summary>
        /// Alert description supplied by the user.
        /// </summary>
        public string UserSummary { get; set; }
        [DataMember]
        /// <summary>
        /// Alert title supplied by user.
        /// </summary>
        public string UserTitle { get; set; }
        #endregion UI

        /// <summary>
        /// Shallow copy: EmailRecipientList is shared between the clone and the original.
        /// </summary>
        public AlertReportOptions Clone()
        {
            return (AlertReportOptions)MemberwiseClone();
        }

        /// <summary>
        /// Null input yields empty To, Cc and Bcc strings rather than null.
        /// </summary>
        public void CreateEmailRecipientListForSending(List<EmailRecipient> emailRecipientsList)
        {
            EmailRecipientList = emailRecipientsList;

            // Semicolons become commas so every field uses one separator; duplicates are removed
            // only as whole entries, so "a;b" and "a,b" both collapse to "a,b" but "a" and "a,b"
            // stay separate.
            EmailTo = EmailRecipientList == null
                ? string.Empty
                : string.Join(", ", EmailRecipientList.Where(e => !string.IsNullOrEmpty(e.SendTo)).Select(p => p.SendTo.Replace(";", ",")).Distinct());

            EmailCc = EmailRecipientList == null
                ? string.Empty
                : string.Join(", ", EmailRecipientList.Where(e => !string.IsNullOrEmpty(e.SendCc)).Select(p => p.SendCc.Replace(";", ",")).Distinct());

            EmailBcc = EmailRecipientList == null
                ? string.Empty
                : string.Join(", ", EmailRecipientList.Where(e => !string.IsNullOrEmpty(e.SendBcc)).Select(p => p.SendBcc.Replace(";", ",")).Distinct());
        }

        /// <summary>
        /// Copies only delivery settings; severity, titles, summaries, Cc and Bcc are kept from
        /// this instance.
        /// </summary>
        public void UpdateSettings(AlertReportOptions reportOptions)
        {
            NotificationOptions = reportOptions.NotificationOptions;
            ShouldBeAggregated = reportOptions.ShouldBeAggregated;
            ThrottleReports = reportOptions.ThrottleReports;
            EmailTo = reportOptions.EmailTo;
        }
    }
}

/*
 * Bundles a measurement config with its alert action, email profile and SMTP settings. Unlike the
 * sibling records it has no DataContract, and each new instance gets a fresh Guid Id.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    public sealed class MonitorConfigData : MonitorPoco<MonitorConfigData>
    {
        public MonitorConfigData()
        {
            Id = Guid.NewGuid();
        }

        public override Guid Id { get; set; }

        public MonitorMeasurementConfig Config { get; set; }
        public MonitorAlertAction AlertAction { get; set; }
        public MonitorEmailProfile EmailProfile { get; set; }
        public MonitorSmtpSettings SmtpSettings { get; set; }
    }
}

// Stand-in for the vendor telemetry client (the *.Reactive assembly, not served): events are kept in
// an in-memory queue while transmission is on and opted in; nothing is sent, as there is no telemetry service here.
using System;
using System.Collections.Generic;

namespace Quest.Reactive
{
    public class ReactiveTelemetry
    {
        private static readonly Dictionary<Guid, ReactiveTelemetry> s_channels = new Dictionary<Guid, ReactiveTelemetry>();
        private readonly List<KeyValuePair<string, object[]>> m_queue = new List<KeyValuePair<string, object[]>>();
        private bool m_optIn;
        private bool m_transmit;

        public static ReactiveTelemetry Get(Guid telemetryId)
        {
            lock (s_channels)
            {
                ReactiveTelemetry channel;
                if (!s_channels.TryGetValue(telemetryId, out channel))
                {
                    channel = new ReactiveTelemetry();
                    s_channels.Add(telemetryId, channel);
                }
                return channel;
            }
        }


        public void SetOptInState(bool optIn) { m_optIn = optIn; }
        public void ActivateTransmitQueue() { m_transmit = true; }
        public void DeactivateTransmitQueue(bool flush) { m_transmit = false; if (flush) m_queue.Clear(); }

        public void Close(Guid telemetryId)
        {
            lock (s_channels)
            {
                s_channels.Remove(telemetryId);
            }
        }

        private Guid Enqueue(string name, params object[] data)
        {
            if (m_optIn && m_transmit)
            {
                m_queue.Add(new KeyValuePair<string, object[]>(name, data));
            }
            return Guid.NewGuid();
        }

        public void ConfigEvent(Guid subId, DateTime time, string configName, string value, string version, string tier, Dictionary<string, string> data) => Enqueue("Config", subId, time, configName, value, version, tier, data);
        public void DotNetExceptionEvent(Guid subId, DateTime time, Exception ex, string version, string tier, Dictionary<string, string> data) => Enqueue("Exception", subId, time, ex, version, tier, data);
        public void FeatureChangeEvent(Guid subId, DateTime time, string category, string feature, string from, string to, string version, string tier, Dictionary<string, string> data) => Enqueue("FeatureChange", subId, time, category, feature, from, to, version, tier, data);
        public void FeatureClickStreamEvent(Guid subId, DateTime time, string category, string feature, string version, string tier, Dictionary<string, string> data) => Enqueue("FeatureClick", subId, time, category, feature, version, tier, data);
        public Guid FeatureEnterEvent(Guid subId, DateTime time, string category, string feature, string version, string tier, Dictionary<string, string> data) => Enqueue("FeatureEnter", subId, time, category, feature, version, tier, data);
        public void FeatureExitEvent(Guid subId, Guid token, DateTime time, string category, string feature, string version, string tier, Dictionary<string, string> data) => Enqueue("FeatureExit", subId, token, time, category, feature, version, tier, data);
        public void InstallerCancelEvent(Guid subId, Guid start, string version, string tier, string page, Dictionary<string, string> data) => Enqueue("InstallerCancel", subId, start, version, tier, page, data);
        public void InstallerException(Guid subId, string version, string tier, string message, string description, Dictionary<string, string> data) => Enqueue("InstallerException", subId, version, tier, message, description, data);
        public void InstallerFailEvent(Guid subId, Guid start, string version, string tier, string code, string message, Dictionary<string, string> data) => Enqueue("InstallerFail", subId, start, version, tier, code, message, data);
        public Guid InstallerStartEvent(Guid subId, string version, string tier, Dictionary<string, string> data) => Enqueue("InstallerStart", subId, version, tier, data);
        public void InstallerSuccessEvent(Guid subId, Guid start, string version, string tier, Dictionary<string, string> data) => Enqueue("InstallerSuccess", subId, start, version, tier, data);
        public void SystemProfileEvent(Guid subId, DateTime time, string version, string tier, Dictionary<string, string> data) => Enqueue("SystemProfile", subId, time, version, tier, data);
        public void TargetSystemProfileEvent(Guid subId, DateTime time, string type, string name, string systemVersion, string version, string tier, Dictionary<string, string> data) => Enqueue("TargetSystemProfile", subId, time, type, name, systemVersion, version, tier, data);
        public void PerformanceEvent(Guid subId, DateTime time, string[] counters, string version, string tier, Dictionary<string, string> data) => Enqueue("Performance", subId, time, counters, version, tier, data);
        public Guid AppStartEvent(Guid subId, DateTime time, string version, string tier, Dictionary<string, string> data) => Enqueue("AppStart", subId, time, version, tier, data);
        public void AppStopEvent(Guid subId, Guid start, DateTime time, string version, string tier, Dictionary<string, string> data) => Enqueue("AppStop", subId, start, time, version, tier, data);
    }
}

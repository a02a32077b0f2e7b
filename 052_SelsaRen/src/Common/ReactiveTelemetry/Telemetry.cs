/*
 * Process-wide telemetry front end over Quest.Reactive.ReactiveTelemetry. Initialize stores the
 * tier and subscribes to opt-in changes. A Start overload or InstallerStart then gets the client,
 * activates its transmit queue and sends a start event and a system profile event. After that, the
 * event methods can be used. Stop or an installer end method sends the closing event, deactivates
 * the queue and closes the client. Each event carries the product sub-id, format version and
 * current tier, and a null additionalData becomes an empty dictionary. Event methods log their own
 * failures instead of throwing.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using Quest.Reactive;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;

namespace SelsaRen.Common.ReactiveTelemetry
{
    public class Telemetry
    {
        public const string CATEGORY_ACTIVATION = "Activation";

        /// <summary>
        /// The singleton is built on first access to Instance.
        /// </summary>
        private static readonly Lazy<Telemetry> s_instance = new Lazy<Telemetry>(() => new Telemetry());

        /// <summary>
        /// Get singleton instance of Telemetry
        /// </summary>
        public static Telemetry Instance => s_instance.Value;
        /// <summary>
        /// Set by Initialize and read whenever the opt-in option changes.
        /// </summary>
        private ITelemetryOptions m_options;
        /// <summary>
        /// Null until a start call gets the client. Once set, later start calls return at once, and
        /// it is not reset after Close.
        /// </summary>
        private Quest.Reactive.ReactiveTelemetry m_reactive;
        /// <summary>
        /// Returned by the start event and passed back on the stop or installer end events to pair
        /// them.
        /// </summary>
        private Guid m_startGuid;
        /// <summary>
        /// Maps each token from FeatureEnter to its category and feature names, so FeatureExit can
        /// send them. Being concurrent, it allows enter and exit on different threads.
        /// </summary>
        private ConcurrentDictionary<Guid, FeatureIdentifier> m_activeFeatures = new ConcurrentDictionary<Guid, FeatureIdentifier>();
        /// <summary>
        /// Sent with every event. Initialize and UpdateTier set it.
        /// </summary>
        private string m_tier;

        /// <summary>
        /// Log a config event
        /// </summary>
        public void Config(string configName, string value, Dictionary<string, string> additionalData = null)
        {
            if (additionalData == null)
            {
                additionalData = new Dictionary<string, string>();
            }

            try
            {
                // Here m_reactive is reached through ?., so before a start this call does nothing.
                m_reactive?.ConfigEvent(ProductInfo.Instance.TelemetrySubId, DateTime.UtcNow, configName, value, ProductInfo.Instance.FormatVersion, m_tier, additionalData);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Log an exceptions
        /// </summary>
        public void Exception(Exception ex, Dictionary<string, string> additionalData = null)
        {
            if (additionalData == null)
            {
                additionalData = new Dictionary<string, string>();
            }

            try
            {
                // There is no null check on m_reactive here. Before a start, the call throws
                // inside the try, the error is only logged, and the event is dropped. The same
                // applies to the other methods that call it directly.
                m_reactive.DotNetExceptionEvent(ProductInfo.Instance.TelemetrySubId, DateTime.UtcNow, ex, ProductInfo.Instance.FormatVersion, m_tier, additionalData);
            }
            catch(Exception ex2)
            {
                Logger.Exception(ex2);
            }
        }

        /// <summary>
        /// Log a feature change event
        /// </summary>
        public void FeatureChange(string categoryName, string featureName, string from, string to, Dictionary<string, string> additionalData = null)
        {
            if(additionalData == null)
            {
                additionalData = new Dictionary<string, string>();
            }

            try
            {
                m_reactive.FeatureChangeEvent(ProductInfo.Instance.TelemetrySubId, DateTime.UtcNow, categoryName, featureName, from, to, ProductInfo.Instance.FormatVersion, m_tier, additionalData);
            }
            catch (Exception ex2)
            {
                Logger.Exception(ex2);
            }
        }

        /// <summary>
        /// Log a feature click event
        /// </summary>
        public void FeatureClick(string categoryName, string featureName, Dictionary<string, string> additionalData = null)
        {
            if(additionalData == null)
            {
                additionalData = new Dictionary<string, string>();
            }

            try
            {
                m_reactive.FeatureClickStreamEvent(ProductInfo.Instance.TelemetrySubId, DateTime.UtcNow, categoryName, featureName, ProductInfo.Instance.FormatVersion, m_tier, additionalData);
            }
            catch (Exception ex2)
            {
                Logger.Exception(ex2);
            }
        }

        /// <summary>
        /// Log a begin feature event
        /// </summary>
        public Guid FeatureEnter(string categoryName, string featureName, Dictionary<string, string> additionalData = null)
        {
            if (additionalData == null)
            {
                additionalData = new Dictionary<string, string>();
            }

            try
            {
                // The client issues the token. Storing it lets FeatureExit recover the names.
                Guid featureToken = m_reactive.FeatureEnterEvent(ProductInfo.Instance.TelemetrySubId, DateTime.UtcNow, categoryName, featureName, ProductInfo.Instance.FormatVersion, m_tier, additionalData);

                m_activeFeatures[featureToken] = new FeatureIdentifier(categoryName, featureName);

                return featureToken;
            }
            catch (Exception ex2)
            {
                Logger.Exception(ex2);
                // Nothing was stored for Guid.Empty, so a later FeatureExit with it returns
                // without sending.
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Log an end feature event
        /// </summary>
        public void FeatureExit(Guid featureToken, Dictionary<string, string> additionalData = null)
        {
            // Unknown or already-exited tokens are ignored, so a second Dispose or exit sends
            // nothing. The entry is removed before sending, so a failed send is not retried.
            if(!m_activeFeatures.TryRemove(featureToken, out var feature))
            {
                return;
            }
            if (additionalData == null)
            {
                additionalData = new Dictionary<string, string>();
            }

            try
            {
                m_reactive.FeatureExitEvent(ProductInfo.Instance.TelemetrySubId, featureToken, DateTime.UtcNow, feature.CategoryName, feature.FeatureName, ProductInfo.Instance.FormatVersion, m_tier, additionalData);
            }
            catch (Exception ex2)
            {
                Logger.Exception(ex2);
            }
        }

        /// <summary>
        /// options must not be null, because it is subscribed to at once. Each call adds another
        /// handler subscription. If Initialize is skipped, Start cannot apply the opt-in state and
        /// only logs the error.
        /// </summary>
        public void Initialize(string tier, ITelemetryOptions options)
        {
            m_tier = tier;
            m_options = options;

            m_options.TelemetryOptionsChanged += options_TelemetryOptionsChanged;
        }

        /// <summary>
        /// Close the telemetry and log an installer cancel event
        /// </summary>
        public void InstallerCancel(string installerPage)
        {
            try
            {
                // The cancel event is sent before the queue is deactivated and the client closed.
                // Since m_reactive stays set afterwards, a later start call does nothing.
                m_reactive?.InstallerCancelEvent(ProductInfo.Instance.TelemetrySubId, m_startGuid, ProductInfo.Instance.FormatVersion, m_tier, installerPage, new Dictionary<string, string>());
                m_reactive?.DeactivateTransmitQueue(true);
                m_reactive?.Close(ProductInfo.Instance.TelemetryId);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Log an installer exceptions
        /// </summary>
        public void InstallerException(string exceptionMessage, string exceptionDescription, Dictionary<string, string> additionalData = null)
        {
            try
            {
                if (additionalData == null)
                {
                    additionalData = new Dictionary<string, string>();
                }

                m_reactive?.InstallerException(ProductInfo.Instance.TelemetrySubId, ProductInfo.Instance.FormatVersion, m_tier, exceptionMessage, exceptionDescription, additionalData);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Close the telemetry and log an installer fail event
        /// </summary>
        public void InstallerFail(string errorCode, string errorMessage)
        {
            try
            {
                // The same order as InstallerCancel: the fail event, then queue deactivation and
                // close.
                m_reactive?.InstallerFailEvent(ProductInfo.Instance.TelemetrySubId, m_startGuid, ProductInfo.Instance.FormatVersion, m_tier, errorCode, errorMessage, new Dictionary<string, string>());
                m_reactive?.DeactivateTransmitQueue(true);
                m_reactive?.Close(ProductInfo.Instance.TelemetryId);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Update the telemetry name of the tier
        /// </summary>
        public void UpdateTier(string state)
        {
            // This affects only events sent after the call.
            m_tier = state;
        }

        /// <summary>
        /// Open the telemetry and log an installer start event
        /// </summary>
        public void InstallerStart(Dictionary<string, string> additionalStartData = null)
        {
            // The client is shared with Start. Whichever start call runs first is the only one
            // that takes effect.
            if(m_reactive != null)
            {
                return;
            }

            try
            {
                m_reactive = Quest.Reactive.ReactiveTelemetry.Get(ProductInfo.Instance.TelemetryId);
                Dictionary<string, string> data = additionalStartData ?? new Dictionary<string, string>();

                // The installer forces opt-in on, whereas Start applies the user's option through
                // options_TelemetryOptionsChanged.
                m_reactive.SetOptInState(true);

                m_reactive.ActivateTransmitQueue();
                m_startGuid = m_reactive.InstallerStartEvent(ProductInfo.Instance.TelemetrySubId, ProductInfo.Instance.FormatVersion, m_tier, data);

                // The same dictionary is cleared and reused. A caller's additionalStartData is
                // emptied after the start event, and the profile event goes out with no extra
                // data.
                data.Clear();
                m_reactive.SystemProfileEvent(ProductInfo.Instance.TelemetrySubId, DateTime.UtcNow, ProductInfo.Instance.FormatVersion, m_tier, data);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Close the telemetry and log an installer successful event
        /// </summary>
        public void InstallerSuccess()
        {
            try
            {
                // The success event is sent first, then the queue is deactivated and the client
                // closed.
                m_reactive?.InstallerSuccessEvent(ProductInfo.Instance.TelemetrySubId, m_startGuid, ProductInfo.Instance.FormatVersion, m_tier, new Dictionary<string, string>());
                m_reactive?.DeactivateTransmitQueue(true);
                m_reactive?.Close(ProductInfo.Instance.TelemetryId);
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Log the target system profile event
        /// </summary>
        public void LogTargetSystem(string systemType, string systemName, string version, Dictionary<string, string> additionalData = null)
        {
            try
            {
                if (additionalData == null)
                {
                    additionalData = new Dictionary<string, string>();
                }

                m_reactive.TargetSystemProfileEvent(ProductInfo.Instance.TelemetrySubId, DateTime.UtcNow, systemType, systemName, version, ProductInfo.Instance.FormatVersion, m_tier, additionalData);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Log a performance event
        /// </summary>
        public void Perf(string[] counters, Dictionary<string, string> additionalData = null)
        {
            if (additionalData == null)
            {
                additionalData = new Dictionary<string, string>();
            }

            try
            {
                m_reactive.PerformanceEvent(ProductInfo.Instance.TelemetrySubId, DateTime.UtcNow, counters, ProductInfo.Instance.FormatVersion, m_tier, additionalData);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Open the telemetry and log an app start event
        /// </summary>
        public void Start(bool isCli = false)
        {
            // Empty host strings keep the Host entries out of the profile data.
            Start(isCli, "", "");
        }

        /// <summary>
        /// Open the telemetry and log an app start event for the host
        /// </summary>
        public void Start(string addinHost, string addinVersion)
        {
            Start(false, addinHost, addinVersion);
        }

        /// <summary>
        /// Open the telemetry and log an app start event with the additional start event data
        /// </summary>
        public void Start(Dictionary<string, string> additionalStartData)
        {
            Start(false, "", "", additionalStartData);
        }

        /// <summary>
        /// Close the telemetry and log the stop event
        /// </summary>
        public void Stop()
        {
            try
            {
                m_reactive?.AppStopEvent(ProductInfo.Instance.TelemetrySubId, m_startGuid, DateTime.UtcNow, ProductInfo.Instance.FormatVersion, m_tier, new Dictionary<string, string>());
                m_reactive?.DeactivateTransmitQueue(true);
                m_reactive?.Close(ProductInfo.Instance.TelemetryId);
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        #region Private methods

        /// <summary>
        /// Immutable pair of names kept for each active feature token.
        /// </summary>
        private class FeatureIdentifier
        {
            public FeatureIdentifier(string categoryName, string featureName)
            {
                CategoryName = categoryName;
                FeatureName = featureName;
            }

            public string CategoryName { get; }

            public string FeatureName { get; }
        }

        /// <summary>
        /// Event that is fired when the user changes the telemetry opt-in setting
        /// </summary>
        private void options_TelemetryOptionsChanged()
        {
            try
            {
                // Applies the user's current opt-in choice. Before a start, m_reactive is null and
                // nothing happens.
                m_reactive?.SetOptInState(m_options.TelemetryOn);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Open the telemetry and log an app start event for the host
        /// </summary>
        private void Start(bool isCli, string addinHost, string addinVersion, Dictionary<string, string> additionalStartData = null)
        {
            if(m_reactive != null)
            {
                return;
            }

            try
            {
                // Once this is assigned, a failure in any later step still leaves m_reactive set,
                // so calling Start again returns early.
                m_reactive = Quest.Reactive.ReactiveTelemetry.Get(ProductInfo.Instance.TelemetryId);
                Dictionary<string, string> data = additionalStartData ?? new Dictionary<string, string>();

                if (isCli)
                {
                    // CLI runs are marked, and the name found through GetParent().GetParent() on
                    // the current process is added. Any failure there is swallowed so the start
                    // event still goes out.
                    data["CLI"] = "True";

                    try
                    {
                        data["ParentProcess"] = (Process.GetCurrentProcess()).GetParent().GetParent().ProcessName;
                    }
                    catch
                    {

                    }
                }

                // Opt-in is applied before the queue is activated and the first event is sent.
                options_TelemetryOptionsChanged();

                m_reactive.ActivateTransmitQueue();
                m_startGuid = m_reactive.AppStartEvent(ProductInfo.Instance.TelemetrySubId, DateTime.UtcNow, ProductInfo.Instance.FormatVersion, m_tier, data);

                // Clearing the shared dictionary empties a caller's additionalStartData, so only
                // the Host entries go with the profile event.
                data.Clear();
                // An empty host or version leaves its key out, so the parameterless Start sends a
                // profile with no extra data.
                if(!string.IsNullOrEmpty(addinHost))
                {
                    data["Host"] = addinHost;
                }
                if (!string.IsNullOrEmpty(addinVersion))
                {
                    data["Host version"] = addinVersion;
                }
                m_reactive.SystemProfileEvent(ProductInfo.Instance.TelemetrySubId, DateTime.UtcNow, ProductInfo.Instance.FormatVersion, m_tier, data);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        #endregion
    }
}

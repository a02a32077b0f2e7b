/*
 * Reads one numeric performance counter over a WMI connection per poll and wraps it in a result
 * with the time it was read. TakeMeasurment builds the connection lazily through
 * CreateWmiConnection and keeps it in m_conn for later polls. Any read failure, and any call to
 * Update, sets it back to null so the next poll reconnects. The counter category comes from
 * MeasurmentDesc.Tag and the counter from MeasurmentDesc.Name. The instance is the device name, or
 * "_Total", falling back to an empty instance for non-device sources.
 */
using System;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Core.Sources;
using SelsaRen.Monitor.Core.Wmi;

namespace SelsaRen.Monitor.Core.Measurements
{
    public class PerformanceMeasurement : MeasurementBase
    {
        /// <summary>
        /// Cached counter connection; null means the next poll must create one.
        /// </summary>
        private WmiConnection m_conn;
        /// <summary>
        /// Set when creating the connection throws outside the per-instance attempt.
        /// </summary>
        private bool m_connUnavailable;
        /// <summary>
        /// When false, TakeMeasurment returns null on every poll and connection errors are not
        /// logged.
        /// </summary>
        private bool m_ntAuthentication;

        public PerformanceMeasurement(MeasurementConfig config, bool ntAuth)
            : base(config)
        {
            m_conn = null;
            m_ntAuthentication = ntAuth;
        }

        /// <summary>
        /// Applies the new settings through the base class, then drops the connection so the next
        /// poll rebuilds it from the updated config.
        /// </summary>
        public override void Update(MeasurementBase measurement)
        {
            base.Update(measurement);
            m_conn = null;
        }

        protected override ResultBase TakeMeasurment()
        {
            if (!m_ntAuthentication || !IsMeasurementAvailable || (m_connUnavailable && !m_ntAuthentication))
                return null;
            try
            {
                if (!CreateWmiConnection())
                {
                    return null;
                }

                // The timestamp is taken before the read, so it marks when the value was
                // requested.
                DateTimeOffset measuredAt = DateTimeOffset.Now;
                double value = Convert.ToDouble(m_conn.NextValue());
                return CreateResult(value, measuredAt);
            }
            catch (Exception )
            {
                // Discarding the connection makes the next poll create a fresh one instead of
                // reusing a failed one.
                m_conn = null;
                return null;
            }
        }

        private bool CreateWmiConnection()
        {
            if (m_conn != null)
                return true;

            string category = String.Empty;
            string counter = String.Empty;
            string instance = String.Empty;

            try
            {
                category = Config.MeasurmentDesc.Tag;
                counter = Config.MeasurmentDesc.Name;
                // Device sources read their own named instance; every other source type starts
                // with the "_Total" instance.
                instance = Config.Source.Type == SourceType.Device ? Config.Source.Name : "_Total";

                try 
                {
                    m_conn = new WmiConnection(Config.Source.ConnectionParams as WmiConnectionParams, category, counter, instance);
                    // The first NextValue call checks that the connection works; if it throws,
                    // m_conn is cleared and the fallback below decides what happens.
                    m_conn.NextValue();
                }
                catch
                {
                    m_conn = null; 
                }

                // Devices get no fallback, so this returns false without setting
                // m_connUnavailable.
                if (m_conn == null && Config.Source.Type == SourceType.Device)
                {
                    return false;
                }
                // Retries with an empty instance; an exception here goes to the outer catch.
                if (m_conn == null && Config.Source.Type != SourceType.Device)
                {
                    instance = String.Empty;
                    m_conn = new WmiConnection(Config.Source.ConnectionParams as WmiConnectionParams, category, counter, instance);
                    m_conn.NextValue();
                }

                return true;
            }
            catch (Exception e)
            {
                if (m_ntAuthentication)
                {
                    Logger.Error("Error appeared for measurement category {0}, counter {1}, and instance: {2}", category, counter, instance);
                    Logger.Exception(e);
                }

                m_connUnavailable = true;
                return false;
            }
        }
    }
}

/*
 * Disposable scope that sends a feature enter event through Telemetry on construction and the
 * matching exit event on Dispose. Data given to AddData is merged, with later keys overwriting
 * earlier ones, and sent with the exit event. Dispose sends it at most once.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ReactiveTelemetry
{
    public class FeatureSensor : IDisposable
    {
        private bool m_disposed;
        private Guid m_token;
        private Dictionary<string, string> m_additionalData = new Dictionary<string, string>();

        public FeatureSensor(string categoryName, string featureName, Dictionary<string, string> additionalData = null)
        {
            m_token = Telemetry.Instance.FeatureEnter(categoryName, featureName, additionalData);
        }

        public void Dispose()
        {
            if (m_disposed)
            {
                return;
            }

            Telemetry.Instance.FeatureExit(m_token, m_additionalData);

            m_disposed = true;
        }

        public void AddData(Dictionary<string, string> additionalData)
        {
            foreach (var pair in additionalData)
            {
                m_additionalData[pair.Key] = pair.Value;
            }
        }
    }
}

using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ReactiveTelemetry
{
	/// <summary>
	/// Scope guard for a feature: the constructor sends the enter event and Dispose sends the exit
	/// event with data gathered through AddData.
	/// </summary>
	public class FeatureSensor : IDisposable
	{
		#region private fields

		/// <summary>
		/// Token identifying the feature enter event, to be used when an 
		/// exit event is triggered
		/// </summary>
		private readonly Guid m_token;

		/// <summary>
		/// Flag indicating whether the feature sensor has already been disposed
		/// </summary>
		private bool m_disposed;

		/// <summary>
		/// Additional data about the feature
		/// </summary>
		private readonly Dictionary<string, string> m_additionalData = new Dictionary<string, string>();

		#endregion

		public FeatureSensor(string categoryName, string featureName, Dictionary<string, string> additionalData = null)
		{
			m_token = Telemetry.Instance.FeatureEnter(categoryName, featureName, additionalData);
		}

		public void Dispose()
		{
			if(m_disposed)
			{
				// A second Dispose sends nothing.
				return;
			}

			Telemetry.Instance.FeatureExit(m_token, m_additionalData);

			m_disposed = true;
		}

		public void AddData(Dictionary<string, string> additionalData)
		{
			// Later values replace earlier ones under the same key; a null dictionary throws.
			foreach (var data in additionalData)
			{
				m_additionalData[data.Key] = data.Value;
			}
		}
	}
}

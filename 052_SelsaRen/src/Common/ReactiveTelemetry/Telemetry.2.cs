/*
 * Process-wide wrapper that sends usage, configuration, exception and performance events to the
 * Quest.Reactive telemetry client. Each event is stamped with the product sub id, UTC time, format
 * version and current tier. Start creates the client once, applies the opt-in state taken from the
 * options given to Initialize, opens the transmit queue and sends the start and profile events.
 * Every sender replaces null extra data with an empty dictionary and logs rather than throws, so
 * calls made before Start end as logged failures. Feature enter and exit are paired through a
 * token table.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SelsaRen.Common.Misc;
using Quest.Reactive;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.ReactiveTelemetry
{
	public class Telemetry
	{
		public const string CATEGORY_ACTIVATION = "Activation";

		/// <summary>
		/// Tokens from FeatureEnter map to their category and feature so that FeatureExit can
		/// report the same pair from the token alone.
		/// </summary>
		private readonly ConcurrentDictionary<Guid, FeatureIdentifier> m_activeFeatures = new ConcurrentDictionary<Guid, FeatureIdentifier>();
		/// <summary>
		/// Lazy in its default mode builds the single instance thread-safely on first use.
		/// </summary>
		private static readonly Lazy<Telemetry> s_instance = new Lazy<Telemetry>(() => new Telemetry());
		public static Telemetry Instance => s_instance.Value;

		private ITelemetryOptions m_options;
		private Quest.Reactive.ReactiveTelemetry m_reactive;
		private DateTime m_startTime;
		/// <summary>
		/// The tier is read on every event and may be changed at any time through UpdateTier.
		/// </summary>
		private string m_tier;

		public void Config(string configName, string value, Dictionary<string, string> additionalData = null)
		{
			if (additionalData == null)
			{
				additionalData = new Dictionary<string, string>();
			}

			try
			{
				m_reactive.ConfigEvent(
					ProductInfo.Instance.TelemetrySubId,
					DateTime.UtcNow,
					configName,
					value,
					ProductInfo.Instance.FormatVersion,
					m_tier,
					additionalData);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public void Exception(Exception ex, Dictionary<string, string> additionalData = null)
		{
			if (additionalData == null)
			{
				additionalData = new Dictionary<string, string>();
			}

			try
			{
				m_reactive.DotNetExceptionEvent(
					ProductInfo.Instance.TelemetrySubId,
					DateTime.UtcNow,
					ex,
					ProductInfo.Instance.FormatVersion,
					m_tier,
					additionalData);
			}
			catch (Exception exception)
			{
				Logger.Exception(exception);
			}
		}

		public void FeatureChange(string categoryName, string featureName, string from, string to, Dictionary<string, string> additionalData = null)
		{
			if (additionalData == null)
			{
				additionalData = new Dictionary<string, string>();
			}

			try
			{
				m_reactive.FeatureChangeEvent(
					ProductInfo.Instance.TelemetrySubId,
					DateTime.UtcNow,
					categoryName,
					featureName,
					from,
					to,
					ProductInfo.Instance.FormatVersion,
					m_tier,
					additionalData);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public void FeatureClick(string categoryName, string featureName, Dictionary<string, string> additionalData = null)
		{
			if (additionalData == null)
			{
				additionalData = new Dictionary<string, string>();
			}

			try
			{
				m_reactive
					.FeatureClickStreamEvent(
					ProductInfo.Instance.TelemetrySubId,
					DateTime.UtcNow,
					categoryName,
					featureName,
					ProductInfo.Instance.FormatVersion,
					m_tier,
					additionalData);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public Guid FeatureEnter(string categoryName, string featureName, Dictionary<string, string> additionalData = null)
		{
			if (additionalData == null)
			{
				additionalData = new Dictionary<string, string>();
			}

			try
			{
				var token = m_reactive.FeatureEnterEvent(
					ProductInfo.Instance.TelemetrySubId,
					DateTime.UtcNow,
					categoryName,
					featureName,
					ProductInfo.Instance.FormatVersion,
					m_tier,
					additionalData);
				// The token is recorded only after the event call succeeds. On failure Guid.Empty
				// is returned and not recorded, so a later exit with it is ignored.
				m_activeFeatures[token] = new FeatureIdentifier(categoryName, featureName);
				return token;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return default(Guid);
			}
		}

		public void FeatureExit(Guid featureToken, Dictionary<string, string> additionalData = null)
		{
			FeatureIdentifier feature;
			// TryRemove lets each token be exited once; a repeated or unknown token sends nothing.
			if (!m_activeFeatures.TryRemove(featureToken, out feature))
			{
				return;
			}

			if (additionalData == null)
			{
				additionalData = new Dictionary<string, string>();
			}

			try
			{
				m_reactive.FeatureExitEvent(
					ProductInfo.Instance.TelemetrySubId,
					 featureToken,
					DateTime.UtcNow,
					feature.CategoryName,
					feature.FeatureName,
					ProductInfo.Instance.FormatVersion,
					m_tier,
					additionalData);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public void Initialize(string tier, ITelemetryOptions options)
		{
			m_tier = tier;
			m_options = options;
			// Opt-in changes raised by the options are pushed to the client whenever it exists.
			m_options.TelemetryOptionsChanged += options_TelemetryOptionsChanged;
		}

		public void LogTargetSystem(string systemType, string systemName, string version, Dictionary<string, string> additionalData = null)
		{
			try
			{
				if (additionalData == null)
				{
					additionalData = new Dictionary<string, string>();
				}

				m_reactive.TargetSystemProfileEvent(
					ProductInfo.Instance.TelemetrySubId,
					DateTime.UtcNow,
					systemType,
					systemName,
					version,
					ProductInfo.Instance.FormatVersion,
					m_tier,
					additionalData);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}
		public void Perf(string[] counters, Dictionary<string, string> additionalData = null)
		{
			if (additionalData == null)
			{
				additionalData = new Dictionary<string, string>();
			}

			try
			{
				m_reactive.PerformanceEvent(
					ProductInfo.Instance.TelemetrySubId,
					DateTime.UtcNow,
					counters,
					ProductInfo.Instance.FormatVersion,
					m_tier,
					additionalData);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public void Start(bool isCli = false)
		{
			// Empty host strings add no Host entries to the system profile event.
			Start(isCli, "", "");
		}
		public void Start(string addinHost, string addinVersion)
		{
			Start(false, addinHost, addinVersion);
		}

		public void Start(Dictionary<string,string> additionalStartData)
		{
			Start(false, "", "", additionalStartData);
		}

		public void Stop()
		{
			try
			{
				// Both times are local, so this is the wall-clock time since Start, for example
				// 01:30:00 after ninety minutes.
				var runnungTime = DateTime.Now - m_startTime;
				Config("RunningTime", runnungTime.ToString());
				// The null-conditional calls skip the client when Start never created it; the
				// Config call above then fails inside its own handler and is logged.
				m_reactive?.AppStopEvent(ProductInfo.Instance.TelemetrySubId, DateTime.UtcNow, ProductInfo.Instance.FormatVersion, m_tier, new Dictionary<string, string>());
				m_reactive?.DeactivateTransmitQueue(true);
				m_reactive?.Close(ProductInfo.Instance.TelemetryId);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public void UpdateTier(string state)
		{
			m_tier = state;
		}

		private void options_TelemetryOptionsChanged()
		{
			try
			{
				m_reactive?.SetOptInState(m_options.TelemetryOn);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		private void Start(bool isCli, string addinHost, string addinVersion, Dictionary<string, string> additionalStartData = null)
		{
			// Once the client is set, later calls of any Start overload return here; if Get
			// throws, the client stays null and a later Start tries again.
			if (m_reactive != null)
			{
				return;
			}
			m_startTime = DateTime.Now;
			try
			{
				m_reactive = Quest.Reactive.ReactiveTelemetry.Get(ProductInfo.Instance.TelemetryId);

				var additionalData = new Dictionary<string, string>();

				if(isCli)
				{
					additionalData["CLI"] = "True";
					try
					{
						// CLI runs also send the process name reached by calling GetParent twice.
						// A failure to read it is ignored so that the CLI flag is still sent.
						additionalData["ParentProcess"] = Process.GetCurrentProcess().GetParent().GetParent().ProcessName;
					}
					catch
					{
					}
				}

				if (additionalStartData != null)
				{
					foreach (var data in additionalStartData)
					{
						// Caller entries override the CLI keys when the names clash.
						additionalData[data.Key] = data.Value;
					}
				}
				// The opt-in state is applied before the queue is activated; without options from
				// Initialize this step logs an exception and Start carries on.
				options_TelemetryOptionsChanged(); //update opt-in state
				m_reactive.ActivateTransmitQueue();

				m_reactive.AppStartEvent(ProductInfo.Instance.TelemetrySubId, DateTime.UtcNow, ProductInfo.Instance.FormatVersion, m_tier, additionalData);

				// The dictionary is reused, so the system profile carries only the host entries.
				additionalData.Clear();
				if (string.IsNullOrEmpty(addinHost) == false)
				{
					additionalData["Host"] = addinHost;
				}
				if (string.IsNullOrEmpty(addinVersion) == false)
				{
					additionalData["Host version"] = addinVersion;
				}

				m_reactive.SystemProfileEvent(ProductInfo.Instance.TelemetrySubId, DateTime.UtcNow, ProductInfo.Instance.FormatVersion, m_tier, additionalData);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		/// <summary>
		/// Holds the category and feature name of an entered feature until its exit.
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
	}
}

using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.Alerts;
using SelsaRen.Manage.Shared.Classes;

namespace SelsaRen.Manage.Agent.Classes
{
	/// <summary>
	/// Alert manager for the agent.
	/// </summary>
	public class AlertManager
	{
		private static readonly Lazy<AlertManager> s_instance = new Lazy<AlertManager>(() => new AlertManager());
		private System.Timers.Timer m_timer;
		private ConcurrentQueue<Alert> m_alerts = new ConcurrentQueue<Alert>();
		private object m_lock = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="AlertManager" /> class.
		/// </summary>
		private AlertManager()
		{
		}

		/// <summary>
		/// Gets the alerts path.
		/// </summary>
		/// <value>The alerts path.</value>
		private string AlertsPath
		{
			get
			{
				return Path.Combine(Utils.AgentFolder, "alerts.dat");
			}
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static AlertManager Instance
		{
			get { return s_instance.Value; }
		}

		/// <summary>
		/// Notifies the attached listeners that there is a new alert.
		/// </summary>
		/// <param name="alert">The new alert.</param>
		public async void RaiseAlert(Alert alert)
		{
			await Task.Factory.StartNew(() =>
			{
				try
				{
					MainManager.Instance.CentralRepository.AddAlert(alert);
				}
				catch (Exception)
				{
					m_alerts.Enqueue(alert);

					SaveAlerts();
				}
			});
		}

		/// <summary>
		/// Synchronizes this instance.
		/// </summary>
		public void Sync()
		{
			LoadAlerts();
			SetupAlertTimer();
		}

		/// <summary>
		/// Loads the alerts.
		/// </summary>
		private void LoadAlerts()
		{
			try
			{
				if (File.Exists(AlertsPath))
				{
					m_alerts = new ConcurrentQueue<Alert>(GenericDataContractSerializer.DeserializeEncrypted<Alert>(AlertsPath));
				}
			}
			catch (Exception exc)
			{
				Logger.Exception(exc);
			}
		}

		/// <summary>
		/// Raises all pending alerts.
		/// </summary>
		private void RaiseAllPendingAlerts()
		{
			if (m_alerts.IsEmpty)
			{
				return;
			}

			while (m_alerts.IsEmpty == false)
			{
				try
				{
					Alert alert;
					if (m_alerts.TryPeek(out alert))
					{
						MainManager.Instance.CentralRepository.AddAlert(alert);
						m_alerts.TryDequeue(out alert);
					}

					SaveAlerts();
				}
				catch (Exception exc)
				{
					Logger.Exception(exc);
					break;
				}
			}
		}

		/// <summary>
		/// Saves the alerts that are pending for upload.
		/// </summary>
		private void SaveAlerts()
		{
			try
			{
				lock (m_lock)
				{
					if (m_alerts.IsEmpty == false)
					{
						GenericDataContractSerializer.SerializeEncrypted(m_alerts, AlertsPath);
					}
					else
					{
						if (File.Exists(AlertsPath))
						{
							File.Delete(AlertsPath);
						}
					}
				}
			}
			catch (Exception exc)
			{
				Logger.Exception(exc);
			}
		}

		/// <summary>
		/// Setup the alerts timer.
		/// </summary>
		private void SetupAlertTimer()
		{
			if(m_timer != null)
			{
				m_timer.Stop();
			}

			m_timer = new System.Timers.Timer();
			m_timer.AutoReset = true;

			m_timer.Interval = TimeSpan.FromSeconds(30).TotalMilliseconds;
			m_timer.Elapsed += (c, e) =>
				{
					RaiseAllPendingAlerts();
				};

			m_timer.Start();
		}
	}
}

/*
 * Acts as the single shared gateway that sends request messages to the central service and returns
 * its replies. The first SendMessage builds the underlying ClientCommunicationManager, using
 * CentralConfig.Instance for the address. It is rebuilt only when InitializeConnection is called
 * with true, and its connection results are forwarded through OnCentralConnect. The helper methods
 * wrap specific requests and, after logging, turn failed replies into null or false.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Communication;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.UI.Shared.Classes
{
	public class Communication
	{
		/// <summary>
		/// Thirty seconds; every request shown here passes this value.
		/// </summary>
		public const int SEND_TIMEOUT = 30000; //ms

		static readonly Lazy<Communication> m_instance = new Lazy<Communication>(() => new Communication());
		private Communication()
		{
		}
		public static Communication Instance
		{
			get
			{
				return m_instance.Value;
			}
		}

		ClientCommunicationManager CommunicationManager { get; set; }
		public event Action<bool> OnCentralConnect;
		public List<ConfigurationInfo> GetConfigurations()
		{
			var response = SendMessage(
				new CommRequestConfigurationMessage(),
				SEND_TIMEOUT);
			if (response.Success)
			{
				return new List<ConfigurationInfo>(response.Message.Configurations);
			}
			// Null, not an empty list, signals a failed request, so callers must check for it.
			return null;
		}

		/// <summary>
		/// With reinitialize false an existing manager is reused. With true a new one is built from
		/// the current CentralConfig, for use after the address changes; the old manager is stopped
		/// and no longer reports its connection.
		/// </summary>
		public void InitializeConnection(bool reinitialize)
		{
			if (!reinitialize && CommunicationManager != null)
				return;

			if (CommunicationManager != null)
			{
				// Unhooked before stopping so the old manager's connection result is no longer
				// raised as OnCentralConnect.
				CommunicationManager.OnConnection -= CommunicationManager_OnStart;
				StopCommunication();
			}
			CommunicationManager = new ClientCommunicationManager(
				new ManagerCommunicatonId(Environment.MachineName),
				new CentralCommunicationId(CentralConfig.Instance.CentralHostName, CentralConfig.Instance.CentralPort));
			CommunicationManager.OnConnection += CommunicationManager_OnStart;
			CommunicationManager.Start();
		}

		public ReplyMessage<TMessage> SendMessage<TMessage>(TMessage message, int timeoutMiliseconds = SEND_TIMEOUT) where TMessage : CommMessageBase
		{
			// Builds the manager on first use; later calls keep the existing one.
			InitializeConnection(false);
			var response = CommunicationManager.SendMessage(message, timeoutMiliseconds);
			if (!response.Success)
			{
				Logger.Error("Sending message failed: {0} - {1}", message.MessageShortInfo, response.FailureReason);
			}
			return response;
		}

		public void StopCommunication()
		{
			try
			{
				// Null when no connection was ever built, so stopping is then a no-op; stop errors
				// are logged rather than thrown.
				CommunicationManager?.Stop();
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public bool UpdateConfiguration(ConfigurationInfo configInfo)
		{
			var response = SendMessage(
				new CommUpdateConfigurationMessage
				{
					Configuration = configInfo.Config,
					InstanceId = configInfo.SessionInfo,
					Username = Environment.UserDomainName + "\\" + Environment.UserName
				},
				SEND_TIMEOUT);
			if (!response.Success)
			{
				Logger.Warning("Failed to save configuration on server. Error: {0}", response.FailureReason);
			}
			return response.Success;
		}

		void CommunicationManager_OnStart(bool success)
		{
			OnCentralConnect?.Invoke(success);
		}
	}
}

/*
 * Hosts a duplex WCF service over net.tcp and keeps a table of client callback channels keyed by
 * communication id, so the server can push messages to clients and wait for their replies. Clients
 * get into the table by calling Ping or SubscribeClient, which store the caller's current callback
 * channel. SendMessage finds the channel, waiting for it if needed, tags the message with a new
 * Guid and wait handle, and blocks until RecieveMessage matches the reply or the timeout runs out.
 * Messages sent by clients arrive through ServerProcessMessage, are raised on a worker task via
 * MessageReceived, and the handler's response is pushed back on that client's callback.
 * StartInternal must succeed before any client can connect; m_sync guards the host and the
 * callback table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Shared.Communication;
using System.ServiceModel;
using SelsaRen.Comply.Shared.Helpers;
using System.ServiceModel.Description;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading.Tasks;
using SelsaRen.Comply.Shared.Messages;
using System.Threading;
using SelsaRen.Common.Logging;


namespace SelsaRen.Comply.Shared
{
	/// <summary>
	/// Single instance mode means every client shares this object and its callback table; Multiple
	/// concurrency lets service calls run in parallel, which is why the shared state is locked.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = Int32.MaxValue, ConcurrencyMode = ConcurrencyMode.Multiple)]
	public class ServerCommunicationManager : BaseCommunicationManager, IService
	{
		private ServiceHost m_selfHost;
		/// <summary>
		/// Each id maps to the channel from that client's latest Ping or SubscribeClient, and a
		/// later registration under the same id replaces the earlier one.
		/// </summary>
		internal Dictionary<CommunicationId, IClientCallback> m_clientCallbacks = new Dictionary<CommunicationId, IClientCallback>();
		private object m_sync = new object();
	

		public ServerCommunicationManager(CentralCommunicationId id)
		{
			Id = id;
		}

		public event EventHandler<EventArgs<IdMessage>> ClientConnected;

		public event EventHandler<EventArgs> CommunicationClosed;

		public event EventHandler<EventArgs> CommunicationOpened;

		public event EventHandler<EventArgs<Exception>> ExceptionOccured;

		public override event EventHandler<SendMessageEventArgs> MessageReceived;

		public override bool Connected
		{
			get
			{
				lock (m_sync)
				{
					// A host that is still Opening also counts as connected.
					return (m_selfHost != null && (m_selfHost.State == CommunicationState.Opened || m_selfHost.State == CommunicationState.Opening));
				}
			}
		}

		public CentralCommunicationId Id { get; private set; }

		/// <summary>
		/// Requests awaiting a reply, keyed by the MessageId that SendMessage assigns;
		/// RecieveMessage looks replies up here.
		/// </summary>
		ConcurrentDictionary<Guid, CommMessageBase> m_syncMessages = new ConcurrentDictionary<Guid, CommMessageBase>();
	
		public ReplyMessage<T> SendMessage<T>(T message, InstanceName fullInstanceName, int timeout = 30000) where T : CommMessageBase
		{
			return SendMessage<T>(message, fullInstanceName.ToCommunicationId(), timeout);
		}


		/// <summary>
		/// Blocks the calling thread. One timeout budget covers both steps: with 30000 ms, if
		/// finding the client takes 2000 ms, about 28000 ms remain for the reply.
		/// </summary>
		public ReplyMessage<T> SendMessage<T>(T message, CommunicationId id, int timeoutMiliseconds = 30000)  where T : CommMessageBase
		{
			IClientCallback callback = GetClientWithTimeout(id, ref timeoutMiliseconds);
			if (callback == null)
			{
				return ReplyMessage<T>.Failure(MiscFormatting.With("Cannot send message of type '{0}' to remote server because it's unavailable: CommunicationId({1}, {2}).", typeof(T).Name, id.ServerName, id.Id));
			}

			CommMessageBase val;
			try
			{
				message.MessageId = Guid.NewGuid();
				message.Event = new ManualResetEvent(false);
				// The message is registered before it is sent, so even a very fast reply finds its
				// entry.
				m_syncMessages[message.MessageId] = message;
		
				LogHelper.Trace("Started sending message: {0}", message.MessageShortInfo);
				callback.ClientProcessMessage(message);
				if (!message.Event.WaitOne(timeoutMiliseconds))
				{
					LogHelper.Debug("Finished sending message: {0} - timeout ({1} ms) expired", message.MessageShortInfo, timeoutMiliseconds);
					// On timeout a failure reply is stored instead. A reply that arrives after the
					// entry is removed is only logged by RecieveMessage.
					message.ReplyMessage = ReplyMessage<CommMessageBase>.Failure(MiscFormatting.With("Message of type {0} timeouted", typeof(T)));
				}

				m_syncMessages.TryRemove(message.MessageId, out val);
			}
			catch (Exception ex)
			{
				LogHelper.Debug(ex.ToString());
				message.ReplyMessage = ReplyMessage<CommMessageBase>.Failure(MiscFormatting.With("Error sending message of type {0}.", typeof(T).Name), ex);
			}
	
			LogHelper.Trace("Finished sending message: {0}. Success {1}", message.MessageShortInfo, message.ReplyMessage.Success);
			return message.ReplyMessage.ConvertToGeneric<T>();
		}

		/// <summary>
		/// A cached channel that is no longer Opened is dropped. The method then polls every 500 ms
		/// for a new registration, and the ref timeout is reduced by the time spent waiting.
		/// </summary>
		private IClientCallback GetClientWithTimeout(CommunicationId id, ref int timeout)
		{
			IClientCallback client = null;
	
			lock (m_sync)
			{
				if (m_clientCallbacks.TryGetValue(id, out client))
				{
					if (client.State != CommunicationState.Opened)
					{
						m_clientCallbacks.Remove(id);
					}
					else
					{
						return client;
					}
				}
			}

			int timeoutRemaining = timeout;
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			while (true)
			{
				lock (m_sync)
				{
					// Unlike the first lookup, this loop does not check the channel's State.
					if (m_clientCallbacks.TryGetValue(id, out client))
					{
						break;
					}
				}
				// The check happens only after each sleep, so the wait can run past the timeout by
				// up to one interval. For example, with 1200 ms the checks fall near 0, 500, 1000
				// and 1500 ms.
				if (stopwatch.ElapsedMilliseconds > timeoutRemaining)
				{
					break;
				}
				else
				{
					int delay = 500;
					Thread.Sleep(delay);
				}
			}
			stopwatch.Stop();
			timeout -= (int) stopwatch.ElapsedMilliseconds;
			if (client == null)
			{
				LogHelper.Log("Client {0} is not found in server client callbacks", id);
			}

			return client;
		}

		/// <summary>
		/// A failure to close one callback is ignored so the rest still close. A failure to close
		/// the host is also swallowed, and the closed event is raised either way.
		/// </summary>
		public override void StopInternal()
		{
			lock (m_sync)
			{
				try
				{
					foreach (IClientCallback cb in m_clientCallbacks.Values)
					{
						try
						{
							cb.Close();
						}
						catch
						{
						}
					}

					m_selfHost.Close();
				}
				catch
				{
			
				}
				OnCommunicationClosed();
			}
		}

		protected virtual void OnCommunicationClosed()
		{
			if (CommunicationClosed != null)
			{
				CommunicationClosed(this, EventArgs.Empty);
			}
		}

		protected virtual void OnCommunicationOpened()
		{
			if (CommunicationOpened != null)
			{
				CommunicationOpened(this, EventArgs.Empty);
			}
		}

		protected virtual void OnMessageRecieved(SendMessageEventArgs e)
		{
			if (MessageReceived != null)
			{
				MessageReceived(this, e);
			}
		}

		public override bool StartInternal()
		{
			try
			{
				var serviceBinding = new NetTcpBinding();
				serviceBinding.Security.Mode = SecurityMode.None;
				serviceBinding.MaxReceivedMessageSize = 1048576000L;
				// An infinite receive timeout keeps idle client sessions from being dropped by the
				// binding.
				serviceBinding.ReceiveTimeout = TimeSpan.MaxValue;
				serviceBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
				serviceBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
				serviceBinding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
				serviceBinding.ReaderQuotas.MaxDepth = int.MaxValue;
				serviceBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;

				var errorHandler = new ErrorHandler();
				errorHandler.ExceptionOccured += errorHandler_ExceptionOccured;


				Uri baseAddress = new Uri(string.Format("net.tcp://{0}:{1}/{2}", this.Id.ServerName, Id.Port, this.Id.Id));

				lock (m_sync)
				{
					this.m_selfHost = new ServiceHost(this, baseAddress);
					this.m_selfHost.AddServiceEndpoint(typeof(IService), serviceBinding, baseAddress);
					this.m_selfHost.Faulted += m_selfHost_Faulted;
					this.m_selfHost.Description.Behaviors.Add(errorHandler);
					this.m_selfHost.Open();
				}
		
				Logger.Info("Communication created on: {0}", baseAddress.AbsoluteUri);
				OnCommunicationOpened();
				return true;
			}
			catch
			{
				// Any setup failure returns false without raising CommunicationOpened.
				return false;
			}
		}

		protected override bool Ping()
		{
			return Connected;
		}

		/// <summary>
		/// Each ping re-registers the caller's channel, so a client that has reconnected restores
		/// its entry.
		/// </summary>
		bool IService.Ping(CommunicationId communincationId)
		{
			IClientCallback cb;
			lock (m_sync)
			{
				cb = OperationContext.Current.GetCallbackChannel<IClientCallback>();
				m_clientCallbacks[communincationId] = cb;
			}
			return true;
		}

		private void errorHandler_ExceptionOccured(object sender, EventArgs<Exception> e)
		{
			if (ExceptionOccured != null)
			{
				ExceptionOccured(this, e);
			}
		}

		void IService.RecieveMessage(ReplyMessage<CommMessageBase> reply)
		{
			CommMessageBase msgSource = null;
			if (m_syncMessages.TryGetValue(reply.MessageId, out msgSource))
			{
				msgSource.ReplyMessage = reply;
				// Setting the event releases the thread waiting in SendMessage, which then reads
				// the reply stored just before.
				msgSource.Event.Set();
			}
			else
			{
				LogHelper.Log("Unexpected message received on server. Message type {0}. Reason {1}. ", reply.GetTargetType(), reply.FailureReason);
			}
		}

		void IService.ServerProcessMessage(CommMessageBase msg)
		{
			var id = msg.MessageId;
			// The caller's id is resolved here because OperationContext.Current is only available
			// on the service call's thread, not inside the task.
			var commId = GetCommunicationId(OperationContext.Current.GetCallbackChannel<IClientCallback>());
	
			Task.Factory.StartNew(() =>
			{
				var ev = new SendMessageEventArgs(msg);
	
				OnMessageRecieved(ev);
				ReplyMessage<CommMessageBase> reply = null;
				// If no handler set a response, the client still gets a failure reply rather than
				// nothing.
				if (ev.ResponseMessage == null)
				{
					reply = ReplyMessage<CommMessageBase>.Failure(MiscFormatting.With("ServerProcessMessage didn't returned any value for message type {0}", msg.GetType()));
				}
				else
				{
					reply = ev.ResponseMessage;
				}
		
				// The reply carries the request's MessageId so the client can match it. Any
				// failure to find or reach the client is logged, not rethrown.
				reply.MessageId = id;
				try
				{
					int timeout = SEND_MESSAGE_TIMEOUT;
					var cb = GetClientWithTimeout(commId, ref timeout);
			
					cb.RecieveMessage(reply);
				}
				catch (Exception e)
				{
					LogHelper.Log(e);
				}
			});
		}

		/// <summary>
		/// This is a reverse lookup by channel reference. If the channel is not registered, it
		/// returns the default key.
		/// </summary>
		private CommunicationId GetCommunicationId(IClientCallback client)
		{
			lock (m_sync)
			{
				var pair = m_clientCallbacks.FirstOrDefault(p => p.Value == client);
				return pair.Key;
			}
		}

		ReplyMessage<CommMessageBase> IService.SubscribeClient(IdMessage message)
		{
			lock (m_sync)
			{
				var cb = OperationContext.Current.GetCallbackChannel<IClientCallback>();
				m_clientCallbacks[message.Id] = cb;
				LogHelper.Log("Client {0} subscribed on server", message.Id);
			}
			Version clientVersion;
			// The client needs an update if its version string does not parse or is older than
			// this server's. For example, "1.2" against a server at 1.3 gives true.
			message.IsUpdateNeeded = !Version.TryParse(message.ProductVersion, out clientVersion) || clientVersion < Constants.Version;
			message.ProductVersion = Constants.VersionString;
			if (ClientConnected != null)
			{
				ClientConnected(this, new EventArgs<IdMessage>(message));
			}
			// The same message goes back, now carrying the server's version string.
			return new ReplyMessage<CommMessageBase>(message);
		}

		private void m_selfHost_Faulted(object sender, EventArgs e)
		{
			// A faulted host is reported to listeners as closed.
			OnCommunicationClosed();
		}

		public IEnumerable<AuditingCommunicationId> GetAuditingInstances()
		{
			lock (m_sync)
			{
				// Returns a list built under the lock, so callers can enumerate it without holding
				// m_sync.
				return m_clientCallbacks.Keys.Where(id => id is AuditingCommunicationId).Cast<AuditingCommunicationId>().ToList();
			}
		}
		public IEnumerable<string> GetConnectedServers()
		{
			lock (m_sync)
			{
				return m_clientCallbacks.Keys.Select(id => id.ServerName).Distinct().ToList();
			}
		}

		public IEnumerable<InstanceManagerCommunicationId> GetConnectedInstanceManagers()
		{
			lock (m_sync)
			{
				return m_clientCallbacks.Keys.Where(id => id is InstanceManagerCommunicationId).Cast<InstanceManagerCommunicationId>().ToList();
			}
		}

		public ManagerCommunicatonId GetGuiManager()
		{
			lock (m_sync)
			{
				// Returns the first matching id, or null when none is registered.
				return m_clientCallbacks.Keys.FirstOrDefault(id => id is ManagerCommunicatonId) as ManagerCommunicatonId;
			}
		}

		public void RemoveClient(CommunicationId instanceClientId)
		{
			LogHelper.Log("Removing client with ID: {0}", instanceClientId);
			// Ids of other types are only logged as an error; they are still removed below, and an
			// unknown id is a no-op.
			if (!(instanceClientId is AuditingCommunicationId))
			{
				LogHelper.Error("RemoveClient method should not be used on clients of type other than auditing instances.");
			}
	
			lock (m_sync)
			{
				if (m_clientCallbacks.ContainsKey(instanceClientId))
				{
					m_clientCallbacks.Remove(instanceClientId);
				}
			}
		}
	}
}

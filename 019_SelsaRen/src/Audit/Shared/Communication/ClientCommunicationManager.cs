/*
 * Client side of a duplex net.tcp link to the central server, driven by the base class loop, which
 * calls StartInternal to connect and then Ping every 5 s, reconnecting when a ping fails.
 * SendMessage turns a one-way send into a blocking request. It tags the message with a new id,
 * parks it in m_syncMessages and waits on its event until the callback reply with the same id is
 * matched and signals it. Requests pushed by the server run on a task, go to MessageReceived
 * handlers, and the ResponseMessage a handler sets is sent back. Connecting, closing, sending and
 * pinging all lock m_sync.
 */
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Common.Logging;
using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Audit.Shared.Communication
{
	public class ClientCommunicationManager : BaseCommunicationManager
	{
		public ClientCommunicationManager(CommunicationId localId, CentralCommunicationId remoteId)
		{
			LocalId = localId;
			RemoteId = remoteId;
		}

		public override event EventHandler<SendMessageEventArgs> MessageReceived;

		public static ClientCommunicationManager StaticCommunicationManager { get; set; }

		public override Boolean Connected
		{
			get
			{
				lock (m_sync)
				{
					// Opening counts as connected, so WaitForConnection returns as soon as a
					// channel is being opened; before the first StartInternal the client is null
					// and this is false.
					return m_serviceClient != null &&
						(m_serviceClient.State == CommunicationState.Opened || m_serviceClient.State == CommunicationState.Opening);
				}
			}

		}

		#region Subscribed event


		public event Action<ReplyMessage<IdMessage>> Subscribed;


		#endregion

		public CommunicationId LocalId { get; private set; }
		public CentralCommunicationId RemoteId { get; private set; }
		internal ClientCallback m_consumer { get; private set; }
		/// <summary>
		/// Replaced on every StartInternal; null until the first one.
		/// </summary>
		internal ServiceClient m_serviceClient { get; private set; }

		/// <summary>
		/// Blocks for up to about timeoutMiliseconds after waiting up to 10 s for a connection, and
		/// does not throw for send problems. A missing connection, a timeout or an exception each
		/// becomes a failed reply; with the default 30000 ms, both the channel timeout and the
		/// reply wait are 30 s.
		/// </summary>
		public ReplyMessage<T> SendMessage<T>(T message, int timeoutMiliseconds = SEND_MESSAGE_TIMEOUT) where T : CommMessageBase
		{
			if (!WaitForConnection())
			{
				return ReplyMessage<T>.Failure(String.Format("Connection to remote server is not initialized or it is lost. (Send message failed for message {0})", message.GetType().Name));
			}

			try
			{
				// A fresh id on every send is the key the callback uses to find this message, so a
				// reused message object cannot match an older reply.
				message.MessageId = Guid.NewGuid();
				message.Event = new ManualResetEvent(false);
				// Registered before the send so a reply that arrives before WaitOne begins still
				// finds its entry.
				m_syncMessages[message.MessageId] = message;
				lock (m_sync)
				{
					// The operation timeout is set per call under the lock because Ping sets the
					// same channel to 10 s.
					m_serviceClient.InnerChannel.OperationTimeout = TimeSpan.FromMilliseconds(timeoutMiliseconds);
					SelsaRen.Common.Logging.Logger.Trace("Started sending message: {0}", message.MessageShortInfo);
					m_serviceClient.ServerProcessMessage(message);
				}
				// The reply handler stores ReplyMessage before setting the event, so on success
				// the reply is already in place here.
				if (!message.Event.WaitOne(timeoutMiliseconds))
				{
					Logger.Debug("Finished sending message: {0} - timeout ({1} ms) expired", message.MessageShortInfo, timeoutMiliseconds);
					message.ReplyMessage = ReplyMessage<CommMessageBase>.Failure(String.Format("Message of type {0} timeouted", message.GetType()));
				}
				CommMessageBase removed;
				// After removal, a reply that arrives late for this id finds no entry and is only
				// logged as unexpected.
				m_syncMessages.TryRemove(message.MessageId, out removed);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				message.ReplyMessage = ReplyMessage<CommMessageBase>.Failure(ex);
			}
			if (!message.ReplyMessage.Success)
			{
				Logger.Error("Sending message failed: {0} - {1}", message.MessageShortInfo, message.ReplyMessage.FailureReason);
			}

			Logger.Trace("Finished sending message: {0}. Success {1}", message.MessageShortInfo, message.ReplyMessage.Success);
			return message.ReplyMessage.ConvertToGeneric<T>();
		}

		public override Boolean StartInternal()
		{
			try
			{
				m_consumer = new ClientCallback();
				m_consumer.MessageReceived += m_consumer_MessageReceived;
				m_consumer.InternalMessageReceived += m_consumer_InternalMessageReceived;

				NetTcpBinding binding = new NetTcpBinding();
				binding.Security.Mode = SecurityMode.None;
				binding.MaxBufferSize = MAX_BUFFER_SIZE;
				// Reader quotas are raised to their maximum so large strings, arrays and deep
				// graphs are not rejected by the default limits.
				binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
				binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
				binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
				binding.ReaderQuotas.MaxDepth = int.MaxValue;
				binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
				EndpointAddress address = new EndpointAddress(string.Format("net.tcp://{0}:{1}/{2}", RemoteId.ServerName, RemoteId.Port, RemoteId.Id));
				// The new callback becomes the duplex instance context, so calls from the server
				// land in ClientCallback.
				InstanceContext instanceContext = new InstanceContext(m_consumer);

				lock (m_sync)
				{
					// The previous channel is closed inside the lock so no send or ping is using
					// it while it is replaced.
					TryClose();

					m_serviceClient = new ServiceClient(LocalId, instanceContext, binding, address);
					// The binding quotas do not limit object counts, so the serializer's item
					// limit is lifted on each contract operation.
					foreach (OperationDescription op in m_serviceClient.Endpoint.Contract.Operations)
					{
						DataContractSerializerOperationBehavior dataContractBehavior = op.Behaviors.Find<DataContractSerializerOperationBehavior>() as DataContractSerializerOperationBehavior;
						if (dataContractBehavior != null)
						{
							dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
						}
					}
					// Subscribing is the first call on the new channel; its reply goes to
					// Subscribed whether it succeeded or not, and its success is the connect
					// result.
					ReplyMessage<IdMessage> subscribed = m_serviceClient.SubscribeClient();
					OnSubscribed(subscribed);
					if (!subscribed.Success)
					{
						Logger.Error(subscribed.FailureReason);
					}
					return subscribed.Success;
				}
			}
			catch (Exception ex)
			{
				SelsaRen.Common.Logging.Logger.Error("Client subscribing failed: {0}", ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Closes under the lock without clearing the field, so Connected then sees a closed or
		/// faulted state and reports false.
		/// </summary>
		public override void StopInternal()
		{
			lock (m_sync)
			{
				TryClose();
			}
		}

		internal void OnSubscribed(ReplyMessage<IdMessage> reply)
		{
			if (Subscribed != null)
				Subscribed(reply);
		}

		protected virtual void OnMessageRecieved(SendMessageEventArgs e)
		{
			if (MessageReceived != null)
				MessageReceived(this, e);
		}

		/// <summary>
		/// Uses a 10 s operation timeout and turns any failure, including a null channel before the
		/// first connect, into false, which makes the base loop reconnect.
		/// </summary>
		protected override Boolean Ping()
		{
			lock (m_sync)
			{
				try
				{
					m_serviceClient.InnerChannel.OperationTimeout = TimeSpan.FromMilliseconds(10000);
					return m_serviceClient.Ping();
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Guards replacing, closing, sending on and pinging m_serviceClient.
		/// </summary>
		private object m_sync = new object();

		/// <summary>
		/// Pending blocking requests keyed by MessageId, present from just before the send until
		/// the wait ends.
		/// </summary>
		private ConcurrentDictionary<Guid, CommMessageBase> m_syncMessages = new ConcurrentDictionary<Guid, CommMessageBase>();

		private void m_consumer_InternalMessageReceived(object sender, SendMessageEventArgs e)
		{
			CommMessageBase message = null;
			// Pairs the reply with its waiting SendMessage by id, stores it, then wakes the
			// sender.
			if (m_syncMessages.TryGetValue(e.ResponseMessage.MessageId, out message))
			{
				message.ReplyMessage = e.ResponseMessage;
				message.Event.Set();
			}
			else
			{
				Logger.Warning("Unexpected message received on client. Response Id: {0}, response failure reason {1}. Message {2}", e.ResponseMessage.MessageId, 
					e.ResponseMessage.FailureReason, e.ResponseMessage.Message != null ? string.Format("id: {0}, type: {1}", e.ResponseMessage.Message.MessageId, e.ResponseMessage.Message.GetType().FullName) : "is <null>");
			}
		}

		/// <summary>
		/// Handlers for server-initiated requests run on a task so the callback thread returns at
		/// once. A handler that leaves ResponseMessage null yields a failure reply, and every reply
		/// carries the request id so the server can pair it.
		/// </summary>
		private void m_consumer_MessageReceived(object sender, SendMessageEventArgs e)
		{
			Guid messageId = e.Message.MessageId;

			Task.Factory.StartNew(() =>
							{
								OnMessageRecieved(e);
								ReplyMessage<CommMessageBase> reply = null;
								if (e.ResponseMessage == null)
								{
									reply = ReplyMessage<CommMessageBase>.Failure(String.Format("ServerProcessMessage didn't returned any value for message type {0}", e.Message.GetType()));
								}
								else
								{
									reply = e.ResponseMessage;
								}
								reply.MessageId = messageId;
								m_serviceClient.RecieveMessage(reply);
							});
		}

		/// <summary>
		/// Close errors are swallowed so a faulted channel does not block reconnecting or stopping.
		/// </summary>
		private void TryClose()
		{
			try
			{
				if (m_serviceClient != null)
					m_serviceClient.Close();
			}
			catch
			{

			}
		}
	}
}

using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Shared.Communication
{
	using System;
	using System.Collections.Concurrent;

	/// <summary>
	/// Client communication manager.
	/// </summary>
	public class ClientCommunicationManager : BaseCommunicationManager
	{
		/// <summary>
		/// Creates and returns a communication manager for localy registered process
		/// </summary>
		/// <param name="communicationId"></param>
		/// <returns>Communication manager instance</returns>
		public static ClientCommunicationManager CreateFromConfig(CommunicationId communicationId)
		{
			return new ClientCommunicationManager(communicationId, CentralCommunicationId.GetFromConfig());
		}

		/// <summary>
		/// Initializes client and server ids
		/// </summary>
		/// <param name="localId">Id of the local process</param>
		/// <param name="remoteId">Id of the server process</param>
		public ClientCommunicationManager(CommunicationId localId, CentralCommunicationId remoteId)
		{
			LocalId = localId;
			RemoteId = remoteId;
		}

		/// <summary>
		/// Occurs if communication is closed from the server side
		/// </summary>
		public event EventHandler<EventArgs> CommunicationClosed;

		/// <summary>
		/// Message received. Allows user of this class to register message consumers for handling
		/// incoming messages from server.
		/// Only one message consumer will be called for any sent message.
		/// Message consumers receives messages on separate thread, in parallel for different messages.
		/// But for one message only one thread can access the message consumers.
		/// Same message consumer can be called on multiple threads for different messages.
		/// </summary>
		public override event EventHandler<SendMessageEventArgs> MessageReceived;

		/// <summary>
		/// Event which occurs when a subscribe is received by a client
		/// </summary>
		public event EventHandler<EventArgs<ReplyMessage<CommMessageBase>>> Subscribed;

		private readonly ConcurrentDictionary<Guid, CommMessageBase> m_syncMessages = new ConcurrentDictionary<Guid, CommMessageBase>();
		private readonly object m_sync = new object();

		/// <summary>
		/// Gets a value that indicates whether communication is open
		/// </summary>
		public override bool Connected
		{
			get
			{
				lock (m_sync)
				{
					return m_serviceClient != null && (m_serviceClient.State == CommunicationState.Opened || m_serviceClient.State == CommunicationState.Opening);
				}
			}
		}

		/// <summary>
		/// Gets the client id
		/// </summary>
		public CommunicationId LocalId { get; private set; }

		/// <summary>
		/// Gets the server id
		/// </summary>
		public CentralCommunicationId RemoteId { get; private set; }

		/// <summary>
		/// Gets the consumer callback object
		/// </summary>
		internal ClientCallback m_consumer { get; private set; }

		/// <summary>
		/// Gets the service proxy
		/// </summary>
		internal ServiceClient m_serviceClient { get; private set; }

		/// <summary>
		/// Sends a message
		/// </summary>
		/// <param name="message">Message to send</param>
		/// <param name="timeoutMiliseconds">Timeout after which exception will be thrown</param>
		public ReplyMessage<T> SendMessage<T>(T message, int timeoutMiliseconds = SEND_MESSAGE_TIMEOUT) where T : CommMessageBase
		{
		    if (!WaitForConnection())
		    {
		        return
		            ReplyMessage<T>.Failure($"Connection to remote server is not initialized or it is lost. (Send message failed for message {message.GetType().Name})");
		    }

			try
			{
				message.MessageId = Guid.NewGuid();
				message.Event = new ManualResetEvent(false);
				m_syncMessages[message.MessageId] = message;
				lock (m_sync)
				{
					m_serviceClient.InnerChannel.OperationTimeout = TimeSpan.FromMilliseconds(timeoutMiliseconds);
					LogHelper.Trace("Started sending message: {0}", message.MessageShortInfo);
					m_serviceClient.ServerProcessMessage(message);
				}
		        
				if (!message.Event.WaitOne(timeoutMiliseconds))
				{
					LogHelper.Debug("Finished sending message: {0} - timeout ({1} ms) expired", message.MessageShortInfo, timeoutMiliseconds);
					message.ReplyMessage = ReplyMessage<CommMessageBase>.Failure($"Message of type {message.GetType()} timeouted");
				}

				var removedMsg = default(CommMessageBase);
				m_syncMessages.TryRemove(message.MessageId, out removedMsg);

			}
			catch (Exception ex)
			{
				LogHelper.Debug(ex.ToString());
				message.ReplyMessage = ReplyMessage<CommMessageBase>.Failure(ex);
			}
			LogHelper.Trace("Finished sending message: {0}. Success {1}", message.MessageShortInfo, message.ReplyMessage.Success);
			return message.ReplyMessage.ConvertToGeneric<T>();
		}

		/// <summary>
		/// Starts communication and initializes from outside.
		/// </summary>
		/// <returns></returns>
		public override bool StartInternal()
		{
			try
			{
				m_consumer = new ClientCallback();
				m_consumer.MessageReceived += m_consumer_MessageReceived;
				m_consumer.InternalMessageReceived += m_consumer_InternalMessageReceived;

				var binding = new NetTcpBinding();

				//communication will not be secured
				binding.Security.Mode = SecurityMode.None;

				//set the maximum numer of data that is allowed to be transfered between this and remote objects
				binding.MaxBufferSize = MAX_BUFFER_SIZE;
				binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
				binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
				binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
				binding.ReaderQuotas.MaxDepth = int.MaxValue;
				binding.ReaderQuotas.MaxArrayLength = int.MaxValue;

				string endPointUri = $"net.tcp://{RemoteId.ServerName}:{RemoteId.Port}/{RemoteId.Id}";
				var endPointAddress = new EndpointAddress(endPointUri);

				var context = new InstanceContext(m_consumer);

				lock (m_sync)
				{
					TryClose();

					m_serviceClient = new ServiceClient(LocalId, context, binding, endPointAddress);

					foreach (OperationDescription op in m_serviceClient.Endpoint.Contract.Operations)
					{
						DataContractSerializerOperationBehavior dataContractBehavior = op.Behaviors.Find<DataContractSerializerOperationBehavior>() as DataContractSerializerOperationBehavior;
						if (dataContractBehavior != null)
						{
							dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
						}
					}

					var reply = m_serviceClient.SubscribeClient();
					OnSubscribed(reply);
					return reply.Success;
				}
			}
			catch (Exception ex)
			{
				LogHelper.Error("Client subscribing failed: {0}", ex.Message);
				return false;
			}
		}
		/// <summary>
		/// Ping the target object
		/// </summary>
		/// <returns>Ping result. </returns>
		protected override bool Ping()
		{
			lock (m_sync)
			{
				try
				{
					m_serviceClient.InnerChannel.OperationTimeout = TimeSpan.FromMilliseconds(10*1000);
					return m_serviceClient.Ping();
				}
				catch
				{
					return false;
				}
			}
		}

		void m_consumer_InternalMessageReceived(object sender, SendMessageEventArgs e)
		{
            CommMessageBase msg = null;

			if (m_syncMessages.TryGetValue(e.ResponseMessage.MessageId, out msg))
			{
				msg.ReplyMessage = e.ResponseMessage;
				msg.Event.Set();
			}
			else
			{
				LogHelper.Log("Unexpected message received on client. Response Id: {0}, response failure reason {1}. Message {2}", e.ResponseMessage.MessageId, e.ResponseMessage.FailureReason, e.Message != null ? $"id: {e.ResponseMessage.Message.MessageId}, type: {e.ResponseMessage.Message.GetType().FullName}" : "is <null>");
			}
		}

		/// <summary>
		/// Stops communication and initializes from outside.
		/// </summary>
		public override void StopInternal()
		{
			lock (m_sync)
			{
				TryClose();
				OnCommunicationClosed();
			}
		}

		void TryClose()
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

		/// <summary>
		/// Handles CommunicationClosed event
		/// </summary>
		protected virtual void OnCommunicationClosed()
		{
			var handler = CommunicationClosed;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Handles the message received event
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnMessageRecieved(SendMessageEventArgs e)
		{
			var handler = MessageReceived;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		void m_consumer_MessageReceived(object sender, SendMessageEventArgs e)
		{
			//No way to dispose this task, so use the local copy
			Guid id = e.Message.MessageId;
			System.Threading.Tasks.Task.Factory.StartNew(() =>
				{
					OnMessageRecieved(e);

                    ReplyMessage<CommMessageBase> resultMessage = null;

					if (e.ResponseMessage == null)
					{
						resultMessage = ReplyMessage<CommMessageBase>.Failure(string.Format("ServerProcessMessage didn't returned any value for message type {0}",
																							e.Message.GetType()));
					}
					else
					{
						resultMessage = e.ResponseMessage;
					}

					resultMessage.MessageId = id;
					m_serviceClient.RecieveMessage(resultMessage);
				}
				);
		}

		/// <summary>
		/// Handles subscribed event
		/// </summary>
		/// <param name="reply">Reply to the subscription</param>
		internal void OnSubscribed(ReplyMessage<CommMessageBase> reply)
		{
			var handler = Subscribed;
			if (handler != null)
			{
				handler(this, new EventArgs<ReplyMessage<CommMessageBase>>(reply));
			}
		}

		public static ClientCommunicationManager StaticCommunicationManager { get; set; }
	}
}

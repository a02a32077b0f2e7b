using SelsaRen.Comply.Shared.Messages;
using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Shared.Communication
{
	/// <summary>
	/// This is a singleton communication provider. It should be created in the application. System should be designed to use only a single instance of this class in all scenarios (Manager, Central, Instance Manager).
	/// </summary>
	public class ClientCommunicationManager : BaseCommunicationManager
	{
		public CommunicationId LocalId { get; private set; }
		public CentralCommunicationId RemoteId { get; private set; }
		private object m_sync = new object();
        private ConcurrentDictionary<Guid, CommMessageBase> m_syncMessages = new ConcurrentDictionary<Guid, CommMessageBase>();

        internal ClientCallback m_consumer
        {
            get;
            private set;
        }

		internal ServiceClient m_serviceClient { get; private set; }

		/// <summary>
		/// Instantiates the communication provider.
		/// </summary>
		/// <param name="localId">Identifier for the calling code to be used when establishing a channel. It should contain information that can be used by another code to process the message from the calling code.</param>
		/// <param name="remoteId">Identifier for the callee to be used when establishing a channel. It should contain enough information to communication with remote code succesfully.</param>
		public ClientCommunicationManager(CommunicationId localId, CentralCommunicationId remoteId)
		{
			this.LocalId = localId;
            RemoteId = remoteId;	

		}

        event EventHandler<EventArgs> m_communicationClosed;

        public event EventHandler<EventArgs> CommunicationClosed
        {
            add
            {
                m_communicationClosed += value;
            
            }
            remove
            {
                m_communicationClosed -= value;
            }
        }

        event EventHandler<SendMessageEventArgs> m_messageReceived;
        public override event EventHandler<SendMessageEventArgs> MessageReceived
        {
            add
            {
                m_messageReceived += value;
            }
            remove
            {
                m_messageReceived -= value;
            }
        }

        event EventHandler<EventArgs<ReplyMessage<CommMessageBase>>> m_subscribed;

        public event EventHandler<EventArgs<ReplyMessage<CommMessageBase>>> Subscribed
        {
            add
            {
                m_subscribed += value;
            }
            remove
            {
                m_subscribed -= value;
            }
        }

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
		/// Sends message to the callee (communication id in the c'tor describes to whom the message is sent).
		/// </summary>
		/// <param name="message">Message that should be sent to the callee.</param>
		/// <returns>Null reference if the communication channel could not be used. Otherwise - response from the callee.</returns>
		public ReplyMessage<T> SendMessage<T>(T message, int timeoutMiliseconds = SEND_MESSAGE_TIMEOUT) where T : CommMessageBase
		{   
            if (!WaitForConnection())
            {
                return ReplyMessage<T>.Failure("Connection to remote server is not initialized or it is lost. (Send message failed for message {0})".FormatWith(message.GetType().Name));
            }
            try
            {
                message.MessageId = Guid.NewGuid();
                message.Event = new ManualResetEvent(false);
                m_syncMessages[message.MessageId] = message;

                m_serviceClient.InnerChannel.OperationTimeout = new TimeSpan(0, 0, 0, 0, timeoutMiliseconds);

                m_serviceClient.ServerProcessMessage(message);

                if (!message.Event.WaitOne(timeoutMiliseconds))
                {
                    message.ReplyMessage = ReplyMessage<CommMessageBase>.Failure("Message of type {0} timeouted".FormatWith(typeof(T)));
                }

                CommMessageBase tmpMsg;
                m_syncMessages.TryRemove(message.MessageId, out tmpMsg);

                if (message.ReplyMessage.Success)
                {
                    return message.ReplyMessage.ConvertToGeneric<T>();
                }
                else
                {
                    return new ReplyMessage<T>(message.ReplyMessage.Error, message.ReplyMessage.StackTrace);
                }
            }
            catch (Exception ex)
            {                
                return new ReplyMessage<T>(ex);
            }
		}

		/// <summary>
		/// Initializes the communication channel.
		/// </summary>
		/// <returns></returns>
		public override bool StartInternal()
		{
            try
            {

                m_consumer = new ClientCallback();

                m_consumer.MessageReceived += m_consumer_MessageReceived;

                m_consumer.InternalMessageReceived += m_consumer_InternalMessageReceived;

                NetTcpBinding binding = new NetTcpBinding();
                binding.Security.Mode = SecurityMode.None;
                binding.MaxBufferSize = MAX_BUFFER_SIZE;
                binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                binding.ReaderQuotas.MaxDepth = int.MaxValue;
                binding.ReaderQuotas.MaxArrayLength = int.MaxValue;

                string endpointString = string.Format("net.tcp://{0}:{1}/{2}", RemoteId.ServerName, RemoteId.Port, RemoteId.Id);
                EndpointAddress endpointAddress = new EndpointAddress(endpointString);
                InstanceContext instanceContext = new InstanceContext(m_consumer);

                lock (m_sync)
                {
                    m_serviceClient = new ServiceClient(LocalId, instanceContext, binding, endpointAddress);

                    foreach (var operation in m_serviceClient.Endpoint.Contract.Operations)
                    {
                        var dataContractBehavior = operation.Behaviors.Find<DataContractSerializerOperationBehavior>() as DataContractSerializerOperationBehavior;
                        if (dataContractBehavior != null)
                        {
                            dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                        }
                    }

                    var result = m_serviceClient.SubscribeClient();

                    OnSubscribed(result);

                    return result.Success;
                }
            }
            catch(Exception ex)
            {
                LogHelper.Error("Client subscribing failed: {0}", ex.Message);
                return false;
            }
        }

        void m_consumer_InternalMessageReceived(object sender, SendMessageEventArgs e)
		{
			CommMessageBase source = null;

			if (m_syncMessages.TryGetValue(e.ResponseMessage.MessageId, out source))
			{
				source.ReplyMessage = e.ResponseMessage;
				source.Event.Set();
			}
			else
			{
                LogHelper.Log("Message is received but it is not expected. Message type {0}.", e.ResponseMessage.GetType());

                CommMessageBase tmpMsg;
                m_syncMessages.TryRemove(e.ResponseMessage.MessageId, out tmpMsg);
			}
		}

        /// <summary>
		/// Stops the communication/subscribtion for the changes. Sets the client hosting to null so that it can be re-created next time when requested.
		/// </summary>
		public override void StopInternal()
		{
			lock (m_sync)
            {
                try
                {
                    m_serviceClient.Close();
                }
                catch 
                {
                }

                OnCommunicationClosed();
            }
		}

        protected virtual void OnCommunicationClosed()
        {
            if (m_communicationClosed != null)
                m_communicationClosed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Invokes event and informs all subscribers that the message is received.
        /// </summary>
        /// <param name="e">SendMessageEventArgs</param>
        protected virtual void OnMessageRecieved(SendMessageEventArgs e)
        {
            if (m_messageReceived != null)
            {
                m_messageReceived(this, e);
            }
        }

		/// <summary>
		/// Prepares the parameters and send them to the remote subscriber (Central in case of manager request, Manager in case of Central request)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void m_consumer_MessageReceived(object sender, SendMessageEventArgs e)
		{
            Guid id = e.Message.MessageId;

            Task.Factory.StartNew(() =>
            {
                OnMessageRecieved(e);
                ReplyMessage<CommMessageBase> responseMessage = null;

                if (e.ResponseMessage == null)
                {
                    responseMessage = ReplyMessage<CommMessageBase>.Failure("ServerProcessMessage didn't returned any value for message type {0}".FormatWith(e.Message.GetType()));
                }
                else
                {
                    responseMessage = e.ResponseMessage;
                }

                responseMessage.MessageId = id;

                m_serviceClient.RecieveMessage(responseMessage);
            });
		}




        internal void OnSubscribed(ReplyMessage<CommMessageBase> reply)
        {
            if (m_subscribed != null)
            {
                m_subscribed(this, new EventArgs<ReplyMessage<CommMessageBase>>(reply));
            }
        }
    
        public static ClientCommunicationManager StaticCommunicationManager { get; set; }

        /// <summary>
        /// Creates a communication manager for a locally registered process, connected to the configured central
        /// </summary>
        public static ClientCommunicationManager CreateFromConfig(CommunicationId communicationId)
        {
            return new ClientCommunicationManager(communicationId, CentralCommunicationId.GetFromConfig());
        }
    }
}

/*
 * Runs the central server side of a WCF duplex channel. StartInternal opens a net.tcp ServiceHost
 * around this single object, and clients register their callback channels through SubscribeClient
 * under a CommunicationId. SendMessage finds a client's callback, waiting for it if needed, and
 * tags the message with a new Guid and a ManualResetEvent. It stores the message in
 * m_syncMessages, pushes it to the client, and blocks until RecieveMessage matches the reply by
 * Guid and sets the event, or until the timeout runs out. Incoming ServerProcessMessage calls
 * raise MessageReceived on a worker task and send the handler's response back over the caller's
 * channel. m_sync guards the host and the callback dictionary.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Shared
{
    /// <summary>
    /// One object serves every call, and calls run concurrently, so shared state must go through
    /// m_sync or a concurrent collection.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = Int32.MaxValue, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ServerCommunicationManager : BaseCommunicationManager, IService
    {
        private ServiceHost m_selfHost;
        /// <summary>
        /// When a client subscribes again with the same id, its new callback replaces the old one.
        /// </summary>
        internal Dictionary<CommunicationId, IClientCallback> m_clientCallbacks = new Dictionary<CommunicationId, IClientCallback>();
        private object m_sync = new object();
        /// <summary>
        /// Holds the sends that are waiting for a reply, keyed by MessageId. Entries are removed
        /// when the reply arrives or the wait ends.
        /// </summary>
        private ConcurrentDictionary<Guid, CommMessageBase> m_syncMessages = new ConcurrentDictionary<Guid, CommMessageBase>();
        public CentralCommunicationId Id { get; private set; }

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
                    // A host that is still Opening already counts as connected.
                    return m_selfHost != null && (m_selfHost.State == CommunicationState.Opened || m_selfHost.State == CommunicationState.Opening);
                }
            }
        }

        public ServerCommunicationManager(CentralCommunicationId id)
        {
            Id = id;
        }

        public ReplyMessage<T> SendMessage<T>(T message, InstanceName fullInstanceName, int timeout = 30000) where T : CommMessageBase
        {
            return SendMessage(message, fullInstanceName.ToCommunicationId(), timeout);
        }

        /// <summary>
        /// The timeout is in milliseconds and covers both the wait for the client and the wait for
        /// its reply. For example, with 30000 ms, a client that appears after 2000 ms leaves 28000
        /// ms for the reply.
        /// </summary>
        public ReplyMessage<T> SendMessage<T>(T message, CommunicationId id, int timeout = 30000) where T : CommMessageBase
        {
            var client = GetClientWithTimeout(id, ref timeout);


            if (client == null)
            {
                // An unreachable client yields a failure reply rather than an exception.
                return ReplyMessage<T>.Failure("Cannot send message of type '{0}' to remote server because it's unavailable: CommunicationId({1}, {2})."
                    .FormatWith(typeof(T).Name, id.ServerName, id.Id));
            }

            try
            {
                // set up message
                message.MessageId = Guid.NewGuid();
                message.Event = new ManualResetEvent(false);
                // The message is registered before it is sent, so a reply that arrives very
                // quickly can still be matched.
                m_syncMessages[message.MessageId] = message;

                //send it
                client.ClientProcessMessage(message);

                //recieve it
                var isMessageReceived = message.Event.WaitOne(timeout);

                if (!isMessageReceived)
                {
                    // After a timeout, a failure reply is filled in so the code below handles both
                    // cases the same way.
                    message.ReplyMessage = ReplyMessage<CommMessageBase>.Failure("Message of type {0} timeouted".FormatWith(typeof(T)));
                }

                CommMessageBase removedMessage;
                // The pending entry is removed on every path. A reply that arrives later is then
                // logged as unexpected.
                m_syncMessages.TryRemove(message.MessageId, out removedMessage);

                if (message.ReplyMessage.Success)
                {
                    return message.ReplyMessage.ConvertToGeneric<T>();
                }
                
                // A failed reply keeps the remote error text and stack trace.
                return new ReplyMessage<T>(message.ReplyMessage.Error, message.ReplyMessage.StackTrace);
            }
            catch (Exception exc)
            {
                // Transport errors are logged and turned into a failure reply.
                Logger.Exception(exc);
                return ReplyMessage<T>.Failure("Error sending message of type {0}.".FormatWith(typeof(T).Name), exc);
            }
        }

        /// <summary>
        /// First looks up a registered callback. One whose channel is not Opened is dropped, so the
        /// loop below waits for a fresh subscription. Otherwise it polls every 500 ms until the id
        /// appears or the timeout has passed. A callback found in the loop is returned without
        /// checking its state.
        /// </summary>
        private IClientCallback GetClientWithTimeout(CommunicationId id, ref int timeout)
        {
            IClientCallback client;
            lock (m_sync)
            {
                if (m_clientCallbacks.TryGetValue(id, out client))
                {
                    if (((ICommunicationObject)client).State != CommunicationState.Opened)
                    {
                        m_clientCallbacks.Remove(id);
                    }
                    else
                    {
                        return client;
                    }
                }
            }
            var timeoutTime = timeout;
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            while (true)
            {
                lock (m_sync)
                {
                    if (m_clientCallbacks.TryGetValue(id, out client))
                    {
                        break;
                    }
                }

                if (stopWatch.ElapsedMilliseconds > timeoutTime)
                {
                    break;
                }
                const int sleepTime = 500; //x miliseconds
                Thread.Sleep(sleepTime);
            }
            stopWatch.Stop();
            // Reduces the caller's timeout by the time spent here. The timeout is passed by ref so
            // that SendMessage waits for the reply only with what remains.
            timeout = timeout - (int) stopWatch.ElapsedMilliseconds;

            if (client == null)
            {
                LogHelper.Log("Client {0} is not found in server client callbacks", new object[] {id});
            }

            return client;
        }

        /// <summary>
        /// Closes every client channel and then the host, ignoring errors from each. It raises
        /// CommunicationClosed whatever happened, while still holding m_sync.
        /// </summary>
        public override void StopInternal()
        {
            lock (m_sync)
            {
                try
                {
                    foreach (var client in m_clientCallbacks.Values)
                    {
                        try
                        {
                            ((ICommunicationObject)client).Close();
                        }
                        catch
                        {
                        }
                    }

                    m_selfHost.Close();
                }
                catch
                {
                    // just in case...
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
            MessageReceived?.Invoke(this, e);
        }

        /// <summary>
        /// The binding uses no security, allows messages up to 1000 MB (1048576000 bytes), has no
        /// receive timeout, and lifts all reader quotas to their maximum.
        /// </summary>
        public override bool StartInternal()
        {
            // confgure WCF host
            try
            {
                var netTcpBinding = new NetTcpBinding();
                netTcpBinding.Security.Mode = SecurityMode.None;
                netTcpBinding.MaxReceivedMessageSize = 1048576000;
                netTcpBinding.ReceiveTimeout = TimeSpan.MaxValue;
                netTcpBinding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
                netTcpBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
                netTcpBinding.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;
                netTcpBinding.ReaderQuotas.MaxDepth = Int32.MaxValue;
                netTcpBinding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;

                var errorHandler = new ErrorHandler();
                errorHandler.ExceptionOccured += errorHandler_ExceptionOccured;

                var selfAddress = new Uri(string.Format("net.tcp://{0}:{1}/{2}",
                    Id.ServerName,
                    Id.Port,
                    Id.Id));
                lock (m_sync)
                {
                    // Passing this object to the host is what makes it the single service instance
                    // declared in the ServiceBehavior attribute.
                    m_selfHost = new ServiceHost(this, selfAddress);
                    m_selfHost.AddServiceEndpoint(typeof(IService), netTcpBinding, selfAddress);
                    m_selfHost.Faulted += m_selfHost_Faulted;
                    // The error handler is added as a service behavior, and the exceptions it
                    // reports are forwarded through ExceptionOccured.
                    m_selfHost.Description.Behaviors.Add(errorHandler);
                    m_selfHost.Open();
                }
                Logger.Info("Communication created on: {0}", selfAddress.AbsoluteUri);
                OnCommunicationOpened();

            }
            catch
            {
                // Any failure while opening the host returns false, and the exception is neither
                // logged nor rethrown.
                return false;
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

        /// <summary>
        /// Completes a pending SendMessage by setting its reply and signalling its event. A reply
        /// whose sender has already timed out and removed its entry is only logged.
        /// </summary>
        void IService.RecieveMessage(ReplyMessage<CommMessageBase> reply)
        {
            CommMessageBase msgFromOriginalCall = null;
            if (m_syncMessages.TryGetValue(reply.MessageId, out msgFromOriginalCall))
            {
                msgFromOriginalCall.ReplyMessage = reply;
                msgFromOriginalCall.Event.Set();                                   
            }
            else
            {
                //recieved a message which we are not expecting (maybe someone already timed out or else)
                //simply print the error message  
                LogHelper.Log("Message is received but it is not expected. Message type {0}.", new object[] { reply.GetType() });
                CommMessageBase removedMessage;
                // Removing a key that is absent does nothing.
                m_syncMessages.TryRemove(reply.MessageId, out removedMessage);
            }
        }
        void IService.ServerProcessMessage(CommMessageBase msg)
        {
            var id = msg.MessageId;
            // The message id and the callback channel are captured here because
            // OperationContext.Current belongs to the WCF call and is not available inside the
            // task.
            var channel = OperationContext.Current.GetCallbackChannel<IClientCallback>();
            Task.Factory.StartNew(() =>
            {
                var e = new SendMessageEventArgs(msg);
                OnMessageRecieved(e);
                ReplyMessage<CommMessageBase> reply = null;
                // If no handler set a response, a failure reply is sent so the client still gets
                // an answer.
                if (e.ResponseMessage == null)
                {
                    reply = ReplyMessage<CommMessageBase>.Failure(string.Format("ServerProcessMessage didn't returned any value for message type {0}", msg.GetType()));
                }
                else
                {
                    reply = e.ResponseMessage;
                }
                // Copying the request's id lets the client match the reply to its waiting call.
                reply.MessageId = id;
                channel.RecieveMessage(reply);
            });
        }

        /// <summary>
        /// Stores the caller's callback channel under its id and raises ClientConnected outside the
        /// lock. It answers by echoing the subscription message back.
        /// </summary>
        ReplyMessage<CommMessageBase> IService.SubscribeClient(IdMessage message)
        {
            lock (m_sync)
            {
                var c = OperationContext.Current.GetCallbackChannel<IClientCallback>();
                m_clientCallbacks[message.Id] = c;
            }            
            if (ClientConnected != null)
            {
                ClientConnected(this, new EventArgs<IdMessage>(message));
            }
            return new ReplyMessage<CommMessageBase>(message);
        }

        /// <summary>
        /// A faulted host is reported the same way as a closed one.
        /// </summary>
        private void m_selfHost_Faulted(object sender, EventArgs e)
        {
            OnCommunicationClosed();
        }

        public IEnumerable<AuditingCommunicationId> GetAuditingInstances()
        {
            lock (m_sync)
            {
                // Returns a list copied under the lock, so callers can iterate it without holding
                // m_sync.
                return (from id in m_clientCallbacks.Keys
                       where id is AuditingCommunicationId
                       select (AuditingCommunicationId)id).ToList();
            }
        }

        public IEnumerable<string> GetConnectedServers()
        {
            lock (m_sync)
            {
                // One server can host several clients, so its name appears once.
                return (from id in m_clientCallbacks.Keys
                        select id.ServerName).Distinct().ToList();
            }
        }

        public IEnumerable<InstanceManagerCommunicationId> GetConnectedInstanceManagers()
        {
            lock (m_sync)
            {
                return (from id in m_clientCallbacks.Keys
                       where id is InstanceManagerCommunicationId
                       select (InstanceManagerCommunicationId)id).ToList();
            }
        }

        public ManagerCommunicatonId GetGuiManager()
        {
            lock (m_sync)
            {
                // Dictionary order is not defined, so when there are several manager ids, which
                // one is returned is not fixed.
                return m_clientCallbacks.Keys.FirstOrDefault(id => id is ManagerCommunicatonId) as ManagerCommunicatonId;
            }
        }

        public void RemoveClient(CommunicationId instanceClientId)
        {
            LogHelper.Log("Removing client with ID: {0}", new object[] { instanceClientId });
            // Ids of other types are still removed after the error is logged.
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

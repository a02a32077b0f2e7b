/*
 * Hosts the central side of a duplex net.tcp service and keeps a table of client callback
 * channels, keyed by communication id, that clients fill by calling Ping or SubscribeClient.
 * Outgoing requests go through SendMessage. The message gets a fresh id, is parked in
 * m_syncMessages and is pushed down the client's callback, and the calling thread then blocks on
 * the message's event until RecieveMessage matches a reply by id or the timeout passes. Incoming
 * requests reach ServerProcessMessage, are handed on a worker task to MessageReceived handlers,
 * and the handler's reply goes back through the sender's callback. m_sync guards the host and the
 * callback table because the one service instance takes concurrent calls.
 */
using SelsaRen.Audit.Shared.Communication;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Common.Logging;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Discovery;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Single instance with Multiple concurrency means every WCF call runs on this same object,
    /// possibly at the same time; passing this object to ServiceHost in StartInternal requires the
    /// Single mode.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = int.MaxValue, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ServerCommunicationManager : BaseCommunicationManager, IService
    {
        #region  Fields & properties

        private ServiceHost m_selfHost;
        /// <summary>
        /// Maps each known client to its callback channel; within this class it is touched only
        /// under m_sync, and entries whose channel is no longer Opened are dropped lazily by
        /// GetClientCallback.
        /// </summary>
        internal Dictionary<CommunicationId, IClientCallback> m_clientCallbacks = new Dictionary<CommunicationId, IClientCallback>();
        private object m_sync = new object();

        /// <summary>
        /// Requests awaiting a reply, keyed by MessageId; a concurrent dictionary because
        /// RecieveMessage reads it without m_sync while SendMessage adds and removes entries.
        /// </summary>
        private ConcurrentDictionary<Guid, CommMessageBase> m_syncMessages = new ConcurrentDictionary<Guid, CommMessageBase>();

        /// <summary>
        /// Asked on each subscription whether to register the caller; with no handler attached
        /// every subscriber is registered.
        /// </summary>
        public event Func<IdMessage, bool> ClientConnected;

        public override bool Connected
        {
            // A host that is still Opening already counts as connected.
            get {
                lock (m_sync)
                {
                    return m_selfHost != null && (m_selfHost.State == CommunicationState.Opened || m_selfHost.State == CommunicationState.Opening);
                }
            }
        }

        public CentralCommunicationId Id { get; private set; }

        #endregion

        #region  ctor

        public ServerCommunicationManager(CentralCommunicationId id)
        {
            this.Id = id;
        }

        #endregion

        #region Public functions

        #region Data getters

        public IEnumerable<AuditingCommunicationId> GetAuditingInstances()
        {
            lock (m_sync)
            {
                // ToList copies the ids inside the lock, so callers enumerate a snapshot without
                // holding m_sync.
                return m_clientCallbacks.Keys.Where(id => id is AuditingCommunicationId).Cast<AuditingCommunicationId>().ToList();
            }
        }

        public IEnumerable<ManagerCommunicatonId> GetGuiManagers()
        {
            lock (m_sync)
            {
                return m_clientCallbacks.Keys.Where(id => id is ManagerCommunicatonId).Select(id => id as ManagerCommunicatonId).ToList();
            }
        }

        public bool IsClientConnected(CommunicationId id)
        {
            // Goes through GetClientCallback, so asking about a client whose channel is no longer
            // Opened also removes it from the table.
            return GetClientCallback(id) != null;
        }

        #endregion

        #region IService members

        public bool Ping(CommunicationId communincationId)
        {
            lock (m_sync)
            {
                // Registers or refreshes the caller's callback channel under the id it reports,
                // replacing any earlier channel for that id.
                var currentClient = OperationContext.Current.GetCallbackChannel<IClientCallback>();
                m_clientCallbacks[communincationId] = currentClient;
            }
            return true;
        }

        public void RecieveMessage(ReplyMessage<CommMessageBase> reply)
        {
            CommMessageBase msg = null;
            // A reply whose request already timed out has been removed from m_syncMessages by
            // SendMessage and so is only logged here.
            if (m_syncMessages.TryGetValue(reply.MessageId, out msg))
            {
                // The reply must be stored before the event is set, since the waiting SendMessage
                // reads ReplyMessage as soon as it wakes.
                msg.ReplyMessage = reply;
                msg.Event.Set();
            }
            else
            {
                Logger.Error(string.Format("Unexpected message received on server. Message type {0}. Reason {1}.", reply.GetTargetType(), reply.FailureReason));
            }
        }

        public void RemoveClient(CommunicationId instanceClientId)
        {
            Logger.Info("Removing client with ID: ", instanceClientId);

            // A non-auditing id is only logged as an error; it is still removed below.
            if (!(instanceClientId is AuditingCommunicationId))
            {
                Logger.Error("RemoveClient method should not be used on clients of type other than auditing instances.");
            }

            lock (m_sync)
            {

                if (m_clientCallbacks.ContainsKey(instanceClientId))
                {
                    m_clientCallbacks.Remove(instanceClientId);
                }
            }
        }

        #endregion

        public ReplyMessage<T> SendMessage<T>(T message, CommunicationId id, int timeoutMiliseconds = BaseCommunicationManager.SEND_MESSAGE_TIMEOUT) where T : CommMessageBase
        {
            // May wait for the client to register, and the time spent is subtracted from
            // timeoutMiliseconds, so the reply wait below gets what is left: e.g. a 10000 ms
            // budget with the client appearing after about 1500 ms leaves about 8500 ms.
            var client = GetClientWithTimeout(id, ref timeoutMiliseconds);

            if (client == null)
            {
                return ReplyMessage<T>.Failure(string.Format("Cannot send message of type '{0}' to remote server because it's unavailable: CommunicationId({1}, {2}).", typeof(T).Name, id.ServerName, id.Id));
            }

            try
            {
                // The message is registered in m_syncMessages before it is pushed to the client so
                // that a fast reply already finds its entry.
                message.MessageId = Guid.NewGuid();
                message.Event = new ManualResetEvent(false);
                m_syncMessages[message.MessageId] = message;

                Logger.Trace("Started sending message: {0}", message.MessageShortInfo);
                client.ClientProcessMessage(message);
                // Blocks the calling thread until RecieveMessage sets the event or the remaining
                // time runs out; on timeout a failure reply replaces whatever ReplyMessage held.
                if (!message.Event.WaitOne(timeoutMiliseconds))
                {
                    Logger.Debug("Finished sending message: {0} - timeout ({1} ms) expired", message.MessageShortInfo, timeoutMiliseconds);
                    message.ReplyMessage = ReplyMessage<CommMessageBase>.Failure(string.Format("Message of type {0} timeouted", typeof(T)));
                }
                CommMessageBase msg;
                // Once the entry is gone, a late reply for this id is only logged by
                // RecieveMessage.
                m_syncMessages.TryRemove(message.MessageId, out msg);

            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // Any exception while sending, including one from the callback channel, becomes a
                // failure reply instead of reaching the caller.
                message.ReplyMessage = ReplyMessage<CommMessageBase>.Failure(string.Format("Error sending message of type {0}.", typeof(T).Name), ex);
            }

            if (!message.ReplyMessage.Success)
            {
                Logger.Error("Sending message failed: {0} - {1}", message.MessageShortInfo, message.ReplyMessage.FailureReason);
            }
            Logger.Trace("Finished sending message: {0}. Success {1}", message.MessageShortInfo, message.ReplyMessage.Success);
            // Re-types the reply for the caller; on success the held message is cast back to T.
            return message.ReplyMessage.ConvertToGeneric<T>();
        }

        #region Lowel level communication methods

        public void ServerProcessMessage(CommMessageBase msg)
        {
            // The id, callback channel and sender's communication id are read here because
            // OperationContext.Current belongs to the incoming call's thread and is not available
            // inside the task.
            var id = msg.MessageId;
            var currentClient = OperationContext.Current.GetCallbackChannel<IClientCallback>();
            var commId = this.GetCommunicationId(currentClient);
            // Handling runs on a worker task so this call returns without waiting for the
            // handlers.
            Task.Factory.StartNew(() => 
            {
                var ev = new SendMessageEventArgs(msg);
                this.OnMessageRecieved(ev);

                ReplyMessage<CommMessageBase> reply = null;
                // Handlers answer by setting ResponseMessage; when none does, a failure reply is
                // sent so the sender is not left waiting until its timeout.
                if (ev.ResponseMessage == null)
                {
                    reply = ReplyMessage<CommMessageBase>.Failure(string.Format("ServerProcessMessage didn't returned any value for message type {0}", msg.GetType()));
                }
                else
                {
                    reply = ev.ResponseMessage;
                }
                // Copying the request's id lets the sender pair this reply with its pending
                // request in its own table.
                reply.MessageId = id;

                try
                {
                    int timeout = BaseCommunicationManager.SEND_MESSAGE_TIMEOUT;
                    // If the sender is not currently registered, this waits up to the default send
                    // timeout for it to reappear; any exception from sending the reply is only
                    // logged.
                    var client = this.GetClientWithTimeout(commId, ref timeout);
                    client.RecieveMessage(reply);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            });
        }

        #endregion

        public override bool StartInternal()
        {
            try
            {
                var binding = new NetTcpBinding();
                binding.Security.Mode = SecurityMode.None;
                binding.MaxReceivedMessageSize = BaseCommunicationManager.MAX_BUFFER_SIZE;
                binding.ReceiveTimeout = TimeSpan.MaxValue;
                binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                binding.ReaderQuotas.MaxDepth = int.MaxValue;
                binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                var errorHandler = new ErrorHandler();
                
                var baseAddress = new Uri(string.Format("net.tcp://{0}:{1}/{2}", this.Id.ServerName, Id.Port, Id.Id));
                lock (m_sync)
                {
                    // The host serves this existing object instead of creating service instances,
                    // which is why the class is marked InstanceContextMode.Single.
                    m_selfHost = new ServiceHost(this,
                        baseAddress);
                    m_selfHost.AddServiceEndpoint(typeof(IService), binding, baseAddress);
                    m_selfHost.Faulted += m_selfHost_Faulted;
                    m_selfHost.Description.Behaviors.Add(errorHandler);
                    // Mono's ServiceHost refuses the discovery endpoint (its contract is not the service's), and the host would not open
                    if (Type.GetType("Mono.Runtime") == null)
                    {
                        m_selfHost.Description.Behaviors.Add(new ServiceDiscoveryBehavior());
                        //this autodiscovery is useful when you don't know exatly the address of server to connect - it listens for udp about when it starts/stops
                        m_selfHost.AddServiceEndpoint(new UdpDiscoveryEndpoint());
                    }
                    m_selfHost.Open();
                }

                Logger.Info("Listening on: {0}", baseAddress.AbsoluteUri);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public override void StopInternal()
        {
            lock (m_sync)
            {
                try
                {
                    // Each callback channel is closed in its own try so one failing channel does
                    // not stop the rest; the host is closed afterwards, and an error there is
                    // swallowed too.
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
                    
                    this.m_selfHost.Close();
                }
                catch
                {
                }
            }
        }

        public ReplyMessage<IdMessage> SubscribeClient(IdMessage message)
        {
            // The ClientConnected check and the registration happen under one lock, so concurrent
            // subscriptions are decided one at a time. With several handlers attached, only the
            // last handler's return value decides. The reply echoes the subscription message
            // whether or not the client was registered.
            lock (m_sync)
            {
                bool isNew = true;
                if (ClientConnected != null)
                {
                    isNew = ClientConnected(message);
                }
                if (isNew)
                {
                    var currentClient = OperationContext.Current.GetCallbackChannel<IClientCallback>();
                    m_clientCallbacks[message.Id] = currentClient;
                    Logger.Info(string.Format("Client {0} ({1}) subscribed on server", message.Id, message.CurrentVersion));
                }
            }
            return new ReplyMessage<IdMessage>(message);
        }

        #endregion

        #region Event Firing Methods

        protected virtual void OnMessageRecieved(SendMessageEventArgs e)
        {
            // Handlers run synchronously on the worker task started by ServerProcessMessage and
            // answer by setting ResponseMessage on the event args.
            if (MessageReceived != null)
            {
                MessageReceived(this, e);
            }
        }

        public override event EventHandler<SendMessageEventArgs> MessageReceived;

        #endregion
        #region Private helpers
        #region Nonimplemented virtual functions

        /// <summary>
        /// Reports only the local host state; no remote round trip is made.
        /// </summary>
        protected override bool Ping()
        {
            return this.Connected;
        }

        #endregion

        /// <summary>
        /// Returns the callback only while its channel is Opened; a registered but closed or
        /// faulted channel is removed from the table and null is returned.
        /// </summary>
        private IClientCallback GetClientCallback(CommunicationId id)
        {
            lock (m_sync)
            {
                IClientCallback item = null;
                if (m_clientCallbacks.TryGetValue(id, out item))
                {
                    if (((ICommunicationObject)item).State == CommunicationState.Opened)
                    {
                        return item;
                    }
                    m_clientCallbacks.Remove(id);
                }
            }
            return null;
        }
            
        /// <summary>
        /// Returns at once if an Opened callback exists; otherwise it polls the table every 500 ms
        /// until an entry appears or the original timeout is exceeded. The loop accepts any entry
        /// present without the Opened check, and checks the table at least once before the time
        /// test.
        /// </summary>
        private IClientCallback GetClientWithTimeout(CommunicationId id, ref int timeout)
        {
            var client = this.GetClientCallback(id);

            if (client != null)
            {
                return client;
            }

            var old = timeout;
            Stopwatch stopWatch = new Stopwatch();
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
                if (stopWatch.ElapsedMilliseconds > old)
                {
                    break;
                }

                System.Threading.Thread.Sleep(500);
            }
            stopWatch.Stop();
            // E.g. a timeout of 3000 with the client registering just before the fourth poll:
            // about 1500 ms have elapsed, so about 1500 remain.
            timeout = timeout - (int)stopWatch.ElapsedMilliseconds;
            if (client == null)
            {
                Logger.Error("Client {0} is not found in server client callbacks", id);
            }
            return client;
        }

        private CommunicationId GetCommunicationId(IClientCallback client)
        {
            lock (m_sync)
            {
                // Finds the id by reference equality on the channel; when nothing matches,
                // FirstOrDefault yields a default pair whose key is null.
                var kv = m_clientCallbacks.FirstOrDefault(p => p.Value == client);
                return kv.Key;
            }
        }

        private void m_selfHost_Faulted(object sender, EventArgs e)
        {
        }

        #endregion
    }
}

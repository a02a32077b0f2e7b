/*
 * Runs each actor on its own background thread, which drains a priority queue of messages and
 * passes each one through the visitor Visit overloads to virtual handlers that subclasses
 * override. Other threads call EnqueueMessage or SendMessage. SendMessage puts the message on the
 * local queue when the destination is this actor's type and otherwise hands it to the processor's
 * dispatcher. A message with a timeout gets a one-shot timer that races the pump for the right to
 * reply, and both sides settle that race under a lock on the shared ProcessingRequest. Audit
 * events go to the current package; error and warning events raised off the actor thread are
 * queued back as ErrorMessage, so those events are written on the actor thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Processor.Packages;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Actors
{
    internal class Actor : ComplyProcessorObject,
        IVisitor<Message>,
        IVisitor<StartActorMessage>,
        IVisitor<StopActorMessage>,
        IVisitor<UpdateConfigurationMessage>,
        IVisitor<ExceptionMessage>,
        IVisitor<ActorHeartbeatMessage>,
        IVisitor<ErrorMessage>,
        IVisitor<ActorReplyMessage>,
        IVisitor<RenewPackageMessage>,
        IDisposable
    {
        /// <summary>
        /// Guards m_messageQueue and the Set and Reset calls on m_messageAddedEvent that go with
        /// queue changes, so an enqueue cannot be lost between the pump seeing an empty queue and
        /// resetting the event.
        /// </summary>
        private readonly object m_messageQueueMonitor = new object();
        /// <summary>
        /// The comparer inverts the default MessagePriority comparison, so the queue orders entries
        /// from the largest priority value to the smallest.
        /// </summary>
        private readonly PriorityQueue<MessagePriority, ProcessingRequest> m_messageQueue = new PriorityQueue<MessagePriority, ProcessingRequest>(new MessagePriorityFromMaxToMinComparer());
        /// <summary>
        /// Manual-reset: it stays set while messages may be waiting and is reset only at start or
        /// by the pump once it finds the queue empty.
        /// </summary>
        private readonly ManualResetEvent m_messageAddedEvent = new ManualResetEvent(false);

        private readonly ActorType m_type;
        private readonly ActorCategory m_category;
        private readonly MessageFactory m_messageFactory;

        /// <summary>
        /// Null until the constructor starts the pump, and null again once the pump exits; IsAlive,
        /// IsActorThread and ActorThreadId all read it.
        /// </summary>
        private Thread m_thread;
        /// <summary>
        /// Set by StopMessagePumpThread; the pump checks it after each wake-up, before each dequeue
        /// and after each drain.
        /// </summary>
        private bool m_signaledToStop;

        /// <summary>
        /// Contains Comply config information.
        /// </summary>
        private Configuration m_configuration;

        /// <summary>
        /// Contains SelsaRen Comply package files.
        /// </summary>
        private Package m_currentPackage;

        private bool m_disposed;

        /// <summary>
        /// The pump thread starts here, inside the base constructor, so it is already running
        /// before a derived constructor body executes; it stays idle until the first message is
        /// enqueued.
        /// </summary>
        protected Actor(ComplyProcessor processor, ActorType type, ActorCategory category, Configuration config)
            : base(processor)
        {
            CodeContract.ArgumentNotNull(config, "config");

            m_type = type;
            m_category = category;
            m_messageFactory = new MessageFactory(this, type);
            m_configuration = config;
            m_currentPackage = new Package(processor, config.PackagesPath);

            StartMessagePumpThread();
        }

        /// <summary>
        /// On the finalizer path Dispose(false) only signals the pump to stop and leaves the event
        /// and the package alone.
        /// </summary>
        ~Actor()
        {
            Dispose(false);
        }


        #region ### Properties ###

        /// <summary>
        /// Gets the type of this actor.
        /// </summary>
        internal ActorType Type
        {
            get { return m_type; }
        }

        /// <summary>
        /// Gets the category of this actor.
        /// </summary>
        internal ActorCategory Category
        {
            get { return m_category; }
        }

        /// <summary>
        /// True if this actor is alive.
        /// </summary>
        internal bool IsAlive
        {
            get { return m_thread != null && m_thread.IsAlive; }
        }

        /// <summary>
        /// True if the calling thread is the actor thread.
        /// </summary>
        private bool IsActorThread
        {
            get
            {
                // The pump's finally block can set m_thread to null between the IsAlive check and
                // the ManagedThreadId read; the catch turns that case into false.
                try
                {
                    return IsAlive &&
                           m_thread.ManagedThreadId == Thread.CurrentThread.ManagedThreadId;
                }
                catch (NullReferenceException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the thread id of the actor's thread.
        /// </summary>
        internal int ActorThreadId
        {
            get
            {
                // Returns 0 when there is no thread, including after the exiting pump has cleared
                // m_thread.
                try
                {
                    return m_thread.ManagedThreadId;
                }
                catch (NullReferenceException)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the message factory for the actor.
        /// </summary>
        protected MessageFactory Factory
        {
            get { return m_messageFactory; }
        }

        /// <summary>
        /// Gets the current active configuration.
        /// </summary>
        protected Configuration CurrentConfiguration
        {
            get { return m_configuration; }
        }

        /// <summary>
        /// Gets the current package.
        /// </summary>
        protected Package CurrentPackage
        {
            get { return m_currentPackage; }
        }

        #endregion ### Properties ###

        #region ### Message Handlers ###

        /// <summary>
        /// These hooks are empty by default and all run on the actor thread; the Visit overloads
        /// call them, except ActorThreadStopped, which the pump calls from its finally block as the
        /// thread exits.
        /// </summary>
        protected virtual void StartActorMessageReceived(StartActorMessage message)
        {
        }

        protected virtual void UpdateConfigurationMessageReceived(UpdateConfigurationMessage message)
        {
        }

        /// <summary>
        /// Called after m_configuration has been replaced and before the package is renewed, even
        /// when the received hook threw.
        /// </summary>
        protected virtual void UpdateConfigurationProcessed()
        {
        }

        protected virtual void ExceptionMessageReceived(ExceptionMessage message)
        {
        }

        protected virtual void StopActorMessageReceived(StopActorMessage message)
        {
        }

        protected virtual void ActorHeartbeatMessageReceived(ActorHeartbeatMessage message)
        {
        }

        protected virtual void ActorThreadStopped()
        {
        }

        #endregion ### Message Handlers ###

        #region ### IDisposable Members ###

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        public void Dispose()
        {
            // Second and later calls return at once.
            if (m_disposed)
                return;

            Dispose(true);
            m_disposed = true;
            GC.SuppressFinalize(this);
        }

        #endregion ### IDisposable Members ###

        #region ### Methods ###

        internal void EnqueueMessage(Message message)
        {
            EnqueueMessage(message, MessagePriority.Normal);
        }

        /// <summary>
        /// The timer counts from enqueue time, so time spent waiting in the queue counts toward the
        /// timeout: a Timeout of 5000 fires the callback five seconds after this call, whether or
        /// not the pump has reached the message yet.
        /// </summary>
        internal void EnqueueMessage(Message message, MessagePriority priority)
        {
            CodeContract.ArgumentNotNull(message, "message");

            var actorMessage = new ProcessingRequest { message = message };

            // Messages with Timeout.Infinite get no timer, and ProcessMessage then skips all
            // locking for them.
            if (message.Timeout != Timeout.Infinite)
            {
                actorMessage.timeoutTimer = new Timer(MessageTimeoutTimerCallback,
                    actorMessage, message.Timeout, 0
                );
            }

            // Set happens under the same lock the pump holds while it checks for emptiness and
            // resets the event, so the wake-up cannot be lost.
            lock (m_messageQueueMonitor)
            {
                m_messageQueue.Enqueue(actorMessage, priority);
                m_messageAddedEvent.Set();
            }
        }

        /// <summary>
        /// Highest priority puts errors ahead of ordinary queued work on this actor's own queue;
        /// source is the actor the error is attributed to.
        /// </summary>
        internal void EnqueueErrorMessage(ActorType source, object error)
        {
            EnqueueMessage(
                new ErrorMessage(source, Type, error),
                MessagePriority.Highest
            );
        }

        /// <summary>
        /// Runs on a thread-pool thread when a message's timer expires. It locks the
        /// ProcessingRequest that ProcessMessage also locks and sends a TimeOut reply only if
        /// processing has not finished. Marking the request finished then stops ProcessMessage from
        /// sending a second reply and, if the message is still queued, from running its handler at
        /// all.
        /// </summary>
        private void MessageTimeoutTimerCallback(object state)
        {
            var actorType = Type;
            if (state == null)
            {
                EnqueueErrorMessage(
                    actorType,
                    Resources.TIMEOUT_ON_INVALID_OBJECT_STATE
                );
                return;
            }

            try
            {
                lock (state)
                {
                    var processingRequest = state as ProcessingRequest;
                    if (processingRequest == null)
                    {
                        EnqueueErrorMessage(
                            actorType,
                            string.Format(
                                Resources.MESSAGE_REPLY_INVALID_OBJECT_TYPE,
                                state.GetType().Name
                            )
                        );
                        return;
                    }

                    try
                    {
                        // The finally block still runs after this return, so the timer is disposed
                        // on every path.
                        if (processingRequest.processingFinished)
                            return;

                        SendReplyMessage(
                            ProcessingFinishState.TimeOut,
                            processingRequest.message, null, null
                        );

                        processingRequest.processingFinished = true;
                    }
                    finally
                    {
                        processingRequest.timeoutTimer.Dispose();
                        processingRequest.timeoutTimer = null;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure here, including one from SendReplyMessage, becomes an error message
                // on this actor's queue instead of escaping the timer thread.
                EnqueueErrorMessage(actorType,
                    string.Format(Resources.EXCEPTION_DURING_TIMEOUT, ex)
                );
            }
        }

        /// <summary>
        /// DisposeAdditional runs first, and stopping the pump and releasing resources sit in
        /// finally, so a subclass cleanup that throws still stops the thread.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                DisposeAdditional(disposing);
            }
            finally
            {
                StopMessagePumpThread();
                if (disposing)
                {
                    if (m_messageAddedEvent != null)
                        m_messageAddedEvent.Close();

                    //close package
                    m_currentPackage.Close();
                    m_currentPackage.Dispose();
                    m_currentPackage = null;
                }
            }
        }

        /// <summary>
        /// Subclass cleanup hook; it runs before the pump is stopped, with disposing false on the
        /// finalizer path.
        /// </summary>
        protected virtual void DisposeAdditional(bool disposing)
        {
        }

        /// <summary>
        /// Null timers are ignored; otherwise the private InvalidWaitHandle is handed to the
        /// Timer.Dispose(WaitHandle) overload.
        /// </summary>
        protected static void JoinDisposeTimer(Timer timer)
        {
            if (timer != null)
                timer.Dispose(new InvalidWaitHandle());
        }

        /// <summary>
        /// Dispatches the message to its destination with normal priority.
        /// </summary>
        protected void SendMessage(Message message)
        {
            SendMessage(message, MessagePriority.Normal);
        }

        /// <summary>
        /// Dispatches the message to its destination.
        /// </summary>
        protected void SendMessage(Message message, MessagePriority priority)
        {
            CodeContract.ArgumentNotNull(message, "message");

            // Routing is by ActorType only: a destination equal to this actor's type goes on the
            // local queue, and anything else goes to the dispatcher.
            if (message.Destination == Type)
            {
                EnqueueMessage(message, priority);
            }
            else
            {
                // With no dispatcher the message is dropped, and returning here also skips the
                // reply wait below.
                if (Parent.Dispatcher == null) return;
                Parent.Dispatcher.DispatchMessage(message, priority);
            }

            // The caller blocks until SendReplyMessage, on the thread that processes the message,
            // sets ReplyMessageSync, and then runs the continuation on its own thread; this call
            // therefore must not come from the thread that would process the message.
            if (message.Continuation != null && message.WaitForReply)
            {
                message.ReplyMessageSync.WaitOne();
                message.Continuation.Invoke(message.ReplyMessage);
            }
        }

        protected void SendMessage(ActorType destination, MessageType messageType)
        {
            SendMessage(destination, messageType, MessagePriority.Normal);
        }

        protected void SendMessage(ActorType destination, MessageType messageType,
            MessagePriority priority)
        {
            SendMessage(m_messageFactory.CreateMessage(messageType, destination),
                priority);
        }

        /// <summary>
        /// Only signals the stop; the pump exits once the message it is processing returns.
        /// </summary>
        protected void StopActorThread()
        {
            StopMessagePumpThread();
        }

        /// <summary>
        /// Writes an event to current package.
        /// </summary>
        /// <param name="auditEvent"></param>
        protected void WriteEvent(AuditEvent auditEvent)
        {
            m_currentPackage.WriteEvent(auditEvent);
        }

        protected void WriteEvent(
            AuditEventType type,
            string serverName = null,
            int? eventClass = null,
            int? eventSubClass = null,
            DateTimeOffset? startTime = null, DateTimeOffset? endTime = null,
            int? duration = null,
            string applicationName = null,
            string clientHostName = null,
            int? clientProcessId = null,
            string loginName = null,
            byte[] loginSid = null,
            int? spid = null,
            string databaseName = null,
            int? databaseId = null,
            bool? success = null,
            bool? isSystem = null,
            int? objectType = null,
            int? objectId = null,
            string objectSchemaName = null,
            string objectName = null,
            long? transactionId = null,
            string textData = null,
            byte[] binaryData = null,
            string accessList = null,
            params object[] customData)
        {
            // serverName defaults to the parent processor's full instance name.
            m_currentPackage.WriteEvent(AuditEventFactory.Create(type, serverName ?? Parent.FullInstanceName.FullName, eventClass,
              eventSubClass, startTime, endTime, duration, applicationName, clientHostName,
              clientProcessId, loginName, loginSid, spid, databaseName, databaseId,
              success, isSystem, objectType, objectId, objectSchemaName, objectName,
              transactionId, textData, binaryData, accessList, customData));
        }

        internal void KillActorThread()
        {
            if (IsAlive)
            {
                // The pump's catch and finally blocks still run as the thread unwinds, so
                // ActorThreadStopped is called and m_thread is cleared.
                m_thread.Abort();
            }
        }

        private void StartMessagePumpThread()
        {
            if (m_thread != null)
            {
                throw new ComplyProcessorException(
                    Resources.ACTOR_ALREADY_RUNNING, Type
                );
            }

            // Clearing the queue and resetting the event before the thread starts means the pump
            // begins idle; the thread is a background thread named after the actor type.
            m_messageAddedEvent.Reset();
            lock (m_messageQueueMonitor)
            {
                m_messageQueue.Clear();
            }
            m_signaledToStop = false;
            m_thread = new Thread(MessagePump)
            {
                Name = Type.ToString(),
                IsBackground = true
            };
            m_thread.Start();
        }

        private void StopMessagePumpThread()
        {
            if (m_thread == null) return;
            m_signaledToStop = true;
            // Setting the event wakes the pump so it sees the stop flag and exits. Messages still
            // queued are not processed.
            m_messageAddedEvent.Set();
        }

        /// <summary>
        /// Per-message exceptions are handled inside PumpAllQueuedMessages, so reaching this catch
        /// means the loop itself failed, and a CriticalSystem actor then stops the whole processor.
        /// The finally block calls ActorThreadStopped before clearing m_thread, so IsAlive and
        /// IsActorThread are still true inside that hook.
        /// </summary>
        private void MessagePump()
        {
            try
            {
                while (true)
                {
                    // Returns at once while the event stays set; the pump blocks only after a
                    // drain has reset it.
                    m_messageAddedEvent.WaitOne();

                    if (m_signaledToStop)
                    {
                        break;
                    }

                    PumpAllQueuedMessages();

                    if (m_signaledToStop)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteErrorEvent(Resources.ACTOR_MESSAGE_PUMP_ERROR, Type, ex);

                if (Category == ActorCategory.CriticalSystem)
                {
                    WriteErrorEvent(Resources.COMPLY_SHUTTING_DOWN, Type);
                    StopProcessor();
                }
            }
            finally
            {
                ActorThreadStopped();
                m_thread = null;
            }
        }

        private void PumpAllQueuedMessages()
        {
            // Takes one message per lock acquisition and processes it outside the lock, so
            // enqueuers are not blocked while a handler runs.
            while (true)
            {
                ProcessingRequest processingRequest;

                lock (m_messageQueueMonitor)
                {
                    if (m_messageQueue.IsEmpty)
                    {
                        // Resetting under the lock pairs with EnqueueMessage: an enqueue either
                        // lands before this check and is seen, or after it and sets the event
                        // again.
                        m_messageAddedEvent.Reset();
                        break;
                    }

                    // A stop signal leaves the remaining messages in the queue unprocessed.
                    if (m_signaledToStop)
                        return;

                    processingRequest = m_messageQueue.Dequeue();
                }

                try
                {
                    ProcessMessage(processingRequest);
                }
                catch (Exception ex)
                {
                    // The failure is handed to the dispatcher together with the failed message; if
                    // that handler itself throws, the whole processor is stopped.
                    try
                    {
                        Parent.Dispatcher.HandleMessageProcessingException(processingRequest.message, ex);
                    }
                    catch (Exception exInner)
                    {
                        WriteErrorEvent(Resources.ACTOR_DISPATCHER_ERROR_HANDLING_ERROR, exInner);
                        StopProcessor();
                    }
                }
            }
        }

        /// <summary>
        /// For timed messages, the request lock settles the race with MessageTimeoutTimerCallback.
        /// The lock is held to check processingFinished, released while the handler runs so the
        /// timer can fire meanwhile, and taken again before the reply is chosen. At most one reply
        /// is sent, by whichever path first sees processingFinished false under the lock.
        /// </summary>
        private void ProcessMessage(ProcessingRequest processingRequest)
        {
            var timerExists = processingRequest.message.Timeout != Timeout.Infinite;
            var lockTaken = false;

            try
            {
                if (timerExists)
                {
                    Monitor.Enter(processingRequest);
                    lockTaken = true;
                    // The timer already fired while the message was queued, so the handler is
                    // skipped; finally still marks the request finished and releases the lock.
                    if (processingRequest.processingFinished)
                        return;
                    Monitor.Exit(processingRequest);
                    lockTaken = false;
                }

                try
                {
                    // Example: with a Timeout of 1000 and a handler that takes 3000 ms, the timer
                    // sends TimeOut after one second, the handler still completes, and no Normal
                    // reply follows.
                    processingRequest.message.Accept(this);
                }
                finally
                {
                    // Taken again even when the handler throws, so the catch blocks below also
                    // check processingFinished under the lock.
                    if (timerExists)
                    {
                        Monitor.Enter(processingRequest);
                        lockTaken = true;
                    }
                }

                if (!processingRequest.processingFinished)
                {
                    SendReplyMessage(
                        ProcessingFinishState.Normal,
                        processingRequest.message, null, null
                    );
                }
            }
            catch (MessageHandlerNotImplemented)
            {
                // Raised by Visit(Message) when no specific overload exists for the message type;
                // the sender gets an Exception reply with no exception attached.
                if (!processingRequest.processingFinished)
                {
                    var message = processingRequest.message;
                    WriteErrorEvent(
                        Resources.ACTOR_MESSAGE_UNSUPPORTED_ERROR,
                        message.Type, message.Source, message.Destination
                    );

                    SendReplyMessage(
                        ProcessingFinishState.Exception,
                        message, null, null
                    );
                }
            }
            catch (Exception exception)
            {
                // Handler failures are logged and returned to the sender in the reply rather than
                // rethrown, so they do not reach the dispatcher handler in PumpAllQueuedMessages.
                if (!processingRequest.processingFinished)
                {
                    var message = processingRequest.message;
                    WriteErrorEvent(
                        Resources.ACTOR_MESSAGE_PROCESS_ERROR,
                        message.Type, message.Source, message.Destination, exception
                    );

                    SendReplyMessage(
                        ProcessingFinishState.Exception, message,
                        null, exception
                    );
                }
            }
            finally
            {
                // Set on every path, so a later timer callback only disposes its timer.
                processingRequest.processingFinished = true;
                if (lockTaken)
                {
                    Monitor.Exit(processingRequest);
                    lockTaken = false;
                }
            }
        }

        private void SendReplyMessage(ProcessingFinishState finishState, Message message,
            object result, Exception exception)
        {
            // Messages without a continuation get no reply at all. A waiting sender is released
            // directly through ReplyMessageSync; otherwise the reply travels as an
            // ActorReplyMessage at Synchronization priority, and its continuation runs later in
            // Visit(ActorReplyMessage) on the thread of the actor that handles the reply.
            if (message.Continuation == null) return;
            var replyMessage = new ActorReplyMessage(finishState,
                message, result, exception);

            if (message.WaitForReply)
            {
                message.ReplyMessage = replyMessage;
                message.ReplyMessageSync.Set();
            }
            else
            {
                SendMessage(replyMessage, MessagePriority.Synchronization);
            }
        }

        protected void WriteEvents(IEnumerable<AuditEvent> events)
        {
            m_currentPackage.WriteEvents(events);
        }

        /// <summary>
        /// The public error and warning writers catch any failure and pass it to LogHelper, so
        /// reporting an error does not throw to the caller.
        /// </summary>
        internal void WriteErrorEvent(string message)
        {
            try
            {
                WriteErrorWarningEvent(AuditEventType.Error, message);
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, Resources.ACTOR_ERROR_REPORTING_ERROR);
            }
        }

        internal void WriteErrorEvent(string format, params object[] arguments)
        {
            try
            {
                WriteErrorWarningEvent(AuditEventType.Error,
                    format, arguments);
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, Resources.ACTOR_ERROR_REPORTING_ERROR);
            }
        }

        internal void WriteWarningEvent(string message)
        {
            try
            {
                WriteErrorWarningEvent(AuditEventType.Warning, message);
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, Resources.ACTOR_ERROR_REPORTING_ERROR);
            }
        }

        internal void WriteWarningEvent(string format, params object[] arguments)
        {
            try
            {
                WriteErrorWarningEvent(AuditEventType.Warning, format, arguments);
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, Resources.ACTOR_ERROR_REPORTING_ERROR);
            }
        }

        /// <summary>
        /// Builds an event with only the type, server name and text set. On the actor thread it is
        /// written straight to the package; from any other thread it is queued as an ErrorMessage
        /// and written later by Visit(ErrorMessage). The text also goes to LogHelper in every case,
        /// even when building or queuing the event failed.
        /// </summary>
        private void WriteErrorWarningEvent(AuditEventType eventType, string message)
        {
            try
            {
                var auditEvent = AuditEventFactory.Create(
                    eventType, Parent.FullInstanceName.FullName, null, null,
                    null, null, null,
                    null, null, null,
                    null, null, null,
                    null, null, null,
                    null, null, null,
                    null, null, null,
                    message, null, null);

                if (IsActorThread)
                    WriteEvent(auditEvent);
                else
                    EnqueueErrorMessage(Type, auditEvent);
            }
            catch (Exception ex)
            {
                LogHelper.Log(Resources.ACTOR_ERROR_REPORTING_ERROR);
                LogHelper.Log(ex, "Error writing error/warning event");
            }

            if (eventType == AuditEventType.Warning)
                LogHelper.Warn(message);
            else
                LogHelper.Error(message);
        }

        /// <summary>
        /// If string.Format fails, for example because the format refers to more arguments than
        /// were passed, the raw format and each argument are reported as separate error events
        /// instead.
        /// </summary>
        private void WriteErrorWarningEvent(AuditEventType eventType, string format, params object[] arguments)
        {
            try
            {
                WriteErrorWarningEvent(eventType, string.Format(format, arguments));
            }
            catch (Exception ex)
            {
                WriteErrorEvent(Resources.ACTOR_WRITE_ERROR_ERROR);
                WriteErrorEvent(ex.ToString());
                WriteErrorEvent(format);

                foreach (var arg in arguments)
                {
                    if (arg == null)
                        WriteErrorEvent((string)null);
                    else
                        WriteErrorEvent(arg.ToString());
                }
            }
        }

        /// <summary>
        /// The new package is created before the old one is closed, so a failing constructor leaves
        /// the current package in place. It reads m_configuration.PackagesPath, which
        /// Visit(UpdateConfigurationMessage) replaces just before calling this.
        /// </summary>
        protected void RenewPackage()
        {
            var newPackage = new Package(Parent, m_configuration.PackagesPath);

            m_currentPackage.Close();
            m_currentPackage = newPackage;
        }
        
        protected void VerifyIsActorThread()
        {
            // Every Visit overload starts with this check, so handlers can rely on running on the
            // pump thread; a call from any other thread throws.
            if (!IsActorThread) throw new ComplyProcessorException(Resources.ACTOR_BAD_THREAD);
        }

        #endregion ### Methods ###

        #region ### IVisitor<Message> Members ###

        /// <summary>
        /// Thrown by the fallback Visit(Message) and caught by ProcessMessage to report an
        /// unsupported message type.
        /// </summary>
        private sealed class MessageHandlerNotImplemented : Exception
        {
            public MessageHandlerNotImplemented()
            {
            }
        }

        private sealed class InvalidWaitHandle : WaitHandle
        {
        }

        /// <summary>
        /// Fallback for message types that have no overload of their own here.
        /// </summary>
        public void Visit(Message visited)
        {
            VerifyIsActorThread();
            throw new MessageHandlerNotImplemented();
        }

        #endregion ### IVisitor<Message> Members ###

        #region ### IVisitor<StartActorMessage> Members ###

        public void Visit(StartActorMessage visited)
        {
            VerifyIsActorThread();
            StartActorMessageReceived(visited);
        }

        #endregion ### IVisitor<StartActorMessage> Members ###

        #region ### IVisitor<StopActorMessage> Members ###

        public void Visit(StopActorMessage visited)
        {
            VerifyIsActorThread();
            
            try
            {
                StopActorMessageReceived(visited);
            }
            finally
            {
                // Runs even if the hook throws: the stop flag is set and pending messages are
                // discarded, so the pump ends after this message.
                StopActorThread();

                lock (m_messageQueueMonitor)
                {
                    m_messageQueue.Clear();
                }
            }
        }

        #endregion ### IVisitor<StopActorMessage> Members ###

        #region ### IVisitor<UpdateConfigurationMessage> Members ###

        /// <summary>
        /// Gets the message for configuration updating and starts it.
        /// </summary>
        /// <param name="visited"></param>
        public void Visit(UpdateConfigurationMessage visited)
        {
            VerifyIsActorThread();
            CodeContract.ArgumentNotNull(visited, "visited");

            try
            {
                UpdateConfigurationMessageReceived(visited);
            }
            finally
            {
                // Applied in finally, so the new configuration takes effect even when the hook
                // throws; RenewPackage then opens a package under the new PackagesPath.
                m_configuration = visited.NewConfiguration;
                UpdateConfigurationProcessed();
                RenewPackage();
            }
        }

        #endregion ### IVisitor<UpdateConfigurationMessage> Members ###

        #region ### IVisitor<ExceptionMessage> Members ###

        /// <summary>
        /// This method receives a message when provider throws an exception.
        /// </summary>
        /// <param name="visited"></param>
        public void Visit(ExceptionMessage visited)
        {
            VerifyIsActorThread();
           
            // Errors from logging or from the subclass hook are reported again rather than
            // propagated, so an ExceptionMessage does not fail its own processing.
            try
            {
                WriteErrorEvent(Resources.ACTOR_PROCESSING_ERROR, visited.Exception);
                ExceptionMessageReceived(visited);
            }
            catch (Exception exception)
            {
                WriteErrorEvent(Resources.ACTOR_PROCESSING_ERROR_HANDLING_ERROR, exception);
            }
        }

        #endregion ### IVisitor<ExceptionMessage> Members ###

        #region ### IVisitor<ActorHeartbeatMessage> Members ###

        public void Visit(ActorHeartbeatMessage visited)
        {
            VerifyIsActorThread();
            ActorHeartbeatMessageReceived(visited);
        }

        #endregion ### IVisitor<ActorHeartbeatMessage> Members ###

        #region ### IVisitor<ActorReplyMessage> Members ###

        public void Visit(ActorReplyMessage visited)
        {
            VerifyIsActorThread();

            CodeContract.ArgumentNotNull(visited, "visited");
            CodeContract.ReferenceNotNull(visited.OriginalMessage, "visited.OriginalMessage");
            CodeContract.ReferenceNotNull(visited.OriginalMessage.Continuation,
                "visited.OriginalMessage.Continuation");

            // Runs the original message's continuation on this actor's thread; this is the path
            // for senders that did not wait for the reply.
            visited.OriginalMessage.Continuation.Invoke(visited);
        }

        #endregion ### IVisitor<ActorReplyMessage> Members ###

        #region ### IVisitor<ErrorMessage> Members ###

        public void Visit(ErrorMessage visited)
        {
            VerifyIsActorThread();
            // Events queued from other threads by WriteErrorWarningEvent arrive as an AuditEvent
            // and are written as they are; any other payload is wrapped in a formatted error
            // event.
            var auditEvent = visited.Error as AuditEvent;
            if (auditEvent != null)
            {
                WriteEvent(auditEvent);
            }
            else
            {
                WriteErrorEvent(Resources.ACTOR_ERROR, visited.Source, visited.Error);
            }
        }

        #endregion ### IVisitor<ErrorMessage> Members ###

        #region ### IVisitor<RenewPackageMessage> Members ###

        public void Visit(RenewPackageMessage visited)
        {
            VerifyIsActorThread();
            RenewPackage();
        }

        #endregion ### IVisitor<RenewPackageMessage> Members ###

        #region ### Private classes ###

        /// <summary>
        /// Shared between the pump and the timeout callback; whenever a timer exists,
        /// processingFinished is read and written under a lock on the instance.
        /// </summary>
        private class ProcessingRequest
        {
            internal Message message;
            internal Timer timeoutTimer;
            internal bool processingFinished;
        }

        private sealed class MessagePriorityFromMaxToMinComparer : Comparer<MessagePriority>
        {
            public override int Compare(MessagePriority lhs, MessagePriority rhs)
            {
                return -Comparer<MessagePriority>.Default.Compare(lhs, rhs);
            }
        }

        #endregion ### Private classes ###
    }
}

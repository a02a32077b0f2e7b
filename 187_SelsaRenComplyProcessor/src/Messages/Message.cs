using System;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Helpers;
using System.Threading;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Base message for inter-actor communication
    /// </summary>
    internal abstract class Message : IVisitable<Actor>
    {
        /// <summary>
        /// Local time at construction; a redirected message gets a new create time, not the
        /// original one.
        /// </summary>
        private readonly DateTime m_createTime = DateTime.Now;
        private readonly MessageType m_type;
        private readonly ActorType m_source;
        private readonly ActorType m_destination;

        #region Ctor

        /// <summary>
        /// Initializes a new instance of <see cref="Message"/> 
        /// </summary>
        /// <param name="type">Message type</param>
        /// <param name="source">Source actor type</param>
        /// <param name="destination">Destination actor type</param>
        internal Message(MessageType type, ActorType source, ActorType destination)
        {
            this.m_type = type;
            this.m_source = source;
            this.m_destination = destination;
            // -1 marks the timeout as undefined; the sync event stays null unless a reply
            // constructor runs.
            this.m_continuation = null;
            this.m_timeout = -1;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Message"/> 
        /// </summary>
        /// <param name="type">Message type</param>
        /// <param name="source">Source actor type</param>
        /// <param name="destination">Destination actor type</param>
        internal Message(MessageType type, ActorType source, ActorType destination, bool waitForReply, ProcessContinuation continuation)
            : this(type, source, destination)
        {
            this.m_continuation = continuation;
            WaitForReply = waitForReply;
            // Created unsignalled, so a waiter blocks until the reply side sets it.
            ReplyMessageSync = new ManualResetEvent(false);
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="type">Message type</param>
        /// <param name="source">Source actor type</param>
        /// <param name="destination">Destination actor type</param>
        /// <param name="timeout">-1 is used when it is not defined</param>
        /// <param name="waitForReply">Should wait for reply</param>
        /// <param name="continuation">Continuation</param>
        internal Message(MessageType type, ActorType source, ActorType destination, int timeout, bool waitForReply, ProcessContinuation continuation)
            : this(type, source, destination, waitForReply, continuation)
        {
            // Only a positive value or -1 is accepted; zero is rejected.
            SelsaRen.Comply.Shared.Helpers.CodeContract.ArgumentConditionIsTrue( timeout > 0 || timeout == -1, "timeout" );
            // A real timeout requires a continuation, while -1 allows a null one.
            SelsaRen.Comply.Shared.Helpers.CodeContract.ArgumentConditionIsTrue( continuation != null || timeout == -1, "continuation");

            // Assigned after the checks, so a rejected value never reaches the field.
            m_timeout = timeout;
        }
       
        #endregion

        #region Variables

        internal delegate void ProcessContinuation(ActorReplyMessage message);

        private readonly ProcessContinuation m_continuation;
        private readonly int m_timeout;

        #endregion

        #region Properties

        /// <summary>
        /// Should wait for reply
        /// </summary>
        public bool WaitForReply { get; private set; }

        /// <summary>
        /// Reply message synchronization event
        /// </summary>
        internal ManualResetEvent ReplyMessageSync { get; private set; }

        /// <summary>
        /// Reply message for request message
        /// </summary>
        internal ActorReplyMessage ReplyMessage { get; set; }

        /// <summary>
        /// Message type
        /// </summary>
        internal MessageType Type { get { return m_type; } }

        /// <summary>
        /// Message source type
        /// </summary>
        internal ActorType Source { get { return m_source; } }

        /// <summary>
        /// Message destination type
        /// </summary>
        internal ActorType Destination { get { return m_destination; } }

        /// <summary>
        /// execute local continuation
        /// </summary>
        internal bool ExecuteLocalContinuation { get; set; }

        /// <summary>
        /// Continuation
        /// </summary>
        internal ProcessContinuation Continuation { get { return m_continuation; } }

        /// <summary>
        /// Timeout
        /// </summary>
        internal int Timeout { get { return m_timeout; } }

        /// <summary>
        /// Create time
        /// </summary>
        internal DateTime CreateTime { get { return m_createTime; } }
        #endregion

        #region Methods

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public abstract void Accept(Actor visitor);
        #endregion

        #region IRedirectableMessage Members

        /// <summary>
        /// Each subclass must copy its own payload, because the base class holds no data to carry
        /// over to the redirected copy.
        /// </summary>
        internal abstract Message CreateRedirectedMessage(ActorType redirectedDestinationType);

        #endregion
    }
}

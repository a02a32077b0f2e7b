using System;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Represents a result of actor's message processing.
    /// </summary>
    sealed class ActorReplyMessage : Message
    {
        /// <summary>
        /// Gets how the actor finished processing of a message. 
        /// </summary>
        private readonly ProcessingFinishState m_finishState;

        /// <summary>
        /// Holds an actor's message that was replied.
        /// </summary>
        private readonly Message m_originalMessage;

        /// <summary>
        /// Holds a value that represents an actors's result for a message. Null if no result.
        /// </summary>
        private readonly object m_result;

        /// <summary>
        /// Holds an exception that was raised during actor's message streessing.
        /// </summary>
        private readonly Exception m_exception;

        /// <summary>
        /// Initializes a new instance of the ActorReplyMessage class for specified 
        /// finish state, original message, resulting value and exception.
        /// </summary>
        /// <param name="finishState">Actor's message processing finish state.</param>
        /// <param name="originalMessage">Original actor's message.</param>
        /// <param name="result">Value that represents actor's result for a message. Null if no result.</param>
        /// <param name="exception">Raised exception during message processing. Null if no exception.</param>
        internal ActorReplyMessage(ProcessingFinishState finishState, Message originalMessage, object result, Exception exception)
            : this(finishState, originalMessage, result, exception, originalMessage.Source)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ActorReplyMessage class for specified
        /// finish state, original message, resulting value, exception and destination.
        /// </summary>
        /// <param name="finishState">Actor's message processing finish state.</param>
        /// <param name="originalMessage">Original actor's message.</param>
        /// <param name="result">Value that represents actor's result for a message. Null if no result.</param>
        /// <param name="exception">Raised exception during message processing. Null if no exception.</param>
        /// <param name="destination">Message destination.</param>
        private ActorReplyMessage(ProcessingFinishState finishState, Message originalMessage, object result, Exception exception, ActorType destination) :
            base(MessageType.Reply, originalMessage.Destination, destination)
        {
            // By the time this check runs, the chained constructor and the base call have already
            // read originalMessage.Source and Destination. A null original message therefore fails
            // there first with a NullReferenceException, not with this check.
            CodeContract.ArgumentNotNull(originalMessage, "originalMessage");

            // Result and exception may each be null. The finish state tells how processing ended.
            this.m_finishState = finishState;
            this.m_originalMessage = originalMessage;
            this.m_result = result;
            this.m_exception = exception;
        }

        /// <summary>
        /// Accept a message visitor.
        /// </summary>
        /// <param name="visitor">Visitor pattern's visitor.</param>
        public override void Accept(Actors.Actor visitor)
        {
            Engine.VisitorPatternHelper.AcceptVisitor<Message, ActorReplyMessage>(this, visitor);
        }

        /// <summary>
        /// A redirected reply keeps the finish state, result, exception and original message. Its
        /// source stays the original destination; only the destination changes.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new ActorReplyMessage(this.FinishState, this.OriginalMessage, this.Result, this.Exception, redirectedDestinationType);
        }

        /// <summary>
        /// Gets how the actor finished processing the message.
        /// </summary>
        internal ProcessingFinishState FinishState
        {
            get
            {
                return this.m_finishState;
            }
        }

        /// <summary>
        /// Gets the original message that actor reponded to.
        /// </summary>
        internal Message OriginalMessage
        {
            get
            {
                return this.m_originalMessage;
            }
        }

        /// <summary>
        /// Gets the raised during message processing. Null if no exception.
        /// </summary>
        internal Exception Exception
        {
            get
            {
                return this.m_exception;
            }
        }

        /// <summary>
        /// Gets the result of actor's processing if actor indicated so. Null if no result.
        /// </summary>
        internal object Result
        {
            get
            {
                return this.m_result;
            }
        }
    }
}

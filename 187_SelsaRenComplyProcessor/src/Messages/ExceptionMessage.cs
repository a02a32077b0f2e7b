using System;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Used to wrap a .NET's exception in the Comply way.
    /// </summary>
    sealed class ExceptionMessage : Message
    {
        /// <summary>
        /// Holds a message that was the cause of the exception.
        /// </summary>
        private readonly Message m_originalMessage;

        /// <summary>
        /// Holds an exception that was raised.
        /// </summary>
        private readonly Exception m_exception;

        /// <summary>
        /// Initializes a new instance of the ExceptionMessage class for specified
        /// original message and a raised exception.
        /// </summary>
        /// <param name="originalMessage">Original message that raised the exception.</param>
        /// <param name="exception">Exception that was raised.</param>
        internal ExceptionMessage(Message originalMessage, Exception exception)
            : this(originalMessage, exception, originalMessage.Source)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ExceptionMessage class for specified
        /// original message and a raised exception.
        /// </summary>
        /// <param name="originalMessage">Original message that raised the exception.</param>
        /// <param name="exception">Exception that was raised.</param>
        /// <param name="destination">Redirected destination actor</param>
        private ExceptionMessage(Message originalMessage, Exception exception, ActorType destination) :
            base(MessageType.Exception, originalMessage.Destination, destination)
        {
            // The source is the original message's destination. Unless redirected, the destination
            // is its source, so the exception travels back to the sender. The original message
            // must not be null, because the constructor chain reads its Source and Destination
            // before this body runs.
            this.m_originalMessage = originalMessage;
            this.m_exception = exception;
        }

        /// <summary>
        /// Accept a message visitor.
        /// </summary>
        /// <param name="visitor">Visitor pattern's visitor.</param>
        public override void Accept(Actors.Actor visitor)
        {
            Engine.VisitorPatternHelper.AcceptVisitor<Message, ExceptionMessage>(this, visitor);
        }

        /// <summary>
        /// Redirection keeps the source, which is the original destination, and replaces only the
        /// destination.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new ExceptionMessage(this.OriginalMessage, this.Exception, redirectedDestinationType);
        }

        /// <summary>
        /// Gets the original message that raised the exception.
        /// </summary>
        internal Message OriginalMessage
        {
            get
            {
                return this.m_originalMessage;
            }
        }

        /// <summary>
        /// Gets the raised exception.
        /// </summary>
        internal Exception Exception
        {
            get
            {
                return this.m_exception;
            }
        }
    }
}

using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message used to start a log collection batch
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class SendLogsToCentralMessage : Message
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SendLogsToCentralMessage"/>
        /// </summary>
        internal SendLogsToCentralMessage()
            : this(ActorType.ExternalActor, ActorType.AlertsDistributedFileSystemActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="SendLogsToCentralMessage"/>
        /// </summary>
        /// <param name="source">Source actor type</param>
        /// <param name="destination">Destination actor type</param>
        internal SendLogsToCentralMessage(ActorType source, ActorType destination)
            : base(MessageType.SendLogsToCentral, source, destination)
        {
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {
            // The second type argument must name this class for the visitor to reach the right
            // handler.
            VisitorPatternHelper.AcceptVisitor<Message, SendLogsToCentralMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // Unlike most messages here, the redirect keeps this message's own source.
            return new SendLogsToCentralMessage(this.Source, redirectedDestinationType);
        }

        #endregion
    }
}

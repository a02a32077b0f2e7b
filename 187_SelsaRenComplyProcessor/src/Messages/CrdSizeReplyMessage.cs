using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message that is sent as a reply for getting the CRD file size
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class CrdSizeReplyMessage : Message
    {
        /// <summary>
        /// Crd file size in bytes
        /// </summary>
        public long SizeInBytes
        {
            get;
            set;
        }


        /// <summary>
        /// Initializes a new instance of <see cref="CrdSizeReplyMessage"/>
        /// </summary>
        /// <param name="sizeInBytes">Crd file size size in bytes</param>
        internal CrdSizeReplyMessage(long sizeInBytes)
            : this(sizeInBytes, ActorType.AlertsCrdActor, ActorType.AlertsCentralActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="CrdSizeReplyMessage"/>
        /// </summary>
        /// <param name="sizeInBytes">Crd file size size in bytes</param>
        /// <param name="source">Source actor type</param>
        /// <param name="destination">Destination actor type</param>
        internal CrdSizeReplyMessage(long sizeInBytes, ActorType source, ActorType destination)
            : base(MessageType.CrdSizeReply, source, destination)
        {
            // No range check is made, so zero or a negative size passes through as given.
            this.SizeInBytes = sizeInBytes;
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {
            // The second type argument must name this class so the visitor reaches the size reply
            // handler.
            VisitorPatternHelper.AcceptVisitor<Message, CrdSizeReplyMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The source is always reset to the repository actor on redirect rather than copied
            // from this message.
            return new CrdSizeReplyMessage(this.SizeInBytes, ActorType.AlertsCrdActor, redirectedDestinationType);
        }

        #endregion
    }
}

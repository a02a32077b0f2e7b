using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message that is used to request crd file size
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class CrdSizeCheckMessage : Message
    {

        /// <summary>
        /// Initializes a new instance of <see cref="CrdSizeCheckMessage"/>
        /// </summary>
        internal CrdSizeCheckMessage()
            : this(ActorType.AlertsCentralActor, ActorType.AlertsCrdActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="CrdSizeCheckMessage"/>
        /// </summary>
        /// <param name="source">Source actor type</param>
        /// <param name="destination">Destination actor type</param>
        internal CrdSizeCheckMessage(ActorType source, ActorType destination)
            : base(MessageType.CrdSizeCheck, source, destination)
        { }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {
            // The second type argument must name this class so the visitor reaches the size check
            // handler.
            VisitorPatternHelper.AcceptVisitor<Message, CrdSizeCheckMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The redirect always uses the central alerts actor as source, even when this message
            // was built with another source.
            return new CrdSizeCheckMessage(ActorType.AlertsCentralActor, redirectedDestinationType);            
        }

        #endregion

    }
}

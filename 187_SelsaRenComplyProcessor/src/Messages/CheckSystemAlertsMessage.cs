using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message that is used for events that should be checked alerts
    /// </summary>
    internal sealed class CheckSystemAlertsMessage : Message
    {
        #region Constructors

        /// <summary>
        /// Initializes the message 
        /// </summary>
        internal CheckSystemAlertsMessage()
            : base(MessageType.CheckSystemAlerts, ActorType.AlertsDistributedActor, ActorType.AlertsDistributedActor)
        {
        }

        /// <summary>
        /// Initializes the message 
        /// </summary>
        /// <param name="source">Source actor type</param>
        /// <param name="destination">Destination actor type</param>
        internal CheckSystemAlertsMessage(ActorType source, ActorType destination)
            : base(MessageType.CheckSystemAlerts, source, destination)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// The second type argument must name this class so the visitor reaches the system alert
        /// handler.
        /// </summary>
        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, CheckSystemAlertsMessage>(this, visitor);
        }

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The original source is kept and only the destination changes.
            return new CheckSystemAlertsMessage(Source, redirectedDestinationType);
        }
        #endregion
    }
}

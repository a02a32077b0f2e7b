using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message that is used for events that should be checked alerts
    /// </summary>
    internal sealed class PerformRegularAlertingTasksMessage : Message
    {
        #region Constructors

        /// <summary>
        /// Initializes the message 
        /// </summary>
        internal PerformRegularAlertingTasksMessage()
            : base(MessageType.CheckSystemAlerts, ActorType.AlertsDistributedActor, ActorType.AlertsDistributedActor)
        {
        }

        /// <summary>
        /// Initializes the message 
        /// </summary>
        /// <param name="source">Source actor type</param>
        /// <param name="destination">Destination actor type</param>
        internal PerformRegularAlertingTasksMessage(ActorType source, ActorType destination)
            : base(MessageType.CheckSystemAlerts, source, destination)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {
            // This message carries the CheckSystemAlerts type, so any routing by type treats it
            // like CheckSystemAlertsMessage; only visitor dispatch tells them apart.
            VisitorPatternHelper.AcceptVisitor<Message, PerformRegularAlertingTasksMessage>(this, visitor);
        }

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The original source is kept and only the destination changes.
            return new PerformRegularAlertingTasksMessage(Source, redirectedDestinationType);
        }
        #endregion
    }
}

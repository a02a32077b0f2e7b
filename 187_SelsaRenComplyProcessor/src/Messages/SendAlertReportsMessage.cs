using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message that is users to send pending alert reports 
    /// </summary>
    internal sealed class SendAlertReportsMessage : Message
    {
        #region Constructors

        /// <summary>
        /// Initializes the message 
        /// </summary>
        internal SendAlertReportsMessage()
            : base(MessageType.SendAlertReports, ActorType.AlertsDistributedActor, ActorType.AlertsDistributedActor)
        {
        }

        /// <summary>
        /// Initializes the message 
        /// </summary>
        /// <param name="source">Source actor type</param>
        /// <param name="destination">Destination actor type</param>
        internal SendAlertReportsMessage(ActorType source, ActorType destination)
            : base(MessageType.SendAlertReports, source, destination)
        {
        }
        #endregion

        #region Methods

        public override void Accept(Actor visitor)
        {
            // The second type argument must name this class so the visitor reaches the report
            // sending handler.
            VisitorPatternHelper.AcceptVisitor<Message, SendAlertReportsMessage>(this, visitor);
        }

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The original source is kept and only the destination changes.
            return new SendAlertReportsMessage(Source, redirectedDestinationType);
        }
        #endregion
    }
}

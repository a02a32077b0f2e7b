using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message that is used for sending new alert notifications that should be saved locally
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class UpdateAlertsOnThisInstanceMessage : Message
    {
        /// <summary>
        /// Initializes a new instance of <see cref="UpdateAlertsOnThisInstanceMessage"/>
        /// </summary>
        /// <param name="alerts">Alerts that should be saved locally</param>
        internal UpdateAlertsOnThisInstanceMessage(IEnumerable<AlertsMonitor> alerts)
            : this(alerts, ActorType.AlertsCentralActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="UpdateAlertsOnThisInstanceMessage"/>
        /// </summary>
        /// <param name="destination">Message destination type</param>
        internal UpdateAlertsOnThisInstanceMessage(IEnumerable<AlertsMonitor> alerts, ActorType destination)
            : base(MessageType.UpdateAlertsOnThisInstance, ActorType.AlertsCentralActor, destination)
        {
            // The alerts are held by reference; null or empty input is passed along unchecked.
            this.NewAlerts = alerts;
        }

        /// <summary>
        /// Alerts that are have changed and should be saved locally
        /// </summary>
        public IEnumerable<AlertsMonitor> NewAlerts
        {
            get;
            private set;
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {
            // The second type argument must name this class so the visitor reaches the local alert
            // update handler.
            VisitorPatternHelper.AcceptVisitor<Message, UpdateAlertsOnThisInstanceMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The redirected message shares the same alert sequence, and its source is always the
            // central alerts actor.
            return new UpdateAlertsOnThisInstanceMessage(NewAlerts, redirectedDestinationType);
        }

        #endregion
    }
}

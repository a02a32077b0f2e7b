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
    /// Message used for sending incoming alert reports from web server to compliance repository database
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class IncomingAlertReportsMessage : Message
    {
        /// <summary>
        /// Initializes a new instance of <see cref="IncomingAlertReportsMessage"/>
        /// </summary>
        internal IncomingAlertReportsMessage(IEnumerable<AlertReport> alertReports)
            : this(alertReports, ActorType.AlertsCentralActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="IncomingAlertReportsMessage"/>
        /// </summary>
        /// <param name="destination">Message destination type</param>
        internal IncomingAlertReportsMessage(IEnumerable<AlertReport> alertReports, ActorType destination)
            : base(MessageType.IncomingAlertReports, ActorType.ExternalActorProxyActor, destination)
        {
            // Stored as given, so a null or lazy sequence reaches the receiver unchanged.
            this.TriggeredAlertReports = alertReports;
        }

        /// <summary>
        /// Triggered alert reports
        /// </summary>
        public IEnumerable<AlertReport> TriggeredAlertReports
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
            // The second type argument must name this class so the visitor reaches the incoming
            // reports handler.
            VisitorPatternHelper.AcceptVisitor<Message, IncomingAlertReportsMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The source is always reset to the external actor proxy on redirect.
            return new IncomingAlertReportsMessage(this.TriggeredAlertReports, redirectedDestinationType);
        }

        #endregion
    }
}

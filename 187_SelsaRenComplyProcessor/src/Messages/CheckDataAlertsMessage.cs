using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message that is used to request that CRD is examined for data alerts
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class CheckDataAlertsMessage : Message
    {
        /// <summary>
        /// SQL command data 
        /// </summary>
        internal AuditEvent SQLEvent
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CheckDataAlertsMessage"/>
        /// </summary>
        /// <param name="auditEvent">Audit event data</param>
        internal CheckDataAlertsMessage(AuditEvent auditEvent)
            : this(auditEvent, ActorType.AlertsDistributedActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="CheckDataAlertsMessage"/>
        /// </summary>
        /// <param name="auditEvent">Audit event data</param>
        /// <param name="destination">Destination actor type</param>
        internal CheckDataAlertsMessage(AuditEvent auditEvent, ActorType destination)
            : base(MessageType.CheckDataAlerts, ActorType.TraceFileCollectingActor, destination)
        {
            // The audit event is held by reference, so a change made to it by one receiver is seen
            // by any redirected copy.
            this.SQLEvent = auditEvent;
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {
            // The second type argument must match this class for the visitor to pick the data
            // alert handler.
            VisitorPatternHelper.AcceptVisitor<Message, CheckDataAlertsMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The redirected message always reports the trace file collecting actor as its source,
            // because the constructor fixes it.
            return new CheckDataAlertsMessage(this.SQLEvent, redirectedDestinationType);
        }

        #endregion
    }
}

using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;
using System.Collections.Generic;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message used to start a log collection batch
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class LogsInitiateCollectingMessage : Message
    {
        /// <summary>
        /// auditing instances which logs will be collected
        /// </summary>
        public IEnumerable<InstanceId> AuditingInstances { get; set; }

        /// <summary>
        /// Initializes a new instance of <see cref="LogsInitiateCollectingMessage"/>
        /// </summary>
        internal LogsInitiateCollectingMessage(IEnumerable<InstanceId> auditingInstances)
            : this(ActorType.ExternalActor, ActorType.AlertsCentralFileSystemActor)
        {
            // The chained constructor leaves this null, so it is set here; a message built through
            // the other constructor carries no instances.
            this.AuditingInstances = auditingInstances;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="LogsInitiateCollectingMessage"/>
        /// </summary>
        /// <param name="source">Source actor type</param>
        /// <param name="destination">Destination actor type</param>
        internal LogsInitiateCollectingMessage(ActorType source, ActorType destination)
            : base(MessageType.SendLogsToCentral, source, destination)
        {
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, LogsInitiateCollectingMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The instance list is copied by the initializer, because the constructor it calls
            // does not take one.
            return new LogsInitiateCollectingMessage(this.Source, redirectedDestinationType) { AuditingInstances = this.AuditingInstances };
        }

        #endregion
    }
}

using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message used to deliver logs collected by a log collector
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class LogsArrivedMessage : Message
    {
        /// <summary>
        /// Set by the public constructor after the base chain runs, so the three-argument
        /// constructor leaves it at its default.
        /// </summary>
        public InstanceId InstanceId
        {
            get; set;
        }

        /// <summary>
        /// The array is kept by reference; a redirected message shares the same bytes.
        /// </summary>
        public byte[] ZippedLogs
        {
            get; set;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="LogsArrivedMessage"/>
        /// </summary>
        /// <param name="zippedLogs">the logs collected by the log collector</param>
        internal LogsArrivedMessage(InstanceId instanceId, byte[] zippedLogs)
            : this(zippedLogs, ActorType.ExternalActor, ActorType.AlertsCentralFileSystemActor)
        {
            // Assigned after the chained constructor returns, because that constructor takes no
            // instance id.
            this.InstanceId = instanceId;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="LogsArrivedMessage"/>
        /// </summary>
        /// <param name="zippedLogs">the logs collected by the log collector</param>
        /// <param name="source">Source actor type</param>
        /// <param name="destination">Destination actor type</param>
        internal LogsArrivedMessage(byte[] zippedLogs, ActorType source, ActorType destination)
            : base(MessageType.LogsArrived, source, destination)
        {
            this.ZippedLogs = zippedLogs;
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, LogsArrivedMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The instance id is copied through the initializer, since the three-argument
            // constructor has no parameter for it.
            return new LogsArrivedMessage(this.ZippedLogs, this.Source, redirectedDestinationType) { InstanceId = this.InstanceId };
        }

        #endregion
    }
}

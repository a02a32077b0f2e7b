using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message that is used for sending email reports to mail actor for sending
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class EnqueueMailReportsMessage : Message
    {
        /// <summary>
        /// List of reports
        /// </summary>
        public IEnumerable<AlertReport> NewReports
        {
            // The setter is public, so a receiver can replace the reports after the message is
            // built.
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="EnqueueMailReportsMessage"/>
        /// </summary>
        /// <param name="newReports">Reports which should be sent</param>
        internal EnqueueMailReportsMessage(IEnumerable<AlertReport> newReports)
            : this(newReports, ActorType.AlertsMailActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="EnqueueMailReportsMessage"/>
        /// </summary>
        /// <param name="newReports">Reports which should be sent</param>
        /// <param name="destination">Message destination type</param>
        internal EnqueueMailReportsMessage(IEnumerable<AlertReport> newReports, ActorType destination)
            : base(MessageType.EnqueueMailReportsMessage, ActorType.AlertsCentralActor, destination)
        {
            // The sequence is stored as given and not enumerated here; a lazy query runs again
            // each time a receiver iterates it.
            NewReports = newReports;
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, EnqueueMailReportsMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The redirected message shares the same report sequence and always takes the central
            // alerts actor as source.
            return new EnqueueMailReportsMessage(this.NewReports, redirectedDestinationType);
        }

        #endregion
    }
}

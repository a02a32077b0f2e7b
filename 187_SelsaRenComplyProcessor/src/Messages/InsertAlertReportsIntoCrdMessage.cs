using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message used for sending incoming alert reports from web server to compliance repository database
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class InsertAlertReportsIntoCrdMessage : Message
    {
        /// <summary>
        /// Initializes a new instance of <see cref="InsertAlertReportsIntoCrdMessage"/>
        /// </summary>
        internal InsertAlertReportsIntoCrdMessage(IEnumerable<AlertReportEntity> alertReports)
            : this(alertReports, ActorType.AlertsCrdActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="InsertAlertReportsIntoCrdMessage"/>
        /// </summary>
        /// <param name="destination">Message destination type</param>
        internal InsertAlertReportsIntoCrdMessage(IEnumerable<AlertReportEntity> alertReports, ActorType destination)
            : base(MessageType.InsertAlertReportsIntoCrd, ActorType.ExternalActorProxyActor, destination)
        {
            // The sequence is stored as given; lazy input is enumerated only when a receiver reads
            // it.
            this.AlertReports = alertReports;
        }

        /// <summary>
        /// Triggered alert reports
        /// </summary>
        public IEnumerable<AlertReportEntity> AlertReports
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
            // The second type argument must name this class so the visitor reaches the insert
            // handler.
            VisitorPatternHelper.AcceptVisitor<Message, InsertAlertReportsIntoCrdMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The source is always reset to the external actor proxy on redirect.
            return new InsertAlertReportsIntoCrdMessage(this.AlertReports, redirectedDestinationType);
        }

        #endregion
    }
}

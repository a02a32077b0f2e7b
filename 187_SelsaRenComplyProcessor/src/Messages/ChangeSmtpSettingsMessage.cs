using System.Diagnostics.CodeAnalysis;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Email;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Processor.Actors;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message that is used for updating internal SMTP settings
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class ChangeSmtpSettingsMessage : Message
    {
        /// <summary>
        /// SMTP settings 
        /// </summary>
        public SmtpSettings SmtpSettings
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ChangeSmtpSettingsMessage"/>
        /// </summary>
        /// <param name="smtpSettings">SMTP settings that should be applied</param>
        internal ChangeSmtpSettingsMessage(SmtpSettings smtpSettings)
            : this(smtpSettings, ActorType.AlertsMailActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="ChangeSmtpSettingsMessage"/>
        /// </summary>
        /// <param name="smtpSettings">SMTP settings that should be applied</param>
        /// <param name="destination">Message destination type</param>
        internal ChangeSmtpSettingsMessage(SmtpSettings smtpSettings, ActorType destination)
            : base(MessageType.ChangeSmtpServer, ActorType.AlertsCentralActor, destination)
        {
            // The settings are held by reference, so receivers and redirected copies all share one
            // object.
            this.SmtpSettings = smtpSettings;
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {
            // The second type argument must name this class so the visitor reaches the SMTP
            // settings handler.
            VisitorPatternHelper.AcceptVisitor<Message, ChangeSmtpSettingsMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The source is always the central alerts actor after a redirect, as fixed by the
            // constructor.
            return new ChangeSmtpSettingsMessage(this.SmtpSettings, redirectedDestinationType);
        }

        #endregion
    }
}

using System.Diagnostics.CodeAnalysis;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Settings;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Processor.Actors;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message that is used for changing system settings
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class ChangeSystemSettingsMessage : Message
    {
        /// <summary>
        /// System settings to copy to CRD 
        /// </summary>
        public SystemSettings SystemSettings
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ChangeSystemSettingsMessage"/>
        /// </summary>
        /// <param name="systemSettings">System settings that should be applied</param>
        internal ChangeSystemSettingsMessage(SystemSettings systemSettings)
            : this(systemSettings, ActorType.AlertsCentralActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="ChangeSystemSettingsMessage"/>
        /// </summary>
        /// <param name="systemSettings">System settings that should be applied</param>
        /// <param name="destination">Message destination type</param>
        internal ChangeSystemSettingsMessage(SystemSettings systemSettings, ActorType destination)
            : base(MessageType.ChangeSystemSettings, ActorType.ExternalActorProxyActor, destination)
        {
            this.SystemSettings = systemSettings;
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {
            // The visitor dispatch is keyed on this concrete type, so a copied class must change
            // the second type argument or it will reach the wrong handler.
            VisitorPatternHelper.AcceptVisitor<Message, ChangeSystemSettingsMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        /// <summary>
        /// Redirection keeps the same settings instance and always resets the source to the
        /// external actor proxy, whatever this message's source was.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The settings object is shared by reference with the redirected message, not copied.
            return new ChangeSystemSettingsMessage(this.SystemSettings, redirectedDestinationType);
        }

        #endregion
    }
}

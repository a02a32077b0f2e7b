using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message used to read settings from central settings.
    /// This function will be used after install (when there are no default settings for
    /// alert and mail sending) and also after central instance upgrade.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class ReadSettingsMessage : Message
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ReadSettingsMessage"/>
        /// </summary>
        internal ReadSettingsMessage()
            : this(ActorType.AlertsCrdActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="ReadSettingsMessage"/>
        /// </summary>
        /// <param name="destination">Message destination type</param>
        internal ReadSettingsMessage(ActorType destination)
            : base(MessageType.ReadSettings, ActorType.AlertsCentralActor, destination)
        {
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {
            // The second type argument must name this class so the visitor reaches the settings
            // read handler.
            VisitorPatternHelper.AcceptVisitor<Message, ReadSettingsMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The source is always the central alerts actor after a redirect.
            return new ReadSettingsMessage(redirectedDestinationType);
        }

        #endregion
    }
}

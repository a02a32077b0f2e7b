/*
 * Carries a new Configuration object from a given source actor to a given destination actor;
 * redirecting keeps the source and the configuration and replaces only the destination.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.SqlParsingEngine;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Carries a new configuration to the destination actor.
    /// </summary>
    sealed class UpdateConfigurationMessage : Message
    {
        private Configuration m_newConfig;

        internal UpdateConfigurationMessage(ActorType source, ActorType destination, Configuration newConfig) :
                                            base(MessageType.UpdateConfiguration, source, destination)
        {
            // A null configuration throws here, so NewConfiguration is never null.
            CodeContract.ArgumentNotNull(newConfig, "newConfig");

            this.m_newConfig = newConfig;
        }

        public override void Accept(Actors.Actor visitor)
        {
            Engine.VisitorPatternHelper.AcceptVisitor<Message, UpdateConfigurationMessage>(this, visitor);
        }

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The copy references the same Configuration instance, so a change made to it through
            // one message shows through the other.
            return new UpdateConfigurationMessage(this.Source, redirectedDestinationType, this.NewConfiguration);
        }

        internal Configuration NewConfiguration
        {
            get {
                return this.m_newConfig;
            }
        }
    }
}

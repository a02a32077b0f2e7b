/*
 * Message that ExternalActorProxyActor addresses to itself to request the configurations known to
 * the proxy; the constructor takes only reply options, and the Configurations list stays null
 * until assigned through the setter.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.SqlParsingEngine;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Requests the configurations known to the external actor proxy.
    /// </summary>
    sealed class RequsetConfigurationMessage : Message
    {
        /// <summary>
        /// The getter returns this same list instance, so code that modifies the returned list
        /// changes the message's contents.
        /// </summary>
        List<ConfigurationInfo> m_configurations;

        internal RequsetConfigurationMessage(bool waitForReply,
                                            Message.ProcessContinuation continuation) :
                                            base(MessageType.RequestConfiguration,
                                            ActorType.ExternalActorProxyActor,
                                            ActorType.ExternalActorProxyActor,
                                            waitForReply, continuation)
        {
            
        }

        public override void Accept(Actors.Actor visitor)
        {
            Engine.VisitorPatternHelper.AcceptVisitor<Message, RequsetConfigurationMessage>(this, visitor);
        }

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // Configurations is not carried over, so it is null in the copy, and the destination
            // stays ExternalActorProxyActor.
            return new RequsetConfigurationMessage(this.WaitForReply, this.Continuation);
        }

        public List<ConfigurationInfo> Configurations
        {
            get
            {
                return m_configurations;
            }
            set
            {
                m_configurations = value;
            }
        }
    }
}

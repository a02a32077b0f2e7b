/*
 * Message that ExternalActorProxyActor addresses to itself for updating configuration across
 * distributed instances; an optional InstanceId names the current session and may be null.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared;


namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Update distributed configuration through all active instances in distributed Comply model
    /// </summary>
    sealed class UpdateConfigurationToDistributedInstancesMessage : Message
    {
        /// <summary>
        /// The session argument defaults to null, so callers may omit it; the value is stored
        /// unchanged in CurrentComplySesison.
        /// </summary>
        internal UpdateConfigurationToDistributedInstancesMessage(InstanceId session = null) :
                                                                base(MessageType.UpdateConfigurationToDistributedComplyInstances,
                                                                ActorType.ExternalActorProxyActor,
                                                                ActorType.ExternalActorProxyActor)
        {
            this.CurrentComplySesison = session;
        }

        public override void Accept(Actors.Actor visitor)
        {
            Engine.VisitorPatternHelper.AcceptVisitor<Message, UpdateConfigurationToDistributedInstancesMessage>(this, visitor);
        }

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The copy keeps the same session and the fixed ExternalActorProxyActor destination,
            // whatever redirectedDestinationType is.
            return new UpdateConfigurationToDistributedInstancesMessage(this.CurrentComplySesison);
        }

        public InstanceId CurrentComplySesison
        {
            get;
            private set;
        }
    }
}

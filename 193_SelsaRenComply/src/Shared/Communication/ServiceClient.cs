/*
 * Duplex WCF client proxy for IService that forwards messages over its channel and subscribes
 * itself using its local communication id. Callbacks go to the InstanceContext passed in. On
 * runtimes other than Mono, a callback behavior allowing concurrent calls and unlimited object
 * graphs is added to the endpoint unless one is already there.
 */
using System;
using System.ServiceModel;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Shared.Communication
{
    [ServiceBehavior(MaxItemsInObjectGraph = Int32.MaxValue, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class ServiceClient : DuplexClientBase<IService>
    {
        public ServiceClient(CommunicationId localId, InstanceContext context, NetTcpBinding binding, EndpointAddress endPointAddress)
            : base(context, binding, endPointAddress)
        {
            this.LocalId = localId;
            // Mono's CallbackBehaviorAttribute throws NotImplementedException when the channel is made.
            if (Type.GetType("Mono.Runtime") == null && this.Endpoint.Behaviors.Find<CallbackBehaviorAttribute>() == null)
            {
                this.Endpoint.Behaviors.Add(new CallbackBehaviorAttribute { ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = Int32.MaxValue });
            }
        }

        public CommunicationId LocalId { get; private set; }

        public void ServerProcessMessage(CommMessageBase msg)
        {
            this.Channel.ServerProcessMessage(msg);
        }

        public void RecieveMessage(ReplyMessage<CommMessageBase> msg)
        {
            this.Channel.RecieveMessage(msg);
        }

        public ReplyMessage<CommMessageBase> SubscribeClient()
        {
            // Subscription sends LocalId wrapped in an IdMessage, which the constructor sets
            // before any call can be made.
            return this.Channel.SubscribeClient(new IdMessage(this.LocalId));
        }
    }
}

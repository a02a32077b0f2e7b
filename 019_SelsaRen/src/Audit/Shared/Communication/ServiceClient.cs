/*
 * Thin duplex WCF proxy over IService. It stamps ping and subscribe calls with the local identity
 * and forwards messages and replies unchanged through the channel.
 */
using System.ServiceModel;

namespace SelsaRen.Audit.Shared.Communication
{
	[ServiceBehavior(MaxItemsInObjectGraph = int.MaxValue, ConcurrencyMode = ConcurrencyMode.Multiple)]
	internal class ServiceClient : DuplexClientBase<IService>
	{
		public CommunicationId LocalId { get; private set; }

		public ServiceClient(CommunicationId localId, InstanceContext context, NetTcpBinding binding, EndpointAddress endPointAddress)
			: base(context, binding, endPointAddress)
		{
			LocalId = localId;
			// Mono's CallbackBehaviorAttribute throws NotImplementedException when the channel is made.
			if (System.Type.GetType("Mono.Runtime") == null && Endpoint.Behaviors.Find<CallbackBehaviorAttribute>() == null)
			{
				// Lets callbacks run concurrently and carry graphs of any size; it is added only
				// when absent, so an existing callback behavior is kept.
				Endpoint.Behaviors.Add(new CallbackBehaviorAttribute { ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = int.MaxValue });
			}
		}

		public bool Ping()
		{
			return Channel.Ping(LocalId);
		}

		public void RecieveMessage(ReplyMessage<Messages.CommMessageBase> msg)
		{
			Channel.RecieveMessage(msg);
		}

		public void ServerProcessMessage(Messages.CommMessageBase msg)
		{
			Channel.ServerProcessMessage(msg);
		}

		public ReplyMessage<IdMessage> SubscribeClient()
		{
			return Channel.SubscribeClient(new IdMessage(LocalId));
		}
	}
}

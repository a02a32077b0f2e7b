/*
 * Typed duplex proxy for IService: each method forwards one call to the channel. Ping and
 * SubscribeClient add the local id so the server knows the caller, and server-initiated calls
 * arrive on the InstanceContext passed to the base constructor.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Shared.Communication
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
				// Multiple concurrency lets callbacks run in parallel rather than one at a time,
				// and the graph limit matches the service attribute on this class.
				Endpoint.Behaviors.Add(new CallbackBehaviorAttribute { ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = int.MaxValue });
			}
		}

		public void ServerProcessMessage(CommMessageBase msg)
		{
			Channel.ServerProcessMessage(msg);
		}

		public bool Ping()
		{
			return Channel.Ping(LocalId);
		}

		public void RecieveMessage(ReplyMessage<CommMessageBase> msg)
		{
			Channel.RecieveMessage(msg);
		}

		public ReplyMessage<CommMessageBase> SubscribeClient()
		{
			return Channel.SubscribeClient(new IdMessage(LocalId));
		}
	}
}

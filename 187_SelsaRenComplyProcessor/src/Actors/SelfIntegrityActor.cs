/*
 * Registers an actor in the critical-system category with the processor. Its five overridden
 * handlers (start, stop, configuration update, exception and heartbeat) have empty bodies, so
 * messages of those kinds are received and ignored.
 */
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Processor.Actors
{
	internal sealed class SelfIntegrityActor : ManagedActor
	{
		internal SelfIntegrityActor(ComplyProcessor processor, Configuration config) 
			: base(processor, ActorType.SelfIntegrityActor, ActorCategory.CriticalSystem, config)
		{
		}

		protected override void StartActorMessageReceived(StartActorMessage message)
		{
		}

		protected override void UpdateConfigurationMessageReceived(UpdateConfigurationMessage message)
		{
		}

		protected override void ExceptionMessageReceived(ExceptionMessage message)
		{
		}

		protected override void StopActorMessageReceived(StopActorMessage message)
		{
		}

		protected override void ActorHeartbeatMessageReceived(ActorHeartbeatMessage message)
		{
		}
	}
}

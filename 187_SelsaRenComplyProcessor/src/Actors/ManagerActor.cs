using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using SelsaRen.Common.Logging;
using SelsaRen.Comply.Processor.Actors.Distributed;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Actors
{
	/// <summary>
	/// Represents an special actor which manages all the other actors.
	/// </summary>
	internal sealed class ManagerActor : Actor,
		IMessageDispatcher,
		IVisitor<ManagedActorStoppedMessage>,
		IVisitor<DispatchMessage>,
		IVisitor<BroadcastMessage>,
		IVisitor<ShutdownMessage>,
		IVisitor<EnableDisableDiskFillingActorsMessage>
	{
		/// <summary>
		/// Defines the period between 2 heartbeat messages.
		/// </summary>
		private const int ACTOR_HEARTBEAT_MESSAGE_PERIOD = 60 * 1000;

		/// <summary>
		/// Defines the time-out between a heartbeat message and it's result.
		/// </summary>
		private const int ACTOR_HEARTBEAT_MESSAGE_TIMEOUT = ACTOR_HEARTBEAT_MESSAGE_PERIOD - (1000);

		/// <summary>
		/// Period of the package renewal timer: 5 * 60 * 1000 = 300000 ms, so a RenewPackage
		/// message goes out every five minutes, with the first one five minutes after start rather
		/// than immediately.
		/// </summary>
		private const int PACKAGE_RENEWAL_MESSAGE_PERIOD = 5 * 60 * 1000;

		/// <summary>
		/// Actors run on a distributed instance. BroadcastMessageToAvailableActors and the
		/// BroadcastMessage visitor iterate this list, so an actor type missing from it is never
		/// started, stopped or sent a heartbeat by broadcast.
		/// </summary>
		private static readonly ActorType[] DistributedComplyInstanceActors = 
		{
			ActorType.ExternalActorProxyActor,
			ActorType.SelfIntegrityActor,
			ActorType.StatisticsActor,
			ActorType.TraceFileAuditingActor,
			ActorType.TraceFileCollectingActor,
			ActorType.TraceFilePackingActor,
			ActorType.AlertsDistributedActor,
			ActorType.AlertsDistributedFileSystemActor,
			ActorType.PackageSendingActor
		};

		/// <summary>
		/// Actors run on the central instance. CreateActor must have a case for every entry,
		/// otherwise startup throws and the processor is stopped.
		/// </summary>
		private static readonly ActorType[] CentralComplyInstanceActors =
		{
			ActorType.ExternalActorProxyActor,
			ActorType.SelfIntegrityActor,
			ActorType.StatisticsActor,
			ActorType.CrdIntegrityActor,
			ActorType.PackageLoadingActor,
			ActorType.AlertsCentralActor,
			ActorType.AlertsCrdActor,
			ActorType.AlertsMailActor,
			ActorType.AlertsCentralFileSystemActor
		};

		/// <summary>
		/// Delegate type invoked when the manager actor thread has stopped.
		/// </summary>
		/// <param name="sender">A ManagerActor object.</param>
		internal delegate void OnStopEventHandler(ManagerActor sender);

		/// <summary>
		/// Live actors keyed by type. Entries are removed when a ManagedActorStoppedMessage
		/// arrives, and shutdown completes only once this map is empty.
		/// </summary>
		private readonly Dictionary<ActorType, ManagedActor> m_actors = new Dictionary<ActorType, ManagedActor>();
		/// <summary>
		/// Fixed per instance role at construction; it drives every broadcast and the keys of
		/// IsActorEnabled.
		/// </summary>
		private readonly List<ActorType> m_availableActors = new List<ActorType>();

		private OnStopEventHandler m_onStopHandler;

		/// <summary>
		/// Reference of the timer used for sending heartbeat messages to all the actors in a specific intervals.
		/// </summary>
		private Timer m_heartbeatTimer;
		private Timer m_packageRenewalTimer;
		
		/// <summary>
		/// Gets an indication if the ManagerActor thread is in shutting down process.
		/// </summary>
		private bool m_shuttingDown;

		/// <summary>
		/// The actor set is chosen once, here, from the processor's instance role, and every actor
		/// starts enabled. Disk filling starts enabled so that the first disable request takes
		/// effect.
		/// </summary>
		internal ManagerActor(ComplyProcessor processor, Configuration config)
			: base(processor, ActorType.ManagerActor, ActorCategory.CriticalSystem, config)
		{
			IsDiskFillingEnabled = true;

			if (processor.IsCentralInstance)
			{
				m_availableActors = CentralComplyInstanceActors.ToList();
			}
			else
			{
				m_availableActors = DistributedComplyInstanceActors.ToList();
			}
			// Only types listed for this role get a key, so EnableDisableActor throws for any
			// other type. Indexing this map in Visit(DispatchMessage) with a type that has no key
			// also throws.
			IsActorEnabled = m_availableActors.ToDictionary(a => a, a => true);
		}

		public OnStopEventHandler OnStop
		{
			get { return m_onStopHandler; }
			set { m_onStopHandler = value; }
		}

		private Dictionary<ActorType, bool> IsActorEnabled { get; set; }

		/// <summary>
		/// Throws if the proxy actor is not currently in m_actors, for example before start or
		/// after it has stopped and been removed.
		/// </summary>
		public ExternalActorProxyActor ExternalActor
		{
			get { return (ExternalActorProxyActor)m_actors[ActorType.ExternalActorProxyActor]; }
		}

		#region Actor implementation

		protected override void StartActorMessageReceived(StartActorMessage message)
		{
			try
			{
				// First create all the actors
				CreateAllAvailableActors();

				// Then start them
				BroadcastMessageToAvailableActors(MessageType.StartActor);

				// Start the heartbeat and package renewal timers
				m_heartbeatTimer = new Timer(HeartbeatTimerCallback, null, 0, ACTOR_HEARTBEAT_MESSAGE_PERIOD);
				// The heartbeat timer fires at once (due time 0) and then every 60 s. Package
				// renewal first fires after one full period.
				m_packageRenewalTimer = new Timer(PackageRenewalTimerCallback, null, PACKAGE_RENEWAL_MESSAGE_PERIOD, PACKAGE_RENEWAL_MESSAGE_PERIOD);
			}
			catch (Exception e)
			{
				WriteErrorEvent(Resources.ACTOR_MANAGER_START_ERROR, e);
				// Any failure while creating or starting the children brings down the whole
				// processor instead of running with a partial actor set.
				StopProcessor();
			}
		}

		protected override void UpdateConfigurationMessageReceived(UpdateConfigurationMessage message)
		{
			// The manager does not accept configuration updates at runtime.
			throw new NotSupportedException();
		}

		protected override void ExceptionMessageReceived(ExceptionMessage message)
		{
			// Sanity checks
			CodeContract.ArgumentNotNull(message, "message");
			CodeContract.ReferenceNotNull(message.Exception, "message.Exception");
			CodeContract.ReferenceNotNull(message.OriginalMessage, "message.OriginalMessage");

			WriteErrorEvent(Resources.EXCEPTION_PROCESSING_MESSAGE, message.Source, message.OriginalMessage.Type,
				message.Exception);

			// Only the StartActor message is treated special
			switch (message.OriginalMessage.Type)
			{
				// Only a failed start stops the offending actor. Exceptions from other message
				// types are logged and processing continues.
				case MessageType.StartActor:
					// If exception on start, stop the actor that caused it
					StopActor(message.OriginalMessage.Destination);
					break;
			}
		}

		protected override void StopActorMessageReceived(StopActorMessage message)
		{
			// Initiate manager shutdown
			ShutdownProcessing();
		}

		protected override void ActorHeartbeatMessageReceived(ActorHeartbeatMessage message)
		{
			// Nothing to do on ManagerActor level.
		}

		protected override void ActorThreadStopped()
		{
			// If the thread stops without a shutdown already in progress, the children are still
			// told to stop so none are left running.
			if (!m_shuttingDown)
			{
				// Initiate manager shutdown
				ShutdownProcessing();
			}

			// The stop handler is called after the stop broadcast has been queued, whether or not
			// the children have finished stopping yet.
			if (m_onStopHandler != null)
			{
				m_onStopHandler(this);
			}

		}

		#endregion
		
		#region Destructor implementation

		protected sealed override void DisposeAdditional(bool disposing)
		{
			// Just dispose timers, since does not contain unmanaged resources
			if (disposing)
			{
				// Timers are joined and disposed so that no callback can enqueue messages into a
				// disposed manager.
				JoinDisposeTimer(m_heartbeatTimer);
				JoinDisposeTimer(m_packageRenewalTimer);
			}
		}

		#endregion

		#region IMessageDispatcher members

		public void DispatchMessage(Message message)
		{
			DispatchMessage(message, MessagePriority.Normal);
		}

		public void DispatchMessage(Message message, MessagePriority priority)
		{
			// Sanity checks
			CodeContract.ArgumentNotNull(message, "message");

			// Messages for the manager itself go straight onto its own queue. Everything else is
			// wrapped and routed by Visit(DispatchMessage) on the manager thread.
			if (message.Destination == Type)
			{
				// If the message is destined for this actor, don't wrap it in a DispatchMessage
				EnqueueMessage(message, priority);
			}
			else
			{
				EnqueueMessage(new DispatchMessage(message, priority), priority);
			}
		}

		public void BroadcastMessage(Message message)
		{
			BroadcastMessage(message, MessagePriority.Normal);
		}

		public void BroadcastMessage(Message message, MessagePriority priority)
		{
			EnqueueMessage(new BroadcastMessage(message, priority), priority);
		}

		public void HandleMessageProcessingException(Message message, Exception exception)
		{
			CodeContract.ArgumentNotNull(message, "message");

			// A failure while handling an ExceptionMessage would otherwise loop back into this
			// method forever, so the processor is shut down at highest priority instead.
			if (message.Type == MessageType.Exception)
			{
				// This is bad.. something went wrong while handling exception.
				SendMessage(ActorType.ManagerActor, MessageType.Shutdown, MessagePriority.Highest);
			}
			else
			{
				DispatchMessage(new ExceptionMessage(message, exception));
			}
		}

		#endregion

		#region IVisitor<ManagedActorStoppedMessage> members

		public void Visit(ManagedActorStoppedMessage visited)
		{
			VerifyIsActorThread();

			// A child stopping during shutdown is still written as an error event.
			if (m_shuttingDown)
			{
				WriteErrorEvent(Resources.ACTOR_STOPPED, visited.Source);
			}

			// If a actor is stopped, then remove it from the dictionary
			m_actors.Remove(visited.Source);

			// If the manager is not simply restarting all the actors, but actually shutting down, and all the child actors have terminated, stop the Manager actor thread too.
			if (m_actors.Count == 0 && m_shuttingDown)
			{
				StopActorThread();
			}
		}

		#endregion

		#region IVisitor<DispatchMessage> members

		public void Visit(DispatchMessage visited)
		{
			VerifyIsActorThread();

			Message message = visited.MessageToDispatch;

			// Messages with destination actor type of none are destined to external (email/snmp)
			if (message.Destination == ActorType.None)
				message = message.CreateRedirectedMessage(ActorType.ExternalActorProxyActor);

			// Look for the specified actor
			ManagedActor actor;
			// An actor that is missing but enabled is recreated and started on demand. For a
			// disabled actor the message is silently dropped because actor stays null.
			if (!m_actors.TryGetValue(message.Destination, out actor))
			{
				if (IsActorEnabled[message.Destination])
				{
					WriteErrorEvent(Resources.ACTOR_NOT_EXISTS, message.Destination);

					// Create and start destination actor
					actor = CreateActor(message.Destination);
					AddActor(actor);
					// The start message is queued at highest priority, so it should normally be
					// processed before the message being dispatched.
					actor.EnqueueMessage(Factory.CreateMessage(MessageType.StartActor, message.Destination), MessagePriority.Highest);
				}
			}

			if (actor != null)
			{
				// Enqueue the message with the specified priority or normal if no priority was specified
				actor.EnqueueMessage(message, visited.Priority);
			}
		}

		#endregion

		#region IVisitor<BroadcastMessage> members

		public void Visit(BroadcastMessage visited)
		{
			Message msg = visited.MessageToBroadcast;

			// never send to ManagerActor
			foreach (ActorType actor in m_availableActors)
			{
				// Each available actor receives its own redirected copy. The manager is not in
				// m_availableActors, so it never receives its own broadcasts.
				Message redirected = msg.CreateRedirectedMessage(actor);
				SendMessage(redirected, visited.Priority);
			}
		}

		#endregion

		#region IVisitor<ShutdownMessage> members

		public void Visit(ShutdownMessage visited)
		{
			VerifyIsActorThread();

			// Initiate manager shutdown
			WriteErrorEvent(Resources.ACTOR_SHUTTING_DOWN_00000001);
			ShutdownProcessing();
		}

		#endregion

		/// <summary>
		/// Send message to manager to start processing.
		/// </summary>
		internal void StartProcessing()
		{
			SendMessage(Factory.CreateMessage(MessageType.StartActor, ActorType.ManagerActor));
		}

		/// <summary>
		/// Send message to manager to stop processing.
		/// </summary>
		internal void StopProcessing()
		{
			SendMessage(Factory.CreateMessage(MessageType.StopActor, ActorType.ManagerActor));
		}

		/// <summary>
		/// Shutdown is two-phase: stop requests go to all children now, and the manager thread
		/// stops later, in Visit(ManagedActorStoppedMessage), once the last child reports.
		/// </summary>
		private void ShutdownProcessing()
		{
			// Mark this actor for shutdown. Shut-down all other actors, then stop this actor thread.
			m_shuttingDown = true;
			BroadcastMessageToAvailableActors(MessageType.StopActor);
		}

		private void AddActor(ManagedActor actor)
		{
			// Sanity checks
			CodeContract.ArgumentNotNull(actor, "actor");

			// A duplicate type is logged and the new instance is discarded rather than replacing
			// the running one.
			if (!m_actors.ContainsKey(actor.Type))
			{
				m_actors.Add(actor.Type, actor);
			}
			else
			{
				WriteErrorEvent(Resources.ACTOR_EXISTS, actor.Type);
			}
		}

		private void StartActor(ActorType destinationType)
		{
			// Send a message to start destination actor
			SendMessage(destinationType, MessageType.StartActor);
		}

		private void StopActor(ActorType destinationType)
		{
			// Send a message to stop destination actor
			SendMessage(destinationType, MessageType.StopActor);
		}

		public void BroadcastMessageToAvailableActors(MessageType messageType)
		{
			foreach (ActorType actor in m_availableActors)
			{
				// Send to all actors. The message is sent directly into the receiving actor message queue to parallelize on-actor processing
				SendMessage(actor, messageType);
			}
		}

		private void HeartbeatTimerCallback(object state)
		{
			// The reply timeout is 59000 ms, one second shorter than the period, so each
			// heartbeat's reply or timeout should resolve before the next heartbeat is sent.
			Message message = Factory.CreateMessage(MessageType.ActorHeartbeat, ActorType.ManagerActor,
				ACTOR_HEARTBEAT_MESSAGE_TIMEOUT, false, HandleHeartbeatTimerCallbackReply);
			BroadcastMessage(message, MessagePriority.Highest);
		}

		private void PackageRenewalTimerCallback(object state)
		{
			// The same message object is sent to the manager itself and then broadcast, and the
			// broadcast redirects a copy to each child.
			Message renewMessage = 
			    Factory.CreateMessage(MessageType.RenewPackage, ActorType.ManagerActor);

			// Renew from local stash
			SendMessage(renewMessage, MessagePriority.Highest);

			// Propagate down
			BroadcastMessage(renewMessage, MessagePriority.Highest);
		}

		/// <summary>
		/// Handles the received empty message reply messages that come from all of the actors in response to sent hertbeat message.
		/// </summary>
		/// <param name="replyMessage">Can not be null.</param>
		private void HandleHeartbeatTimerCallbackReply(ActorReplyMessage replyMessage)
		{
			VerifyIsActorThread();

			// Sanity checks
			CodeContract.ArgumentNotNull(replyMessage, "replyMessage");

			// Handle everything
			switch (replyMessage.FinishState)
			{
				case ProcessingFinishState.Normal:
					// Nothing to do in this case.
					break;
				
				case ProcessingFinishState.Unsupported:
					// Log a message and continue processing.
					WriteErrorEvent(Resources.ACTOR_HEARTBEAT_UNSUPPORTED_ERROR, replyMessage.Source);
					break;
				
				case ProcessingFinishState.Exception:
					// Error was handled, but I will log something.
					WriteErrorEvent(Resources.ACTOR_HEARTBEAT_ERROR, replyMessage.Source, replyMessage.Exception);
					break;
				
				// Only a timeout kills an actor's thread. Unsupported and handled-error replies
				// are just logged.
				case ProcessingFinishState.TimeOut:
					// This is the REAL PROBLEM - actor might be down or unresponsive. 
					// Log a message, shutdown problematic actor
					WriteErrorEvent(Resources.ACTOR_HEARTBEAT_TIMED_OUT, replyMessage.Source);
					ManagedActor managedActor;
					// An actor that has already been removed from m_actors is not killed again.
					if (m_actors.TryGetValue(replyMessage.Source, out managedActor))
					{
						// This actor thread is unresponsive, therefore, we should
						// forcibly kill it so it does not get into the way
						WriteErrorEvent(Resources.ACTOR_KILLING_ACTOR_THREAD,
							managedActor.Type, managedActor.ActorThreadId);
						managedActor.KillActorThread();
					}
					break;
			}
		}

		private ManagedActor CreateActor(ActorType type)
		{
			// Create actor depending on type required
			switch (type)
			{
				case ActorType.CrdIntegrityActor:
					return new CrdIntegrityActor(Parent, CurrentConfiguration);
				case ActorType.ExternalActorProxyActor:
					return new ExternalActorProxyActor(Parent, CurrentConfiguration);
				case ActorType.PackageLoadingActor:
					return new PackageLoadingActor(Parent, CurrentConfiguration);
				case ActorType.TraceFileAuditingActor:
					return new TraceFileAuditingActor(Parent, CurrentConfiguration);
				case ActorType.TraceFileCollectingActor:
					return new TraceFileCollectingActor(Parent, CurrentConfiguration);
				case ActorType.TraceFilePackingActor:
					return new TraceFilePackingActor(Parent, CurrentConfiguration);
				case ActorType.SelfIntegrityActor:
					return new SelfIntegrityActor(Parent, CurrentConfiguration);
				case ActorType.StatisticsActor:
					return new StatisticsActor(Parent, CurrentConfiguration);
				case ActorType.AlertsDistributedActor:
					return new AlertsDistributedActor(Parent, CurrentConfiguration);
				case ActorType.AlertsCentralActor:
					return new AlertsCentralActor(Parent, CurrentConfiguration);
				case ActorType.AlertsCentralFileSystemActor:
					return new AlertsCentralFileSystemActor(Parent, CurrentConfiguration);
				case ActorType.AlertsDistributedFileSystemActor:
					return new AlertsDistributedFileSystemActor(Parent, CurrentConfiguration);
				case ActorType.AlertsCrdActor:
					return new AlertsCrdActor(Parent, CurrentConfiguration);
				case ActorType.AlertsMailActor:
					return new AlertsMailActor(Parent, CurrentConfiguration);
				case ActorType.PackageSendingActor:
					return new PackageSendingActor(Parent, CurrentConfiguration);
				default:
					throw new ComplyProcessorException(Resources.ACTOR_UNKNOWN, type);
			}
		}

		private void CreateAllAvailableActors()
		{
			foreach (ActorType actorType in m_availableActors)
			{
				AddActor(CreateActor(actorType));
			}
		}

		#region Disk filing / Clean up actors on/off switch

		internal void EnableActor(ActorType actorType)
		{
			EnableDisableActor(actorType, true);
		}

		internal void DisableActor(ActorType actorType)
		{
			EnableDisableActor(actorType, false);
		}

		private void EnableDisableActor(ActorType actorType, bool isEnabled)
		{
			// The proxy and the manager must always run, so their state cannot be toggled.
			if (actorType == ActorType.ExternalActor ||
				actorType == ActorType.ExternalActorProxyActor ||
				actorType == ActorType.ManagerActor)
			{
				// A type outside this instance's actor list cannot be toggled.
				throw new Exception("Disabling/enabling ExternalActor, ExternalActorProxyActor or ManagerActor is not allowed.");
			}

			if (IsActorEnabled.ContainsKey(actorType))
			{
				IsActorEnabled[actorType] = isEnabled;
			}
			else
			{
				throw new Exception("Error disabling/enabling actor: actor type is not found.");
			}

			// Toggling sends StartActor or StopActor right away, and the flag also controls
			// whether Visit(DispatchMessage) recreates a missing actor.
			if (isEnabled)
				StartActor(actorType);
			else
				StopActor(actorType);
		}

		/// <summary>
		/// Types that are not listed report false instead of throwing.
		/// </summary>
		private bool GetIsActorEnabled(ActorType actorType)
		{
			bool isActorEnabled = false;
			IsActorEnabled.TryGetValue(actorType, out isActorEnabled);
			return isActorEnabled;
		}

		public bool IsDiskFillingEnabled { get; private set; }

		private void EnableDiskFillingActors()
		{
			// The flag check makes repeated requests no-ops, so the actors are toggled and the
			// events written only on an actual state change.
			if (!IsDiskFillingEnabled)
			{
				IsDiskFillingEnabled = true;

				// Enable all disk filling actors
				GetDiskFillingActors().ForEach(at => EnableActor(at));
				
				string message = "Minimum free space has been increased and disk filling actors are being enabled.";

				WriteEvent(AuditEventType.DiskFillingActorsEnabled, Parent.FullInstanceName.FullName, textData: message);
				LogHelper.Warn(message);
			}
		}

		private void DisableDiskFillingActors()
		{
			if (IsDiskFillingEnabled)
			{
				IsDiskFillingEnabled = false;

				// Disable all disk filling actors
				GetDiskFillingActors().ForEach(at => DisableActor(at));

				// The message wording follows the instance role. On the central instance
				// GetDiskFillingActors is empty, so no actor is actually stopped there.
				string instanceRole = Parent.IsCentralInstance ? "Package collecting has been disabled." : "Auditing has been disabled.";

				string message = "Minimum free space threshold has been reached. " + instanceRole;

				WriteEvent(AuditEventType.DiskFillingActorsDisabled, Parent.FullInstanceName.FullName, textData: message);
				WriteErrorEvent(message);
				LogHelper.Error(message);
			}
		}

		private List<ActorType> GetDiskFillingActors()
		{
			var actorList = new List<ActorType>();
			// Only distributed instances have a disk-filling actor, the auditing actor. Central
			// instances return an empty list.
			if (!Parent.IsCentralInstance)
			{
				actorList.Add(ActorType.TraceFileAuditingActor);
			}

			return actorList;
		}

		// Watch out for reference to IsDiskFillingEnabled property!

		public void Visit(EnableDisableDiskFillingActorsMessage visited)
		{
			VerifyIsActorThread();

			if (visited.IsDiskFillingEnabled == true)
				EnableDiskFillingActors();
			else
				DisableDiskFillingActors();
		}

		#endregion
	}
}

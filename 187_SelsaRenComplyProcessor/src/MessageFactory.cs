using System.Collections.Generic;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor
{
    /// <summary>
    /// Factory for creating messages.
    /// </summary>
    sealed class MessageFactory : ActorObject
    {
        /// <summary>
        /// Actor type that creates messages of this type.
        /// </summary>
        private readonly ActorType m_source;

        /// <summary>
        /// Map of the MessageType values to the corresponding MessageCreator function.
        /// </summary>
        private readonly Dictionary<MessageType, MessageCreator> m_typeToCreatorMap = new Dictionary<MessageType, MessageCreator>();

        /// <summary>
        /// Creates a type that encapulates information about the message creator method.
        /// </summary>
        /// <param name="destination">Destination actor.</param>
        /// <param name="timeout">Time to wait.</param>
        /// <param name="waitForReply">Indicates whether to wait for reply.</param>
        /// <param name="continuation">Process continuation.</param>
        private delegate Message MessageCreator(ActorType destination, int timeout, bool waitForReply, Message.ProcessContinuation continuation);

        /// <summary>
        /// Initializes a new instance of the MessageFactory class for specified actor type.
        /// </summary>
        /// <param name="actor">Actor that creates messages of this type.</param>
        /// <param name="source">Source actor.</param>
        internal MessageFactory(Actor actor, ActorType source)
            : base(actor)
        {
            // The map is built before m_source is set. This works because the creators read
            // m_source only when they are invoked.
            this.InitializeTypeToCreatorMap();

            this.m_source = source;
        }

        /// <summary>
        /// Creates a typed message.
        /// </summary>
        /// <param name="type">A type of message to create.</param>
        /// <param name="destination">Destination actor.</param>
        /// <returns>An instance of a message of specified type.</returns>
        internal Message CreateMessage(MessageType type, ActorType destination)
        {
            // Passes -1 as timeout, no reply waiting and a null continuation.
            return CreateMessage(type, destination, -1, false, null);
        }

        /// <summary>
        /// Note the argument order: continuation comes before waitForReply, the reverse of the full
        /// overload.
        /// </summary>
        internal Message CreateMessage(MessageType type, ActorType destination, Message.ProcessContinuation continuation, bool waitForReply)
        {
            return CreateMessage(type, destination, -1, waitForReply, continuation);
        }

        /// <summary>
        /// Creates a typed message.
        /// </summary>
        /// <param name="type">A type of message to create.</param>
        /// <param name="destination">Destination actor.</param>
        /// <param name="timeout">Time to wait</param>
        /// <param name="waitForReply">Indicate whether to wait for reply</param>
        /// <param name="continuation">Process continuation</param>
        /// <returns>An instance of a message of specified type.</returns>
        internal Message CreateMessage(MessageType type, ActorType destination, int timeout, bool waitForReply, Message.ProcessContinuation continuation)
        {
            MessageCreator creator;
            // Only the nine types registered in InitializeTypeToCreatorMap can be built here. Any
            // other type, such as UpdateConfiguration or Dispatch, throws ComplyProcessorException
            // naming the type; those messages are constructed directly instead.
            if (!this.m_typeToCreatorMap.TryGetValue(type, out creator))
            {
                throw new Shared.ComplyProcessorException(Resources.MESSAGE_NOT_CREATED, type);
            }

            // Every created message gets this factory's source. The caller supplies the
            // destination, timeout, reply flag and continuation.
            return creator(destination, timeout, waitForReply, continuation);
        }

        /// <summary>
        /// Initializes the map of the message types to the creator method of the message
        /// </summary>
        private void InitializeTypeToCreatorMap()
        {
            // Clearing first lets the map be rebuilt without Add throwing ArgumentException on
            // keys already present.
            this.m_typeToCreatorMap.Clear();
            // Add throws on a duplicate key, so each message type may be registered only once.
            this.m_typeToCreatorMap.Add(MessageType.StartActor, new MessageCreator(CreateStartActorMessage));
            this.m_typeToCreatorMap.Add(MessageType.StopActor, new MessageCreator(CreateStopActorMessage));
            this.m_typeToCreatorMap.Add(MessageType.ManagedActorStopped, new MessageCreator(CreateManagedActorStoppedMessage));
            this.m_typeToCreatorMap.Add(MessageType.ActorHeartbeat, new MessageCreator(CreateActorHeartbeatMessage));
            this.m_typeToCreatorMap.Add(MessageType.CollectFinishedTraceFiles, new MessageCreator(CreateCollectFinishedTraceFilesMessage));
            this.m_typeToCreatorMap.Add(MessageType.CollectPackagesForLoading, new MessageCreator(CreateCollectPackagesForLoadingMessage));
            this.m_typeToCreatorMap.Add(MessageType.CheckTraceStatus, new MessageCreator(CreateCheckTraceStatusMessage));
            this.m_typeToCreatorMap.Add(MessageType.RenewPackage, new MessageCreator(CreateRenewPackageMessage));
            this.m_typeToCreatorMap.Add(MessageType.Shutdown, new MessageCreator(CreateShutdownMessage));
        }

        /// <summary>
        /// Creates an instance of a StartActorMessage class.
        /// </summary>
        /// <param name="destination">Destination actor.</param>
        /// <param name="timeout">Time to wait.</param>
        /// <param name="waitForReply">To wait for reply</param>
        /// <param name="continuation">Process continuation.</param>
        private Message CreateStartActorMessage(ActorType destination, int timeout, bool waitForReply, Message.ProcessContinuation continuation)
        {
            // Every creator passes all four arguments through unchanged, with this factory's actor
            // type as source.
            return new StartActorMessage(this.m_source, destination, timeout, waitForReply, continuation);
        }

        /// <summary>
        /// Creates an instance of a StopActorMessage class.
        /// </summary>
        /// <param name="destination">Destination actor.</param>
        /// <param name="timeout">Time to wait.</param>
        /// <param name="waitForReply">To wait for reply</param>
        /// <param name="continuation">Process continuation</param>
        private Message CreateStopActorMessage(ActorType destination, int timeout, bool waitForReply, Message.ProcessContinuation continuation)
        {
            return new StopActorMessage(this.m_source, destination, timeout, waitForReply, continuation);
        }

        /// <summary>
        /// Creates an instance of a ManagedActorStoppedMessage class.
        /// </summary>
        /// <param name="destination">Destination actor.</param>
        /// <param name="timeout">Time to wait.</param>
        /// <param name="waitForReply">To wait for reply</param>
        /// <param name="continuation">Process continuation.</param>
        private Message CreateManagedActorStoppedMessage(ActorType destination, int timeout, bool waitForReply, Message.ProcessContinuation continuation)
        {
            return new ManagedActorStoppedMessage(this.m_source, destination, timeout, waitForReply, continuation);
        }

        /// <summary>
        /// Creates an instance of an ActorHeartbeatMessage class.
        /// </summary>
        /// <param name="destination">Destination actor.</param>
        /// <param name="timeout">Time to wait.</param>
        /// <param name="waitForReply">To wait for reply</param>
        /// <param name="continuation">Process continuation</param>
        private Message CreateActorHeartbeatMessage(ActorType destination, int timeout, bool waitForReply, Message.ProcessContinuation continuation)
        {
            return new ActorHeartbeatMessage(this.m_source, destination, timeout, waitForReply, continuation);
        }

        /// <summary>
        /// Creates an instance of a CollectFinishedTraceFilesMessage class.
        /// </summary>
        /// <param name="destination">Destination actor.</param>
        /// <param name="timeout">Time to wait.</param>
        /// <param name="waitForReply">To wait for reply</param>
        /// <param name="continuation">Process continuation.</param>
        private Message CreateCollectFinishedTraceFilesMessage(ActorType destination, int timeout, bool waitForReply, Message.ProcessContinuation continuation)
        {
            return new CollectFinishedTraceFilesMessage(this.m_source, destination, timeout, waitForReply, continuation);
        }

        /// <summary>
        /// Creates an instance of a CollectPackagesForLoadingMessage class.
        /// </summary>
        /// <param name="destination">Destination actor.</param>
        /// <param name="timeout">Time to wait.</param>
        /// <param name="waitForReply">To wait for reply</param>
        /// <param name="continuation">Process continuation.</param>
        private Message CreateCollectPackagesForLoadingMessage(ActorType destination, int timeout, bool waitForReply, Message.ProcessContinuation continuation)
        {
            return new CollectPackagesForLoadingMessage(this.m_source, destination, timeout, waitForReply, continuation);
        }

        /// <summary>
        /// Creates an instance of a CheckTraceStatusMessage class.
        /// </summary>
        /// <param name="destination">Destination actor.</param>
        /// <param name="timeout">Time to wait.</param>
        /// <param name="waitForReply">To wait for reply</param>
        /// <param name="continuation">Process continuation</param>
        private Message CreateCheckTraceStatusMessage(ActorType destination, int timeout, bool waitForReply, Message.ProcessContinuation continuation)
        {
            return new CheckTraceStatusMessage(this.m_source, destination, timeout, waitForReply, continuation);
        }

        /// <summary>
        /// Creates an instance of a RenewPackageMessage class.
        /// </summary>
        /// <param name="destination">Destination actor.</param>
        /// <param name="timeout">Time to wait.</param>
        /// <param name="waitForReply">To wait for reply</param>
        /// <param name="continuation">Process continuation.</param>
        private Message CreateRenewPackageMessage(ActorType destination, int timeout, bool waitForReply, Message.ProcessContinuation continuation)
        {
            return new RenewPackageMessage(this.m_source, destination, timeout, waitForReply, continuation);
        }

        /// <summary>
        /// Creates an instance of a ShutdownMessage class.
        /// </summary>
        /// <param name="destination">Destination actor.</param>
        /// <param name="timeout">Time to wait.</param>
        /// <param name="waitForReply">To wait for reply</param>
        /// <param name="continuation">Given continuation</param>
        private Message CreateShutdownMessage(ActorType destination, int timeout, bool waitForReply, Message.ProcessContinuation continuation)
        {
            return new ShutdownMessage(this.m_source, destination,timeout, waitForReply, continuation);
        }
    }
}

using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Used to dispatch messages from ManagerActor to other targets (e.g. all actors).
    /// Messages with too high priority make the internal dispatching mechanism go up
    /// to Max priority level which deactivates the currently applied logic.
    /// </summary>
    sealed class DispatchMessage : Message
    {
        private readonly Message m_message;
        private readonly MessagePriority m_priority;

        /// <summary>
        /// Both ends are the manager actor. The wrapped message and its priority travel inside, and
        /// the message itself is not checked for null.
        /// </summary>
        internal DispatchMessage(Message message, MessagePriority priority)
            : base(MessageType.Dispatch,
            ActorType.ManagerActor, ActorType.ManagerActor)
        {
            this.m_message = message;
            this.m_priority = priority;
        }

        public override void Accept(Actors.Actor visitor)
        {
            Engine.VisitorPatternHelper.AcceptVisitor<Message, DispatchMessage>(this, visitor);
        }

        /// <summary>
        /// The copy ignores the requested destination and shares the same wrapped message instance.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new DispatchMessage(this.m_message, this.m_priority);
        }

        internal Message MessageToDispatch
        {
            get
            {
                return this.m_message;
            }
        }

        internal MessagePriority Priority
        {
            get
            {
                return this.m_priority;
            }
        }
    }
}

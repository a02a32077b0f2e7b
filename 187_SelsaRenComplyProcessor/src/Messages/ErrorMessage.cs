/*
 * Carries a non-null error object of any type from a source actor to a destination actor as a
 * MessageType.Error message; redirecting keeps the source and the error and replaces only the
 * destination.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message indicating the actor's error.
    /// </summary>
    sealed class ErrorMessage : Message
    {
        private object m_error;

        internal ErrorMessage(ActorType source, ActorType destination, object error) :
            base(MessageType.Error, source, destination)
        {
            // A null error throws here, so Error is never null on any constructed instance,
            // including redirected copies, which pass the stored value back in.
            CodeContract.ArgumentNotNull(error, "error");

            this.m_error = error;
        }

        public override void Accept(Actors.Actor visitor)
        {
            Engine.VisitorPatternHelper.AcceptVisitor<Message, ErrorMessage>(this, visitor);
        }

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new ErrorMessage(Source, redirectedDestinationType, this.m_error);
        }

        internal object Error
        {
            get
            {
                return this.m_error;
            }
        }
    }
}

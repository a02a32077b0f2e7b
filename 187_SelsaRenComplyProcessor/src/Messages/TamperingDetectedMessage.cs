using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message used for reporting tampering detected in the compliance repository database
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class TamperingDetectedMessage : Message
    {
        /// <summary>
        /// Initializes a new instance of <see cref="TamperingDetectedMessage"/>
        /// </summary>
        internal TamperingDetectedMessage(IEnumerable<TamperedEntity> tamperedEntities)
            : this(tamperedEntities, ActorType.AlertsCentralActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="TamperingDetectedMessage"/>
        /// </summary>
        /// <param name="destination">Message destination type</param>
        internal TamperingDetectedMessage(IEnumerable<TamperedEntity> tamperedEntities, ActorType destination)
            : base(MessageType.TamperingDetected, ActorType.CrdIntegrityActor, destination)
        {
            // The entities are stored as given with no null or empty check.
            this.TamperedEntities = tamperedEntities;
        }

        /// <summary>
        /// Tampered entities
        /// </summary>
        public IEnumerable<TamperedEntity> TamperedEntities
        {
            get;
            private set;
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {
            // The second type argument must name this class so the visitor reaches the tampering
            // handler.
            VisitorPatternHelper.AcceptVisitor<Message, TamperingDetectedMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The source is always reset to the integrity actor, and the entity sequence is
            // shared.
            return new TamperingDetectedMessage(TamperedEntities, redirectedDestinationType);
        }

        #endregion
    }
}

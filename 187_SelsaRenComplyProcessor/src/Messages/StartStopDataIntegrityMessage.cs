/*
 * Tells CrdIntegrityActor, addressing itself, to start or stop an integrity check; Start is fixed
 * at construction, while TotalObjectsToInspect and FinishMethod are set afterwards. It uses
 * MessageType.PackTraceFileData, the same type as ProcessDataIntegrityDataMessage, so only the
 * class distinguishes the two.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.SqlParsingEngine;
using SelsaRen.Comply.Shared.Security;
using System;
using gudusoft.gsqlparser;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Checking data for package integrity
    /// </summary>
    sealed class StartStopDataIntegrityMessage : Message
    {
        internal StartStopDataIntegrityMessage(bool start) :
                                      base(MessageType.PackTraceFileData,
                                      ActorType.CrdIntegrityActor,
                                      ActorType.CrdIntegrityActor)
        {
            this.Start = start;
        }

        internal StartStopDataIntegrityMessage(bool start, bool waitForReply, Message.ProcessContinuation continuation)
            : base(MessageType.PackTraceFileData,
                  ActorType.CrdIntegrityActor,
                  ActorType.CrdIntegrityActor, waitForReply, continuation)
        {
            this.Start = start;
        }

        public override void Accept(Actors.Actor visitor)
        {
            Engine.VisitorPatternHelper.AcceptVisitor<Message, StartStopDataIntegrityMessage>(this, visitor);
        }

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // Only Start, WaitForReply and Continuation are copied; the copy has
            // TotalObjectsToInspect 0 and FinishMethod null.
            return new StartStopDataIntegrityMessage(this.Start, this.WaitForReply, this.Continuation);
        }

        /// <summary>
        /// The private setter means only the constructors decide whether this is a start or a stop
        /// request.
        /// </summary>
        public bool Start { get; private set; }
        public long TotalObjectsToInspect { get; set; }
        public Action FinishMethod { get; set; }
    }
}

/*
 * Message that CrdIntegrityActor addresses to itself for integrity checking; it takes no input
 * beyond reply options, and its settable properties hold progress: the tampered entities found, a
 * count of processed objects and a completion flag.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.SqlParsingEngine;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Security;
using gudusoft.gsqlparser;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Checking data for package integrity
    /// </summary>
    internal sealed class ProcessDataIntegrityDataMessage : Message
    {
        internal ProcessDataIntegrityDataMessage(bool waitForReply, Message.ProcessContinuation continuation) :
                                      base(MessageType.PackTraceFileData,
                                      ActorType.CrdIntegrityActor,
                                      ActorType.CrdIntegrityActor, waitForReply, continuation)
        {
        }

        public override void Accept(Actors.Actor visitor)
        {
            Engine.VisitorPatternHelper.AcceptVisitor<Message, ProcessDataIntegrityDataMessage>(this, visitor);
        }

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // Only WaitForReply and Continuation carry over, so TamparedEntites, ProcessedObjects
            // and Finished start at their defaults (null, 0, false) in the copy, and the
            // destination stays CrdIntegrityActor.
            return new ProcessDataIntegrityDataMessage(this.WaitForReply, this.Continuation);
        }

        public IEnumerable<TamperedEntity> TamparedEntites { get; set; }

        public long ProcessedObjects { get; set; }

        public bool Finished { get; set; }
    }
}

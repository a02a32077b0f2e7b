/*
 * Carries the audit events of one trace file from TraceFileCollectingActor to
 * TraceFilePackingActor, along with a reply flag and continuation; the events sequence is
 * required, while the file name is not checked.
 */
using System.Collections.Generic;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class PackTraceFileDataMessage : Message
    {
        internal PackTraceFileDataMessage(IEnumerable<AuditEvent> events, string traceFileName, bool waitForReply, ProcessContinuation continuation)
            : base(MessageType.PackTraceFileData, ActorType.TraceFileCollectingActor, ActorType.TraceFilePackingActor, waitForReply, continuation)
        {
            // A null sequence is rejected here; the sequence is stored as given, so a lazy
            // enumerable is not evaluated until something enumerates Events.
            CodeContract.ArgumentNotNull(events, "events");
            Events = events;
            TraceFileName = traceFileName;
        }

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, PackTraceFileDataMessage>(this, visitor);
        }

        /// <summary>
        /// The copy reuses the same Events and file name and keeps the fixed collecting-to-packing
        /// routing.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new PackTraceFileDataMessage(Events, TraceFileName, WaitForReply, Continuation);
        }

        internal IEnumerable<AuditEvent> Events { get; private set; }

        public string TraceFileName { get; private set; }
    }
}

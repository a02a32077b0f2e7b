/*
 * Asks TraceFileCollectingActor, sending from itself, to collect one trace file named by the
 * caller; the name is stored unchanged and read back through TraceFileName.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class CollectTraceFileMessage : Message
    {
        private readonly string m_traceFileName;

        internal CollectTraceFileMessage(string traceFileName)
            : base(MessageType.CollectTraceFile, ActorType.TraceFileCollectingActor, ActorType.TraceFileCollectingActor)
        {
            m_traceFileName = traceFileName;
        }

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, CollectTraceFileMessage>(this, visitor);
        }

        /// <summary>
        /// The copy carries the same file name and keeps the fixed TraceFileCollectingActor routing
        /// rather than the passed destination.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new CollectTraceFileMessage(m_traceFileName);
        }

        internal string TraceFileName
        {
            get { return m_traceFileName; }
        }
    }
}

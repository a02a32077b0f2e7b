/*
 * Writes the events collected from one trace file into the current package, then renews the
 * package and asks for the filled one to be sent to central. On a write error it logs and
 * rethrows, so that file gets no finished event, no renewal and no send.
 */
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Shared.Engine;
using System;
using System.Data.SqlClient;
using System.IO.Compression;

namespace SelsaRen.Comply.Processor.Actors
{
    /// <summary>
    /// This class represents <see cref="TraceFilePackingActor"/> class of <see cref="ComplyProcessor"/>.
    /// </summary>
    internal sealed class TraceFilePackingActor : ManagedActor, IVisitor<PackTraceFileDataMessage>
    {
        internal TraceFilePackingActor(ComplyProcessor processor, Configuration config)
            : base(processor, ActorType.TraceFilePackingActor, ActorCategory.DistributedComply, config)
        {
        }

        public void Visit(PackTraceFileDataMessage visited)
        {
            VerifyIsActorThread();

            WriteEvent(AuditEventType.TraceFilePackingStarted, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, "FileName", visited.TraceFileName);

            try
            {
                WriteEvents(visited.Events);
            }
            catch (Exception exception)
            {
                WriteErrorEvent(Resources.TRACE_PACKING_ERROR, visited.TraceFileName, exception);
                throw;
            }

            WriteEvent(AuditEventType.TraceFilePackingFinished, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, "FileName", visited.TraceFileName);

            // Get the package name and renew package before sending
            var packageFileName = CurrentPackage.FileName;

            // The name is read before renewal so the send message refers to the package that holds
            // these events.
            RenewPackage();

            SendMessage(new SendPackageToCentralMessage(packageFileName));
        }
    }
}

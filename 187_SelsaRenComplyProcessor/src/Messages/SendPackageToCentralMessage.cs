/*
 * Hands a package file name from TraceFilePackingActor to PackageSendingActor for sending to the
 * central instance; PackageFileName is stored exactly as given.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class SendPackageToCentralMessage : Message
    {
        public string PackageFileName { get; private set; }

        internal SendPackageToCentralMessage(string packageFileName)
            : base(MessageType.SendMessageToCentral, ActorType.TraceFilePackingActor, ActorType.PackageSendingActor)
        {
            PackageFileName = packageFileName;
        }

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, SendPackageToCentralMessage>(this, visitor);
        }

        /// <summary>
        /// The copy keeps the same name and the fixed packing-to-sending routing.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new SendPackageToCentralMessage(PackageFileName);
        }
    }
}

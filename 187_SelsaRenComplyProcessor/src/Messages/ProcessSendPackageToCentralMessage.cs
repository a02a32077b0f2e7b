/*
 * Message from PackageSendingActor to itself naming a package file to send to the central
 * instance; it uses MessageType.SendMessageToCentral, the same type as
 * SendPackageToCentralMessage.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class ProcessSendPackageToCentralMessage : Message
    {
        public string PackageFileName { get; private set; }

        internal ProcessSendPackageToCentralMessage(string packageFileName)
            : base(MessageType.SendMessageToCentral, ActorType.PackageSendingActor, ActorType.PackageSendingActor)
        {
            PackageFileName = packageFileName;
        }

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, ProcessSendPackageToCentralMessage>(this, visitor);
        }

        /// <summary>
        /// The copy keeps the file name and the fixed PackageSendingActor routing.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new ProcessSendPackageToCentralMessage(PackageFileName);
        }
    }
}

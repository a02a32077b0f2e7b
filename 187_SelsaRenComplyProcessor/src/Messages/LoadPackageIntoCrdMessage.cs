/*
 * Asks PackageLoadingActor, sending from itself, to load one named package file; the name is held
 * as given and exposed through PackageFileName.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class LoadPackageIntoCrdMessage : Message
    {
        private readonly string m_packageFileName;

        internal LoadPackageIntoCrdMessage(string packageFileName)
            : base(MessageType.LoadPackageIntoCrd, ActorType.PackageLoadingActor, ActorType.PackageLoadingActor)
        {
            m_packageFileName = packageFileName;
        }

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, LoadPackageIntoCrdMessage>(this, visitor);
        }

        /// <summary>
        /// Copies keep the package file name and the fixed PackageLoadingActor routing, whatever
        /// destination is passed.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new LoadPackageIntoCrdMessage(m_packageFileName);
        }

        internal string PackageFileName
        {
            get { return m_packageFileName; }
        }
    }
}

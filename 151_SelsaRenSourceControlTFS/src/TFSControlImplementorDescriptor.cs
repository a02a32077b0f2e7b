/*
 * Registers the TFS implementor with the shared layer under a fixed unique name and the TFS native
 * type, and creates new implementors on request.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.SourceControl.TFS
{
    public class TFSControlImplementorDescriptor : SourceControlImplementorDescriptor
    {
        private const string UNIQUE_NAME = "Team Foundation Server";

        public override ISourceControlImplementor ImplementorInstance()
        {
            // Each call returns a new implementor that is not signed in yet; Login must run before
            // it is used.
            return new TFSControlImplementor();
        }
        public override string UniqueName => UNIQUE_NAME;

        public override SCNativeType SourceControlType => SCNativeType.TFS;
    }
}

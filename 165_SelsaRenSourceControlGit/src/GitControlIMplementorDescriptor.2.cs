using SelsaRen.SourceControl.Git.Utils;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.SourceControl.Git
{
    /// <summary>
    /// Git implementation of the source control implementor descriptor
    /// Performs as the factory for the git implementor
    /// </summary>
    public class GitControlImplementorDescriptor : SourceControlImplementorDescriptor
    {
        /// <summary>
        /// Exposed through UniqueName; this one constant is the name the descriptor reports for the
        /// Git provider.
        /// </summary>
        private const string UNIQUE_NAME = "Git";

        /// <summary>
        /// Create a new instance of the source control implementor.
        /// </summary>
        /// <returns>The newly created implementor</returns>
        public override ISourceControlImplementor ImplementorInstance()
        {
            // Every call builds a fresh implementor with its own new TempStorageManager, so
            // separate instances never share that manager object.
            return new GitControlImplementor(new TempStorageManager());
        }

        /// <summary>
        /// Unique source control implementor name.
        /// </summary>
        public override string UniqueName
        {
            get { return UNIQUE_NAME; }
        }

        /// <summary>
        /// The source control type, <see cref="SCNativeType"/>
        /// </summary>
        public override SCNativeType SourceControlType
        {
            get { return SCNativeType.Native_Git; }
        }
    }
}

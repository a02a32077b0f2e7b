using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.SourceControl.Subversion
{
    /// <summary>
    /// SVN implementor plugin descriptor
    /// </summary>
    public class SubversionControlImplementorDescriptor : SourceControlImplementorDescriptor
    {
        #region Constants

        /// <summary>
        /// Name of the plugin
        /// </summary>
        private const string UNIQUE_NAME = "Subversion";

        #endregion

        #region Overrides

        /// <summary>
        /// Creates an instance of SVN implementor
        /// </summary>
        /// <returns><see cref="ISourceControlImplementor"/> implementation</returns>
        public override ISourceControlImplementor ImplementorInstance()
        {
            // Each call returns a new, not yet logged-in implementor.
            return new SubversionControlImplementor();
        }

        /// <summary>
        /// Unique name of the implementor
        /// </summary>
        public override string UniqueName
        {
            get
            {
                // The plugin is registered under this name; changing it changes the name the host
                // tool registers it by.
                return UNIQUE_NAME;
            }
        }

        /// <summary>
        /// Type of the source control
        /// </summary>
        public override SelsaRen.Common.SourceControl.Interfaces.Types.SCNativeType SourceControlType
        {
            get
            {
                // Reports Subversion as a native source control type.
                return SelsaRen.Common.SourceControl.Interfaces.Types.SCNativeType.SVN;
            }
        }
        #endregion
    }
}

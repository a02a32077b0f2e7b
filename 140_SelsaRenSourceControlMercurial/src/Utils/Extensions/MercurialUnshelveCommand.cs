using Mercurial;

namespace SelsaRen.SourceControl.Mercurial.Utils.Extensions
{
    /// <summary>
    /// Represents the command to apply shelved changes from the last shelving (see <a href="http://mercurial.selenic.com/wiki/ShelveExtension"> ShelveExtension</a>).
    /// </summary>
    internal class MercurialUnshelveCommand : IncludeExcludeCommandBase<MercurialUnshelveCommand>
    {
        /// <summary>
        /// Unshelve lives in the same shelve extension, so that extension is the one enabled here.
        /// </summary>
        internal MercurialUnshelveCommand() : base("unshelve") 
        {
            base.WithConfigurationOverride("extensions", "shelve", string.Empty);
        }

        /// <summary>
        /// Continues an interrupted unshelve operation.
        /// </summary>
        /// <returns>The command with the additional argument.</returns>
        internal MercurialUnshelveCommand Continue() 
        {
            this.WithAdditionalArgument("--continue");
            return this;
        }

        /// <summary>
        /// Abort an unshelve operation and merge all shelved changes.
        /// </summary>
        /// <returns>The command with the additional argument.</returns>
        internal MercurialUnshelveCommand Abort()
        {
            this.WithAdditionalArgument("--abort");
            return this;
        }
    }
}

using Mercurial;

namespace SelsaRen.SourceControl.Mercurial.Utils.Extensions
{
    /// <summary>
    /// Represents the command to shelve the changes of the working directory (see <a href="http://mercurial.selenic.com/wiki/ShelveExtension"> ShelveExtension</a>).
    /// </summary>
    internal class MercurialShelveCommand : IncludeExcludeCommandBase<MercurialShelveCommand>
    {
        /// <summary>
        /// Enables the bundled shelve extension for this single invocation, so no repository or
        /// user configuration is needed.
        /// </summary>
        internal MercurialShelveCommand() : base("shelve") 
        {
            base.WithConfigurationOverride("extensions", "shelve", string.Empty);
        }

        /// <summary>
        /// Removes all shelved changes which were left backing up revisions that have been stripped.
        /// </summary>
        /// <returns>The command with the additional argument.</returns>
        internal MercurialShelveCommand CleanAllShelvedChanges()
        {
            this.WithAdditionalArgument("--cleanup");
            return this;
        }

        /// <summary>
        /// Tells Mercurial that the affected files should be added to the repository.
        /// </summary>
        /// <returns>The command with the additional argument.</returns>
        internal MercurialShelveCommand WithAddRemove()
        {
            this.WithAdditionalArgument("--addremove");
            return this;
        }
    }
}

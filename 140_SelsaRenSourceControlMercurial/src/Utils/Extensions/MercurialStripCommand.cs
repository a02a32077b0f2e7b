/*
 * Builds an hg strip command for a given revision hash, adding --keep unless a hard strip is asked
 * for, with the strip extension enabled for that one call.
 */
using Mercurial;

namespace SelsaRen.SourceControl.Mercurial.Utils.Extensions
{
    internal class MercurialStripCommand : IncludeExcludeCommandBase<MercurialStripCommand>
    {
        internal MercurialStripCommand(string hash, bool hard) : base("strip") 
        {
            base.WithAdditionalArgument(hash);

            // --keep strips the changeset but leaves the working directory files as they are.
            if (!hard)
                base.WithAdditionalArgument("--keep");
            
            base.WithConfigurationOverride("extensions", "strip", string.Empty);
        }
    }
}

/*
 * Builds an hg purge command, enabling the purge extension for that one call and adding one
 * include filter per pattern.
 */
using Mercurial;
using System.Collections.Generic;

namespace SelsaRen.SourceControl.Mercurial.Utils.Extensions
{
    public class MercurialPurgeCommand : IncludeExcludeCommandBase<MercurialPurgeCommand>
    {
        public MercurialPurgeCommand() : base("purge")
        {
            // An empty value under the extensions section enables the bundled purge extension
            // without any change to the user's configuration.
            base.WithConfigurationOverride("extensions", "purge", string.Empty);
        }

        internal MercurialPurgeCommand WithPatterns(IEnumerable<string> patterns)
        {
            foreach (var pattern in patterns)
            {
                // Each pattern becomes a quoted -I include filter; with no patterns, no filter is
                // added.
                base.WithAdditionalArgument($"-I \"{pattern}\"");
            }

            return this;
        }
    }
}

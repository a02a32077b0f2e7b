/*
 * Extension methods that add extra command-line arguments to Mercurial.Net commands and return the
 * same command for chaining. WithCustomConfiguration is the general form behind the
 * WithoutDefaultMergeTool overloads; the rest add fixed flags for revision ranges, tag removal,
 * removed files and log limits.
 */
using Mercurial;
using System.Globalization;

namespace SelsaRen.SourceControl.Mercurial.Utils.Extensions
{
    internal static class MercurialCommandExtensions
    {
        /// <summary>
        /// Adding additional configuration setting (like merge tool etc.)
        /// </summary>
        /// <param name="command">IMercurialCommand</param>
        /// <param name="sectionName">configuration section (for example: ui)</param>
        /// <param name="name">name of the setting (merge)</param>
        /// <param name="value">values of the setting (internal:merge)</param>
        /// <returns></returns>
        internal static IMercurialCommand WithCustomConfiguration(this IMercurialCommand command, string sectionName, string name, string value)
        {
            // Adds two arguments, e.g. ("ui", "merge", "internal:merge") gives --config
            // ui.merge="internal:merge", which overrides the setting for this one command only.
            command.AdditionalArguments.Add("--config");
            command.AdditionalArguments.Add(string.Format(CultureInfo.InvariantCulture,
                                                          "{0}.{1}=\"{2}\"",
                                                          sectionName,
                                                          name,
                                                          value));
            return command;
        }

        /// <summary>
        /// Sets Mercurial's built-in internal:merge, which leaves conflict markers in files instead
        /// of starting an external merge tool; the cast is valid because the same instance comes
        /// back.
        /// </summary>
        internal static UpdateCommand WithoutDefaultMergeTool(this UpdateCommand command)
        {
            return (UpdateCommand)(command.WithCustomConfiguration("ui", "merge", "internal:merge"));
        }

        internal static MergeCommand WithoutDefaultMergeTool(this MergeCommand command)
        {
            return (MergeCommand)(command.WithCustomConfiguration("ui", "merge", "internal:merge"));
        }

        internal static MercurialShelveCommand WithoutDefaultMergeTool(this MercurialShelveCommand command)
        {
            return (MercurialShelveCommand)(command.WithCustomConfiguration("ui", "merge", "internal:merge"));
        }

        internal static MercurialUnshelveCommand WithoutDefaultMergeTool(this MercurialUnshelveCommand command)
        {
            return (MercurialUnshelveCommand)(command.WithCustomConfiguration("ui", "merge", "internal:merge"));
        }

        /// <summary>
        /// An empty pathFilter is left out. The filter is appended in quotes, so paths containing
        /// spaces stay a single argument.
        /// </summary>
        internal static DiffCommand WithCustomRevisions(this DiffCommand command, string hash1, string hash2, string pathFilter = "")
        {
            // With hashes a1 and b2 and filter src\x y.cs, the argument becomes -r a1:b2 "src\x
            // y.cs", a diff over that revision range for one path.
            if (!string.IsNullOrEmpty(pathFilter))
                return command.WithAdditionalArgument($"-r {hash1}:{hash2} \"{pathFilter}\"");

            return command.WithAdditionalArgument($"-r {hash1}:{hash2}");
        }

        internal static StatusCommand WithCustomRevisions(this StatusCommand command, string hash1, string hash2)
        {
            // Two --rev options make status compare the two given revisions instead of the working
            // directory.
            return command.WithAdditionalArgument($"--rev {hash1} --rev {hash2}");
        }

        internal static TagCommand Remove(this TagCommand command)
        {
            return command.WithAdditionalArgument("--remove");
        }

        /// <summary>
        /// Adds --removed so the log also lists changesets that removed files.
        /// </summary>
        internal static LogCommand WithDisplayRemoved(this LogCommand command)
        {
            return command.WithAdditionalArgument("--removed");
        }

        /// <summary>
        /// Adds -l with the count, so at most that many changesets are returned.
        /// </summary>
        internal static LogCommand WithLimit(this LogCommand command, int limit)
        {
            return command.WithAdditionalArgument($"-l {limit}");
        }
    }
}

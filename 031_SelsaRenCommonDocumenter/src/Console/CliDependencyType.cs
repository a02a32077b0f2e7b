/*
 * Command-line choices of dependency scope, each with a two-letter alias and a CliStrings
 * description key.
 */
using SelsaRen.Common.Cli;

namespace SelsaRen.Common.Documenter.Console
{
    internal enum CliDependencyType
    {
        /// <summary>
        /// These are plain values 0 to 3, not flags, so no member is a combination of the others.
        /// </summary>
        [CliAlias("co")]
        [CliDescription("ChildrenOnlyHelp", typeof(Properties.CliStrings))]
        ChildrenOnly = 0,

        [CliAlias("ds")]
        [CliDescription("DescendentsHelp", typeof(Properties.CliStrings))]
        Descendents = 1,

        [CliAlias("pc")]
        [CliDescription("ParentsAndChildrenOnlyHelp", typeof(Properties.CliStrings))]
        ParentsAndChildrenOnly = 2,

        [CliAlias("pd")]
        [CliDescription("ParentsAndDescendentsHelp", typeof(Properties.CliStrings))]
        ParentsAndDescendents = 3,
    }
}

/*
 * Dependency graph layout choices for the command line, each value with a short alias and a
 * CliStrings description key.
 */
using SelsaRen.Common.Cli;

namespace SelsaRen.Common.Documenter.Console
{
    internal enum CliDependencyLayout
    {
        /// <summary>
        /// The values are fixed at 0 to 3, so CircularLayout is what default(CliDependencyLayout)
        /// yields.
        /// </summary>
        [CliAlias("c")]
        [CliDescription("CircularHelp", typeof(Properties.CliStrings))]
        CircularLayout = 0,

        [CliAlias("f")]
        [CliDescription("ForceDirectedHelp", typeof(Properties.CliStrings))]
        ForceDirectedLayout = 1,

        [CliAlias("h")]
        [CliDescription("HierarchicalHelp", typeof(Properties.CliStrings))]
        HierarchicalLayout = 2,

        [CliAlias("o")]
        [CliDescription("OrthogonalHelp", typeof(Properties.CliStrings))]
        OrthogonalLayout = 3,
    }
}

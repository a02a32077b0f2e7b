/*
 * Horizontal text alignment choices for the command line, each with a lowercase alias.
 */
using SelsaRen.Common.Cli;

namespace SelsaRen.Common.Documenter.Console
{
    internal enum CliHorizontalAlign
    {
        [CliAlias("left")]
        [CliDescription("SwitchCustomTextAlign", typeof(Properties.CliStrings))]
        Left,

        [CliAlias("right")]
        [CliDescription("SwitchCustomTextAlign", typeof(Properties.CliStrings))]
        Right,

        /// <summary>
        /// Center is 2, after Right at 1, because the values follow declaration order.
        /// </summary>
        [CliAlias("center")]
        [CliDescription("SwitchCustomTextAlign", typeof(Properties.CliStrings))]
        Center
    }
}

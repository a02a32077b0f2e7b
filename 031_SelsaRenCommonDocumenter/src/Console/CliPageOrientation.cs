/*
 * Page orientation choices for the command line; Landscape is declared first, so it is 0 and the
 * enum's default value.
 */
using SelsaRen.Common.Cli;

namespace SelsaRen.Common.Documenter.Console
{
    internal enum CliPageOrientation
    {
        [CliAlias("landscape")]
        [CliDescription("LandsapeHelp", typeof(Properties.CliStrings))]
        Landscape,

        [CliAlias("portrait")]
        [CliDescription("PortraitHelp", typeof(Properties.CliStrings))]
        Portrait
    }
}

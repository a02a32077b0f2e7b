/*
 * Command-line page size choice between A3 (0, the default value) and A4 (1).
 */
using SelsaRen.Common.Cli;

namespace SelsaRen.Common.Documenter.Console
{
    internal enum CliPageSize
    {
        [CliAlias("a3")]
        [CliDescription("A3Help", typeof(Properties.CliStrings))]
        A3,

        [CliAlias("a4")]
        [CliDescription("A4Help", typeof(Properties.CliStrings))]
        A4
    }
}

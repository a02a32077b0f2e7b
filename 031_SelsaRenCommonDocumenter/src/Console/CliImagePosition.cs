/*
 * Command-line choices for where an image is placed, all sharing one description key.
 */
using SelsaRen.Common.Cli;
using System;

namespace SelsaRen.Common.Documenter.Console
{
    internal enum CliImagePosition
    {
        [CliAlias("header")]
        [CliDescription("ImagePosition", typeof(Properties.CliStrings))]
        Header,

        [CliAlias("footer")]
        [CliDescription("ImagePosition", typeof(Properties.CliStrings))]
        Footer,

        /// <summary>
        /// HeaderAndFooter is its own value, 2, rather than Header | Footer, which would give 1.
        /// </summary>
        [CliAlias("headerandfooter")]
        [CliDescription("ImagePosition", typeof(Properties.CliStrings))]
        HeaderAndFooter
    }
}

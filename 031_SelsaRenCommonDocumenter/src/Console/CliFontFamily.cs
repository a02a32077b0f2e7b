/*
 * Font family choices accepted on the command line, each mapped to a lowercase alias that is the
 * family name written without spaces.
 */
using SelsaRen.Common.Cli;

namespace SelsaRen.Common.Documenter.Console
{
    internal enum CliFontFamily
    {
        /// <summary>
        /// All seven members share the description key CustomTextFontFamily. The values follow
        /// declaration order, from 0 (Arial) to 6 (TimesNewRoman).
        /// </summary>
        [CliAlias("arial")]
        [CliDescription("CustomTextFontFamily", typeof(Properties.CliStrings))]
        Arial,

        [CliAlias("arialblack")]
        [CliDescription("CustomTextFontFamily", typeof(Properties.CliStrings))]
        ArialBlack,

        [CliAlias("arialnarrow")]
        [CliDescription("CustomTextFontFamily", typeof(Properties.CliStrings))]
        ArialNarrow,

        [CliAlias("courier")]
        [CliDescription("CustomTextFontFamily", typeof(Properties.CliStrings))]
        Courier,

        [CliAlias("segoeui")]
        [CliDescription("CustomTextFontFamily", typeof(Properties.CliStrings))]
        SegoeUI,

        [CliAlias("tahoma")]
        [CliDescription("CustomTextFontFamily", typeof(Properties.CliStrings))]
        Tahoma,

        [CliAlias("timesnewroman")]
        [CliDescription("CustomTextFontFamily", typeof(Properties.CliStrings))]
        TimesNewRoman
    }
}

/*
 * Bit flags naming the selectable parts of a synonym, combined with bitwise OR; each member pairs
 * a short command-line alias with a description key in the CliStrings resources.
 */
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.HtmlToMarkdownConverter;
using System;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum SynonymOptionTypes
    {
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(Properties.CliStrings))]
        None = 0x0,

        [CliAlias("expr")]
        [CliDescription("ExtendedPropertiesHelp", typeof(Properties.CliStrings))]
        ExtendedProperties = 0x1,

        [CliAlias("pe")]
        [CliDescription("PermissionsHelp", typeof(Properties.CliStrings))]
        Permissions = 0x2,

        [CliAlias("pr")]
        [CliDescription("PropertiesHelp", typeof(Properties.CliStrings))]
        Properties = 0x4,

        /// <summary>
        /// Default ORs the three part flags, 0x1 | 0x2 | 0x4 = 0x7, so a Flags ToString of 0x7
        /// prints Default instead of the three names.
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(Properties.CliStrings))]
        Default = ExtendedProperties | Permissions | Properties
    }
}

/*
 * Bit flags naming the selectable parts of a trigger, each with a short alias and a CliStrings
 * description key; the values 0x1 to 0x8 combine with bitwise OR.
 */
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.HtmlToMarkdownConverter;
using System;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum TriggerOptionTypes
    {
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(Properties.CliStrings))]
        None = 0x0,

        [CliAlias("expr")]
        [CliDescription("ExtendedPropertiesHelp", typeof(Properties.CliStrings))]
        ExtendedProperties = 0x1,

        /// <summary>
        /// OptionsSection shares the alias op with the table and view enums, but it holds 0x2 here.
        /// </summary>
        [CliAlias("op")]
        [CliDescription("OptionsHelp", typeof(Properties.CliStrings))]
        OptionsSection = 0x2,

        [CliAlias("pr")]
        [CliDescription("PropertiesHelp", typeof(Properties.CliStrings))]
        Properties = 0x4,

        [CliAlias("tp")]
        [CliDescription("TypeHelp", typeof(Properties.CliStrings))]
        Type = 0x8,

        /// <summary>
        /// Default is 0x1 | 0x2 | 0x4 | 0x8 = 0xF, with every part flag set.
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(Properties.CliStrings))]
        Default = ExtendedProperties | OptionsSection | Properties | Type
    }
}

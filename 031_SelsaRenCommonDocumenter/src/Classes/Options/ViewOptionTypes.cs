/*
 * Bit flags naming the selectable parts of a view: eleven single-bit members from 0x0001 to
 * 0x0400, plus None and a combined Default. Each member carries a short alias and a CliStrings
 * description key.
 */
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Internal.DataSources;
using System;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum ViewOptionTypes
    {
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(Properties.CliStrings))]
        None = 0x0,

        /// <summary>
        /// The bit positions differ from TableOptionTypes: Columns is 0x1 here but 0x4 there, so
        /// casting a table value to this type does not keep its meaning.
        /// </summary>
        [CliAlias("cl")]
        [CliDescription("ColumnsHelp", typeof(Properties.CliStrings))]
        Columns = 0x0001,

        [CliAlias("ix")]
        [CliDescription("IndexesHelp", typeof(Properties.CliStrings))]
        Indexes = 0x0002,

        /// <summary>
        /// ExplicitIndexes, ExplicitStatistics and ExplicitTriggers (0x4, 0x8, 0x10) are the only
        /// bits left out of Default.
        /// </summary>
        [CliAlias("eix")]
        [CliDescription("ExplicitIndexesHelp", typeof(Properties.CliStrings))]
        ExplicitIndexes = 0x0004,

        [CliAlias("est")]
        [CliDescription("ExplicitStatisticsHelp", typeof(Properties.CliStrings))]
        ExplicitStatistics = 0x0008,

        [CliAlias("etr")]
        [CliDescription("ExplicitTriggersHelp", typeof(Properties.CliStrings))]
        ExplicitTriggers = 0x0010,

        [CliAlias("expr")]
        [CliDescription("ExtendedPropertiesHelp", typeof(Properties.CliStrings))]
        ExtendedProperties = 0x0020,

        [CliAlias("op")]
        [CliDescription("OptionsHelp", typeof(Properties.CliStrings))]
        OptionsSection = 0x0040,

        [CliAlias("pe")]
        [CliDescription("PermissionsHelp", typeof(Properties.CliStrings))]
        Permissions = 0x0080,

        [CliAlias("pr")]
        [CliDescription("PropertiesHelp", typeof(Properties.CliStrings))]
        Properties = 0x0100,

        [CliAlias("st")]
        [CliDescription("StatisticsHelp", typeof(Properties.CliStrings))]
        Statistics = 0x0200,

        [CliAlias("tr")]
        [CliDescription("TriggersHelp", typeof(Properties.CliStrings))]
        Triggers = 0x0400,

        /// <summary>
        /// Default = 0x0001 + 0x0002 + 0x0020 + 0x0040 + 0x0080 + 0x0100 + 0x0200 + 0x0400 =
        /// 0x07E3, which is the full 0x07FF mask minus 0x001C.
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(Properties.CliStrings))]
        Default = Columns | Indexes | ExtendedProperties | OptionsSection | Permissions | Properties | Statistics | Triggers
    }
}

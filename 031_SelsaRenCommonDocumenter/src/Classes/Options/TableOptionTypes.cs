/*
 * Bit flags for the selectable parts of a table, each a distinct power of two from 0x1 to 0x20000,
 * so any mix fits in one int and can be tested by masking. Each member also carries a short alias
 * and a CliStrings description key. Aliases such as pr, pe and expr recur in the sibling option
 * enums with other bit values, so an alias maps to a bit only within its own enum type.
 */
using System;
using SelsaRen.Common.Cli;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum TableOptionTypes
    {
        /// <summary>
        /// Zero is the empty selection; with Flags, HasFlag(None) is true for every value, so None
        /// cannot be detected by masking and must be compared with equality.
        /// </summary>
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(Properties.CliStrings))]
        None = 0x0,

        [CliAlias("ch")]
        [CliDescription("ChecksHelp", typeof(Properties.CliStrings))]
        Checks = 0x00000001,

        [CliAlias("ct")]
        [CliDescription("CollationsHelp", typeof(Properties.CliStrings))]
        Collations = 0x00000002,

        [CliAlias("cl")]
        [CliDescription("ColumnsHelp", typeof(Properties.CliStrings))]
        Columns = 0x00000004,

        [CliAlias("cr")]
        [CliDescription("CreationOptionsHelp", typeof(Properties.CliStrings))]
        CreationOptions = 0x00000008,

        /// <summary>
        /// The four Explicit members hold bits 0x10 to 0x80 and are left out of Default, so they
        /// are selected only when named.
        /// </summary>
        [CliAlias("eix")]
        [CliDescription("ExplicitIndexesHelp", typeof(Properties.CliStrings))]
        ExplicitIndexes = 0x00000010,

        [CliAlias("erl")]
        [CliDescription("ExplicitRelationshipsHelp", typeof(Properties.CliStrings))]
        ExplicitRelationships = 0x00000020,

        [CliAlias("est")]
        [CliDescription("ExplicitStatisticsHelp", typeof(Properties.CliStrings))]
        ExplicitStatistics = 0x00000040,

        [CliAlias("etr")]
        [CliDescription("ExplicitTriggersHelp", typeof(Properties.CliStrings))]
        ExplicitTriggers = 0x00000080,

        [CliAlias("expr")]
        [CliDescription("ExtendedPropertiesHelp", typeof(Properties.CliStrings))]
        ExtendedProperties = 0x00000100,

        [CliAlias("it")]
        [CliDescription("IdentityHelp", typeof(Properties.CliStrings))]
        Identity = 0x200,

        [CliAlias("ix")]
        [CliDescription("IndexesHelp", typeof(Properties.CliStrings))]
        Indexes = 0x400,

        [CliAlias("op")]
        [CliDescription("OptionsHelp", typeof(Properties.CliStrings))]
        OptionsSection = 0x800,

        [CliAlias("pe")]
        [CliDescription("PermissionsHelp", typeof(Properties.CliStrings))]
        Permissions = 0x1000,

        [CliAlias("pr")]
        [CliDescription("PropertiesHelp", typeof(Properties.CliStrings))]
        Properties = 0x2000,

        [CliAlias("rl")]
        [CliDescription("RelationshipsHelp", typeof(Properties.CliStrings))]
        Relationships = 0x4000,

        [CliAlias("sd")]
        [CliDescription("StatisticalDataAnalysisHelp", typeof(Properties.CliStrings))]
        StatisticalDataAnalysis = 0x8000,

        [CliAlias("st")]
        [CliDescription("StatisticsHelp", typeof(Properties.CliStrings))]
        Statistics = 0x10000,

        [CliAlias("tr")]
        [CliDescription("TriggersHelp", typeof(Properties.CliStrings))]
        Triggers = 0x20000,

        /// <summary>
        /// Default ORs every member except the four Explicit ones: 0x0F + 0xF00 + 0xF000 + 0x30000
        /// = 0x3FF0F, the full 0x3FFFF mask minus 0xF0.
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(Properties.CliStrings))]
        Default = Checks | Collations | Columns | CreationOptions |
                  ExtendedProperties | Identity | Indexes | OptionsSection | Permissions | Properties | 
                  Relationships | StatisticalDataAnalysis | Statistics | Triggers
    }
}

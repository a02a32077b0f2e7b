/*
 * Flags that pick what is shown for an index. Each member is tagged with a CliAlias short name and
 * a CliStrings help key.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum IndexOptionTypes
    {
        [CliAlias(alias: "n")]
        [CliDescription(resourceKeyName: "NoneValueHelp", typeof(CliStrings))]
        None = 0,
        /// <summary>
        /// Default is declared before its parts, but that order has no effect: its value of 3
        /// equals Properties (1) | Columns (2).
        /// </summary>
        [CliAlias(alias: "d")]
        [CliDescription(resourceKeyName: "DefaultValueHelp", typeof(CliStrings))]
        Default = 3,
        [CliAlias(alias: "pr")]
        [CliDescription(resourceKeyName: "PropertiesHelp", typeof(CliStrings))]
        Properties = 1,
        [CliAlias(alias: "cl")]
        [CliDescription(resourceKeyName: "ColumnsHelp", typeof(CliStrings))]
        Columns = 2,
    }
}

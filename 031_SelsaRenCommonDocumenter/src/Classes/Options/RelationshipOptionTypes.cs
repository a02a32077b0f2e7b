/*
 * Flags for what is shown about a relationship. Each member carries a CliAlias short name and a
 * CliStrings help key.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum RelationshipOptionTypes
    {
        [CliAlias(alias: "n")]
        [CliDescription(resourceKeyName: "NoneValueHelp", typeof(CliStrings))]
        None = 0,
        /// <summary>
        /// Default and Columns both equal 2, so a stored value cannot tell them apart, and Default
        /// turns on only Columns.
        /// </summary>
        [CliAlias(alias: "d")]
        [CliDescription(resourceKeyName: "DefaultValueHelp", typeof(CliStrings))]
        Default = 2,
        [CliAlias(alias: "cl")]
        [CliDescription(resourceKeyName: "ColumnsHelp", typeof(CliStrings))]
        Columns = 2
    }
}

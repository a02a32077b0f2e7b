/*
 * Flags that select which queue sections are reported. Each member carries a CliAlias short name
 * and a CliDescription key from CliStrings.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum QueueOptionTypes
    {
        [CliAlias(alias: "n")]
        [CliDescription(resourceKeyName: "NoneValueHelp", typeof(CliStrings))]
        None = 0,
        [CliAlias(alias: "expr")]
        [CliDescription(resourceKeyName: "ExtendedPropertiesHelp", typeof(CliStrings))]
        ExtendedProperties = 1,
        [CliAlias(alias: "pe")]
        [CliDescription(resourceKeyName: "PermissionsHelp", typeof(CliStrings))]
        Permissions = 2,
        [CliAlias(alias: "pr")]
        [CliDescription(resourceKeyName: "PropertiesHelp", typeof(CliStrings))]
        Properties = 4,
        /// <summary>
        /// Default is 7, the OR of ExtendedProperties (1), Permissions (2) and Properties (4), so
        /// all three are on.
        /// </summary>
        [CliAlias(alias: "d")]
        [CliDescription(resourceKeyName: "DefaultValueHelp", typeof(CliStrings))]
        Default = 7
    }
}

/*
 * Flags that choose the sections documented for a full-text catalog, combined with bitwise OR.
 * Each member is tagged with a CliAlias short name and a CliStrings help key.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum FullTextCatalogOptionTypes
    {
        [CliAlias(alias: "n")]
        [CliDescription(resourceKeyName: "NoneValueHelp", typeof(CliStrings))]
        None = 0,
        [CliAlias(alias: "expr")]
        [CliDescription(resourceKeyName: "PropertiesHelp", typeof(CliStrings))]
        ExtendedProperties = 1,
        [CliAlias(alias: "pe")]
        [CliDescription(resourceKeyName: "PermissionsHelp", typeof(CliStrings))]
        Permissions = 2,
        [CliAlias(alias: "pr")]
        [CliDescription(resourceKeyName: "PropertiesHelp", typeof(CliStrings))]
        Properties = 4,
        /// <summary>
        /// Default is 7 = 1 | 2 | 4, every named flag. A flag added at 8 would stay off by default
        /// unless Default is raised to match.
        /// </summary>
        [CliAlias(alias: "d")]
        [CliDescription(resourceKeyName: "DefaultValueHelp", typeof(CliStrings))]
        Default = 7
    }
}

/*
 * Flags that choose the sections documented for a role, combined with bitwise OR. Each member
 * carries a CliAlias short name and a CliStrings help key.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum RoleOptionTypes
    {
        [CliAlias(alias: "n")]
        [CliDescription(resourceKeyName: "NoneValueHelp", typeof(CliStrings))]
        None = 0,
        [CliAlias(alias: "dp")]
        [CliDescription(resourceKeyName: "DbPermissionsHelp", typeof(CliStrings))]
        DbPermissions = 1,
        /// <summary>
        /// After DbPermissions at 1 the values jump to 8, so bits 2 and 4 have no name in this
        /// enum.
        /// </summary>
        [CliAlias(alias: "expr")]
        [CliDescription(resourceKeyName: "ExtendedPropertiesHelp", typeof(CliStrings))]
        ExtendedProperties = 8,
        [CliAlias(alias: "pe")]
        [CliDescription(resourceKeyName: "PermissionsHelp", typeof(CliStrings))]
        Permissions = 16,
        [CliAlias(alias: "pr")]
        [CliDescription(resourceKeyName: "PropertiesHelp", typeof(CliStrings))]
        Properties = 32,
        [CliAlias(alias: "us")]
        [CliDescription(resourceKeyName: "UsersHelp", typeof(CliStrings))]
        Users = 64,
        /// <summary>
        /// Default is 121 = Users (64) + Properties (32) + Permissions (16) + ExtendedProperties
        /// (8) + DbPermissions (1), which is every named flag.
        /// </summary>
        [CliAlias(alias: "d")]
        [CliDescription(resourceKeyName: "DefaultValueHelp", typeof(CliStrings))]
        Default = 121
    }
}

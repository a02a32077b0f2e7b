/*
 * Bit flags naming the selectable parts of a database user: six single-bit members from 0x1 to
 * 0x20, each tagged with a short alias and a CliStrings description key.
 */
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Internal.DataSources;
using System;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum UserOptionTypes
    {
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(Properties.CliStrings))]
        None = 0x0,

        /// <summary>
        /// DbPermissions (alias dp, 0x1) and Permissions (alias pe, 0x8) are separate bits, so
        /// selecting one leaves the other unset.
        /// </summary>
        [CliAlias("dp")]
        [CliDescription("DbPermissionsHelp", typeof(Properties.CliStrings))]
        DbPermissions = 0x1,

        [CliAlias("expr")]
        [CliDescription("ExtendedPropertiesHelp", typeof(Properties.CliStrings))]
        ExtendedProperties = 0x2,

        [CliAlias("ob")]
        [CliDescription("ObjectsHelp", typeof(Properties.CliStrings))]
        Objects = 0x4,

        [CliAlias("pe")]
        [CliDescription("PermissionsHelp", typeof(Properties.CliStrings))]
        Permissions = 0x8,

        [CliAlias("pr")]
        [CliDescription("PropertiesHelp", typeof(Properties.CliStrings))]
        Properties = 0x10,

        [CliAlias("ro")]
        [CliDescription("RolesHelp", typeof(Properties.CliStrings))]
        Roles = 0x20,

        /// <summary>
        /// Default sets all six bits: 0x1 + 0x2 + 0x4 + 0x8 + 0x10 + 0x20 = 0x3F.
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(Properties.CliStrings))]
        Default = DbPermissions | ExtendedProperties | Objects | Permissions | Properties | Roles
    }
}

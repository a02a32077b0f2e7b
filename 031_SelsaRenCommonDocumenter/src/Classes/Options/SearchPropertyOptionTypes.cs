/*
 * Bit flags for extended properties, permissions and properties, combined with bitwise OR; each
 * member carries a command-line alias and a CliStrings help-text key.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum SearchPropertyOptionTypes
    {
        [CliAlias("expr")]
        [CliDescription("ExtendedPropertiesHelp", typeof(CliStrings))]
        ExtendedProperties = 1 << 0,
        [CliAlias("pe")]
        [CliDescription("PermissionsHelp", typeof(CliStrings))]
        Permissions = 1 << 1,
        [CliAlias("pr")]
        [CliDescription("PropertiesHelp", typeof(CliStrings))]
        Properties = 1 << 2,
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(CliStrings))]
        None = 0,
        /// <summary>
        /// Default is 1 | 2 | 4 = 7, so all three single bits are set at once.
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(CliStrings))]
        Default = ExtendedProperties | Permissions | Properties
    }
}

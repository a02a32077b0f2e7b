/*
 * Flags that choose the sections documented for a schema, combined with bitwise OR. Each member
 * carries a CliAlias short name and a CliDescription key into CliStrings.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum SchemaOptionTypes
    {
        [CliAlias(alias: "n")]
        [CliDescription(resourceKeyName: "NoneValueHelp", typeof(CliStrings))]
        None = 0,
        [CliAlias(alias: "expr")]
        [CliDescription(resourceKeyName: "ExtendedPropertiesHelp", typeof(CliStrings))]
        ExtendedProperties = 1,
        /// <summary>
        /// Objects takes bit 2, which moves Permissions and Properties up to 4 and 8. Their values
        /// therefore differ from enums that have no Objects member.
        /// </summary>
        [CliAlias(alias: "ob")]
        [CliDescription(resourceKeyName: "ObjectsHelp", typeof(CliStrings))]
        Objects = 2,
        [CliAlias(alias: "pe")]
        [CliDescription(resourceKeyName: "PermissionsHelp", typeof(CliStrings))]
        Permissions = 4,
        [CliAlias(alias: "pr")]
        [CliDescription(resourceKeyName: "PropertiesHelp", typeof(CliStrings))]
        Properties = 8,
        /// <summary>
        /// Default is 15 = 1 + 2 + 4 + 8, so ExtendedProperties, Objects, Permissions and
        /// Properties are all on.
        /// </summary>
        [CliAlias(alias: "d")]
        [CliDescription(resourceKeyName: "DefaultValueHelp", typeof(CliStrings))]
        Default = 15
    }
}

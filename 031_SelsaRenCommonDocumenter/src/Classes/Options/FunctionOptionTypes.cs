/*
 * Flags that choose the sections documented for a function, combined with bitwise OR. Each member
 * has a CliAlias short name and a CliStrings help key.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum FunctionOptionTypes
    {
        [CliAlias(alias: "n")]
        [CliDescription(resourceKeyName: "NoneValueHelp", typeof(CliStrings))]
        None = 0,
        [CliAlias(alias: "expr")]
        [CliDescription(resourceKeyName: "ExtendedPropertiesHelp", typeof(CliStrings))]
        ExtendedProperties = 1,
        [CliAlias(alias: "op")]
        [CliDescription(resourceKeyName: "OptionsHelp", typeof(CliStrings))]
        OptionsSection = 2,
        /// <summary>
        /// The values jump from 2 to 8, so bit 4 has no name in this enum.
        /// </summary>
        [CliAlias(alias: "pa")]
        [CliDescription(resourceKeyName: "ParametersHelp", typeof(CliStrings))]
        Parameters = 8,
        [CliAlias(alias: "pe")]
        [CliDescription(resourceKeyName: "PermissionsHelp", typeof(CliStrings))]
        Permissions = 16,
        [CliAlias(alias: "pr")]
        [CliDescription(resourceKeyName: "PropertiesHelp", typeof(CliStrings))]
        Properties = 32,
        [CliAlias(alias: "rs")]
        [CliDescription(resourceKeyName: "RecordsetHelp", typeof(CliStrings))]
        Recordset = 64,
        /// <summary>
        /// Default is 123 = 1 + 2 + 8 + 16 + 32 + 64, which covers all six named flags. A test such
        /// as (value &amp; Default) == Default passes only when every one of them is set.
        /// </summary>
        [CliAlias(alias: "d")]
        [CliDescription(resourceKeyName: "DefaultValueHelp", typeof(CliStrings))]
        Default = 123
    }
}

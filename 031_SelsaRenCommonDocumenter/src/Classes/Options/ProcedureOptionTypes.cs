/*
 * Flags that choose the sections documented for a stored procedure. Each member is tagged with a
 * CliAlias short name and a CliStrings help key.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum ProcedureOptionTypes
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
        [CliAlias(alias: "pa")]
        [CliDescription(resourceKeyName: "ParametersHelp", typeof(CliStrings))]
        Parameters = 8,
        /// <summary>
        /// Permissions is 32 here but 16 in FunctionOptionTypes, so the two enums cannot be cast
        /// into each other bit for bit.
        /// </summary>
        [CliAlias(alias: "pe")]
        [CliDescription(resourceKeyName: "PermissionsHelp", typeof(CliStrings))]
        Permissions = 32,
        [CliAlias(alias: "pr")]
        [CliDescription(resourceKeyName: "PropertiesHelp", typeof(CliStrings))]
        Properties = 64,
        /// <summary>
        /// Default is 107 = 64 + 32 + 8 + 2 + 1, every named flag. Bits 4 and 16 have no name here.
        /// </summary>
        [CliAlias(alias: "d")]
        [CliDescription(resourceKeyName: "DefaultValueHelp", typeof(CliStrings))]
        Default = 107
    }
}

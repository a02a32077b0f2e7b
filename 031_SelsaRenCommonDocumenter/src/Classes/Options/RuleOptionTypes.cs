/*
 * Flags that pick what is documented for a rule. Each member has a CliAlias short name and a
 * CliStrings help key.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum RuleOptionTypes
    {
        [CliAlias(alias: "n")]
        [CliDescription(resourceKeyName: "NoneValueHelp", typeof(CliStrings))]
        None = 0,
        [CliAlias(alias: "cl")]
        [CliDescription(resourceKeyName: "ColumnsHelp", typeof(CliStrings))]
        Columns = 1,
        /// <summary>
        /// ExtendedProperties is 2 here, while most sibling enums give it 1, so a raw number copied
        /// from another option enum sets different sections.
        /// </summary>
        [CliAlias(alias: "expr")]
        [CliDescription(resourceKeyName: "ExtendedPropertiesHelp", typeof(CliStrings))]
        ExtendedProperties = 2,
        [CliAlias(alias: "pr")]
        [CliDescription(resourceKeyName: "PropertiesHelp", typeof(CliStrings))]
        Properties = 4,
        /// <summary>
        /// Default is 7 = Columns (1) | ExtendedProperties (2) | Properties (4), which covers all
        /// three named flags.
        /// </summary>
        [CliAlias(alias: "d")]
        [CliDescription(resourceKeyName: "DefaultValueHelp", typeof(CliStrings))]
        Default = 7
    }
}

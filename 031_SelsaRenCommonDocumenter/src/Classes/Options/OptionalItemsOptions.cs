/*
 * Flags for optional report items, combined with bitwise OR. Each member carries a CliAlias short
 * name and a CliStrings help key. Here extended properties use alias "e" rather than the "expr"
 * used by the per-object enums.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum OptionalItemsOptions
    {
        [CliAlias(alias: "n")]
        [CliDescription(resourceKeyName: "NoneValueHelp", typeof(CliStrings))]
        None = 0,
        [CliAlias(alias: "e")]
        [CliDescription(resourceKeyName: "ExtendedPropertiesHelp", typeof(CliStrings))]
        ExtProperties = 1,
        [CliAlias(alias: "s")]
        [CliDescription(resourceKeyName: "ResultSetHelp", typeof(CliStrings))]
        ResultSet = 2,
        [CliAlias(alias: "g")]
        [CliDescription(resourceKeyName: "GlossaryHelp", typeof(CliStrings))]
        Glossary = 4,
        [CliAlias(alias: "do")]
        [CliDescription(resourceKeyName: "ShowDefaultOwnerHelp", typeof(CliStrings))]
        ShowDefaultOwner = 8,
        /// <summary>
        /// The alias "dd" is distinct from Default's "d", and every alias in this enum is unique.
        /// </summary>
        [CliAlias(alias: "dd")]
        [CliDescription(resourceKeyName: "DDLHelp", typeof(CliStrings))]
        Ddl = 16,
        [CliAlias(alias: "dm")]
        [CliDescription(resourceKeyName: "DataModelsHelp", typeof(CliStrings))]
        DataModels = 32,
        /// <summary>
        /// Default is 49 = DataModels (32) + Ddl (16) + ExtProperties (1). ResultSet, Glossary and
        /// ShowDefaultOwner stay off unless they are added with OR.
        /// </summary>
        [CliAlias(alias: "d")]
        [CliDescription(resourceKeyName: "DefaultValueHelp", typeof(CliStrings))]
        Default = 49
    }
}

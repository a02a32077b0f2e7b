using System;
using SelsaRen.Common.Cli;

using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// Bit flags that say which empty parts still appear in the report. Default shares 4 with
    /// ShowSrvNode, so a stored value cannot tell that pair apart.
    /// </summary>
    [Flags]
    public enum EmptySectionsOptions
    {
        /// <summary>
        /// Zero clears every flag; testing any flag against None with HasFlag is always true.
        /// </summary>
        [CliAlias(alias: "n")]
        [CliDescription(resourceKeyName: "NoneValueHelp", typeof(CliStrings))]
        None = 0,
        [CliAlias(alias: "s")]
        [CliDescription(resourceKeyName: "ShowEmptySectionsHelp", typeof(CliStrings))]
        ShowEmptySections = 1,
        [CliAlias(alias: "nd")]
        [CliDescription(resourceKeyName: "GrDepsHelp", typeof(CliStrings))]
        ShowEmptyNodes = 2,
        [CliAlias(alias: "ssn")]
        [CliDescription(resourceKeyName: "ShowSrvNdHelp", typeof(CliStrings))]
        ShowSrvNode = 4,
        [CliAlias(alias: "exp")]
        [CliDescription(resourceKeyName: "GrDepsHelp", typeof(CliStrings))]
        ShowExternalProperties = 8,
        [CliAlias(alias: "d")]
        [CliDescription(resourceKeyName: "DefaultValueHelp", typeof(CliStrings))]
        Default = 4
    }
}

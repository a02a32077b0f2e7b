/*
 * One-bit flag set for properties; each member carries a CLI alias and a CliStrings help key.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum ServerOptionsInfos
    {
        [CliAlias("sp")]
        [CliDescription("ServerPropertiesHelp", typeof(CliStrings))]
        Properties = 1 << 2,
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(CliStrings))]
        None = 0,
        /// <summary>
        /// Default and Properties both equal 4, so Enum.ToString on 4 may print either name.
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(CliStrings))]
        Default = Properties
    }
}

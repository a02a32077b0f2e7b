/*
 * Fourteen single-bit flags, bits 0 to 13, plus None and Default, choosing which package parts and
 * extra details are documented. Values combine with bitwise OR. Each member carries a command-line
 * alias, unique within this enum, and a CliStrings help-text key.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum SsisOptionTypes
    {
        [CliAlias("cm")]
        [CliDescription("ConnectionManagersHelp", typeof(CliStrings))]
        ConnectionManagers = 1 << 0,
        [CliAlias("cfd")]
        [CliDescription("ControlFlowDiagramsHelp", typeof(CliStrings))]
        ControlFlowDiagrams = 1 << 1,
        [CliAlias("dfd")]
        [CliDescription("DataFlowDiagramsHelp", typeof(CliStrings))]
        DataFlowDiagrams = 1 << 2,
        [CliAlias("eh")]
        [CliDescription("EventHandlersHelp", typeof(CliStrings))]
        EventHandlers = 1 << 3,
        [CliAlias("ex")]
        [CliDescription("ExecutablesHelp", typeof(CliStrings))]
        Executables = 1 << 4,
        [CliAlias("lp")]
        [CliDescription("LogProvidersHelp", typeof(CliStrings))]
        LogProviders = 1 << 5,
        [CliAlias("pc")]
        [CliDescription("PrecedenceConstraintsHelp", typeof(CliStrings))]
        PrecedenceConstraints = 1 << 6,
        [CliAlias("vr")]
        [CliDescription("VariablesHelp", typeof(CliStrings))]
        Variables = 1 << 7,
        /// <summary>
        /// SystemVariables (256) is not part of Default, so it is on only when set explicitly.
        /// </summary>
        [CliAlias("sysvr")]
        [CliDescription("SystemVariablesHelp", typeof(CliStrings))]
        SystemVariables = 1 << 8,
        /// <summary>
        /// IncludePackageSource (512) is also left out of Default.
        /// </summary>
        [CliAlias("ps")]
        [CliDescription("IncludePackageSourceHelp", typeof(CliStrings))]
        IncludePackageSource = 1 << 9,
        [CliAlias("cose")]
        [CliDescription("IncludeConfigurationSettingsHelp", typeof(CliStrings))]
        ConfigurationSettings = 1 << 10,
        [CliAlias("exps")]
        [CliDescription("IncludeExtendedPropertiesHelp", typeof(CliStrings))]
        ExtendedProperties = 1 << 11,
        [CliAlias("lei")]
        [CliDescription("IncludeLogEntryInformationHelp", typeof(CliStrings))]
        LogEntryInformation = 1 << 12,
        [CliAlias("prpa")]
        [CliDescription("IncludeProjectParametersHelp", typeof(CliStrings))]
        ProjectParameters = 1 << 13,
        /// <summary>
        /// None is 0, so compare with == rather than HasFlag.
        /// </summary>
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(CliStrings))]
        None = 0,
        /// <summary>
        /// Default sets every bit except 8 and 9: all fourteen bits give 16383, and subtracting 256
        /// and 512 leaves 15615 (0x3CFF). Default | SystemVariables | IncludePackageSource equals
        /// 16383.
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(CliStrings))]
        Default = ConnectionManagers | ControlFlowDiagrams | DataFlowDiagrams | EventHandlers | Executables | LogProviders
                  | PrecedenceConstraints | Variables | ConfigurationSettings | ExtendedProperties | LogEntryInformation | ProjectParameters
    }
}

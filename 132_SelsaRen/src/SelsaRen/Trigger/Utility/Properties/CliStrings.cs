namespace SelsaRen.Trigger.Utility.Properties
{
    /// <summary>
    /// Command line messages
    /// </summary>
    internal static class CliStrings
    {
        internal static string DoubleSwitchDefinition { get { return "The switch /{0} (/{1}) is defined twice."; } }
        internal static string NotEnoughParameters { get { return "The switches given fit more than one use; add the missing switches."; } }
        internal static string NotEnoughParametersOrMore { get { return "The switches given fit no use: switches are missing or too many."; } }
        internal static string ParseDoubleSwitchDefinition { get { return "The switch {0} is given twice."; } }
        internal static string SwitchArgumentMissing { get { return "The switch {0} needs a value after ':'."; } }
        internal static string UnknownFormatFound { get { return "Unknown argument format: {0}"; } }
        internal static string UnknownSwitchFound { get { return "Unknown switch: {0}"; } }
    }
}

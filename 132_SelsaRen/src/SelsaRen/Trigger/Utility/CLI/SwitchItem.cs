using System;

namespace SelsaRen.Trigger.Utility.CLI
{
    /// <summary>
    /// Switch item: one command line switch, known by a full and a short name
    /// </summary>
    public class SwitchItem
    {
        /// <summary>
        /// Creates a switch item
        /// </summary>
        /// <param name="code">Item code</param>
        /// <param name="nameFull">Full name</param>
        /// <param name="nameShort">Short name</param>
        /// <param name="description">Description shown in the help</param>
        /// <param name="hasArgument">The switch takes a value after ':'</param>
        public SwitchItem(Int32 code, String nameFull, String nameShort, String description, Boolean hasArgument)
        {
            Code = code;
            NameFull = nameFull;
            NameShort = nameShort;
            Description = description;
            HasArgument = hasArgument;
        }

        public Int32 Code { get; private set; }
        public String NameFull { get; private set; }
        public String NameShort { get; private set; }
        public String Description { get; private set; }
        public Boolean HasArgument { get; private set; }
        public Boolean Parsed { get; set; }

        /// <summary>
        /// Data given on the command line; null while the switch is not given
        /// </summary>
        public SwitchData Data { get; private set; }

        /// <summary>
        /// Checks whether the name is this switch's full or short name
        /// </summary>
        public Boolean IsEquals(String switchName)
        {
            return String.Equals(switchName, NameFull, StringComparison.OrdinalIgnoreCase) ||
                   String.Equals(switchName, NameShort, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Parses the argument of the switch: the text after the separator
        /// </summary>
        /// <param name="rawArgument">Command line argument</param>
        /// <param name="separatorPosition">Position of ':' (the last index when there is none)</param>
        public void Parse(String rawArgument, Int32 separatorPosition)
        {
            String value = rawArgument.Substring(separatorPosition + 1);
            if (HasArgument && value.Length == 0)
            {
                throw new ArgumentException(String.Format(Properties.CliStrings.SwitchArgumentMissing, rawArgument));
            }
            if (!HasArgument && value.Length > 0)
            {
                throw new ArgumentException(String.Format(Properties.CliStrings.UnknownFormatFound, rawArgument));
            }

            SwitchData data = new SwitchData();
            if (value.Length > 0)
            {
                data.Arguments.AddRange(value.Split(';'));
            }
            Data = data;
        }

        /// <summary>
        /// Returns the help line of the switch
        /// </summary>
        public String HelpString()
        {
            return String.Format("  /{0}{2} (/{1}{2})  {3}", NameFull, NameShort, HasArgument ? ":<value>" : String.Empty, Description);
        }
    }
}

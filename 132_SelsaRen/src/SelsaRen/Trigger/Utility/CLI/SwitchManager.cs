using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Trigger.Utility.Properties;

namespace SelsaRen.Trigger.Utility.CLI
{
    /// <summary>
    /// Switch manager
    /// </summary>
    public class SwitchManager
    {
        /// <summary>
        /// Groups of the switches
        /// </summary>
        static SortedList groups = new SortedList();
        /// <summary>
        /// Groups of the switches for checking
        /// </summary>
        static ArrayList checkGroups = new ArrayList();
        /// <summary>
        /// Switch items
        /// </summary>
        static SortedList items = new SortedList();
        /// <summary>
        /// Unique switches names
        /// </summary>
        static SortedList switchNames = new SortedList();

        /// <summary>
        /// Default private constructor
        /// </summary>
        private SwitchManager()
        {
        }

        /// <summary>
        /// Checks if the switch item with specified code exist or not
        /// </summary>
        /// <param name="itemCode">Item code</param>
        /// <returns>TRUE if the switch item with specified code exist else FALSE</returns>
        public static Boolean ItemExist(Int32 itemCode)
        {
            return items.ContainsKey(itemCode);
        }

        /// <summary>
        /// Returns switch item with specified code
        /// </summary>
        /// <param name="itemCode">Item code</param>
        /// <returns>Switch item with specified code</returns>
        public static SwitchItem Item(Int32 itemCode)
        {
            // The non-generic SortedList indexer returns null for a missing key, so an unknown
            // code yields null here rather than an exception.
            return items[itemCode] as SwitchItem;
        }

        /// <summary>
        /// Returns switch group with specified code
        /// </summary>
        /// <param name="groupCode">Group code</param>
        /// <returns>Switch group with specified code</returns>
        public static SwitchGroup Group(Int32 groupCode)
        {
            return groups[groupCode] as SwitchGroup;
        }

        /// <summary>
        /// Returns switch item data with specified switch item code
        /// </summary>
        /// <param name="itemCode">Switch item code</param>
        /// <returns>Switch item data with specified switch item code</returns>
        public static SwitchData ItemData(Int32 itemCode)
        {
            SwitchItem item = Item(itemCode);
            // A registered switch that was never given on the command line may have null Data.
            // Callers treat null as "not defined".
            if (item != null)
            {
                return item.Data;
            }
            return null;
        }

        /// <summary>
        /// Adds switch item into switch manager
        /// </summary>
        /// <param name="item">Switch item for adding in switch manager</param>
        /// <returns>True if the switch item was successfully added else false</returns>
        public static Boolean AddSwitch(SwitchItem item)
        {
            // A repeated code is reported by returning false. A repeated name is an error and
            // throws.
            if (items.ContainsKey(item.Code))
            {
                return false;
            }

            if ((switchNames.ContainsKey(item.NameFull) == true) ||
                (switchNames.ContainsKey(item.NameShort) == true))
            {
                throw new ArgumentException(string.Format(CliStrings.DoubleSwitchDefinition, item.NameFull, item.NameShort));
            }

            items.Add(item.Code, item);
            return true;
        }

        /// <summary>
        /// Adds switch group into switch manager
        /// </summary>
        /// <param name="group">Switch group for adding in switch manager</param>
        /// <returns>True if the switch group was successfully added else false</returns>
        public static Boolean AddGroup(SwitchGroup group)
        {
            // A repeated group code returns false, and the first registered group is kept.
            if (groups.ContainsKey(group.Code))
            {
                return false;
            }

            groups.Add(group.Code, group);

            return true;
        }

        /// <summary>
        /// Adds switch group for check into switch manager
        /// </summary>
        /// <param name="groupCode">Switch group code</param>
        /// <returns>True if the switch group was successfully added else false</returns>
        public static Boolean AddCheckGroup(Int32 groupCode)
        {
            // An unknown group code returns false here instead of throwing, because Group returns
            // null for a missing key.
            SwitchGroup group = Group(groupCode);
            if (group == null)
            {
                return false;
            }
            // Duplicates are not filtered. Adding the same group twice makes it match twice, which
            // CheckGroups reports as more than one match.
            checkGroups.Add(group);
            return true;
        }

        /// <summary>
        /// Performs check of command line and returns group of switch which matched to parsed command line switches
        /// </summary>
        /// <returns>Group of switch which matched to parsed command line switches</returns>
        public static SwitchGroup CheckGroups()
        {
            ArrayList matchedGroups = new ArrayList();
            foreach (SwitchGroup group in checkGroups)
            {
                SortedList thisSwitchesRequiered = new SortedList();
                // The list filled by AllowSwitches holds the switch codes this group accepts.
                if (group.AllowSwitches(ref thisSwitchesRequiered))
                {
                    Boolean match = true;
                    foreach (SwitchItem item in items.Values)
                    {
                        // A non-null Data marks a switch that the command line supplied. Every
                        // supplied switch must be accepted by the group, but an accepted switch
                        // need not be present.
                        if (item.Data != null)
                        {
                            if (thisSwitchesRequiered.ContainsKey(item.Code) == false)
                            {
                                match = false;
                                break;
                            }
                        }
                    }
                    if (match == true)
                    {
                        matchedGroups.Add(group);
                    }
                }
            }

            //If no group matches or more than 
            //one group matches an ApplicationException is thrown.
            if (matchedGroups.Count != 1)
            {
                if (matchedGroups.Count < 1)
                {
                    throw new ApplicationException(CliStrings.NotEnoughParametersOrMore);
                }
                else if (matchedGroups.Count > 1)
                {
                    throw new ApplicationException(CliStrings.NotEnoughParameters);
                }
            }

            //Return first group in the list.
            return matchedGroups[0] as SwitchGroup;
        }

        /// <summary>
        /// Parse command line arguments to get switches
        /// </summary>
        /// <param name="args">Command line arguments to parse for switches</param>
        public static void ParseCommandLine(String[] args)
        {
            // An empty args array parses nothing and throws nothing. The later group check then
            // sees no switch data.
            foreach (String rawArgument in args)
            {
                // Every argument must begin with "/". A bare value such as "file.sql" is rejected,
                // so a switch's value has to travel in the same argument after the colon.
                if (!rawArgument.StartsWith("/"))
                {
                    throw new ArgumentException(string.Format(CliStrings.UnknownFormatFound, rawArgument));
                }

                // Only the first colon splits name from value. Later colons stay in the value, so
                // "/p:C:\x" gives the name "p" and a separator at index 2.
                Int32 separatorPosition = rawArgument.IndexOf(":");
                String switchName;
                if (separatorPosition == -1)
                {
                    // With no colon the whole text after "/" is the name, and the separator is
                    // moved to the last index. For "/help" that is index 4, so Parse sees an empty
                    // remainder.
                    switchName = rawArgument.Substring(1);
                    separatorPosition = rawArgument.Length - 1;
                }
                else
                {
                    switchName = rawArgument.Substring(1, separatorPosition - 1);
                }

                // The first item whose IsEquals accepts the name takes the argument, so items are
                // tried in code order.
                Boolean formatFound = false;
                foreach (SwitchItem item in items.Values)
                {
                    if (item.IsEquals(switchName))
                    {
                        // A switch given twice is an error. The Parsed flags live in static state,
                        // so calling ParseCommandLine a second time with the same switch also
                        // throws.
                        if (item.Parsed)
                        {
                            throw new ArgumentException(string.Format(CliStrings.ParseDoubleSwitchDefinition, rawArgument));
                        }

                        // Parse runs before Parsed is set, so an exception from Parse leaves the
                        // item unmarked.
                        item.Parse(rawArgument, separatorPosition);
                        formatFound = true;
                        item.Parsed = true;
                        break;
                    }
                }

                if (!formatFound)
                {
                    throw new ArgumentException(string.Format(CliStrings.UnknownSwitchFound, rawArgument));
                }
            }
        }

        /// <summary>
        /// Returns string representation of all switch groups
        /// </summary>
        /// <returns>String representation of all switch groups</returns>
        public static string HelpString()
        {
            StringBuilder sb = new StringBuilder();

            // The groups are keyed by code in a SortedList, so the help text lists them in
            // ascending code order, not in the order they were added.
            foreach (SwitchGroup group in groups.Values)
            {
                sb.Append(group.HelpString());
                sb.Append(Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns switch argument with defined switch code and default value. After method return, the defined variable 
        /// indicates whether the switch is presented on the command line or not. The parameter defaultValue String you 
        /// specify is returned if the switch is not presented.
        /// </summary>
        /// <param name="switchCode">Switch code</param>
        /// <param name="defaultValue">Default value</param>
        /// <param name="defined">Switch exists on command line</param>
        /// <returns>Switch argument</returns>
        public static string GetSwitchArgument(int switchCode, string defaultValue, out Boolean defined)
        {
            SwitchData item = ItemData(switchCode);
            // Presence is taken from the switch data alone. A switch that was never supplied
            // returns defaultValue, which may be null.
            defined = (item != null);

            if (defined == false)
            {
                return defaultValue;
            }
            else
            {
                return item.Argument;
            }
        }

        /// <summary>
        /// Returns switch list argument with defined switch code. After method return, the defined 
        /// variable indicates whether the switch is presented on the command line or not.
        /// </summary>
        /// <param name="switchCode">Switch code</param>
        /// <param name="defined">Switch exists on command line</param>
        /// <returns>Switch list argument</returns>
        public static List<string> GetSwitchArgumentList(int switchCode, out bool defined)
        {
            SwitchData item = ItemData(switchCode);
            defined = (item != null);

            if (defined == false)
            {
                // An empty list is returned, never null, so callers can iterate without a check.
                return new List<string>();
            }
            else
            {
                // This is a new list, so changes the caller makes do not reach the stored
                // arguments.
                return new List<string>(item.Arguments);
            }
        }
    }
}

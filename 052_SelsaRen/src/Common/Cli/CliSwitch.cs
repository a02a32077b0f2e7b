using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;

using SelsaRen.Common.Misc;
using SelsaRen.Common.Properties;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// A command line switch
    /// </summary>
    public abstract class CliSwitch
    {
        /// <summary>
        /// The default name of the argument
        /// </summary>
        public const string DEFAULT_ARGUMENT_NAME = "arg";

        /// <summary>
        /// The default console width.
        /// </summary>
        private const int DEFAULT_CONSOLE_WIDTH = 80;

        /// <summary>
        /// The maximum value for console width.
        /// </summary>
        private const int MAX_CONSOLE_WIDTH = 32767;

        /// <summary>
        /// The minimum value for console width. It should be more than
        /// 1. three minimum characters to print the argument name
        /// 2. three minimum characters to print the separator
        /// 3. ten minimum characters to print the description
        /// </summary>
        private const int MIN_CONSOLE_WIDTH = 40;

        /// <summary>
        /// The minimum length for the separator is three: two spaces and a colon
        /// between them.
        /// </summary>
        private const int MIN_SEPARATOR_LENGTH = 3;

        /// <summary>
        /// The minimum length to print the description of the switch. It should
        /// be enough to print at least two words per line.
        /// </summary>
        private const int MIND_DESCRIPTION_LENGTH = 10;

        /// <summary>
        /// The separator for the argument name and switch name.
        /// </summary>
        private const char ARGUMENT_SEPARATOR = ':';

        /// <summary>
        /// The width of the Console. Lazy loading from the ConsoleWidth.
        /// </summary>
        private static int? s_consoleWidth;

        /// <summary>
        /// Normally, the name should be set from the switch; it should be here
        /// to have a default name if one is not set.
        /// </summary>
        protected readonly string m_shortName = string.Empty;

        /// <summary>
        /// If there is a property info but no instance, use static members to
        /// set the switch property info.
        /// </summary>
        private readonly object r_affectedInstance = null;

        /// <summary>
        /// The description of the switch
        /// </summary>
        protected readonly string r_description = string.Empty;

        /// <summary>
        /// The full name of the switch
        /// </summary>
        protected readonly string r_fullName = string.Empty;

        /// <summary>
        /// The property info of the switch, if the switch is attributed.
        /// </summary>
        private readonly PropertyInfo r_propertyInfo = null;

        /// <summary>
        /// All the incompatible switches with this one
        /// </summary>
        private Dictionary<string, CliSwitch> m_incompatibleSwitches = null;

        /// <summary>
        /// All the required switches with this one
        /// </summary>
        private Dictionary<string, CliSwitch> m_requiredSwitches = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="CliSwitch"/> class.
        /// </summary>
        /// <param name="propertyInfo">
        /// The property info of the property to be set in the <paramref name="affectedInstance"/>.
        /// </param>
        /// <param name="affectedInstance">
        /// The instance, whose properties will be filled with the input
        /// switches.
        /// </param>
        internal CliSwitch(CliSwitchAttribute csa, PropertyInfo propertyInfo, object affectedInstance)
        {
            m_shortName = csa.ShortName;
            r_fullName = csa.FullName;
            Category = csa.Category;
            ArgName = csa.ArgumentName;

            // get description
            r_propertyInfo = propertyInfo;
            // The instance may be null. In that case SetValue records the value on the switch
            // only.
            r_affectedInstance = affectedInstance;
            // A missing description attribute leaves the description empty rather than failing.
            CliDescriptionAttribute cda = (CliDescriptionAttribute)Attribute.GetCustomAttribute(propertyInfo, typeof(CliDescriptionAttribute));
            // check the attribute
            if (cda != null)
            {
                r_description = cda.Description;
            }
            // there is no description attribute
            else
            {
                // just keep the message
                r_description = string.Empty;
            }

            // get output order
            CliOutputOrderAttribute outputOrderAttribute = (CliOutputOrderAttribute)Attribute.GetCustomAttribute(propertyInfo, typeof(CliOutputOrderAttribute));
            // check the attribute
            if (outputOrderAttribute != null)
            {
                // Switches without this attribute keep int.MaxValue, so they sort after every
                // ordered switch.
                OutputOrder = outputOrderAttribute.OutputOrder;
            }

            // get the hidden attribute
            CliHiddenAttribute hiddenAttribute = (CliHiddenAttribute)Attribute.GetCustomAttribute(propertyInfo, typeof(CliHiddenAttribute));
            // check the attribute
            if (hiddenAttribute != null)
            {
                Hidden = hiddenAttribute.Hidden;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CliSwitch"/> class.
        /// </summary>
        /// <param name="shortName">
        /// The short name of the switch.
        /// </param>
        /// <param name="fullName">
        /// The full name of the switch.
        /// </param>
        protected CliSwitch(string shortName, string fullName, string description)
        {
            m_shortName = shortName;
            r_fullName = fullName;
            r_description = description;
            // AppliedName is set only by this constructor. Switches built from attributes start
            // with an empty AppliedName.
            AppliedName = string.Format("/{0} (/{1})", m_shortName, r_fullName);
        }

        /// <summary>
        /// Gets a value indicating whether this instance allow empty values.
        /// </summary>
        public virtual bool AllowEmptyValues => false;

        /// <summary>
        /// Gets or sets the width of the console.
        /// </summary>
        /// <value>The width of the console.</value>
        /// <exception cref="CliException">The value is less than <see cref="MIN_CONSOLE_WIDTH"/> or
        /// greater than <see cref="MAX_CONSOLE_WIDTH"/>.</exception>
		public static int ConsoleWidth
        {
            get
            {
                // The width is read once and cached. Later calls never query the console again,
                // even after a failure.
                if (!s_consoleWidth.HasValue)
                {
                    try
                    {
                        // Console.BufferWidth throws when there is no console or output is
                        // redirected (Mono answers 0 instead). The fallback of 80 columns keeps
                        // help output working, and the error is only logged.
                        s_consoleWidth = System.Console.BufferWidth;
                        if (s_consoleWidth == 0)
                            s_consoleWidth = DEFAULT_CONSOLE_WIDTH;
                    }
                    catch (Exception ex)
                    {
                        s_consoleWidth = DEFAULT_CONSOLE_WIDTH;
                        Logging.Logger.Exception(ex);
                    }
                }
                return s_consoleWidth.Value;
            }
            internal set
            {
                // Allowed range is 40 to 32767. 40 leaves room for a name, the separator and a
                // readable description, as the constant's comment explains. Out-of-range values
                // throw with error code 8, and the cached width is left unchanged.
                if (value < MIN_CONSOLE_WIDTH || value > MAX_CONSOLE_WIDTH)
                {
                    string message = string.Format(CliStrings.ValueOutOfRange, MIN_CONSOLE_WIDTH, MAX_CONSOLE_WIDTH);
                    throw new CliException(ErrorCodes.ValueOutOfRange, message);
                }
                s_consoleWidth = value;
            }
        }

        /// <summary>
        /// Gets the description of the switch
        /// </summary>
        public string Description
        {
            get { return r_description; }
        }

        /// <summary>
        /// Gets the display name of the switch
        /// </summary>
        public string DisplayName
        {
            // Recomputed on every call. It is the form used in the incompatible and missing-switch
            // error messages.
            get { return string.Format("/{0} (/{1})", m_shortName, r_fullName); }
        }

        /// <summary>
        /// Gets the full name of the switch
        /// </summary>
        public string FullName
        {
            get { return r_fullName; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has arguments.
        /// </summary>
        /// <value><c>true</c> if this instance has arguments; otherwise, <c>false</c>.</value>
        public virtual bool HasArguments
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is hidden.
        /// </summary>
        /// <value><c>true</c> if the switch is hidden in the command line help; otherwise, <c>false</c>.</value>
        public bool Hidden { get; set; } = false;

        /// <summary>
        /// Gets a collection of switches containing all the incompatible
        /// switches with this one.
        /// </summary>
        private Dictionary<string, CliSwitch> IncompatibleSwitches
        {
            get
            {
                if (m_incompatibleSwitches == null)
                {
                    // Created on first use. A null field means nothing was ever added, and
                    // CheckIncompatibleSwitches relies on that to return early without allocating.
                    m_incompatibleSwitches = new Dictionary<string, CliSwitch>(StringComparer.OrdinalIgnoreCase);
                }
                return m_incompatibleSwitches;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is applied.
        /// </summary>
        /// <value><c>true</c> if this instance is applied; otherwise, <c>false</c>.</value>
        public bool IsApplied { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance has multiple values.
        /// </summary>
        /// <value><c>true</c> if this instance has multiple value; otherwise, <c>false</c>.</value>
        public virtual bool IsMultipleValue
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a collection of switches containing all the required switches
        /// with this one.
        /// </summary>
        private Dictionary<string, CliSwitch> RequiredSwitches
        {
            get
            {
                if (m_requiredSwitches == null)
                {
                    // Created on first use. A null field means no requirements, and
                    // CheckRequiredSwitches returns early on it.
                    m_requiredSwitches = new Dictionary<string, CliSwitch>(StringComparer.OrdinalIgnoreCase);
                }
                return m_requiredSwitches;
            }
        }

        /// <summary>
        /// Gets the short name of the switch
        /// </summary>
        public string ShortName
        {
            get { return m_shortName; }
        }

        /// <summary>
        /// Gets the value of the switch and its parsed arguments
        /// </summary>
        public abstract object Value { get; }

        /// <summary>
        /// Gets or sets the name of the argument as it is seen in the help
        /// message
        /// </summary>
        public string ArgName { get; set; } = DEFAULT_ARGUMENT_NAME;

        /// <summary>
        /// Gets or sets the applied name of the switch.
        /// </summary>
        /// <value>The applied name of the switch.</value>
        public string AppliedName { get; private set; } = string.Empty;

        /// <summary>
        /// Gets or sets the category of the switch
        /// </summary>
        public string Category { get; internal set; } = string.Empty;

        /// <summary>
        /// Gets or sets the order of the switch as it seen in output.
        /// The default value is <code>int.MaxValue</code>.
        /// </summary>
		internal int OutputOrder { get; set; } = int.MaxValue;

		public void AddIncompatibleSwitch(CliSwitch incompatible)
        {
            // A null switch, or one sharing this switch's short or full name, is rejected before
            // it is stored.
            CheckSwitch(incompatible);
            // Keyed by full name, ignoring case. Adding a second switch with the same full name
            // throws from Dictionary.Add.
            IncompatibleSwitches.Add(incompatible.FullName, incompatible);
        }

        public void AddRequiredSwitch(CliSwitch required)
        {
            CheckSwitch(required);
            // Keyed by full name, ignoring case. A duplicate full name throws from Dictionary.Add.
            RequiredSwitches.Add(required.FullName, required);
        }

        /// <summary>
        /// Checks if any of the switches that are added as incompatible, if all are checked
        /// </summary>
        /// <exception cref="CliException">
        /// Always if any of the incompatible switches is present.
        /// </exception>
        public void CheckIncompatibleSwitches()
        {
            // if no switch is in the incompatible list
            if (m_incompatibleSwitches == null)
            {
                // we done
                return;
            }

            // if this switch is not applied
            if (!IsApplied)
            {
                // we can proceed
                return;
            }

            // for each incompatible switch
            foreach (CliSwitch incompatibleSwitch in m_incompatibleSwitches.Values)
            {
                // if the incompatible switch is applied
                if (incompatibleSwitch.IsApplied)
                {
                    // we cannot proceed, these switches are not compatible
                    string message = string.Format(CliStrings.SwitchesCannotBeUsedTogether, DisplayName, incompatibleSwitch.DisplayName);
                    // Error code 4. The check runs only from a switch that is applied, and it
                    // stops at the first conflicting switch found.
                    throw new CliException(ErrorCodes.IncompatibleSwitches, message);
                }
            }
        }

        /// <summary>
        /// Checks if any of the switches that are added as required, if all are checked
        /// </summary>
        /// <exception cref="CliException">
        /// Always if any of the required switches is not present.
        /// </exception>
        public void CheckRequiredSwitches()
        {
            // if requirements are not defined
            // or if switch is not applied
            if (m_requiredSwitches == null || !IsApplied)
            {
                // we don't have to check anything
                return;
            }

            // for each required switch
            foreach (CliSwitch requiredSwitch in m_requiredSwitches.Values)
            {
                // if the required switch is not applied
                if (!requiredSwitch.IsApplied)
                {
                    // we cannot proceed
                    string message = string.Format(CliStrings.MissingADependentSwitch, DisplayName, requiredSwitch.DisplayName,
                        ProductInfo.Instance.ProductName);
                    // Error code 6. The requirement is one-way: only this switch demands the
                    // other, not the reverse.
                    throw new CliException(ErrorCodes.MissingADependentSwitch, message);
                }
            }
        }

        /// <summary>
        /// Gets the telemetry data containing all the relevant data a switch provides.
        /// </summary>
        public virtual Dictionary<string, string> GetTelemetryData()
        {
            // One entry keyed by the full name. Value must be non-null here, since ToString is
            // called on it.
            return new Dictionary<string, string>
            {
                {FullName, Value.ToString()},
            };
        }

        /// <summary>
        /// Checks whether the switch is matching the <paramref name="nameToCheck"/>
        /// </summary>
        /// <param name="nameToCheck">The name to check</param>
        /// <returns>
        /// True if the switch name matches the <paramref name="nameToCheck"/>;
        /// otherwise False.
        /// </returns>
        public bool HasNameAs(string nameToCheck)
        {
            // At most one leading slash is dropped, so "//x" is compared as "/x". nameToCheck must
            // not be null.
            if (nameToCheck.StartsWith("/"))
            {
                nameToCheck = nameToCheck.Substring(1);
            }
            // Matches either name, ignoring case.
            return string.Compare(m_shortName, nameToCheck, true) == 0 ||
                   string.Compare(r_fullName, nameToCheck, true) == 0;
        }

        /// <summary>
        /// Gets the help message.
        /// </summary>
        /// <param name="argumentNameLength">Length of the argument name.</param>
        public string[] HelpMessage(int argumentNameLength, bool isConsole = true)
        {
            return GetHelpMessage(argumentNameLength, isConsole);
        }

		public virtual void ParsedOptionToString(TextWriter writer)
		{
			// Writes "FullName: Value" on one line. Value is formatted by the writer.
			writer.WriteLine("{0}: {1}", FullName, Value);
		}

		#region Template Methods

		/// <summary>
		/// Gets the help messages for arguments.
		/// </summary>
		/// <returns>The placeholder for the descriptions of the switch's arguments.</returns>
		protected virtual string[] GetHelpForArguments()
        {
            // By default there is no per-argument help, so only the description lines are
            // produced.
            return new string[0];
        }

        #endregion Template Methods

        /// <summary>
        /// Gets the help message.
        /// </summary>
        /// <param name="maxArgumentLength">The maximum argument name length.</param>
        /// <param name="isConsole">True if the message is for console, otherwise False for the application.</param>
        /// <returns>Array of the lines containing help message.</returns>
		protected string[] GetHelpMessage(int maxArgumentLength, bool isConsole)
        {
            StringBuilder sb = new StringBuilder();
            BuildArgumentName(sb);
            StringCollection descriptionLines = new StringCollection();
            // Width left for description text. It is the console width minus the padded argument
            // column, the three-character separator and one trailing blank column. For example, 80
            // - 30 - 3 - 1 = 46.
            int descriptionLimitedLength = ConsoleWidth - maxArgumentLength - MIN_SEPARATOR_LENGTH - 1 /* we need this last space to be empty for better readability */;
            bool isLineLengthExceed = false;
            // if description is more than minimum length for a description
            if (descriptionLimitedLength < MIND_DESCRIPTION_LENGTH)
            {
                // When fewer than ten columns would remain, the description leaves the argument
                // column. It then wraps to the full width minus two, and is printed unindented on
                // the lines after the name. For example, width 40 with an argument column of 35
                // gives 1, so 38 is used.
                isLineLengthExceed = true;
                // just give all we have
                descriptionLimitedLength = ConsoleWidth - 2 /*keeping the console border*/;
            }
            // split the text only for console
            if (isConsole)
            {
                SplitTextToLines(descriptionLines, r_description, descriptionLimitedLength);
            }

            // Builds a format such as "{0, -30} {1} {2}". The argument text is left-aligned and
            // padded to the widest argument, so every separator and description lines up in one
            // column.
            string descriptionFormat = string.Format("{{0, -{0}}} {{1}} {{2}}", maxArgumentLength);
            StringCollection helpMessage = new StringCollection();
            int beginIdx = 0;

            // The first line carries the name and separator only when there is no description
            // text, or when the description cannot fit beside the name. This includes the
            // non-console case, where the description is never split.
            if (descriptionLines.Count == 0 | isLineLengthExceed)
            {
                // The description slot is blank here. The wrapped lines, if any, follow on their
                // own lines.
                helpMessage.Add(string.Format(descriptionFormat, sb, ARGUMENT_SEPARATOR, string.Empty));
            }
            else
            {
                helpMessage.Add(string.Format(descriptionFormat, sb, ARGUMENT_SEPARATOR, descriptionLines[0]));
                beginIdx++;
            }
            for (int i = beginIdx; i < descriptionLines.Count; i++)
            {
                if (isLineLengthExceed)
                {
                    // Wrapped lines are printed unindented because the name column leaves too
                    // little room.
                    helpMessage.Add(string.Format(@"{0}", descriptionLines[i]));
                }
                else
                {
                    // Continuation lines fill the name and separator slots with spaces, so the
                    // text stays under the description column.
                    helpMessage.Add(string.Format(descriptionFormat, ' ', ' ', descriptionLines[i]));
                }
            }

            // Argument help lines are split to the same width as the description. This happens
            // whether or not the output is for the console.
            foreach (string description in GetHelpForArguments())
            {
                // The same collection is reused, so it is cleared before each argument's text is
                // split.
                descriptionLines.Clear();
                SplitTextToLines(descriptionLines, description, descriptionLimitedLength);
                foreach (string descriptionLine in descriptionLines)
                {
                    if (isLineLengthExceed)
                    {
                        helpMessage.Add(descriptionLine);
                    }
                    else
                    {
                        helpMessage.Add(string.Format(descriptionFormat, ' ', ' ', descriptionLine));
                    }
                }
            }

            // Copies the collected lines into a fresh array for the caller.
            string[] result = new string[helpMessage.Count];
            helpMessage.CopyTo(result, 0);
            return result;
        }

        /// <summary>
        /// Splits the text to lines.
        /// </summary>
        /// <param name="lines">The lines.</param>
        /// <param name="text">The text.</param>
        /// <param name="lineWidth">Width of the line.</param>
		protected static void SplitTextToLines(StringCollection lines, string text, int lineWidth)
        {
            const char SEPARATOR = ' ';
            // An empty text splits into one empty word. The line then stays empty, so no lines are
            // added.
            string[] words = text.Split(new char[] { SEPARATOR });
            StringBuilder line = new StringBuilder();
            foreach (string word in words)
            {
                // The current line is flushed when the next word plus one space would pass the
                // width. The space is counted even for a line's first word. For example, with
                // width 10, a line "abc def" (7) and the word "ghij" give 7 + 4 + 1 = 12, so "abc
                // def" is emitted first.
                if (line.Length > lineWidth || line.Length + word.Length + 1 > lineWidth)
                {
                    lines.Add(line.ToString());
                    line.Length = 0; // empty the line
                }
                if (line.Length > 0)
                {
                    line.Append(SEPARATOR);
                }
                string try_this = word;
                // A word longer than the width is cut into width-sized pieces, each emitted as its
                // own line. Only the remainder joins the current line. For example, with width 10,
                // a 23-character word gives two lines of 10 and a remainder of 3.
                while (try_this.Length > lineWidth)
                {
                    lines.Add(try_this.Substring(0, lineWidth));
                    try_this = try_this.Substring(lineWidth);
                }
                line.Append(try_this);
            }
            // Emits the last partial line. This is skipped when nothing is left over.
            if (line.Length > 0)
            {
                lines.Add(line.ToString());
            }
        }

        /// <summary>
        /// Gets the formatted length of the argument.
        /// </summary>
		internal int ArgumentWidth()
        {
            // Builds the same text as the help line, for example " /d:arg [ /db ]".
            StringBuilder sb = new StringBuilder();
            BuildArgumentName(sb);
            // Adds the three separator characters. The example " /d:arg [ /db ]" has 15
            // characters, so the result is 18.
            return sb.Length + MIN_SEPARATOR_LENGTH;
        }

        /// <summary>
        /// Sets the name of the applied.
        /// </summary>
        /// <param name="name">The name.</param>
        internal void SetAppliedName(string name)
        {
            if (AppliedName.Length != 0)
            {
                AppliedName = name;
            }
        }

        internal void SetValue(string text)
        {
            // The subclass parses the text first, so Value holds the parsed result before it is
            // copied to the bound property. If parsing throws, IsApplied stays false and nothing
            // is written.
            OnSetValue(text);
            IsApplied = true;
            if (r_affectedInstance != null)
            {
                // The value is written only when an instance was bound. DeclaredOnly limits the
                // lookup to the type that declares the bound property, so a property inherited
                // from a base class is found on that base class.
                r_propertyInfo.DeclaringType.InvokeMember(
                    r_propertyInfo.Name,
                    BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty,
                    null,
                    r_affectedInstance,
                    new object[] { Value });
            }
        }

        /// <summary>
        /// Called when switch arguments are set.
        /// </summary>
        /// <param name="text">The text of the switch.</param>
        protected abstract void OnSetValue(string text);

        /// <summary>
        /// Builds the name of the argument.
        /// </summary>
        private void BuildArgumentName(StringBuilder sb)
        {
            // append the short name
            sb.AppendFormat(" /{0}", m_shortName);
            // append the arguments if any
            if (HasArguments)
            {
                // append the name of the argument
                sb.AppendFormat("{0}{1}", ARGUMENT_SEPARATOR, this.ArgName);
            }
            // append the full name
            sb.AppendFormat(" [ /{0} ]", r_fullName);
        }

        /// <summary>
        /// Checks if the switch is a null reference and throws an exception if needed
        /// </summary>
        /// <param name="sw">the switch to check</param>
        /// <exception cref="ArgumentNullException">
        /// Always if the switch is a null reference.
        /// </exception>
        private void CheckSwitch(CliSwitch sw)
        {
            // if switch is null
            if (sw == null)
            {
                // we cannot proceed
                throw new ArgumentNullException();
            }
            // if this switch and the given switch are the same
            if (string.Compare(ShortName, sw.ShortName, StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(FullName, sw.FullName, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // we cannot proceed, they can not be incompatible
                throw new ArgumentNullException();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// A ConsoleArgument represents an argument given from the user to the program (a command-line argument).
    /// </summary>
    public abstract class CliSwitch
    {
        #region --- Constructors

        /// <summary>
        /// Creates an Argument based on the given <see cref="PropertyInfo"/> that represents the property in
        /// <paramref name="affectedInstance"/> that reflect the argument given to the program.
        /// </summary>
        /// <param name="csa">Specifies the first (the short name) and the second (the long name) name of the argument.</param>
        /// <param name="propertyInfo">The metadata about the target stronly-typed field.</param>
        /// <param name="affectedInstance">The target stronly-typed field that this argument will affect.</param>
        internal CliSwitch(CliSwitchAttribute csa,
            PropertyInfo propertyInfo, object affectedInstance)
        {
            // Retrieve all metadata about the specified arguments
            m_shortName = csa.ShortName;
            r_fullName = csa.FullName;
            m_category = csa.Category;
            ArgName = csa.ArgumentName;
            r_propertyInfo = propertyInfo;
            r_affectedInstance = affectedInstance;
			
            // Retrieve the property's description
            CliDescriptionAttribute da = (CliDescriptionAttribute) Attribute.GetCustomAttribute(
                    propertyInfo, typeof (CliDescriptionAttribute));
            // A missing description attribute gives an empty description, which produces a help
            // row with no text.
            if (da != null)
                r_description = da.Description;
            else
                r_description = string.Empty;

            CliOutputOrderAttribute oa = (CliOutputOrderAttribute)Attribute.GetCustomAttribute(
                    propertyInfo, typeof(CliOutputOrderAttribute));
            // Without the attribute, the order stays int.MaxValue, so unordered switches come
            // after every explicitly ordered one.
            if (oa != null)
                m_outputOrder = oa.OutputOrder;

            CliHiddenAttribute ha = (CliHiddenAttribute)Attribute.GetCustomAttribute(
                    propertyInfo, typeof(CliHiddenAttribute));
            if (ha != null)
                m_hidden = ha.Hidden;
        }

        /// <summary>
        /// Initializes name and description of a CliSwitch
        /// </summary>
        /// <param name="shortName">ShortName</param>
        /// <param name="fullName">FullName</param>
        /// <param name="description">Description</param>
        protected CliSwitch(string shortName, string fullName, string description)
        {
            m_shortName = shortName;
            r_fullName = fullName;
            r_description = description;

            // Create and assign an arguments representation.
            m_appliedName = string.Format("/{0} (/{1})", m_shortName, r_fullName);
        }

        #endregion

        #region --- Static Properties

        /// <summary>
        /// The console width in characters.
        /// </summary>
        public static int ConsoleWidth
        {
            get
            {
                // No need to lock here
                if (!s_consoleWidth.HasValue)
                {
                    try
                    {
                        s_consoleWidth = System.Console.BufferWidth;
                    }
                    catch (Exception ex)
                    {
                        // When the console buffer width cannot be read, for example when no
                        // console is attached, 80 is cached and the failure is logged instead of
                        // thrown.
                        s_consoleWidth = DEFAULT_CONSOLE_WIDTH;
                        Logger.Exception(ex);
                    }
                }

                return s_consoleWidth.Value;
            }
            internal set
            {
                // Only widths from 40 to 32767 are accepted. Anything else throws and leaves the
                // cached width unchanged.
                if (value < MIN_CONSOLE_WIDTH || value > MAX_CONSOLE_WIDTH)
                {
                    string msg = string.Format(Properties.CliStrings.ValueOutOfRange, MIN_CONSOLE_WIDTH, MAX_CONSOLE_WIDTH);
                    throw new CliException(CliError.ValueOutOfRange, msg);
                }
                s_consoleWidth = value;
            }
        }

        #endregion

        #region --- Properties

        /// <summary>
        /// Gets a <em>value</em> indicating whether the switch can be string empty (ex: /switch: ).
        /// </summary>
        /// <remarks>
        /// This property is provided for derived types.  Overload this
        /// property if more descriptive a field name is needed.
        /// </remarks>
        public virtual bool AllowEmptyValues
        {
            // Derived types return true to accept a switch given with nothing after the separator.
            get { return false; }
        }

        public string AppliedName
        {
            get { return m_appliedName; }
        }

        /// <summary>
        /// Gets the name of the argument used for the <see cref="Description"/>.
        /// </summary>
        /// <remarks>
        /// This field is provided for derived type such as the built-in
        /// <see cref="StringSwitch"/> to utilize.  Overload this property if
        /// more descriptive a field name is needed.
        /// </remarks>
        public string ArgName
        {
            get { return m_argName; }
            set { m_argName = value; }
        }

        public string Category
        {
            get { return m_category; }
            internal set { m_category = value; }
        }

        public string Description
        {
            get { return r_description; }
        }

        public string DisplayName
        {
            get { return string.Format("/{0} (/{1})", m_shortName, r_fullName); }
        }

        public string FullName
        {
            get { return r_fullName; }
        }

        /// <summary>
        /// Gets a <em>value</em> indicating whether the switch requires arguments
        /// (ex: /switch:arg <c>ArgName</c>).
        /// </summary>
        public virtual bool HasArguments
        {
            // When this is false, the help name omits the ":ArgName" part.
            get { return true; }
        }

        public bool Hidden
        {
            get { return m_hidden; }
            set { m_hidden = value; }
        }

        public bool IsApplied
        {
            get { return m_isApplied; }
        }

        public virtual bool IsMultipleValue
        {
            get { return false; }
        }

        public string ShortName
        {
            get { return m_shortName; }
        }

        /// <summary>
        /// Gets or sets the order in which the switch is output.
        /// </summary>
        internal int OutputOrder
        {
            get { return m_outputOrder; }
            set { m_outputOrder = value; }
        }

        /// <summary>
        /// Gets a list of arguments that make this argument incompatible.
        /// </summary>
        private Dictionary<string, CliSwitch> IncompatibleSwitches
        {
            get
            {
                if (m_incompatibleSwitches == null)
                {
                    m_incompatibleSwitches = new Dictionary<string, CliSwitch>(StringComparer.OrdinalIgnoreCase);
                }

                return m_incompatibleSwitches;
            }
        }

        /// <summary>
        /// Gets a list of arguments that are required for this argument.
        /// </summary>
        private Dictionary<string, CliSwitch> RequiredSwitches
        {
            get
            {
                if (m_requiredSwitches == null)
                {
                    m_requiredSwitches = new Dictionary<string, CliSwitch>(StringComparer.OrdinalIgnoreCase);
                }

                return m_requiredSwitches;
            }
        }

        #endregion

        #region --- Methods

        public void AddIncompatibleSwitch(CliSwitch incompatible)
        {
            CheckSwitch(incompatible);
            // Keys are full names compared case-insensitively, so adding a second switch with the
            // same full name throws from Dictionary.Add.
            IncompatibleSwitches.Add(incompatible.FullName, incompatible);
        }

        public void AddRequiredSwitch(CliSwitch required)
        {
            CheckSwitch(required);
            RequiredSwitches.Add(required.FullName, required);
        }

        /// <summary>
        /// Validate the given argument against all of the known incompatible switches.
        /// </summary>
        /// <remarks>
        /// Has to be executed after all the arguments have been checked.
        /// </remarks>
        public void CheckIncompatibleSwitches()
        {
            // Both checks read the applied state of other switches, so they give correct answers
            // only after every command-line argument has been set.
            if (m_incompatibleSwitches == null)
            {
                return;
            }

            // If this parameter wasn't applied then don't do anything
            if (!IsApplied)
            {
                return;
            }

            // Walk thru the incompatible parameters and verify that
            // they were not specified as well.
            foreach (CliSwitch inkompatibleParameter 
                in m_incompatibleSwitches.Values)
            {
                if (inkompatibleParameter.m_isApplied)
                {
                    string msg = string.Format(Properties.CliStrings.SwitchesCannotBeUsedTogether, DisplayName, inkompatibleParameter.DisplayName);
                    throw new CliException(CliError.IncompatibleSwitchesError, msg);
                }
            }
        }

        /// <summary>
        /// Validate the given argument against all of the required switches.
        /// </summary>
        /// <remarks>
        /// Has to be executed after all the arguments have been checked.
        /// </remarks>
        public void CheckRequiredSwitches()
        {
            // don't do anything if this argument wasn't applied.
            if (m_requiredSwitches == null || !IsApplied)
            {
                return;
            }

            // Walk thru the required parameters and verify that
            // they were specified as well.
            foreach (CliSwitch requiredArgument 
                in m_requiredSwitches.Values)
            {
                // A required switch counts as present once its SetValue completed, whatever value
                // it received.
                if (!requiredArgument.m_isApplied)
                {
                    string msg = string.Format(Properties.CliStrings.MissingADependentSwitch, DisplayName, requiredArgument.DisplayName);
                    throw new CliException(CliError.MissingRequiredArgument, msg);
                }
            }
        }

        /// <summary>
        /// Determines whether the specified string is a valid name for the argument, long or short.
        /// </summary>
        /// <param name="nameToCheck">The name to validate.</param>
        /// <returns>Whether the name <c>nameToCheck</c> represents this argument.</returns>
        public bool HasNameAs(string nameToCheck)
        {
            // Exactly one leading '/' is removed, and both names are compared ignoring case.
            // nameToCheck must not be null.
            if (nameToCheck.StartsWith("/"))
                nameToCheck = nameToCheck.Substring(1);
            string shortName = ShortName;
            return string.Compare(shortName, nameToCheck, true) == 0
                || string.Compare(this.r_fullName, nameToCheck, true) == 0;
        }

        public string[] HelpMessage(int argumentNameLength)
        {
            return GetHelpMessage(argumentNameLength);
        }

        public virtual void ParsedOptionToString(TextWriter writer)
        {
            // Value is formatted with its default string form, so a null value prints as empty
            // after the colon.
            writer.WriteLine("{0}: {1}", FullName, Value);
        }

        /// <summary>
        /// Gets the value of the console argument assigned by the command line.
        /// </summary>
        /// <value>The argument value.</value>
        public abstract object Value
        {
            get;
        }

        #endregion

        #region --- Implementation

        /// <summary>
        /// Computes the minimum number of characters required to format the argument.
        /// </summary>
        /// <remarks>
        /// This function is for internal use only.
        /// </remarks>
        internal int ArgumentWidth()
        {
            StringBuilder sb = new StringBuilder();
            BuildArgumentName(sb);
            // 3 - A space between the argument and the descripition and its eqauls to ':'
            return sb.Length + 3;
        }

        internal void SetAppliedName(string name)
        {
            // Switches created from an attribute start with an empty applied name and keep it.
            // Only switches built with explicit names, whose applied name is preset, accept a
            // replacement.
            if (m_appliedName.Length != 0)
                m_appliedName = name;
        }

        /// <summary>
        /// Sets the value of this argument.  Called by the parser.
        /// </summary>
        /// <remarks>
        /// This function is for internal use only.
        /// </remarks>
        /// <param name="text">Specifies the text from the command-line that represents this argument.</param>
        internal void SetValue(string text)
        {
            // OnSetValue runs first, so if it throws, the switch stays not applied and the bound
            // property keeps its old value. Value is read only after it has been parsed.
            OnSetValue(text);
            m_isApplied = true;

            // A switch built without a bound instance only keeps its parsed value and copies it
            // nowhere.
            if (r_affectedInstance != null)
            {
                // DeclaredOnly limits the lookup to the type that declares the bound property,
                // so a property inherited from a base class is found on that base class.
                r_propertyInfo.DeclaringType.InvokeMember(r_propertyInfo.Name,
                    BindingFlags.SetProperty | BindingFlags.Public | BindingFlags.NonPublic
                    | BindingFlags.Instance | BindingFlags.DeclaredOnly,
                    null, r_affectedInstance, new object[] { Value });
            }
        }

        /// <summary>
        /// Splits a text into lines, each no wider than the specified width.
        /// </summary>
        /// <param name="lines">A collection.</param>
        /// <param name="text">The text to split.</param>
        /// <param name="lineWidth">The maximum width for a line.</param>
        protected static void SplitTextToLines(StringCollection lines, string text, int lineWidth)
        {
            // Empty text splits into a single empty word, so no line is produced. The caller
            // relies on this to get lines.Count == 0 for a switch with no description.
            string[] words = text.Split(' ');
            StringBuilder sb = new StringBuilder();

            foreach (string word in words)
            {
                // A word moves to a new line when appending it plus one separating space would
                // exceed the width. For example, with width 10, "alpha" followed by "bravo" gives
                // 5 + 5 + 1 = 11, so "bravo" starts a new line.
                if (sb.Length > lineWidth || sb.Length + word.Length + 1 > lineWidth)
                {
                    lines.Add(sb.ToString());
                    sb.Length = 0;
                }

                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }

                string theWord = word;
                // Words longer than a whole line are cut into full-width chunks, each added as its
                // own line. The remainder stays in the buffer. For example, with width 5,
                // "abcdefghij" emits "abcde" and keeps "fghij", which is not longer than 5.
                while (theWord.Length > lineWidth)
                {
                    lines.Add(theWord.Substring(0, lineWidth));
                    theWord = theWord.Substring(lineWidth);
                }

                sb.Append(theWord);
            }

            if (sb.Length > 0)
            {
                lines.Add(sb.ToString());
            }
        }

        #endregion

        #region --- Virtual Methods

        /// <summary>
        /// Specifies derived-types to assign the argument.
        /// </summary>
        /// <remarks>
        /// String values might be quoted with "'" or '"'.
        /// Also derived classes will throw CliExceptionArgumentValue exception.
        /// </remarks>
        /// <param name="text"><c>String</c> value to convert.</param>
        protected abstract void OnSetValue(string text);

        protected virtual string[] GetHelpForArguments()
        {
            return new string[0];
        }

        protected string[] GetHelpMessage(int maxArgumentLength)
        {
            StringBuilder sb = new StringBuilder();
            BuildArgumentName(sb);
            StringCollection lines = new StringCollection();
            // 1 - Console width can't be zero
            int lineWidth = ConsoleWidth - maxArgumentLength - 3 - 1;
            bool useAllWidth = false;

            // When the description column would be narrower than 10 characters, the description
            // moves below the name and spans the console width minus 2. For example, width 40 with
            // a 30-character argument column gives 6, so 38 is used instead.
            if (lineWidth < 10)
            {
                useAllWidth = true;
                lineWidth = ConsoleWidth - 2;
            }

            SplitTextToLines(lines, r_description, lineWidth);

            // The doubled braces escape the outer format, so a width of 20 yields "{0, -20} {1}
            // {2}". The name is left-aligned and padded, followed by ':' and the text.
            string tempLine = string.Format("{{0, -{0}}} {{1}} {{2}}", maxArgumentLength);
            StringCollection result = new StringCollection();
            int startLine = 0;

            // In full-width mode, the first row holds only the name and ':', and every description
            // line follows unindented.
            if ((lines.Count == 0) ||
                (useAllWidth))
            {
                result.Add(string.Format(tempLine, sb.ToString(), ':', string.Empty));
            }
            else
            {
                result.Add(string.Format(tempLine, sb.ToString(), ':', lines[0]));
                startLine++;
            }

            for (int cnt = startLine; cnt < lines.Count; cnt++)
            {
                if (useAllWidth)
                {
                    result.Add(string.Format("{0}", lines[cnt]));
                }
                else
                {
                    // Continuation lines pad blanks into the name and colon slots, so the text
                    // lines up under the first description line.
                    result.Add(string.Format(tempLine, ' ', ' ', lines[cnt]));
                }
            }

            string[] specificHelp = GetHelpForArguments();

            // Add specific help for argument
            foreach (string str in specificHelp)
            {
                lines.Clear();
                // Extra help from derived types wraps to the same width and indentation as the
                // description.
                SplitTextToLines(lines, str, lineWidth);

                foreach (string str2 in lines)
                {
                    if (useAllWidth)
                    {
                        result.Add(str2);
                    }
                    else
                    {
                        result.Add(string.Format(tempLine, ' ', ' ', str2));
                    }
                }
            }

            string[] help = new string[result.Count];
            result.CopyTo(help, 0);

            return help;
        }

        #endregion

        private void CheckSwitch(CliSwitch sw)
        {
            if (sw == null)
            {
                throw new ArgumentNullException();
            }

            // A switch cannot depend on or exclude itself, or any switch that shares its short or
            // full name ignoring case.
            if (string.Compare(this.ShortName, sw.ShortName, StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare(this.FullName, sw.FullName, StringComparison.OrdinalIgnoreCase) == 0)
            {
                throw new ArgumentNullException();
            }
        }

        private void BuildArgumentName(StringBuilder sb)
        {
            // For short name "o", ArgName "file" and full name "output", this builds " /o:file [
            // /output ]". The ":file" part appears only when HasArguments is true.
            sb.AppendFormat(" /{0}", m_shortName);

            if (HasArguments)
            {
                sb.AppendFormat("{0}{1}", ARGUMENT_SEPARATOR, ArgName);
            }

            sb.AppendFormat(" [ /{0} ]", r_fullName);
        }

        public const string DEFAULT_ARGUMENT_NAME = "arg";

        #region --- Private Fields

        private const char ARGUMENT_SEPARATOR = ':';
        private const int DEFAULT_CONSOLE_WIDTH = 80;
        private const int MAX_CONSOLE_WIDTH = 32767;
        /// <summary>
        /// Specifies the minimum console width that's supported.
        /// </summary>
        private const int MIN_CONSOLE_WIDTH = 40;
        /// <summary>
        /// Specifies the minimum number of characters required to separate the
        /// argument name from the argument description.
        /// </summary>
        private const int MIN_SEPARATOR_LENGTH = 3;
        private const int MIND_DESCRIPTION_LENGTH = 10;

        private static int? s_consoleWidth;

        private readonly object r_affectedInstance;
        protected readonly string m_shortName;
        private readonly PropertyInfo r_propertyInfo;
        protected readonly string r_description;
        protected readonly string r_fullName;

        private string m_appliedName = string.Empty;
        private string m_argName = DEFAULT_ARGUMENT_NAME;
        private string m_category = string.Empty;
        private bool m_hidden = false;
        private Dictionary<string, CliSwitch> m_incompatibleSwitches;
        private bool m_isApplied = false;
        /// <summary>
        /// int.MaxValue is the default order for switches that set no order.
        /// </summary>
        private int m_outputOrder = int.MaxValue;
        private Dictionary<string, CliSwitch> m_requiredSwitches;

        #endregion
    }
}

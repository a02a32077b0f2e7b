/*
 * Holds the switches a command-line tool accepts, looked up case-insensitively by short or full
 * name and grouped into categories that drive help and verbose output. The constructor builds the
 * shared switches and hands each to its category, which is created with a reference back to this
 * collection. Initialize applies every parsed argument through InitializeFromParsedArgs and, when
 * the argument-file switch was given, then applies the elements of that XML file the same way. For
 * output, DoSortedOutput groups the visible switches by category, sorts categories and switches by
 * OutputOrder, passes each group to a writer method and ends with the return-code table, whose
 * list is fixed entries plus whatever the GetReturnCodes event adds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Properties;

namespace SelsaRen.Common.Cli
{
    /// ------------------------------------------------------------------
    /// <summary>
    /// This class encapsulates all the information supported about the
    /// switches that a tool supports plus the ones that have been
    /// used to invoke it.
    /// </summary>
    /// ------------------------------------------------------------------
    public class CliSwitchCollection : ICollection
    {
        /// <summary>
        /// Keys of the two categories every collection creates in its constructor; being constants,
        /// they are already set when this static array is built.
        /// </summary>
        public static readonly string[] StandardCategories = new string[]
        {
            CATEGORY_ADDITIONAL,
            CATEGORY_PROFILING
        };
        /// <summary>
        /// Key of the catch-all category; when grouping output, a switch whose Category is not a
        /// registered key is shown under this one.
        /// </summary>
        protected const string CATEGORY_ADDITIONAL = "Additional";

        protected const string CATEGORY_PROFILING = "Profiling";
        /// <summary>
        /// Used as both short and full name, so "/console_mode" matches either lookup;
        /// IsConsoleSwitchSpecified also scans raw arguments for "/" plus this name.
        /// </summary>
        private const string CONSOLE_SWITCH_NAME = "console_mode";
        private const string PROFILING_SWITCH_NAME = "profiling";
        /// <summary>
        /// Uses the default string comparer, so category keys are matched case-sensitively, unlike
        /// the switch-name maps below.
        /// </summary>
        private readonly Dictionary<string, CliCategory> r_categories = new Dictionary<string, CliCategory>();
        private readonly CliCategory r_additionalCategory;
        /// <summary>
        /// Full-name map; its Values are what enumeration, CopyTo, Count and the output methods
        /// walk, so it holds each switch exactly once.
        /// </summary>
        private readonly Dictionary<string, CliSwitch> r_fullNameSwitches =
            new Dictionary<string, CliSwitch>(StringComparer.InvariantCultureIgnoreCase);
        protected readonly CliCategory r_profilingCategory;

        private readonly CliStringSwitch r_swArgFile;
        private readonly CliBooleanSwitch r_swForceOverwrite;
        private readonly CliBooleanSwitch r_swHelp;
        private readonly CliBooleanSwitch r_swIsConsole;
        private readonly CliBooleanSwitch r_swProfiling;
        private readonly CliBooleanSwitch r_swTest;
        private readonly CliBooleanSwitch r_swVerbose;

        /// <summary>
        /// Short-name map, kept in step with the full-name map by Add; the indexer checks it first.
        /// </summary>
        private readonly Dictionary<string, CliSwitch> r_shortNameSwitches =
            new Dictionary<string, CliSwitch>(StringComparer.InvariantCultureIgnoreCase);

        public CliSwitchCollection()
        {
            // Ordered at int.MaxValue so it sorts after every category added through the public
            // AddCategory, whose orders are small counts; Profiling also uses int.MaxValue, so the
            // comparer leaves the relative order of those two unfixed.
            r_additionalCategory = AddCategory(CATEGORY_ADDITIONAL, CliStrings.CategoryAdditional, int.MaxValue);

            //help SW
            r_swHelp = new CliBooleanSwitch("?", "help", CliStrings.SwitchHelp);
            // SwitchOrderComparer sorts on OutputOrder, so 0 puts help first among switches with
            // higher orders.
            r_swHelp.OutputOrder = 0;
            r_additionalCategory.Add(r_swHelp);

            //argfile
            r_swArgFile = new CliStringSwitch("af", "argfile", CliStrings.SwitchArgFileConsole, "filename");
            r_additionalCategory.Add(r_swArgFile);

            //force
            r_swForceOverwrite = new CliBooleanSwitch("f", "force", string.Format(CliStrings.SwitchForceOverwrite, "/out"));
            r_additionalCategory.Add(r_swForceOverwrite);

            // Output redirection switch; its full name is "out_to", so "/out" resolves through the
            // short-name map.
            OutputSwitch = new CliStringSwitch("out", "out_to", CliStrings.SwitchOutputRedirect);
            r_additionalCategory.Add(OutputSwitch);

            //test
            r_swTest = new CliBooleanSwitch("t", "test", CliStrings.SwitchTest);
            r_additionalCategory.Add(r_swTest);

            //verbose
            r_swVerbose = new CliBooleanSwitch("v", "verbose", CliStrings.SwitchVerbose);
            r_additionalCategory.Add(r_swVerbose);

            //profiling
            r_profilingCategory = AddCategory(CATEGORY_PROFILING, CliStrings.CategoryProfiling, int.MaxValue);

            // Hidden switches are skipped by DoSortedOutput, DoSortCategory and
            // ExtractCliSwitchesByCategory, so this one never shows in help or verbose output.
            r_swProfiling = new CliBooleanSwitch(PROFILING_SWITCH_NAME, PROFILING_SWITCH_NAME,
                "for profile EXE with CLI args");
            r_swProfiling.Hidden = true;
            r_profilingCategory.Add(r_swProfiling);

            // Hidden and given an empty description; Initialize does not count it as an argument,
            // so it may accompany the argument-file switch.
            r_swIsConsole = new CliBooleanSwitch(CONSOLE_SWITCH_NAME, CONSOLE_SWITCH_NAME, "");
            r_swIsConsole.Hidden = true;
            r_additionalCategory.Add(r_swIsConsole);

            IsSilentMode = new CliBooleanSwitch("slt", "silent", CliStrings.SwitchSilentMode);
            r_additionalCategory.Add(IsSilentMode);

            Beep = new CliBooleanSwitch("be", "beep", CliStrings.SwitchBeep);
            r_additionalCategory.Add(Beep);

            ReturnCodes = new CliBooleanSwitch("rc", "return_codes", CliStrings.SwitchReturnCodes);
            r_additionalCategory.Add(ReturnCodes);

            LogSwitch = new CliStringSwitch("log", "log_level", CliStrings.SetsLogLevel);
            r_additionalCategory.Add(LogSwitch);

            HelpToHtmlSwitch = new CliStringSwitch("hth", "help_to_html",
                CliStrings.FullPathToTheCLIHelpFileAlongWithHtmlExtension);
            r_additionalCategory.Add(HelpToHtmlSwitch);
        }

        /// <summary>
        /// Get the beep switch
        /// </summary>
        internal CliBooleanSwitch Beep { get; }

        /// ------------------------------------------
        /// <summary>
        /// get to know if the user has specified the '/f' switch
        /// </summary>
        /// ------------------------------------------
        public bool ForceOverwrite => (bool)r_swForceOverwrite.Value;

        internal CliStringSwitch HelpToHtmlSwitch { get; }

        /// ------------------------------------------
        /// <summary>
        /// get to know if we should parse the switches from a file
        /// </summary>
        /// ------------------------------------------
        public bool IsArgumentFile => r_swArgFile.IsApplied;

        /// ------------------------------------------
        /// <summary>
        /// if the user has specified th '/help' switch
        /// </summary>
        /// ------------------------------------------
        public bool IsHelpNeeded => (bool)r_swHelp.Value;

        /// <summary>
        /// Get the silent mode switch
        /// </summary>
        internal CliBooleanSwitch IsSilentMode { get; }

        /// ------------------------------------------
        /// <summary>
        /// searchs for a switch using its name
        /// </summary>
        /// ------------------------------------------
        public CliSwitch this[string switchName]
        {
            // Tries the short name before the full name, so if one switch's short name equals
            // another's full name, the short-name match wins; an unknown name yields null rather
            // than an exception.
            get
            {
                CliSwitch sw;
                //first try the short name
                if (r_shortNameSwitches.TryGetValue(switchName, out sw)) return sw;
                if (r_fullNameSwitches.TryGetValue(switchName, out sw)) return sw;
                return null;
            }
        }

        /// <summary>
        /// Get the log switch
        /// </summary>
        internal CliStringSwitch LogSwitch { get; }

        internal CliStringSwitch OutputSwitch { get; }

        /// <summary>
        /// Get the return code switch
        /// </summary>
        internal CliBooleanSwitch ReturnCodes { get; }

        /// ------------------------------------------
        /// <summary>
        /// get to know if the product is on test mode
        /// </summary>
        /// ------------------------------------------
        public bool Test => (bool)r_swTest.Value;

        /// ------------------------------------------
        /// <summary>
        /// get to know if the product is on verbose mode
        /// </summary>
        /// ------------------------------------------
        public bool Verbose => (bool)r_swVerbose.Value;

        /// <summary>
        /// Copies the switch objects, not name pairs, in the full-name map's enumeration order.
        /// </summary>
        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)r_fullNameSwitches.Values).CopyTo(array, index);
        }

        /// ------------------------------------------
        /// <summary>
        /// the switch count
        /// </summary>
        /// ------------------------------------------
        int ICollection.Count => r_fullNameSwitches.Count;

        /// <summary>
        /// Synchronisation properties simply defer to the full-name dictionary; the collection adds
        /// no locking of its own.
        /// </summary>
        bool ICollection.IsSynchronized => ((ICollection)r_fullNameSwitches).IsSynchronized;

        object ICollection.SyncRoot => r_fullNameSwitches;

        /// <summary>
        /// Enumerates switches from the full-name map; the foreach loops over this in
        /// CheckIcompatibleAndRequiredSwitches and ExtractCliSwitchesByCategory go through here.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return r_fullNameSwitches.Values.GetEnumerator();
        }

        /// <summary>
        /// A Func event returns a value, so if several handlers subscribe, invoking it yields only
        /// the last handler's list.
        /// </summary>
        public event Func<List<ReturnCode>> GetReturnCodes;

        /// ------------------------------------------
        /// <summary>
        /// adds a new switch to the collection
        /// </summary>
        /// ------------------------------------------
        public void Add(CliSwitch sw)
        {
            // Both maps are checked before either is written, so a rejected switch leaves them
            // still in step; collisions are checked within each map only, so a short name that
            // equals another switch's full name is not rejected.
            if (r_fullNameSwitches.ContainsKey(sw.FullName) || r_shortNameSwitches.ContainsKey(sw.ShortName))
                throw new ArgumentException(
                    $"Switch {sw.ShortName} ({sw.FullName}) already exists in collection.");
            r_fullNameSwitches.Add(sw.FullName, sw);
            r_shortNameSwitches.Add(sw.ShortName, sw);
            // Numbers switches in insertion order, overwriting any earlier OutputOrder: the first
            // switch added gets 0, the third gets 2.
            sw.OutputOrder = r_fullNameSwitches.Count - 1;
        }
        
        /// ------------------------------------------
        /// <summary>
        /// adds a new category to this switch collection
        /// </summary>
        /// ------------------------------------------
        public CliCategory AddCategory(string key, string description)
        {
            // The new order is the current number of categories; since the constructor already
            // created two, the first public category gets 2 and the next 3, all ahead of
            // Additional and Profiling at int.MaxValue.
            return AddCategory(key, description, r_categories.Count);
        }

        /// ------------------------------------------
        /// <summary>
        /// allow adding a whole bunch of items, intended to populate
        /// the switches in some class.
        /// </summary>
        /// ------------------------------------------
        public void AddRange(ICollection collection)
        {
            // Each item is cast to CliSwitch, so a non-switch item throws InvalidCastException;
            // items added before it stay in the collection, and a duplicate throws from Add the
            // same way.
            foreach (var sw in collection) Add((CliSwitch)sw);
        }

        #region Getting options from user settings concrete implementation

        /// ------------------------------------------
        /// <summary>
        /// Adds switches based on CliSwitchAttributes found on properties
        /// of the specified object.
        /// </summary>
        /// <remarks>
        /// Will not recurse into child or parent objects
        /// </remarks>
        /// ------------------------------------------
        public void AddSwitchesFromObject(object obj)
        {
            // Only public instance properties are read, and only those carrying CliSwitchAttribute
            // become switches; the switch type is chosen from the exact property type, and
            // properties of any other type are passed over without error.
            foreach (var pi in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var attrib = (CliSwitchAttribute)Attribute.GetCustomAttribute(pi, typeof(CliSwitchAttribute));
                if (attrib != null)
                {
                    CliSwitch sw = null;
                    var propType = pi.PropertyType;
                    if (propType == typeof(bool))
                        sw = new CliBooleanSwitch(attrib, pi, obj);
                    else if (propType.IsEnum)
                        sw = new CliEnumSwitch(attrib, pi, obj);
                    else if (propType == typeof(string))
                        sw = new CliStringSwitch(attrib, pi, obj);
                    else if (propType == typeof(int))
                        sw = new CliIntegerSwitch(attrib, pi, obj);
                    else if (propType == typeof(string[]))
                        sw = new CliMultiStringSwitch(attrib, pi, obj);
                    // The new switch is bound to the property and to obj, and Add rejects a name
                    // already in use.
                    if (sw != null) Add(sw);
                }
            }
        }

        /// ------------------------------------------
        /// <summary>
        /// Checks for incompatibilites among the switches on the
        /// collection, checks that required switches have correct arguments,
        /// checks that dependent switches are present and checks that
        /// there are no duplicated switches.
        /// </summary>
        /// ------------------------------------------
        public void CheckIcompatibleAndRequiredSwitches()
        {
            // Check for collisions, missing switches and missing arguments
            foreach (CliSwitch sw in this)
            {
                // Each switch runs its own incompatibility and required-switch checks in
                // enumeration order; the collection does no checking itself.
                sw.CheckIncompatibleSwitches();
                sw.CheckRequiredSwitches();
            }
        }

        /// <summary>
        /// Same two-map lookup as the indexer, without fetching the switch.
        /// </summary>
        public bool Contains(string switchName)
        {
            return (r_shortNameSwitches.ContainsKey(switchName) || r_fullNameSwitches.ContainsKey(switchName));
        }

        /// ------------------------------------------
        /// <summary>
        /// Retrieves a sorted (by output order) list of the categories present on the
        /// currently parsed switches
        /// </summary>
        /// ------------------------------------------
        public ArrayList DoSortCategory()
        {
            // Groups visible switches exactly as DoSortedOutput does, but returns only the sorted
            // categories; the per-category switch lists built in dict are dropped. Only categories
            // holding at least one visible switch appear.
            var dict = new Hashtable();
            var categories = new ArrayList();
            foreach (CliSwitch sw in r_fullNameSwitches.Values)
            {
                if (!sw.Hidden)
                {
                    string cat;
                    if (r_categories.ContainsKey(sw.Category))
                        cat = sw.Category;
                    else
                        cat = CATEGORY_ADDITIONAL;
                    if (!dict.Contains(cat))
                    {
                        dict.Add(cat, new ArrayList());
                        categories.Add(r_categories[cat]);
                    }
                    ((ArrayList)dict[cat]).Add(sw);
                }
            }
            categories.Sort(new CategoryOrderComparer());

            return categories;
        }


        /// <summary>
        /// Compares Category with == (ordinal, case-sensitive) and, unlike the grouping methods,
        /// does not move switches with an unregistered category into Additional; hidden switches
        /// are left out.
        /// </summary>
        public List<CliSwitch> ExtractCliSwitchesByCategory(string cliCategory)
        {
            List<CliSwitch> switches = new List<CliSwitch>();
            
            foreach (CliSwitch sw in this)
            {
                if (!sw.Hidden )
                {
                    if (sw.Category == cliCategory)
                    {
                        switches.Add(sw);
                    }
                }
            }

            return switches;
        }

        public List<ReturnCode> ExtractReturnCodes()
        {
            // Codes 12 and 13 are given as literals equal to ErrorCodes.InvalidActivationKey and
            // ErrorCodes.TrialHasExpired; code 11 has no entry.
            var returnCodes = new List<ReturnCode>
            {
                new ReturnCode(ErrorCodes.Success, CliStrings.SuccessReturnCode,
                    CliStrings.TheOperationHasFinishedSuccessfully),
                new ReturnCode(ErrorCodes.GeneralError, CliStrings.GeneralErrorReturnCode, CliStrings.AnErrorHasOccurredError),
                new ReturnCode(ErrorCodes.InvalidSwitch, CliStrings.InvalidSwitchReturnCode, CliStrings.SwitchDoesNotExist),
                new ReturnCode(ErrorCodes.DuplicatedSwitch, CliStrings.DuplicatedSwitchReturnCode,
                    CliStrings.SwitchesSwitch1Switch2CannotBeUsedMoreThanOnce),
                new ReturnCode(ErrorCodes.IncompatibleSwitches, CliStrings.IncompatibleSwitchesReturnCode,
                    CliStrings.SwitchesSwitch1AndSwitch2CannotBeUsedTogether),
                new ReturnCode(ErrorCodes.MissingArgument, CliStrings.MissingArgumentReturnCode,
                    CliStrings.MissingRequiredArgumentSForSwitchSwitch),
                new ReturnCode(ErrorCodes.MissingADependentSwitch, CliStrings.MissingADependentSwitchReturnCode,
                    CliStrings.SwitchSwitch1IsMissingItsDependentSwitchSwitch2),
                new ReturnCode(ErrorCodes.InvalidValue, CliStrings.InvalidValue,
                    CliStrings.TheValueValueForSwitchSwitchIsInvalid),
                new ReturnCode(ErrorCodes.ValueOutOfRange, CliStrings.ValueOutOfRangeReturnCode,
                    CliStrings.TheNumericValueProvidedForSwitchSwitchIsOutOfTheRangeAllowedValuesAreRangeStartRangeEnd),
                new ReturnCode(ErrorCodes.InvalidFilePath, CliStrings.InvalidFilePathReturnCode,
                    CliStrings.SpecifiedFilePathPathIsInvalidOrTheFileDoesNotExist),
                new ReturnCode(ErrorCodes.InvalidProjectFile, CliStrings.InvalidProjectFileReturnCode,
                    CliStrings.SpecifiedProjectFilePathToProjectFileIsNotAValidProjectFileForSelsarenApplicationName),
                // return code 11 - UnsupportedEdition is not in use
                new ReturnCode(12, CliStrings.InvalidActivationKeyReturnCode, CliStrings.InvalidActivationKey),
                new ReturnCode(13, CliStrings.TrialHasExpiredReturnCode, CliStrings.TrialHasExpired),
                new ReturnCode(ErrorCodes.ConnectionTimeout, CliStrings.ConnectionTimeoutReturnCode,
                    CliStrings.ConnectionToServerServerHasTimedOutMakeSureThatSQLServerIsAccessibleAndTryAgain),
                new ReturnCode(ErrorCodes.ConnectionFailed, CliStrings.ConnectionFailedReturnCode,
                    CliStrings.ConnectionToServerServerHasFailedErrorDescription),
                new ReturnCode(ErrorCodes.IoError, CliStrings.IOErrorReturnCode,
                    CliStrings
                        .TheApplicationAttemptedToWriteToAFileThatAlreadyExistsAndTheForceSwitchHasNotBeenSet),
                new ReturnCode(ErrorCodes.OperationCanceled, CliStrings.OperationCanceledReturnCode, CliStrings.OperationCanceled),
                new ReturnCode(ErrorCodes.ApplicationError, CliStrings.ApplicationErrorReturnCode,
                    CliStrings.TheFollowingErrorHasOccurredError),
                new ReturnCode(ErrorCodes.ExecutionError, CliStrings.ExecutionErrorReturnCode,
                    CliStrings.TheExecutionOfScriptHasFailedWithFollowingErrorError),
                new ReturnCode(ErrorCodes.ExecutionTimeout, CliStrings.ExecutionTimeoutReturnCode,
                    CliStrings.TheExecutionOfScriptHasTimedOutWithTheFollowingErrorError),
                new ReturnCode(ErrorCodes.InsufficientPermissions, CliStrings.InsufficientPermissionsReturnCode, CliStrings.TheOperationCannotBeCompletedBecauseTheUserDoesNotHaveTheRequiredPermissions)
            };

            // Product-specific codes from the event are appended after the standard ones with no
            // check for repeated code numbers; with no subscriber, or a null result, the list is
            // returned unchanged.
            var cliProdSpecificReturnCodes = GetReturnCodes?.Invoke();
            if (cliProdSpecificReturnCodes != null) returnCodes.AddRange(cliProdSpecificReturnCodes);

            return returnCodes;
        }

        /// ------------------------------------------
        /// <summary>
        /// returns a category by key
        /// </summary>
        /// ------------------------------------------
        public CliCategory GetCategory(string key)
        {
            // Dictionary indexer: an unknown or differently cased key throws KeyNotFoundException.
            return r_categories[key];
        }

        /// ------------------------------------------
        /// <summary>
        /// Prints the parsed switches (for verbose mode)
        /// </summary>
        /// ------------------------------------------
        public virtual void ShowParsedSwitches(TextWriter writer, Action onWriteReturnCodes)
        {
            // Uses the sorted-output path with a writer that prints only applied switches; the
            // return-code table is still written afterwards, since DoSortedOutput always appends
            // it.
            DoSortedOutput(writer, WriteParsedSwitches, onWriteReturnCodes);
        }

        /// ------------------------------------------
        /// <summary>
        /// Write out the help text for the return codes
        /// </summary>
        /// ------------------------------------------
        public void WriteHelpForReturnCodes(TextWriter writer, Action onWriteReturnCodes)
        {
            // Each row is the code, " - ", the name padded to column 33, ": ", then the
            // description wrapped to fit the console width.
            var returnCodes = ExtractReturnCodes();

            var maxWidth = 0;
            foreach (var returnCode in returnCodes) maxWidth = Math.Max(maxWidth, returnCode.Name.Length);
            writer.WriteLine(CliStrings.ReturnCodes);
            var indent = 3;
            var descriptionStartOffset = 33;

            foreach (var returnCode in returnCodes)
            {
                var result = new StringBuilder();
                // Codes below 10 get a leading space so one- and two-digit codes line up; a desc
                // of 19 characters is then followed by 14 spaces to reach column 33.
                var desc = string.Format(returnCode.Code < 10 ? " {0} - {1}" : "{0} - {1}", returnCode.Code,
                    returnCode.Name);
                // If desc is longer than 33 characters this goes negative, AddWithSpace returns an
                // empty string, and the colon follows the name directly.
                var trimmedLength = descriptionStartOffset - desc.Length;

                result.Append(desc);
                result.Append(AddWithSpace(trimmedLength));

                result.Append(": ");
                var lines = new StringCollection();
                // Width left after the 33-column prefix, one column, and the 3-column indent.
                var lineWidth = CliSwitch.ConsoleWidth - descriptionStartOffset - 1 - indent;
                SplitTextToLines(lines, returnCode.Description, lineWidth);
                result.Append(lines[0]);
                if (lines.Count > 1)
                {
                    for (var n = 1; n < lines.Count; n++)
                    {
                        result.Append("\n");
                        // Continuation rows are indented 35 spaces (33 plus the two characters of
                        // ": ") so they line up under the first description line.
                        result.Append(AddWithSpace(descriptionStartOffset + 2));
                        result.Append(lines[n]);
                    }
                }

                writer.WriteLine(result);
            }

            // Called unconditionally after the table, so callers must pass a non-null delegate.
            onWriteReturnCodes();
        }

        /// ------------------------------------------
        /// <summary>
        /// Write the switch help to screen
        /// </summary>
        /// ------------------------------------------
        public virtual void WriteHelpText(TextWriter writer, Action onWriteReturnCodes)
        {
            // Each visible category prints its description and then the help lines of its
            // switches, aligned to the widest argument in that category.
            DoSortedOutput(writer, WriteHelpForCategory, onWriteReturnCodes);
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Returns the given number of spaces; zero or a negative count gives an empty string.
        /// </summary>
        protected static string AddWithSpace(int numberOfWhiteSpaces)
        {
            var result = new StringBuilder();
            for (var n = 0; n < numberOfWhiteSpaces; n++) result.Append(" ");
            return result.ToString();
        }

        /// ------------------------------------------
        /// <summary>
        /// Splits text into smaller lines based on the lineWidth parameter given
        /// </summary>
        /// ------------------------------------------
        protected static void SplitTextToLines(StringCollection lines, string text, int lineWidth)
        {
            // Greedy word wrap: words are split on single spaces and appended to a buffer, which
            // is flushed as a line whenever the next word plus a separating space would pass
            // lineWidth. With lineWidth 10, "alpha beta gamma" becomes "alpha beta" and "gamma".
            var words = text.Split(' ');
            var buff = new StringBuilder();
            foreach (var word in words)
            {
                if (buff.Length > lineWidth || (buff.Length + word.Length + 1) > lineWidth)
                {
                    lines.Add(buff.ToString());
                    buff.Length = 0;
                }
                if (buff.Length > 0) buff.Append(' ');
                var w = word;
                // A word longer than a whole line is emitted in lineWidth-sized pieces, each its
                // own line, and only the remainder stays in the buffer.
                while (w.Length > lineWidth)
                {
                    lines.Add(w.Substring(0, lineWidth));
                    w = w.Substring(lineWidth);
                }
                buff.Append(w);
            }
            // Flushes the last partial line; an empty buffer adds nothing.
            if (buff.Length > 0)
                lines.Add(buff.ToString());
        }

        #endregion

        #region Non-static methods

        /// ------------------------------------------
        /// <summary>
        /// parses a series of tokens and fills the current object
        /// </summary>
        /// ------------------------------------------
        internal void Initialize(List<ParsedArgument> args)
        {
            // Counts every applied switch except console_mode; as soon as the argument-file switch
            // and any other counted switch have both been seen, in either order, parsing stops
            // with IncompatibleSwitches. "/console_mode /af:x" passes, "/v /af:x" does not, and
            // switches seen before the failure have already been applied.
            var argCount = 0;
            var haveArgFile = false;
            foreach (var item in args)
            {
                var sw = InitializeFromParsedArgs(item);
                if (sw == r_swArgFile) haveArgFile = true;
                if (sw != r_swIsConsole)
                    argCount++;
                if (haveArgFile && argCount > 1)
                {
                    var msg = string.Format(CliStrings.SwitchCanNotBeUsedWithOtherSwitchesFmt,
                        r_swArgFile.AppliedName);
                    throw new CliException(ErrorCodes.IncompatibleSwitches, msg);
                }
            }

            // The file is read only after every command-line argument has been accepted, using the
            // file name stored as the argument-file switch's value.
            if (haveArgFile) InitializeFromFile((string)r_swArgFile.Value);
        }

        /// <summary>
        /// Checks the command-line arguments at start-up to find if the console_mode switch is specified
        /// </summary>
        /// <param name="args"></param>
        /// <returns>true if console_mode switch is find</returns>
        internal static bool IsConsoleSwitchSpecified(string[] args)
        {
            // Runs on raw arguments before any parsing; only a whole argument equal to
            // "/console_mode", ignoring case, matches, so a form with a value such as
            // "/console_mode:true" does not. A null array gives false.
            if (args != null)
            {
                var switchConsole = "/" + CONSOLE_SWITCH_NAME;
                foreach (var arg in args)
                    if (string.Compare(switchConsole, arg, true) == 0)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Same scan for "/profiling": whole-argument, case-insensitive match, false for a null
        /// array.
        /// </summary>
        internal static bool IsProfileSwitchSpecified(string[] args)
        {
            if (args != null)
            {
                var switchProfile = "/" + PROFILING_SWITCH_NAME;
                foreach (var arg in args)
                    if (string.Compare(switchProfile, arg, true) == 0)
                        return true;
            }

            return false;
        }

        #endregion

        #region Nested type: ReturnCode

        /// <summary>
        /// Names mapped onto ErrorCodes values; for example BAD_SWITCH_FORMAT is 2 and
        /// USER_CANCELLED_OPERATION is 17.
        /// </summary>
        public enum StandardReturnCodesEnum
        {
            UNEXPECTED_ERROR = ErrorCodes.GeneralError,
            BAD_SWITCH_FORMAT = ErrorCodes.InvalidSwitch,
            ILLEGAL_OPTIONS_COMBINATIONS = ErrorCodes.IncompatibleSwitches,
            FILE_WITH_TYPE_ALREADY_EXIST = ErrorCodes.IoError,
            USER_CANCELLED_OPERATION = ErrorCodes.OperationCanceled,
            INSUFFICIENT_PERMISSIONS_TO_OVERWRITE_FILE = ErrorCodes.InsufficientPermissions
        }

        /// <summary>
        /// One row of the return-code table: the numeric code with its name and description, whose
        /// placeholders are filled at construction.
        /// </summary>
        public class ReturnCode
        {
            #region Constructors

            //return code public string items
            public ReturnCode(int code, string name, string description)
            {
                // string.Format fills placeholders {0} to {2} and ignores unused arguments; a text
                // with {3} or higher, or with unbalanced braces, makes construction throw
                // FormatException.
                Code = code;
                // The texts are the messages' formats; listed without values, each placeholder
                // shows as "<value>".
                Name = string.Format(name, "<value>", "<value>", "<value>");
                Description = string.Format(description, "<value>", "<value>", "<value>");
            }

            #endregion

            #region Properties

            public int Code { get; }

            public string Description { get; }

            public string Name { get; }

            #endregion
        }

        #endregion

        #region Private methods

        private CliCategory AddCategory(string key, string description, int outputOrder)
        {
            // Keys are compared case-sensitively, and a repeated key throws before anything is
            // stored.
            if (r_categories.ContainsKey(key))
                throw new ArgumentException(
                    $"Switch Category collection already contains item {key}");
            // The category keeps a reference to this collection along with its key, description
            // and sort order.
            var cat = new CliCategory(this, key, description, outputOrder);
            r_categories.Add(key, cat);
            return cat;
        }

        /// ------------------------------------------
        /// <summary>
        /// Writes sorted output using the handler given as parameter.
        /// Used for both normal and help output
        /// </summary>
        /// ------------------------------------------
        private void DoSortedOutput(TextWriter writer, OutputCategoryHandler handler, Action onWriteReturnCodes)
        {
            // Maps category key to that category's visible switches; categories records each
            // category once, at its first switch, for sorting.
            var dict = new Hashtable();
            var categories = new ArrayList();
            foreach (CliSwitch sw in r_fullNameSwitches.Values)
            {
                if (!sw.Hidden)
                {
                    string cat;
                    // A switch whose category key was never registered is shown under Additional.
                    if (r_categories.ContainsKey(sw.Category))
                        cat = sw.Category;
                    else
                        cat = CATEGORY_ADDITIONAL;
                    if (!dict.Contains(cat))
                    {
                        dict.Add(cat, new ArrayList());
                        categories.Add(r_categories[cat]);
                    }
                    ((ArrayList)dict[cat]).Add(sw);
                }
            }
            // Categories sort by ascending OutputOrder, and each group's switches are sorted the
            // same way before the handler runs.
            categories.Sort(new CategoryOrderComparer());

            foreach (CliCategory cat in categories)
            {
                var list = (ArrayList)dict[cat.Key];
                list.Sort(new SwitchOrderComparer());
                handler(writer, cat, list);
            }

            // The return-code table follows every sorted output, then a single-space line ends it.
            WriteHelpForReturnCodes(writer, onWriteReturnCodes);
            writer.WriteLine(" ");
        }

        /// ------------------------------------------
        /// <summary>
        /// Loads a swithc list from file
        /// </summary>
        /// ------------------------------------------
        private void InitializeFromFile(string fileName)
        {
            // A missing file fails with InvalidFilePath before any XML is read.
            if (!File.Exists(fileName))
            {
                var msg = string.Format(CliStrings.InvalidFilePath, fileName);
                throw new CliException(ErrorCodes.InvalidFilePath, msg);
            }

            var doc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            try
            {
                // Any load or parse failure is rethrown as a GeneralError CliException with the
                // original as inner exception.
                doc.Load(fileName);
            }
            catch (Exception e)
            {
                var msg = string.Format(CliStrings.GeneralError, CliStrings.CannotLoadArgFile);
                throw new CliException(ErrorCodes.GeneralError, msg, e);
            }

            // Each child element of the root is one switch: the element name is the switch name
            // and its text holds the values; comments and text nodes are skipped.
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                if (node is XmlElement)
                {
                    var parsedArgument = new ParsedArgument(node);
                    // Goes through the same lookup, duplicate and value checks as command-line
                    // switches, so a switch already given on the command line fails as a
                    // duplicate.
                    var sw = InitializeFromParsedArgs(parsedArgument);
                    if (sw == r_swArgFile)
                    {
                        var msg = string.Format(CliStrings.SwitchCantBeUsedInArgFileFmt, r_swArgFile.AppliedName);
                        throw new CliException(ErrorCodes.IncompatibleSwitches, msg);
                    }

                    if (sw == null)
                    {
                        var msg = string.Format(CliStrings.SwitchNotRecognizedFmt, parsedArgument.SwitchName);
                        throw new CliException(ErrorCodes.InvalidSwitch, msg);
                    }
                }
        }

        /// ------------------------------------------
        /// <summary>
        /// parses a command-line switch
        /// </summary>
        /// ------------------------------------------
        private CliSwitch InitializeFromParsedArgs(ParsedArgument arg)
        {
            // The name may be short or full form; an unknown name fails with InvalidSwitch.
            var sw = this[arg.SwitchName];
            if (sw == null)
            {
                var msg = string.Format(CliStrings.SwitchNotRecognizedFmt, arg.SwitchName);

                throw new CliException(ErrorCodes.InvalidSwitch, msg);
            }
            // A switch seen a second time is rejected, except help and switches that take multiple
            // values.
            if (sw.IsApplied && sw != r_swHelp && !sw.IsMultipleValue) //multiple switches would be applied more than once by design.
            {
                var msg = string.Format(CliStrings.SwitchIsDuplicatedFmt,
                    sw.ShortName, sw.FullName, ProductInfo.Instance.ProductName);
                throw new CliException(ErrorCodes.DuplicatedSwitch, msg);
            }

            // Records the spelling actually used, so messages such as the argument-file errors
            // show the name as typed.
            sw.SetAppliedName(arg.SwitchName);
            if (sw.HasArguments)
            {
                // A switch that takes arguments needs at least one value unless empty values are
                // allowed, and at most one unless it takes multiple values.
                if ((!sw.AllowEmptyValues && arg.Values.Count == 0) ||
                    (!sw.IsMultipleValue && arg.Values.Count > 1))
                {
                    var msg = string.Format(CliStrings.BadSwitchFromatFmt, arg.SwitchName);
                    throw new CliException(ErrorCodes.InvalidSwitch, msg);
                }
                // An allowed empty switch is set with an empty string; otherwise every value is
                // set in order.
                if (sw.AllowEmptyValues && arg.Values.Count == 0)
                    sw.SetValue(string.Empty);
                else
                {
                    foreach (var v in arg.Values)
                        sw.SetValue(v);
                }
            }
            else
            {
                // An on/off switch may also be given one value (true/1 or false/0).
                if (arg.Values.Count > (sw is CliBooleanSwitch ? 1 : 0))
                {
                    var msg = string.Format(CliStrings.BadSwitchFromatFmt, arg.SwitchName);
                    throw new CliException(ErrorCodes.InvalidSwitch, msg);
                }
                // Flag switches given no value are set with an empty string; the switch itself
                // turns this into its value.
                sw.SetValue(arg.Values.Count > 0 ? arg.Values[0] : string.Empty);
            }

            // Returned so callers can tell which switch was applied, e.g. the argument-file or
            // console_mode switch.
            return sw;
        }

        /// <summary>
        /// The widest argument text among this category's switches sets the column, so help
        /// descriptions line up within the category; a single-space line follows each category.
        /// </summary>
        private static void WriteHelpForCategory(TextWriter writer, CliCategory category, ArrayList switches)
        {
            writer.WriteLine(category.Description);
            var helpWidth = 0;
            foreach (CliSwitch sw in switches)
                helpWidth = Math.Max(helpWidth, sw.ArgumentWidth());

            foreach (CliSwitch sw in switches)
                foreach (var line in sw.HelpMessage(helpWidth, true))
                    writer.WriteLine(line);
            writer.WriteLine(" ");
        }

        /// <summary>
        /// Prints only switches the user applied; no category heading is written here.
        /// </summary>
        private static void WriteParsedSwitches(TextWriter writer, CliCategory category, ArrayList switches)
        {
            foreach (CliSwitch sw in switches)
                if (sw.IsApplied)
                    sw.ParsedOptionToString(writer);
        }

        #endregion

        #region Nested type: CategoryOrderComparer

        private class CategoryOrderComparer : IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                var cat1 = (CliCategory)x;
                var cat2 = (CliCategory)y;
                // Ascending by OutputOrder; category orders here are counts or int.MaxValue, so
                // the subtraction cannot overflow.
                return cat1.OutputOrder - cat2.OutputOrder;
            }

            #endregion
        }

        #endregion

        #region Nested type: SwitchOrderComparer

        private class SwitchOrderComparer : IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                var sw1 = (CliSwitch)x;
                var sw2 = (CliSwitch)y;
                // Ascending by OutputOrder, the value Add assigns from insertion order.
                return sw1.OutputOrder - sw2.OutputOrder;
            }

            #endregion
        }

        #endregion

        #region Nested type: Delegates

        /// <summary>
        /// Signature shared by WriteHelpForCategory and WriteParsedSwitches so DoSortedOutput can
        /// drive either one.
        /// </summary>
        private delegate void OutputCategoryHandler(TextWriter writer, CliCategory category, ArrayList switches);

        #endregion
    }
}

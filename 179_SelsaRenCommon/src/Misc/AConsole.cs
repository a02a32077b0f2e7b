using System;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Implements CTRL-C and CTRL-BREAK handler.
    /// </summary>
    [Obsolete]
    public abstract class AConsole
    {
        /// <summary>
        /// Switch item in console
        /// </summary>
        protected class SwitchItem
        {
            private string name1String;
            private string name2String;
            private string argsString;
            private string descrString;
            private string omittedString;
            private int switchType;

            /// <summary>
            /// Type of switch
            /// </summary>
            public int Type { get { return switchType; } }

            /// <summary>
            /// First name of switch
            /// </summary>
            public string Name1 { get { return name1String; } }

            /// <summary>
            /// Second name of switch
            /// </summary>
            public string Name2 { get { return name2String; } }

            /// <summary>
            /// Switch item constructor
            /// </summary>
            /// <param name="name1">Name 1</param>
            /// <param name="name2">Name 2</param>
            /// <param name="args">Arguments string</param>
            /// <param name="type">Switch type</param>
            /// <param name="description">Description string</param>
            /// <param name="omitted">Value if omitted</param>
            public SwitchItem(string name1, string name2, string args, int type, string description, string omitted)
            {
                // Names are stored in lower case, and IsEquals compares exactly, so callers must
                // lower-case the name before matching. A null name throws here.
                name1String = name1.ToLower();
                name2String = name2.ToLower();
                argsString = args;
                switchType = type;
                omittedString = omitted;
                descrString = description;
            }

            /// <summary>
            /// Checks if switch is represented by switchName string
            /// </summary>
            /// <param name="switchName">The switch name to check</param>
            /// <returns>true if switch is represented by switchName, false otherwise</returns>
            public bool IsEquals(string switchName)
            {
                return (switchName == name1String || switchName == name2String);
            }

            /// <summary>
            /// returns formatted text 
            /// </summary>
            /// <param name="initial">initial padding</param>
            /// <param name="maxLen">the maximum text width</param>
            /// <param name="text">description</param>
            /// <returns></returns>
            protected string Format(string initial, int maxLen, string text)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                System.Text.StringBuilder line = new System.Text.StringBuilder(initial);
                // Consecutive spaces produce empty words, and each of them still adds a space.
                string[] words = text.Split(' ');

                // Lines after the first are indented with spaces as wide as initial. This slice,
                // like every padding slice, throws if the requested width is longer than e.
                string curTab = e.Substring(0, line.Length);
                foreach (string word in words)
                {
                    // A word moves to a new line when the current line plus a space plus the word
                    // would be longer than maxLen. For example, with a 31-character line and
                    // maxLen 80, a 48-character word still fits (80), but a 49-character word
                    // wraps. If initial alone is too long, the first line holds only initial.
                    if (word.Length + line.Length + 1 > maxLen)
                    {
                        line.Append("\r\n");
                        sb.Append(line);
                        line = new System.Text.StringBuilder(curTab);
                    }
                    line.Append(" ");
                    line.Append(word);
                }
                sb.Append(line);
                return sb.ToString();
            }

            /// <summary>
            /// Get help string
            /// </summary>
            /// <param name="wrapMid">Mid position to wrap description text</param>
            /// <returns>Help string</returns>
            public string GetHelpString(int wrapMid)
            {
                string s;
                // If name1 is empty, only name2 is listed.
                if (!string.IsNullOrEmpty(name1String))
                    s = string.Format("  /{0} [ /{1} ] {2}", name1String, name2String, argsString);
                else
                    s = string.Format("  /{0} {1}", name2String, argsString);
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                // This pads s with spaces up to column wrapMid and then adds the colon. For
                // example, if s has 20 characters and wrapMid is 30, 10 spaces are added and
                // initial is 31 characters long. If s is longer than wrapMid, Substring throws.
                string initial = s + e.Substring(0, wrapMid - s.Length) + ":";
                if (!string.IsNullOrEmpty(descrString))
                {
                    sb.Append(Format(initial, 80, descrString));
                }
                else
                    sb.Append(initial);

                // Format never ends with a line break, so the entry's first block is ended here.
                sb.Append("\r\n");

                if (!string.IsNullOrEmpty(omittedString))
                {
                    // The padding is as wide as initial, so the omitted-value text lines up under
                    // the first word of the description.
                    string padding = e.Substring(0, initial.Length);

                    sb.Append(Format(padding, 80, omittedString));
                    sb.Append("\r\n");
                }

                return sb.ToString();
            }
        }


        private const string noSourceServer = "No source server was specified so assuming \"(local)\" server";
        private const string noSourceServerSpecified = "No source server was specified so assuming \"(local)\" server";
        private const string noSourceSecurity = "No security parameter was specified for source so assuming trusted connection";
        private const string noTargetSecurity = "No security parameter was specified for target so assuming trusted connection";


        /// <summary>
        /// Handles the CTRL-C and CTRL-BREAK events
        /// </summary>
        /// <param name="type">The event type</param>
        /// <returns>true if the event is handled</returns>
        protected abstract bool HandleCtrlBreak(int type);

        /// <summary>
        /// returns: the help string
        /// </summary>
        protected abstract void ShowHelp();

        /// <summary>
        /// returns: fills the switches array
        /// </summary>
        protected abstract void FillSwitches();

        /// <summary>
        /// returns: adds the specified switch
        /// </summary>
        /// <param name="switchKey">switch key</param>
        /// <param name="switchValue">switch value</param>
        protected abstract void AddSwitch(int switchKey, string switchValue);

        /// <summary>
        /// returns: cleats the switches array
        /// </summary>
        protected abstract void ClearSwitches();

        /// <summary>
        /// returns: checks if the specified switches are logically suitable
        /// </summary>
        /// <returns>error text if not suitable, empty otherwise</returns>
        protected abstract string CheckSwitches();

        /// <summary>
        /// returns: sets the default value if needed
        /// </summary>
        protected abstract void FillOmittedSwitches();

        /// <summary>
        /// returns: the /hl or /h switch item
        /// </summary>
        protected abstract SwitchItem HL { get; }

        /// <summary>
        /// returns: the /vm or /v switch item
        /// </summary>
        protected abstract SwitchItem VM { get; }

        /// <summary>
        /// returns: the /tm or /t switch item
        /// </summary>
        protected abstract SwitchItem TM { get; }

        /// <summary>
        /// returns: the /am switch item
        /// </summary>
        protected abstract SwitchItem AM { get; }

        /// <summary>
        /// Implements console initialization
        /// </summary>
        /// <returns>The return value</returns>
        protected virtual bool InitializeConsole()
        {

            return true;
        }

        /// <summary>
        /// The AConsole constructor .
        /// </summary>
        public AConsole()
        {
            // FillSwitches runs here, before the derived constructor body, so an override cannot
            // rely on fields that the derived constructor sets.
            InitializeConsole();
            FillSwitches();
        }

        /// <summary>
        /// Cleans the resources
        /// </summary>
        public void Free()
        {
        }

        /// <summary>
        /// Initializes the keys
        /// </summary>
        /// <param name="keys">the keys to initialize from</param>
        /// <param name="Registered">is to initialize the registered key values are</param>
        /// <returns>true if all keys are filled up</returns>
        public virtual bool InitializeKeys(string[] keys, bool Registered)
        {
            return true;
        }

        /// <summary>
        /// Check the switches
        /// </summary>
        /// <returns>true if switches are ok, false otherwise</returns>
        public bool CheckMainSwitches()
        {
            // Help mode returns before validation, so /h with otherwise invalid switches still
            // shows help.
            if (helpMode)
            {
                ShowHelp();
                return false;
            }

            string error = CheckSwitches();
            if (!string.IsNullOrEmpty(error))
            {
                Console.WriteLine(error);
                return false;
            }

            // Defaults are filled only after CheckSwitches succeeds, so validation sees only the
            // values the user supplied.
            FillOmittedSwitches();

            // In test mode, defaults are still filled, but the caller is told not to proceed.
            if (testMode)
                return false;

            return true;
        }

        /// <summary>
        /// Analise switches
        /// </summary>
        /// <param name="keys">The switch keys</param>
        /// <returns>Check result</returns>
        public string AnalyzeSwitches(string[] keys)
        {

            // Only the stored values are cleared. The static mode flags are not reset, so a flag
            // set by an earlier call stays set.
            hk.Clear();
            hv.Clear();
            ClearSwitches();
            foreach (string key in keys)
            {
                string name, val;
                if (GetItem(key, out name, out val))
                {
                    string sname = name.ToLower();
                    if (HL.IsEquals(sname))
                        helpMode = true;
                    else if (VM.IsEquals(sname))
                        verboseMode = true;
                    else if (TM.IsEquals(sname))
                        testMode = true;
                    else if (AM.IsEquals(sname))
                        safeMode = true;
                    else
                    {
                        int type = SwitchType(sname);
                        hk[type] = name;
                        // For a repeated switch, the last occurrence wins. hk keeps the name in
                        // its original case, and hv keeps the text after the first colon.
                        hv[type] = val;
                    }
                }
                else
                {
                    // Parsing stops at the first bad key. Values stored from earlier keys in this
                    // call stay in hk and hv.
                    return string.Format("Can't parse switch - {0}", key);
                }
            }
            return "";
        }

        /// <summary>
        /// Parse key and extract names and values from they key
        /// </summary>
        /// <param name="key">The key string input</param>
        /// <param name="name">The result name string</param>
        /// <param name="val">The result value string</param>
        /// <returns>true if key can be parsed</returns>
        private bool GetItem(string key, out string name, out string val)
        {
            name = string.Empty;
            val = string.Empty;
            // A key must start with '/'. An empty key throws here instead of returning false.
            if (key.ToCharArray()[0] != '/')
                return false;

            // Index 0 is always '/', so a result of 0 or less only means there is no colon. In
            // that case the whole rest of the key is the name.
            int pos = key.IndexOf(':');
            if (pos <= 0)
                pos = key.Length;

            name = key.Substring(1, pos - 1);
            // "/s:db1" gives name "s" and value "db1". "/s" and "/s:" both give an empty value,
            // and "/s:a:b" gives the value "a:b".
            val = pos == key.Length ? "" : key.Substring(pos + 1);

            return true;
        }

        /// <summary>
        /// Returns switch type by switch name
        /// </summary>
        /// <param name="name">The switch name to get the switch type string</param>
        /// <returns>the switch type int value</returns>
        private int SwitchType(string name)
        {
            string lname = name.ToLower();
            // The first item whose name matches supplies the type.
            foreach (SwitchItem si in switches)
            {

                if (si.IsEquals(lname))
                {
                    return si.Type;
                }
            }
            // An unknown name that parses throws here, so it reaches the caller as an exception,
            // not as a "Can't parse switch" message.
            throw new Exception("Switch is not available.");
        }


        /// <summary>
        /// Gets the help mode state
        /// </summary>
        public static bool HelpMode
        {
            get { return helpMode; }
        }

        /// <summary>
        /// Gets the verbose mode state
        /// </summary>
        public static bool VerboseMode
        {
            get { return verboseMode; }
        }

        /// <summary>
        /// Gets the test mode state
        /// </summary>
        public static bool TestMode
        {
            get { return testMode; }
        }

        /// <summary>
        /// Gets the SafeMode state
        /// </summary>
        public static bool SafeMode
        {
            get { return safeMode; }
        }

        /// <summary>
        /// True if h switch is on
        /// </summary>
        private static bool helpMode = false;

        /// <summary>
        /// True if v switch is on
        /// </summary>
        private static bool verboseMode = false;

        /// <summary>
        /// True if t switch is on
        /// </summary>
        private static bool testMode = false;

        /// <summary>
        /// True if SafeMode is on;
        /// </summary>
        private static bool safeMode = false;

        /// <summary>
        /// Cleaning buffer
        /// </summary>
        protected static IntPtr buffer;

        /// <summary>
        /// Switches values array
        /// </summary>
        protected static System.Collections.Hashtable hk = new System.Collections.Hashtable();

        /// <summary>
        /// Switches values array
        /// </summary>
        protected static System.Collections.Hashtable hv = new System.Collections.Hashtable();

        /// <summary>
        /// Switches array
        /// </summary>
        protected static System.Collections.ArrayList switches = new System.Collections.ArrayList();

        /// <summary>
        /// This is the source of the spaces used for padding. Its length is the widest padding that
        /// Format and GetHelpString can produce.
        /// </summary>
        private const string e = "                                                                                                                                                                                ";

        /// <summary>
        /// Write the line to standard output in case the user wants it
        /// </summary>
        /// <param name="s">the string to write</param>
        public static void WriteLine(string s)
        {
            if (verboseMode)
                Console.WriteLine(s);
        }

        /// <summary>
        /// Wait for enrer
        /// </summary>
        public static void WaitForEnterPressed()
        {
            if (verboseMode)
            {
                Console.Write("Press <ENTER> key . . . ");
                // This blocks until a line is read, but only in verbose mode.
                Console.ReadLine();
            }
        }

        /// <summary>
        /// Append a string to StringBuilder
        /// </summary>
        /// <param name="sb">The destination string</param>
        /// <param name="s">The appending string</param>
        public static void SbAppendLine(System.Text.StringBuilder sb, string s)
        {
            sb.Append(s);
            // This uses the platform newline, unlike the help text, which always uses "\r\n".
            sb.Append(System.Environment.NewLine);
        }
    };
}

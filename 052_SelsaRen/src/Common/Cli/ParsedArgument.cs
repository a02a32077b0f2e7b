/*
 * Turns one switch and its values into a ParsedArgument from either of two sources. An XML element
 * from an argument file gives its name as the switch name, and its text is split into values on
 * whitespace, with quoted runs kept whole. A command-line token must look like "/name" or
 * "/name:value".
 */
using System.Collections.Specialized;
using System.Text;
using System.Xml;
using SelsaRen.Common.Properties;

namespace SelsaRen.Common.Cli
{
    /// ------------------------------------------------------------------
    /// <summary>
    /// This class encapsulates a switch and its arguments from a concrete
    /// string[] or the xml arg file.
    /// </summary>
    /// ------------------------------------------------------------------
    internal class ParsedArgument
    {
        #region Constructors

        /// <summary>
        /// Element name becomes the switch name; inner text is split by SplitTextToStrings.
        /// </summary>
        public ParsedArgument(XmlNode node)
        {
            SwitchName = node.Name;
            SplitTextToStrings(node.InnerText);
        }

        /// <summary>
        /// Everything after the first colon is one value, even if it holds more colons: "/out:c:\x"
        /// gives name "out" and value "c:\x", "/v:" gives name "v" with no values, and "/:x" fails
        /// for its empty name. Whitespace before the colon is rejected.
        /// </summary>
        public ParsedArgument(string commandLineArg)
        {
            if (!commandLineArg.StartsWith("/") || commandLineArg.Length < 2)
            {
                var msg = string.Format(CliStrings.BadSwitchFromatFmt, commandLineArg);
                throw new CliException(ErrorCodes.InvalidSwitch, msg);
            }

            var buff = new StringBuilder();
            for (var i = 1; i < commandLineArg.Length; i++)
            {
                var ch = commandLineArg[i];
                if (char.IsWhiteSpace(ch) && SwitchName == null)
                {
                    var msg = string.Format(CliStrings.BadSwitchFromatFmt, commandLineArg);
                    throw new CliException(ErrorCodes.InvalidSwitch, msg);
                }
                if (ch == ':' && SwitchName == null)
                {
                    SwitchName = buff.ToString();
                    buff.Length = 0;
                }
                else
                    buff.Append(ch);
            }
            if (SwitchName == null)
                SwitchName = buff.ToString();
            else if (buff.Length > 0)
                Values.Add(buff.ToString());

            if (string.IsNullOrEmpty(SwitchName))
            {
                var msg = string.Format(CliStrings.BadSwitchFromatFmt, commandLineArg);
                throw new CliException(ErrorCodes.InvalidSwitch, msg);
            }
        }

        #endregion

        #region Properties

        public string SwitchName { get; }

        public StringCollection Values { get; } = new StringCollection();

        #endregion

        #region Private methods

        /// <summary>
        /// A quote at the start of a token opens a quoted run in which spaces are kept; the closing
        /// quote is dropped, and a doubled quote inside the run adds one literal quote. "\"a b\" c"
        /// gives values "a b" and "c".
        /// </summary>
        private void SplitTextToStrings(string text)
        {
            text = text.Trim();
            var buff = new StringBuilder();
            var goingString = false;
            var closingQuote = false;
            foreach (var c in text)
            {
                if (c == '\"')
                {
                    if (buff.Length == 0)
                    {
                        goingString = true;
                        continue;
                    }
                    if (!closingQuote)
                    {
                        if (buff.Length > 0)
                            closingQuote = true;
                        continue;
                    }
                    closingQuote = false;
                }
                if (char.IsWhiteSpace(c) && (!goingString || closingQuote))
                {
                    if (buff.Length > 0)
                        Values.Add(buff.ToString());
                    goingString = false;
                    closingQuote = false;
                    buff.Length = 0;
                }
                else
                    buff.Append(c);
            }
            if (buff.Length > 0)
                Values.Add(buff.ToString());
        }

        #endregion
    }
}

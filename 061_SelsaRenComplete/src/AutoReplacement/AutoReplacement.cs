/*
 * Manages a user's word replacements stored as XML in the file at FileHelper.ReplacementFilePath.
 * Each entry is a Replacement element: its Find attribute holds the short word and its CDATA
 * content holds the expanded text. ReplacementDoc reloads the file from disk on every access and
 * creates a minimal document when the file is absent, so AddReplacement and GetReplacement each
 * work on a fresh copy rather than on shared state. Both query the current root name first and
 * fall back to an msSQLed root. AddReplacement writes the whole document back after a change, and
 * ToXPathLiteral quotes user text so it can be embedded in the XPath predicates.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Complete.Helpers;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Complete.AutoReplacement
{
    public static class AutoReplacement
    {
        public static XmlDocument ReplacementDoc
        {
            get
            {
                // Each get builds and returns a new document; changes made to it persist only if
                // the caller saves it, as AddReplacement does.
                XmlDocument doc = new XmlDocument();
                try
                {
                    string replacementFile = FileHelper.ReplacementFilePath;
                    if (!File.Exists(replacementFile))
                    {
                        // A missing file is created with the empty current-format root, so later
                        // queries and appends find the WordReplacements element.
                        doc.LoadXml("<SelsaRenEdit><WordReplacements/></SelsaRenEdit>");
                        doc.Save(replacementFile);
                    }
                    else
                    {
                        try
                        {
                            doc.Load(replacementFile);
                        }
                        catch (XmlException)
                        {
                            Exception exception = new Exception("The Replacements.xml file is corrupted.  Please correct or remove and reinstall Edit to correct.");
                            CompleteLogger.Instance.Exception(exception);
                            MetroMessage.Exception(null, exception);
                            // A parse failure is shown to the user and logged, and null tells
                            // callers the replacements are unavailable.
                            return null;
                        }
                    }
                }
                catch (System.Exception exception)
                {
                    MetroMessage.Exception(null, exception);
                    CompleteLogger.Instance.Exception(exception);
                    // Any other failure while creating, saving or loading the file is also shown
                    // and logged and yields null.
                    return null;
                }

                return doc;
            }
        }

        public static bool AddReplacement(string find, string replace)
        {
            string findValue = find;

            XmlDocument doc = ReplacementDoc;
            if (doc == null)
            {
                return false;
            }

            XmlNode node = null;
            //Compatibility for old configuration files
            try
            {
                // Documents may use either of two root names; the second path is tried if the
                // first query finds nothing.
                node = doc.SelectSingleNode("/SelsaRenEdit/WordReplacements/Replacement[@Find=" + ToXPathLiteral(findValue) + "]")
                    ?? doc.SelectSingleNode("/msSQLed/WordReplacements/Replacement[@Find=" + ToXPathLiteral(findValue) + "]");
            }
            catch
            {
                try
                {
                    node = doc.SelectSingleNode("/msSQLed/WordReplacements/Replacement[@Find=" + ToXPathLiteral(findValue) + "]");
                }
                catch
                {
                    //document is empty so node wont be created
                }
            }
            // When no entry matches, a new element is built; the stored Find value has all spaces
            // removed, so "my word" is saved as "myword".
            if (node == null)
            {
                node = doc.CreateElement("Replacement");
                XmlAttribute attribute = doc.CreateAttribute("Find");
                attribute.InnerText = find.Replace(" ", string.Empty);
                node.Attributes.Append(attribute);
                XmlCDataSection cdata = doc.CreateCDataSection(replace);
                node.AppendChild(cdata);

                //Compatibility for old configuration files
                try
                {
                    // If the current root is absent, SelectSingleNode returns null and AppendChild
                    // throws, so the catch retries under the msSQLed root; if neither root exists
                    // the node is not added, but the file is still saved.
                    doc.SelectSingleNode("/SelsaRenEdit/WordReplacements").AppendChild(node);
                }
                catch
                {
                    try
                    {
                        doc.SelectSingleNode("/msSQLed/WordReplacements").AppendChild(node);
                    }
                    catch
                    {
                        //document is empty so node wont be created
                    }
                }
            }
            else
            {
                // Only Yes overwrites the existing replacement; No and Cancel abort.
                if (MetroMessage.Question(null,
                     "Replacement '" + find +
                     "' is already assigned to '" + node.InnerText + "'. Would you like to overwrite replacement?", MessageBoxButtons.YesNoCancel) !=
                     DialogResult.Yes)
                {
                    return false;
                }
                // Clearing InnerXml drops every child, so the element ends with exactly one CDATA
                // section holding the new text.
                node.InnerXml = string.Empty; //to remove existing Cdata node
                XmlCDataSection cdata = doc.CreateCDataSection(replace);
                node.AppendChild(cdata);
            }

            // Reached after a new entry or a confirmed overwrite; the saved document replaces what
            // was on disk.
            doc.Save(FileHelper.ReplacementFilePath);
            return true;
        }

        /// <summary>
        /// Reverse lookup: returns the Find word whose stored text equals replace, or an empty
        /// string when nothing matches.
        /// </summary>
        public static string GetReplacement(string replace)
        {
            XmlDocument doc = ReplacementDoc;

            XmlNode node = null;
            //Compatibility for old configuration files
            try
            {
                // Matches the replacement text stored as CDATA, or a Replace attribute.
                string literal = ToXPathLiteral(replace);
                // The '.' test compares the element's string value, which is its CDATA text, so
                // entries written by AddReplacement match here as well as entries carrying a
                // Replace attribute.
                node = doc.SelectSingleNode("/SelsaRenEdit/WordReplacements/Replacement[@Replace=" + literal + " or .=" + literal + "]")
                    ?? doc.SelectSingleNode("/msSQLed/WordReplacements/Replacement[@Replace=" + literal + " or .=" + literal + "]");
            }
            catch
            {
                // If ReplacementDoc returned null, both queries throw and are swallowed, so the
                // method returns an empty string.
                try
                {
                    node = doc.SelectSingleNode("/msSQLed/WordReplacements/Replacement[@Replace=" + ToXPathLiteral(replace) + "]");
                }
                catch
                {
                    //document is empty
                }
            }
            return node != null ? node.SelectSingleNode("@Find").InnerText : string.Empty;
        }

        public static DialogResult ShowReplacementDialog(IWin32Window parent, string replace)
        {
            AssignAutoReplacements replacementDialog = new AssignAutoReplacements(replace);
            return replacementDialog.ShowDialog(parent);
        }

        /// <summary>
        /// XPath 1.0 has no escape sequences, so this picks a quoting form it can parse: text
        /// without apostrophes goes in single quotes, text with apostrophes but no double quotes
        /// goes in double quotes, and text with both is split into concat pieces. For a'b"c the
        /// result is concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value == null)
            {
                // Null is treated as the empty string literal.
                return "''";
            }
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

    }
}

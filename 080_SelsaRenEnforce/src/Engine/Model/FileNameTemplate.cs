using SelsaRen.Common.Logging;
using System;
using System.IO;
using System.Text;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// Defines a string name template in which be embedded databse name and/or rulebase name.
    /// </summary>
    [Serializable]
    public class FileNameTemplate
    {
        #region Tags

        /// <summary>
        /// % tag for database
        /// </summary>
        protected const String DatabaseTag = "%database%";

        /// <summary>
        /// % tag for rulebase
        /// </summary>
        protected const String RulebaseTag = "%rulebase%";

        /// <summary>
        /// Sample database tag.
        /// </summary>
        protected const string SAMPLE_DATABASE = "";

        /// <summary>
        /// Sample project tag.
        /// </summary>
        protected const string SAMPLE_PROJECT = "MyProject";

        /// <summary>
        /// Sample server tag.
        /// </summary>
        protected const string SAMPLE_SERVER = "MyServer";

        /// <summary>
        /// % tag for server
        /// </summary>
        protected const String ServerTag = "%server%";

        /// <summary>
        /// Collection of accepted tags
        /// </summary>
        private static readonly String[] acceptedTags =
            new[] { ServerTag, DatabaseTag, RulebaseTag };

        /// <summary>
        /// Array of characters used as directory separator characters.
        /// </summary>
        /// <remarks>
        /// Contains only ':' character that is the directory separator in absolute file paths.
        /// </remarks>
        public static readonly char[] DirectoryChars =
            new[] { Path.VolumeSeparatorChar };

        #endregion Tags

        /// <summary>
        /// Actual file name template.
        /// </summary>
        protected string currentValue;

        private DateTime dateTimeNow = DateTime.MinValue;

        /// <summary>
        /// Constructor that initialie properties with default values, i.e. build-in default value.
        /// </summary>
        public FileNameTemplate()
        {
            // The constructor always starts from the built-in "%server%.%database%.%rulebase%"
            // template, so GetValue never runs on a null currentValue.
            ResetToDefault();
        }

        /// <summary>
        /// Gets value of collection of accepted tags.
        /// </summary>
        /// <value>
        /// Collection of accepted tags.
        /// </value>
        public virtual String[] AcceptedTags
        {
            get
            {
                return FileNameTemplate.acceptedTags;
            }
        }

        /// <summary>
        /// Sets date and time that have to be used for compute tags.
        /// </summary>
        public DateTime DateTimeNow
        {
            set
            {
                this.dateTimeNow = value;
            }
        }

        /// <summary>
        /// Gets value of sample that must be used with property 'Value'.
        /// </summary>
        public virtual String Sample
        {
            get
            {
                // Sample returns the raw tag pattern, not a filled-in name; SampleValue is the
                // method that substitutes sample names.
                return string.Format(@"{0}.{1}.{2}", ServerTag, DatabaseTag, RulebaseTag);
            }
        }

        /// <summary>
        /// Gets or sets file name template that contain the current value for any tags.
        /// </summary>
        public String Value
        {
            get
            {
                return this.currentValue;
            }
            set
            {
                String errorMessage;
                // An invalid template is silently dropped and the previous value stays; the error
                // message is discarded. A null or empty value passes Validate but is not stored.
                if (!String.IsNullOrEmpty(value) && Validate(value, out errorMessage))
                {
                    this.currentValue = value;
                }
            }
        }

        /// <summary>
        /// Removes invalid characters from specified file name
        /// </summary>
        /// <param name="fileName">File name from which needs to be removed invalid characters</param>
        /// <returns>File name without invalid characters</returns>
        public static String EncodeFileName(String fileName)
        {
            // Each reserved file-name character is mapped to a printable substitute, for example
            // "srv\inst:1" becomes "srv-inst-1". A null fileName yields an empty builder rather
            // than an exception.
            StringBuilder encodedFileName = new StringBuilder(fileName);
            encodedFileName.Replace(":", "-");
            encodedFileName.Replace(">", "}");
            encodedFileName.Replace("<", "{");
            // Character 34 is the double quote, which becomes a single quote.
            encodedFileName.Replace(Convert.ToChar(34).ToString(), "'");
            encodedFileName.Replace(@"\", "-");
            encodedFileName.Replace("/", "&");
            encodedFileName.Replace("|", "^");
            encodedFileName.Replace("*", "%");
            encodedFileName.Replace("?", ";");

            return encodedFileName.ToString();
        }

        /// <summary>
        /// Resets value to default value and reset auto-detected format, if it's possible.
        /// </summary>
        public virtual void ResetToDefault()
        {
            currentValue = string.Format(@"{0}.{1}.{2}", ServerTag, DatabaseTag, RulebaseTag);
        }

        /// <summary>
        /// Gets file name template that contains sample value.
        /// </summary>
        /// <param name="template">Template in which the sample values will be embedded.
        /// </param><returns>Template with embedded sample values.</returns>
        public virtual String SampleValue(string template)
        {
            FileNameTemplate sampleFormat = new FileNameTemplate();
            sampleFormat.Value = template;

            // The sample database name is empty, so GetValue falls back to the literal "DATABASE"
            // for that tag. For example "%server%_%database%" gives "MyServer_DATABASE".
            return sampleFormat.GetValue(SAMPLE_SERVER, SAMPLE_DATABASE, SAMPLE_PROJECT);
        }

        /// <summary>
        /// Gets a value indicating whether the specified file name is valid.
        /// </summary>
        /// <param name="fileName">File name that should be checked.</param>
        /// <returns>True if file name is valid, otherwise false.</returns>
        public Boolean Validate(string fileName, out string errorMessage)
        {
            // Null or empty input counts as valid and leaves errorMessage empty.
            if (!string.IsNullOrEmpty(fileName))
            {
                StringBuilder strBuilder = new StringBuilder(fileName);
                foreach (string tag in AcceptedTags)
                {
                    // Tags are swapped for a harmless letter first so that their '%' signs are not
                    // judged. This replacement is case-sensitive, so "%SERVER%" is checked as
                    // literal text.
                    strBuilder.Replace(tag, "a");
                }
                String checkedName = strBuilder.ToString();

                Int32 position = checkedName.IndexOfAny(Path.GetInvalidPathChars());
                if (position > -1)
                {
                    errorMessage = string.Format("File Name template cannot contain symbol '{0}'.", checkedName[position]);
                    return false;
                }

                // The volume separator ':' is rejected so that the template cannot produce an
                // absolute path with a drive letter.
                position = checkedName.IndexOfAny(DirectoryChars);
                if (position > -1)
                {
                    errorMessage = string.Format("File Name template cannot contain symbol '{0}'.", checkedName[position]);

                    return false;
                }

                try
                {
                    // Constructing a FileInfo is used only as a final check: it throws on names
                    // the framework rejects, for example names that are too long.
                    new FileInfo(checkedName);
                }
                catch (Exception ex)
                {
                    SelsaRen.Common.Logging.Logger.Exception(ex);
                    errorMessage = ex.Message;
                    return false;
                }
            }

            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Gets a value of current file name template.
        /// </summary>
        /// <param name="aServerName">Server name that will be embedded in the template.
        /// </param><param name="aDatabaseName">Database name that will be embedded in the template.
        /// </param><param name="aRulebaseName">Rulebase name that will be embedded in the template.
        /// </param><returns>Template with embedded server, database and rulebase names.</returns>
        internal string GetValue(String aServerName, string aDatabaseName, string aRulebaseName)
        {
            StringBuilder resultTemplate = new StringBuilder();

            Int32 currentIndex = 0;
            Int32 firstTagIndex = -1;
            Int32 lastTagIndex = -1;

            do
            {
                // The scan runs '%' to '%'. A matched tag (compared case-insensitively) is
                // replaced and skipped whole. An unmatched pair emits only its first '%' and
                // rescans from the next character, so the closing '%' may start a real tag; for
                // example "50%%server%" gives "50%" followed by the server name.
                firstTagIndex = currentValue.IndexOf('%', currentIndex);
                if (firstTagIndex >= currentIndex)
                {
                    resultTemplate.Append(currentValue.Substring(currentIndex, firstTagIndex - currentIndex));
                    currentIndex = firstTagIndex;

                    lastTagIndex = currentValue.IndexOf('%', firstTagIndex + 1);
                    // With no closing '%', lastTagIndex stays -1 and the loop ends; the rest of
                    // the text, including the lone '%', is copied unchanged below.
                    if (lastTagIndex != -1)
                    {
                        string tag = currentValue.Substring(firstTagIndex, lastTagIndex - firstTagIndex + 1);

                        bool existedTag = false;
                        foreach (string item in AcceptedTags)
                        {
                            if (string.Compare(item, tag, true) == 0)
                            {
                                // Lower-casing maps "%Server%" onto the lower-case constants that
                                // the switch in Replace matches.
                                tag = Replace(tag.ToLower(), aServerName, aDatabaseName, aRulebaseName);
                                existedTag = true;
                                break;
                            }
                        }

                        if (existedTag)
                        {
                            resultTemplate.Append(tag);
                            currentIndex = lastTagIndex + 1;
                        }
                        else
                        {
                            resultTemplate.Append(currentValue[firstTagIndex]);
                            currentIndex++;
                        }
                    }
                }
            } while (firstTagIndex != -1 && lastTagIndex != -1 && currentIndex < currentValue.Length);

            // This copies the text after the last tag. When the loop found no '%' at all,
            // currentIndex is still 0 and the whole template is copied.
            if (currentValue.Length > currentIndex)
            {
                resultTemplate.Append(currentValue.Substring(currentIndex));
            }

            return resultTemplate.ToString();
        }

        /// <summary>
        /// Removes all control characters from string.
        /// </summary>
        /// <param name="text">String from which needs to be removed nonprintable charaters</param>
        /// <returns>String without nonprintable charaters</returns>
        private static string RemoveNonPrintableChars(string text)
        {
            StringBuilder resultText = new StringBuilder();

            if (text != null)
            {
                for (Int32 index = 0; index < text.Length; index++)
                {
                    Char currentChar = text[index];
                    // Control characters are dropped before encoding, so a name such as "db\tname"
                    // becomes "dbname".
                    if (!Char.IsControl(currentChar))
                    {
                        resultText.Append(currentChar);
                    }
                }
            }

            return EncodeFileName(resultText.ToString());
        }

        /// <summary>
        /// Gets a value of spacified tag.
        /// </summary>
        /// <param name="tag">Tag that needs to be replaced.</param>
        /// <param name="aServerName">Server name that will be replaced with spacified tags.</param>
        /// <returns>Value of spacified tag.</returns>
        private static String Replace(String tag, String aServerName, string aDatabaseName, string aRulebaseName)
        {
            // The switch only sees tags that matched AcceptedTags; anything else would yield an
            // empty string.
            String result = String.Empty;

            switch (tag)
            {
                case ServerTag:
                    {
                        // Empty or null names fall back to the upper-case tag word, so the file
                        // name never loses that segment entirely.
                        if (!String.IsNullOrEmpty(aServerName))
                        {
                            result = RemoveNonPrintableChars(aServerName);
                        }
                        else
                        {
                            // default value if user define format %SERVER%
                            result = "SERVER";
                        }
                        break;
                    }
                case DatabaseTag:
                    {
                        if (!string.IsNullOrEmpty(aDatabaseName))
                        {
                            result = RemoveNonPrintableChars(aDatabaseName);
                        }
                        else
                        {
                            // default value if user define format %DATABASE%
                            result = "DATABASE";
                        }
                        break;
                    }
                case RulebaseTag:
                    {
                        if (!string.IsNullOrEmpty(aRulebaseName))
                        {
                            result = RemoveNonPrintableChars(aRulebaseName);
                        }
                        else
                        {
                            // default value if user define format %RULEBASE%
                            result = "RULEBASE";
                        }
                        break;
                    }
            }

            return result;
        }
    }
}

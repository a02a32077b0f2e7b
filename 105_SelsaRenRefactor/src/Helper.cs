using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Errors;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Refactor.Forms.Refactor;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor
{
    /// <summary>
    /// This class contain helping functions.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Unique numeric identification for the add-in.
        /// </summary>
        private static int s_callerId;

        /// <summary>
        /// Program path used to define the place for the configuration folder.
        /// </summary>
        private static string s_configPathCurrent;

        /// <summary>
        /// Program path used to define the place for the old configuration folder. 
        /// </summary>
        private static string s_configPathOld;

        /// <summary>
        /// Path to the layouts file.
        /// </summary>
        private static string s_layoutsFilePathCurrent;

        /// <summary>
        /// User's My Documents path.
        /// </summary>
        private static string s_myDocumentsPath;

        /// <summary>
        /// Path to the options file.
        /// </summary>
        private static string s_optionsFilePathCurrent;

        /// <summary>
        /// Path to the profile file.
        /// </summary>
        private static string s_profileFilePathCurrent;

        /// <summary>
        /// Property used to set and get CallerId.
        /// </summary>
        public static int CallerId
        {
            get { return s_callerId; }
            set { s_callerId = value; }
        }

        /// <summary>
        /// Property used to set and get SelsaRen Refactor settings and other documents folder.
        /// </summary>
        public static string DocumentsFolder => s_myDocumentsPath ??
                                             (s_myDocumentsPath =
                                                 Path.Combine(
                                                     Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                                     @"SelsaRen\SelsaRen Refactor"));
        /// <summary>
        /// Get the current configuration folder.
        /// </summary>
        public static string SettingsFolderCurrent => s_configPathCurrent ??
                                                   (s_configPathCurrent = Path.Combine(
                                                        Environment.GetFolderPath(
                                                            Environment.SpecialFolder.LocalApplicationData), @"SelsaRen\SelsaRen Refactor"));

        /// <summary>
        /// Get the old configuration folder.
        /// </summary>
        public static string SettingsFolderOld => s_configPathOld ??
                                               (s_configPathOld = Path.Combine(
                                                    Environment.GetFolderPath(Environment
                                                        .SpecialFolder.LocalApplicationData),
                                                    @"SelsaRen\SelsaRenRefactor"));

        /// <summary>
        /// Property used to set and get the current layouts file path.
        /// </summary>
        public static string LayoutsFilePathCurrent => s_layoutsFilePathCurrent ??
                                                    (s_layoutsFilePathCurrent =
                                                     Path.Combine(SettingsFolderCurrent, "Layouts.xml"));
        /// <summary>
        /// Property used to set and get the current options file path.
        /// </summary>
        public static string OptionsFilePathCurrent => s_optionsFilePathCurrent ??
                                                    (s_optionsFilePathCurrent =
                                                     Path.Combine(SettingsFolderCurrent, "Options.xml"));

        /// <summary>
        /// Property used to set and get the current profile file path.
        /// </summary>
        public static string ProfileFilePathCurrent => s_profileFilePathCurrent ??
                                                    (s_profileFilePathCurrent =
                                                     Path.Combine(SettingsFolderCurrent, "FormattingOptions.xml"));
        /// <summary>
        /// Check if input parameters are incorrect.
        /// </summary>
        /// <param name="msg">Parameter which we will check.</param>
        /// <param name="msgForTooltip">Message shown in tooltip error.</param>
        /// <returns>true/false.</returns>
        public static bool AreInputParameterIncorrect(string msg, out string msgForTooltip)
        {
            // Matches on the text of the message. The first rule that matches decides the result,
            // and msg must not be null.
            if (msg.Contains("Maximum length is 128."))
            {
                msgForTooltip = GuiStrings.ALL_REAFCTORS_OBJECT_NAME_MAX_LENGHT;
                return true;
            }

            // A missing-type message is passed through as the tooltip unchanged.
            if (msg.Contains("The type") && msg.Contains("doesn't exist."))
            {
                msgForTooltip = msg;
                return true;
            }

            msgForTooltip = string.Empty;
            return false;
        }

        /// <summary>
        /// Check if input parameters are incorrect.
        /// </summary>
        /// <param name="msg">Parameter which we will check.</param>
        /// <returns>true/false.</returns>
        public static bool AreInputParameterIncorrect(string msg)
        {
            string tooltip;
            return AreInputParameterIncorrect(msg, out tooltip);
        }

        /// <summary>
        /// Convert the summary from Api to summary wrapper objects.
        /// </summary>
        /// <param name="actionsInSequence">Summary from Api.</param>
        /// <returns>List of summary wrapper objects.</returns>
        public static List<SummaryWrapper> ConvertSummaryToSummaryWrapper(
            ReadOnlyCollection<Summary> actionsInSequence)
        {
            var convertList = new List<SummaryWrapper>();
            if (actionsInSequence == null || actionsInSequence.Count == 0)
            {
                return convertList;
            }

            // Group ids start at 11 and go up whenever the category changes from the previous
            // action (compared case-insensitively). For categories A, A, B, A the ids are 11, 12,
            // 13, 14 and the groups are 11, 11, 12, 13, so a category that comes back later gets a
            // new group.
            int i = 11;
            Summary temp = null;
            //priprema podataka za tree
            foreach (Summary t in actionsInSequence)
            {
                if (temp != null && SelsaRen.Common.Formatting.Helpers.StringUtility.Compare(temp.Category, t.Category, true) != 0)
                {
                    i++;
                }
                SummaryWrapper tempOBJ;
                // The id is the position in the list plus 11, which matches the starting group
                // number.
                convertList.Add(tempOBJ = new SummaryWrapper(t, convertList.Count + 11, i));
                temp = t;
            }
            return convertList;
        }

        /// <summary>
        /// Convert all the special characters in the value to html representation.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Converted value.</returns>
        public static string ConvertValue(string value)
        {
            var sb = new StringBuilder();
            // Each UTF-16 char becomes "%" plus its lowercase hex code with no padding. For
            // example, "a b" gives "%61%20%62" and a line feed gives "%a". A null value throws.
            foreach (char c in value)
            {
                sb.AppendFormat("%{0:x}", (int)c);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Normalize the line endings so that every LF is preceded by a CR.
        /// </summary>
        /// <param name="text">Text to change.</param>
        /// <returns>Changed text.</returns>
        public static string CorrectLineEndings(string text)
        {
            if (!text.Contains("\n"))
            {
                //String is already in correct format
                return text;
            }

            var regex = new Regex("[^\r]\n", RegexOptions.Singleline);

            Match match;
            if (!(match = regex.Match(text)).Success)
            {
                //String does not contain any "\n" that is not preceded by a "\r"
                return text;
            }

            //Replace all CRLFs with just "\n"
            text = text.Replace("\r\n", "\n");
            //Replace all "\n" with CRLFs
            text = text.Replace("\n", "\r\n");
            // CRLFs were collapsed to LF before every LF was expanded, so existing pairs never
            // turn into CR CR LF. For example, "a\r\nb\nc" becomes "a\nb\nc" and then
            // "a\r\nb\r\nc".
            return text;
        }

        /// <summary>
        /// Execute sql query.
        /// </summary>
        /// <param name="ownerWin"></param>
        /// <param name="server">Server where we will execute query.</param>
        /// <param name="database">Database where we will execute query.</param>
        /// <param name="userName">Username</param>
        /// <param name="password">Password.</param>
        /// <param name="refactorResult">Query value.</param>
        /// <param name="icon">Application icon.</param>
        /// <param name="caption">Application caption.</param>
        /// <param name="owner">Current app form.</param>
        /// <returns>true/false</returns>
        public static bool ExecuteSqlQuery(System.Windows.Forms.IWin32Window ownerWin, string server, string database, string userName, string password, string refactorResult, Icon icon, string caption, Form owner)
        {
            if (string.IsNullOrEmpty(refactorResult))
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Fill combobox with all data types.
        /// </summary>
        /// <param name="serverVersion"></param>
        /// <returns></returns>
        public static List<string> GetDataTypes(int serverVersion)
        {
            // The base list holds the types offered for every server version, and the
            // version-dependent types are appended below.
            var ret = new List<string>();
            ret.Add("bigint");
            ret.Add("binary(50)");
            ret.Add("bit");
            ret.Add("char(10)");
            ret.Add("datetime");
            ret.Add("decimal(18, 0)");
            ret.Add("float");
            ret.Add("image");
            ret.Add("int");
            ret.Add("money");
            ret.Add("nchar(10)");
            ret.Add("ntext");
            ret.Add("numeric(18, 0)");
            ret.Add("nvarchar(50)");
            ret.Add("nvarchar(MAX)");
            ret.Add("real");
            ret.Add("smalldatetime");
            ret.Add("smallint");
            ret.Add("smallmoney");
            ret.Add("sql_variant");
            ret.Add("sysname");
            ret.Add("text");
            ret.Add("timestamp");
            ret.Add("tinyint");
            ret.Add("varbinary(50)");
            ret.Add("varbinary(MAX)");
            ret.Add("varchar");
            ret.Add("varchar(50)");

            //These types are available from SQL Server 2005 on.
            if (serverVersion != 80)
            {
                // Added for every server version except 80.
                ret.Add("uniqueidentifier");
                ret.Add("xml");
            }
            //These types are available from SQL Server 2008 on.
            if (serverVersion > 90)
            {
                // Added only when the version number is above 90, which also covers every version
                // that passed the previous check.
                ret.Add("date");
                ret.Add("datetime2(7)");
                ret.Add("datetimeoffset(7)");
                ret.Add("geography");
                ret.Add("geometry");
                ret.Add("hierarchyid");
                ret.Add("time(7)");
            }
            // Sorting puts the version-specific types in among the base types, so their position
            // is not fixed.
            ret.Sort();
            return ret;
        }

        /// <summary>
        /// Method that returns icon for SQL object image list. Object could is database object. 
        /// </summary>
        /// <param name="obj">database object to return image</param>
        /// <returns>database object image</returns>
        public static Image GetFormattedImage(ISqlObject obj)
        {
            return GetFormattedImage(obj.ObjectClassName);
        }

        /// <summary>
        /// Method that returns icon for SQL object image list. Object is string representation of database object. 
        /// </summary>
        /// <param name="objType"></param>
        /// <returns></returns>
        public static Image GetFormattedImage(string objType)
        {
            // Type names are compared case-insensitively. Any name not listed below keeps the
            // bookmark icon.
            Image icon = Icons.Bookmark.Small(BackColorType.Light);
            if (StringUtility.Compare(objType, "Table", true) == 0)
            {
                icon = Icons.TableIcon.Small(BackColorType.Light);
            }
            else if (StringUtility.Compare(objType, "View", true) == 0)
            {
                icon = Icons.SynonymDocument.Small(BackColorType.Light);
            }
            else if (StringUtility.Compare(objType, "Procedure", true) == 0)
            {
                icon = Icons.DocumentGear.Small(BackColorType.Light);
            }
            else if (StringUtility.Compare(objType, "Function", true) == 0 || StringUtility.Compare(objType, "Aggregate", true) == 0)
            {
                icon = Icons.Script.Small(BackColorType.Light);
            }
            else if (StringUtility.Compare(objType, "Trigger", true) == 0)
            {
                icon = Icons.UserSettings.Small(BackColorType.Light);
            }
            else if (StringUtility.Compare(objType, "Synonym", true) == 0)
            {
                icon = Icons.RelationDocument.Small(BackColorType.Light);
            }
            else if (StringUtility.Compare(objType, "Extended Property", true) == 0)
            {
                icon = Icons.Defaults.Small(BackColorType.Light);
            }
            else if (StringUtility.Compare(objType, "Check Constraint", true) == 0)
            {
                icon = Icons.CheckConstraint.Small(BackColorType.Light);
            }
            else if (StringUtility.Compare(objType, "Foreign Key", true) == 0)
            {
                icon = Icons.DataFileKey.Small(BackColorType.Light);
            }
            else if (StringUtility.Compare(objType, "Primary Key", true) == 0)
            {
                icon = Icons.PrimaryKey.Small(BackColorType.Light);
            }
            else if (StringUtility.Compare(objType, "Index", true) == 0)
            {
                icon = Icons.FrameAttributes.Small(BackColorType.Light);
            }
            else if (StringUtility.Compare(objType, "Column", true) == 0)
            {
                icon = Icons.Column.Small(BackColorType.Light);
            }
            return icon;
        }

        /// <summary>
        /// Return the qualified name of database object.
        /// </summary>
        /// <param name="owner">Database object owner.</param>
        /// <param name="name">Database object name.</param>
        /// <returns>Qualified name.</returns>
        public static string GetQualifiedName(string owner, string name)
        {
            // The owner is wrapped in brackets only when it contains a space. No other character
            // triggers quoting.
            string ownerWrapper = (owner != null && owner.Contains(" ") ? StringUtility.Format("[{0}]", owner) : owner) + ".";
            // The owner is left out when it is null, empty or exactly "dbo" (case-sensitive). For
            // example, ("dbo", "My Table") gives "[My Table]" and ("sales team", "order") gives
            // "[sales team].order".
            string ownerName = string.IsNullOrEmpty(owner) || owner.Equals("dbo") ? string.Empty : ownerWrapper;
            // The name must not be null, and like the owner it is bracketed only when it contains
            // a space.
            return StringUtility.Format("{0}{1}", ownerName, name.Contains(" ") ? StringUtility.Format("[{0}]", name) : name);
        }

        /// <summary>
        /// Convert the summary from API in text format
        /// </summary>
        /// <param name="refactor">Refactor type.</param>
        /// <param name="actionsInSequence">Summary list.</param>
        /// <param name="listOfWarnings">Warning list.</param>
        /// <param name="listOfModifiedObjects">Referencing object list.</param>
        /// <returns>Summary converted in text format.</returns>
        public static string GetSummary(RefactoringType refactor, ReadOnlyCollection<Summary> actionsInSequence, ReadOnlyCollection<Warning> listOfWarnings, ReadOnlyCollection<ISqlObject> listOfModifiedObjects)
        {
            var summary = new StringBuilder();
            string refactorCaption;
            switch (refactor)
            {
                case RefactoringType.SmartObjectRename:
                case RefactoringType.SmartColumnRename:
                case RefactoringType.SmartParameterRename:
                    refactorCaption = "-- Summary for the safe rename";
                    break;
                case RefactoringType.ChangeParameters:
                    refactorCaption = "-- Summary for the change parameters";
                    break;
                case RefactoringType.CopyOneToManyLinks:
                    refactorCaption = "-- Summary for the replace one-to-many relationship";
                    break;
                case RefactoringType.AddSurrogateKey:
                    refactorCaption = "-- Summary for the add surrogate key";
                    break;
                case RefactoringType.EncapsulateAsSp:
                case RefactoringType.EncapsulateAsScalarInlineFunction:
                case RefactoringType.EncapsulateAsTableInlineFunction:
                case RefactoringType.EncapsulateAsView:
                    refactorCaption = "-- Summary for the Encapsulate code as";
                    break;
                case RefactoringType.SplitTable:
                    refactorCaption = "-- Summary for the split table";
                    break;
                default:
                    refactorCaption = "-- Summary";
                    break;
            }

            summary.AppendLine(refactorCaption);
            summary.AppendLine("-- Actions in Sequence:");
            // Only the action list may be null. The warning and modified-object lists are counted
            // directly and must not be null.
            if (actionsInSequence != null && actionsInSequence.Count() > 0)
            {
                foreach (Summary action in actionsInSequence)
                {
                    summary.AppendLine("-- " + action.Caption);
                }
            }
            else
            {
                summary.AppendLine("-- None");
            }

            summary.AppendLine("-- Warnings:");
            // Each warning is written as "severity - description".
            if (listOfWarnings.Count() > 0)
            {
                foreach (Warning war in listOfWarnings)
                {
                    summary.AppendLine("-- " + war.Severity + " - " + war.Description);
                }
            }
            else
            {
                summary.AppendLine("-- None");
            }

            // A blank line separates the warnings from the referencing objects and also ends the
            // text. There is no blank line after the actions.
            summary.AppendLine();
            summary.AppendLine("-- Referencing Objects:");
            if (listOfModifiedObjects.Count() > 0)
            {
                foreach (ISqlObject sqlObject in listOfModifiedObjects)
                {
                    summary.AppendLine("-- " + sqlObject.QualifiedName);
                }
            }
            else
            {
                summary.AppendLine("-- None");
            }
            summary.AppendLine();
            return summary.ToString();
        }

        /// <summary>
        /// Check if function is a specific type.
        /// </summary>
        /// <param name="connectionString">Connection string to connect to server.</param>
        /// <param name="functionName">Function name which we will check.</param>
        /// <returns>Function type.</returns>
        public static string IsClrFunctionOfType(string connectionString, string functionName)
        {
            string type = string.Empty;
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                var str = connection.ServerVersion.Substring(0, connection.ServerVersion.IndexOf('.'));
            }
            return type;
        }

        /// <summary>
        /// Check if message has word that shows insufficient privilages.
        /// </summary>
        /// <param name="msg">Message which to check word.</param>
        /// <returns>true/false.</returns>
        public static bool IsInsufficientPermission(string msg)
        {
            // Plain case-sensitive substring checks against server message text. Messages in other
            // wording or languages are not recognised.
            if (msg.Contains("insufficient permissions") || msg.Contains("Login failed for user"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check if message has word that shows server is disable. 
        /// </summary>
        /// <param name="msg">Message which to check word.</param>
        /// <returns>true/false</returns>
        public static bool IsServerDisabled(string msg)
        {
            // Any one of these message fragments counts as the server being unavailable. The match
            // is case-sensitive.
            if (msg.Contains("SQL Server service has been paused.") ||
             msg.Contains("The connection's current state is closed.") ||
            msg.Contains("The server was not found or was not accessible.") ||
            msg.Contains("Could not connect to server") ||
           msg.Contains("A transport-level error has occurred when receiving results from the server."))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Formating stringbulider to be proper for result (runing sql script).
        /// </summary>
        /// <param name="sb">Stringbuilder to formatting.</param>
        /// <returns>Formatted stringbuilder.</returns>
        public static string PrepareStringBuilderForResult(StringBuilder sb)
        {
            string objToBeTransfered = sb.ToString();

            objToBeTransfered = objToBeTransfered.Trim();
            // Line breaks are removed, not replaced, so the text of adjacent lines is joined with
            // no separator.
            objToBeTransfered = objToBeTransfered.Replace("\r\n", string.Empty);
            objToBeTransfered = objToBeTransfered.Replace("\n", string.Empty);
            objToBeTransfered = objToBeTransfered.Replace("\r", string.Empty);
            if (!string.IsNullOrEmpty(objToBeTransfered))
            {
                return objToBeTransfered;
            }

            // Returns null, not an empty string, when nothing remains after trimming.
            return null;
        }

        /// <summary>
        /// Return the error message as it is.
        /// </summary>
        /// <param name="messageToSplit"></param>
        /// <param name="places"></param>
        /// <returns></returns>
        public static string SplitErrorMessage(string messageToSplit, string[] places)
        {
            return messageToSplit;
        }

        /// <summary>
        /// Check if default value and corrected value are equals.
        /// </summary>
        /// <param name="defaultValue">Default value.</param>
        /// <param name="correctedValue">Corrected value.</param>
        /// <param name="typeInfo">Data type info.</param>
        /// <returns>true/false</returns>
        internal static bool AreDefaultValueAndCorrectedIdentical(string defaultValue, string correctedValue, DataTypeInfo typeInfo)
        {
            // An exact match, ignoring case, is accepted for every type before any type-specific
            // rule is tried.
            if (StringUtility.Compare(defaultValue, correctedValue,true) == 0)
            {
                return true;
            }
            switch (typeInfo.SystemTypeId)
            {
                case NativeTypeId.Text:
                case NativeTypeId.VarChar:
                case NativeTypeId.Char:
                    // Single-byte string types also count as equal when the corrected value is the
                    // default in single quotes, e.g. abc against 'abc'.
                    if (StringUtility.Compare(StringUtility.Format("'{0}'", defaultValue), correctedValue,true) == 0)
                    {
                        return true;
                    }
                    break;
                case NativeTypeId.NText:
                case NativeTypeId.NVarChar:
                case NativeTypeId.NChar:
                case NativeTypeId.Xml:
                    // Unicode string types and XML count as equal when the corrected value is the
                    // N-prefixed quoted default, e.g. abc against N'abc'.
                    if (StringUtility.Compare(StringUtility.Format("N'{0}'", defaultValue), correctedValue,true) == 0)
                    {
                        return true;
                    }
                    break;
                default:
                    // Other type ids have no quoted form, so only the direct comparison above can
                    // succeed.
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Check if value have lenght that is more then zero.
        /// </summary>
        /// <param name="value">Value to check lenght.</param>
        /// <returns>true/false</returns>
        public static bool HasLength(string value)
        {
            return value != null && value.Length > 0;
        }

        /// <summary>
        /// For the older SSMS add-in's Object Explorer menus (109): the image of a context
        /// command. The images are missing, so it is a blank placeholder of the menu size.
        /// </summary>
        public static Image GetImageForContextCommand(string commandName)
        {
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// For the older SSMS add-in's Object Explorer menus (109): the shortcut text shown
        /// beside a context command, named as the add-in's commands; empty when none is set or enabled.
        /// </summary>
        public static string GetShortcutForContextCommandWithSP(string commandName)
        {
            SelsaRen.Refactor.Options.ShortcutOptionsPublic shortcuts = SelsaRen.Refactor.Options.ApplicationOptions.Instance.Public.ShortcutOptionsPublic;
            switch (commandName)
            {
                case "SplitTable":
                    return shortcuts.CheckSplitTable ? shortcuts.SplitTable : string.Empty;
                case "SafeRename":
                    return shortcuts.CheckSmartRename ? shortcuts.SmartRename : string.Empty;
                case "AddSurrogateKey":
                    return shortcuts.CheckAddKey ? shortcuts.AddKey : string.Empty;
                case "ChangeParameters":
                    return shortcuts.CheckChangeParameters ? shortcuts.ChangeParameters : string.Empty;
                case "ReplaceOneToManyLink":
                    return shortcuts.CheckReplaceRelationship ? shortcuts.ReplaceRelationship : string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Return first free parameter name.
        /// </summary>
        /// <param name="listPar">List of parameter names.</param>
        /// <returns></returns>
        internal static string ReturnFirstFreeParameterName(List<ParameterWraper> listPar)
        {
            int i = 1;
            // Picks the lowest n, starting at 1, for which @Parametern is unused. With @Parameter1
            // and @parameter3 present, this returns @Parameter2. The loop always ends because the
            // list is finite.
            while (DoesParameterWithTheSameNameExist(listPar, StringUtility.Format("@Parameter{0}",i)))
            {
                i++;
            }
            return StringUtility.Format("@Parameter{0}",i);
        }

        /// <summary>
        /// Check if parameter name already exists.
        /// </summary>
        /// <param name="pwList">List of parameter names to be checked.</param>
        /// <param name="parName">Check if this parameter name exists in list of parameter names.</param>
        /// <returns>true/false</returns>
        private static bool DoesParameterWithTheSameNameExist(IEnumerable<ParameterWraper> pwList, string parName)
        {
            foreach (ParameterWraper pw in pwList)
            {
                // Names are compared case-insensitively, so @PARAMETER1 blocks @Parameter1.
                if (StringUtility.Compare(pw.Name, parName, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}

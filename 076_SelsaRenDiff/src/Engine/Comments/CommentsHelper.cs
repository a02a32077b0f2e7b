/*
 * Builds the SQL comment lines, PRINT statements and summary texts that a generated
 * synchronization script carries, and each output checks the suppression switches on the Options
 * passed in. The static constructor fills lookup tables that map script action types to localized
 * format strings. GetSummary formats a top-level entry from an object's class name and name, and
 * the GetComment, GetPrint and GetMultiLineComment overloads wrap that text. ProcessSummary both
 * records the text in the project's summary list and writes it into the script builder.
 * GetScriptHeaderForObject frames an object's heading between separator comment lines and follows
 * it with a matching PRINT.
 */
using System;
using System.Collections;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine.Comments
{
    public abstract class CommentsHelper
    {
        /// <summary>
        /// Maps each registered ScriptActionType to a format string; GetSummary passes the object's
        /// class name as argument {0} and its name as {1}.
        /// </summary>
        private static Hashtable TopObjectsComments;
        /// <summary>
        /// Uses the same twelve action keys as TopObjectsComments, mapped to the sub-object
        /// phrasings from ScriptActionDescriptionForSubObjects.
        /// </summary>
        private static Hashtable SubObjectsComments;
        /// <summary>
        /// Separator line, written as a comment above and below each object heading.
        /// </summary>
        public static readonly string CommentLine;
        public static readonly string CommentSyncScriptFor;

        /// <summary>
        /// Runs once, before the class is first used. Hashtable.Add throws on a duplicate key, so
        /// each action type may be registered only once per table, and only the twelve listed
        /// action types get an entry.
        /// </summary>
        static CommentsHelper()
        {
            TopObjectsComments = new Hashtable();
            SubObjectsComments = new Hashtable();

            CommentLine = "=======================================================";
            CommentSyncScriptFor = strings.SynchronizationScriptFor;

            TopObjectsComments.Add(ScriptActionType.Create, ScriptActionDescription.Create);
            TopObjectsComments.Add(ScriptActionType.Alter, ScriptActionDescription.Alter);
            TopObjectsComments.Add(ScriptActionType.Drop, ScriptActionDescription.Drop);
            TopObjectsComments.Add(ScriptActionType.Add, ScriptActionDescription.Add);
            TopObjectsComments.Add(ScriptActionType.Bind, ScriptActionDescription.Bind);
            TopObjectsComments.Add(ScriptActionType.Unbind, ScriptActionDescription.Unbind);
            TopObjectsComments.Add(ScriptActionType.Rebuild, ScriptActionDescription.Rebuild);
            TopObjectsComments.Add(ScriptActionType.Enable, ScriptActionDescription.Enable);
            TopObjectsComments.Add(ScriptActionType.Disable, ScriptActionDescription.Disable);
            TopObjectsComments.Add(ScriptActionType.Rename, ScriptActionDescription.Rename);
            TopObjectsComments.Add(ScriptActionType.RenameTwice, ScriptActionDescription.RenameTwice);
            TopObjectsComments.Add(ScriptActionType.ChangeRowGuid, ScriptActionDescription.ChangeRowGuid);

            SubObjectsComments.Add(ScriptActionType.Create, ScriptActionDescriptionForSubObjects.Create);
            SubObjectsComments.Add(ScriptActionType.Alter, ScriptActionDescriptionForSubObjects.Alter);
            SubObjectsComments.Add(ScriptActionType.Drop, ScriptActionDescriptionForSubObjects.Drop);
            SubObjectsComments.Add(ScriptActionType.Add, ScriptActionDescriptionForSubObjects.Add);
            SubObjectsComments.Add(ScriptActionType.Bind, ScriptActionDescriptionForSubObjects.Bind);
            SubObjectsComments.Add(ScriptActionType.Unbind, ScriptActionDescriptionForSubObjects.Unbind);
            SubObjectsComments.Add(ScriptActionType.Rebuild, ScriptActionDescriptionForSubObjects.Rebuild);
            SubObjectsComments.Add(ScriptActionType.Enable, ScriptActionDescriptionForSubObjects.Enable);
            SubObjectsComments.Add(ScriptActionType.Disable, ScriptActionDescriptionForSubObjects.Disable);
            SubObjectsComments.Add(ScriptActionType.Rename, ScriptActionDescriptionForSubObjects.Rename);
            SubObjectsComments.Add(ScriptActionType.RenameTwice, ScriptActionDescriptionForSubObjects.RenameTwice);
            SubObjectsComments.Add(ScriptActionType.ChangeRowGuid, ScriptActionDescriptionForSubObjects.ChangeRowGuid);
        }

        /// <summary>
        /// Returns an empty string when messages for equal objects are suppressed. Otherwise it
        /// formats the skipped-synchronization message with the object name and passes it through
        /// GetComment, so SuppressComments can still blank it.
        /// </summary>
        public static string GetCommentForEqualObjects(Options.Options options, string objectName)
        {
            if (options.SuppressMessagesForEqual)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(strings.SynchronizationSkippedFor, objectName);
            return GetComment(options, sb.ToString());
        }

        /// <summary>
        /// Produces a separator comment, the heading comment, another separator comment, then a
        /// PRINT of the heading. The heading fills CommentSyncScriptFor with the class name from
        /// SqlHelper.SqlObjClassName as {0} and objectName as {1}.
        /// </summary>
        public static string GetScriptHeaderForObject(Options.Options options, string objectName, SqlObjClass objectClass)
        {
            StringBuilder sb = new StringBuilder("");
            sb.AppendFormat(CommentSyncScriptFor, SqlHelper.SqlObjClassName(objectClass), objectName);
            StringBuilder shfoScript = new StringBuilder("");
            shfoScript.Append(GetComment(options, CommentLine));
            shfoScript.Append(GetComment(options, sb.ToString()));
            shfoScript.Append(GetComment(options, CommentLine));

            // Single quotes are doubled, which is SQL's escape inside a string literal, so a name
            // such as a'b is printed from a''b.
            shfoScript.Append(GetPrint(options, sb.ToString().Replace("'", "''")));

            // When both comments and PRINT statements are suppressed, the builder stays empty and
            // the method returns "" with no trailing blank line.
            if (shfoScript.Length > 0)
                shfoScript.Append("\r\n");

            return shfoScript.ToString();
        }

        /// <summary>
        /// Emits one line, "Print" followed by the quoted text and a CRLF, or nothing when PRINT
        /// statements are suppressed. The quoting is left to SqlHelper.SqlQuoted.
        /// </summary>
        public static string GetPrint(Options.Options options, string printText)
        {
            if (options.SuppressPrintStatements)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0} {1}\r\n", "Print", SqlHelper.SqlQuoted(printText));
            return sb.ToString();
        }

        public static string GetComment(Options.Options options, string commentText)
        {
            if (options.SuppressComments)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            // Only CRLF pairs are removed, which keeps the comment on a single line: "a\r\nb"
            // becomes "-- ab" plus CRLF, while a lone "\n" stays in the text.
            sb.AppendFormat("-- {0}\r\n", commentText.Replace("\r\n", ""));
            return sb.ToString();
        }

        /// <summary>
        /// Each half checks its own switch, so the result can be the comment only, the PRINT only,
        /// both, or empty.
        /// </summary>
        public static string GetCommentAndPrint(Options.Options options, string text)
        {
            return GetComment(options, text) + GetPrint(options, text);
        }

        /// <summary>
        /// The text is added to Summaries whatever the switches say; only the script output depends
        /// on them.
        /// </summary>
        public static void ProcessSummary(CoreProject currentProject, ref StringBuilder script, string text)
        {
            currentProject.Summaries.Add(text);
            script.Append(GetComment(currentProject.Options, text));
            script.Append(GetPrint(currentProject.Options, text));

            // Tests the length of the whole builder, not of what was just appended. A script that
            // already holds text therefore still gains a blank line when both outputs are
            // suppressed.
            if (script.Length > 0)
                script.Append("\r\n");
        }

        /// <summary>
        /// Only Parser script types are recorded and written; any other type leaves both the
        /// summary list and the script untouched.
        /// </summary>
        public static void ProcessSummary(CoreProject currentProject, ref StringBuilder script, string text, ObjectScriptType ScriptType)
        {
            if (ObjectScriptType.Parser == ScriptType)
            {
                ProcessSummary(currentProject, ref script, text);
            }
        }

        /// <summary>
        /// Removes CRLF pairs so the text sits on one line inside the block markers. Unlike
        /// GetComment, it ignores the options entirely.
        /// </summary>
        public static string GetMultiLineComment(string commentText)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("/*\r\n{0}\r\n*//*\r\n", commentText.Replace("\r\n", ""));
            return sb.ToString();
        }

        /// <summary>
        /// Maps eleven object classes to readable lower-case words; any other class throws
        /// ECaseException.
        /// </summary>
        internal static string CommentableClassName(SqlObjClass ObjClass)
        {
            switch (ObjClass)
            {
                case SqlObjClass.Table:
                    return "table";
                case SqlObjClass.Procedure:
                    return "procedure";
                case SqlObjClass.View:
                    return "view";
                case SqlObjClass.Function:
                    return "function";
                case SqlObjClass.Trigger:
                    return "trigger";
                case SqlObjClass.User:
                    return "user";
                case SqlObjClass.Role:
                    return "role";
                case SqlObjClass.Rule:
                    return "rule";
                case SqlObjClass.Default:
                    return "default";
                case SqlObjClass.AppRole:
                    return "application role";
                case SqlObjClass.DataType:
                    return "data type";
                default:
                    throw new ECaseException(ObjClass);
            }
        }

        /// <summary>
        /// Looks the format up in TopObjectsComments only. For an action outside the twelve
        /// registered there, the Hashtable indexer returns null and AppendFormat throws
        /// ArgumentNullException.
        /// </summary>
        internal static string GetSummary(ScriptActionType action, ICommentableObject objectToProcess)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat((string)TopObjectsComments[action], objectToProcess.CommentableObjectClassName, objectToProcess.CommentableName);
            return sb.ToString();
        }

        /// <summary>
        /// This wrapper and the two below all build on GetSummary's text, so the PRINT, the line
        /// comment and the block comment for one action read alike.
        /// </summary>
        internal static string GetPrint(Options.Options options, ScriptActionType action, ICommentableObject objectToProcess)
        {
            return CommentsHelper.GetPrint(options, GetSummary(action, objectToProcess));
        }

        internal static string GetComment(Options.Options options, ScriptActionType action, ICommentableObject objectToProcess)
        {
            return CommentsHelper.GetComment(options, GetSummary(action, objectToProcess));
        }

        internal static string GetMultiLineComment(ScriptActionType action, ICommentableObject objectToProcess)
        {
            return CommentsHelper.GetMultiLineComment(GetSummary(action, objectToProcess));
        }
    }

    /// <summary>
    /// Holds the top-level action phrasings, read from GuiStrings resources when the class is first
    /// used. The protected constructor on an abstract class leaves only the static members usable.
    /// </summary>
    internal abstract class ScriptActionDescription
    {
        protected ScriptActionDescription() { }
        public static readonly string Create = Properties.GuiStrings.ActionCreate;
        public static readonly string Alter = Properties.GuiStrings.ActionAlter;
        public static readonly string Drop = Properties.GuiStrings.ActionDrop;
        public static readonly string Add = Properties.GuiStrings.ActionAdd;
        public static readonly string Bind = Properties.GuiStrings.ActionBind;
        public static readonly string Unbind = Properties.GuiStrings.ActionUnbind;
        public static readonly string Rebuild = Properties.GuiStrings.ActionRebuild;
        public static readonly string Enable = Properties.GuiStrings.ActionEnable;
        public static readonly string Disable = Properties.GuiStrings.ActionDisable;
        public static readonly string Rename = Properties.GuiStrings.ActionRename;
        public static readonly string RenameTwice = Properties.GuiStrings.ActionRenameTwice;
        public static readonly string ChangeRowGuid = Properties.GuiStrings.ActionChangeROWGUIDCOL;
    }

    /// <summary>
    /// Sub-object variants of the same twelve actions, keyed alike in SubObjectsComments.
    /// </summary>
    internal abstract class ScriptActionDescriptionForSubObjects
    {
        protected ScriptActionDescriptionForSubObjects() { }
        public static readonly string Create = Properties.GuiStrings.ActionCreateOn;
        public static readonly string Alter = Properties.GuiStrings.ActionAlterOn;
        public static readonly string Drop = Properties.GuiStrings.ActionDropFrom;
        public static readonly string Add = Properties.GuiStrings.ActionAddTo;
        public static readonly string Bind = Properties.GuiStrings.ActionBindTo;
        public static readonly string Unbind = Properties.GuiStrings.ActionUnbindFrom;
        public static readonly string Rebuild = Properties.GuiStrings.ActionRebuildOn;
        public static readonly string Enable = Properties.GuiStrings.ActionEnableOn;
        public static readonly string Disable = Properties.GuiStrings.ActionDisableOn;
        public static readonly string Rename = Properties.GuiStrings.ActionRenameOn;
        public static readonly string RenameTwice = Properties.GuiStrings.ActionRenameOnTwice;
        public static readonly string ChangeRowGuid = Properties.GuiStrings.ActionChangeROWGUIDCOLOn;
    }
}

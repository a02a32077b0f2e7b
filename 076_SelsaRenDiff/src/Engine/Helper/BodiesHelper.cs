using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Options;

namespace SelsaRen.Diff.Engine.Helper
{
    /// <summary>
    /// Abstract with only static members, so it is used through the type name and cannot be
    /// instantiated.
    /// </summary>
    internal abstract class BodiesHelper
    {
        /// <summary>
        /// A single shared set of options used while scripting bodies for comparison. It holds
        /// default values until PrepareOptions overwrites it, and every call to the ISqlObject
        /// overload of ReformatBodyInSqlObject uses this same instance.
        /// </summary>
        private static SelsaRen.Diff.Engine.Options.Options specificOptions = new SelsaRen.Diff.Engine.Options.Options();

        #region internal static methods

        /// <summary>
        /// Exactly 90 gives Sql2005, any other value below 100 gives Sql2000 (80 or 95, for
        /// example), and 100 or above gives Sql2008.
        /// </summary>
        internal static ScriptCompatibilityLevel CommentsCompatibilityLevel(int serverVersion)
        {
            if (serverVersion < 100)
            {
                if (serverVersion == 90)
                    return ScriptCompatibilityLevel.Sql2005;

                return ScriptCompatibilityLevel.Sql2000;
            }

            return ScriptCompatibilityLevel.Sql2008;
        }

        /// <summary>
        /// Returns null or empty input unchanged. Otherwise it walks the text once and appends
        /// every character outside comments to outStr. Brackets, single quotes and double quotes
        /// open spans that are copied without looking for comments, and a doubled closing character
        /// inside such a span does not end it.
        /// </summary>
        internal static string CutComments(string body, ScriptCompatibilityLevel compatibility)
        {
            if (body == null || body.Length <= 0)
                return body;

            StringBuilder outStr = new StringBuilder("", body.Length);
            StringBuilder cur = new StringBuilder(body);

            for (int i = 0; i < cur.Length; i++)
            {
                char c = cur[i];
                switch (c)
                {
                    case '/':
                        if ((i + 1 < cur.Length) && (cur[i + 1] == '*'))
                        {
                            int trimChars = 0;
                            int lastComment = compatibility < ScriptCompatibilityLevel.Sql2005 ? GetLastComment(ref cur, i + 2) : GetLastComment2005(ref cur, i + 2, out trimChars);
                            if (lastComment > 0)
                            {
                                i = lastComment;
                                if ((trimChars > 0) && (outStr.Length >= trimChars))
                                {
                                    outStr.Remove(outStr.Length - trimChars, trimChars);
                                }
                            }
                            else
                            {
                                //comment until EOF
                                i = cur.Length - 1;
                            }
                        }
                        else
                            outStr.Append(c);
                        break;
                    case '-':
                        if ((i + 1 < cur.Length) && (cur[i + 1] == '-'))
                        {
                            int trimChars;
                            // crForBeginning is true when only spaces or tabs lie between the
                            // previous line break, or the start of the text, and the --. The trim
                            // count is not used for line comments, so that leading whitespace
                            // stays.
                            bool crForBeginning = CutCommentWithCR(i, ref cur, out trimChars);
                            //skip -'s and following chars until CR or EOF
                            i++;
                            while (i < cur.Length && cur[i] != '\n' && cur[i] != '\r')
                                i++;

                            // A comment on its own line also drops its ending line break, because
                            // the loop's increment skips the CR, the LF, or the LF of a CRLF:
                            // a\r\n--x\r\nb becomes a\r\nb.
                            if (crForBeginning)
                            {
                                if (i < cur.Length && cur[i] == '\r' && i + 1 < cur.Length && cur[i + 1] == '\n')
                                    i++;
                            }
                            else
                            {
                                if (i < 0)
                                    break;

                                // A trailing comment keeps its line break: stepping back one
                                // character, or two for CRLF, lets the for loop copy the break.
                                // For example, a --x\r\nb becomes a \r\nb.
                                i--;

                                if (i > 0 && cur[i] == '\r')
                                    i--;
                            }
                        }
                        else
                            outStr.Append(c);
                        break;
                    case '[':
                        outStr.Append(cur[i]);
                        i++;
                        for (; i < cur.Length; ++i)
                        {
                            outStr.Append(cur[i]);
                            if (cur[i] == ']')
                            {
                                if (i + 1 < cur.Length)
                                {
                                    if (cur[i + 1] == ']')
                                        ++i;
                                    else
                                        break; // end of quoted data
                                }
                                else
                                {
                                    break; // end of string!
                                }
                            }
                        }
                        break;
                    case '\'':
                        outStr.Append(cur[i]);
                        i++;
                        for (; i < cur.Length; ++i)
                        {
                            outStr.Append(cur[i]);
                            if (cur[i] == '\'')
                            {
                                if (i + 1 < cur.Length)
                                {
                                    if (cur[i + 1] == '\'')
                                        ++i;
                                    else
                                        break; // end of quoted data
                                }
                                else
                                {
                                    break; // end of string!
                                }
                            }
                        }
                        break;
                    case '"':
                        outStr.Append(cur[i]);
                        i++;
                        for (; i < cur.Length; ++i)
                        {
                            outStr.Append(cur[i]);
                            if (cur[i] == '"')
                            {
                                if (i + 1 < cur.Length)
                                {
                                    if (cur[i + 1] == '"')
                                        ++i;
                                    else
                                        break; // end of quoted data
                                }
                                else
                                {
                                    break; // end of string!
                                }
                            }
                        }
                        break;
                    default:
                        outStr.Append(c);
                        break;
                }
            }

            return outStr.ToString();
        }

        /// <summary>
        /// Comments are cut before blanks are reduced, so whitespace left behind by a removed
        /// comment is collapsed too; each step runs only when its option is set on the formatter.
        /// </summary>
        internal static string FormatBodyForComparison(IScriptFormatProvider formater, string body, int serverVersion)
        {            
            if (formater.Options.IgnoreComments)
                body = CutComments(body, CommentsCompatibilityLevel(serverVersion));
           
            if (formater.Options.IgnoreSpace)
                ReduceBlanks(formater, ref body);

            return body;
        }

        internal static int GetLastComment(ref StringBuilder cur, int start)
        {
            int rez = -1;
            for (int i = start; i < cur.Length; i++)
            {
                switch (cur[i])
                {
                    case '[':
                        i++;
                        for (; i < cur.Length; ++i)
                        {
                            if (cur[i] == ']')
                            {
                                if (i + 1 < cur.Length)
                                {
                                    if (cur[i + 1] == ']')
                                        ++i;
                                    else
                                        break;
                                    // end of quoted data
                                }
                                else
                                {
                                    break; // end of string!
                                }
                            }
                            else if (cur[i] == '*' && i + 1 < cur.Length && cur[i + 1] == '/')
                            {
                                rez = i + 1;
                                break; // end of string!
                            }
                        }
                        break;
                    case '\'':
                        i++;
                        for (; i < cur.Length; ++i)
                        {
                            if (cur[i] == '\'')
                            {
                                if (i + 1 < cur.Length)
                                {
                                    if (cur[i + 1] == '\'')
                                        ++i;
                                    else
                                        break;
                                    // end of quoted data
                                }
                                else
                                {
                                    break; // end of string!
                                }
                            }
                            else if (cur[i] == '*' && i + 1 < cur.Length && cur[i + 1] == '/')
                            {
                                rez = i + 1;
                                break; // end of string!
                            }
                        }
                        break;
                    case '/':
                        if ((i + 1 < cur.Length) && (cur[i + 1] == '*'))
                        {
                            if (rez >= 0)
                                return rez;
                            i++;
                        }
                        break;
                    case '*':
                        if ((i + 1 < cur.Length) && (cur[i + 1] == '/'))
                        {
                            rez = i + 1;
                            i++;
                        }
                        break;
                    case '-':
                        if ((i + 1 < cur.Length) && (cur[i + 1] == '-') && (rez >= 0))
                            return rez;
                        break;
                }//switch
            }
            return rez;
        }

        internal static int GetLastComment2005(ref StringBuilder cur, int start, out int startTrimChars)
        {
            int i = start;
            int comments = 1;
            startTrimChars = 0;

            bool crForBeginning = CutCommentWithCR(start - 2, ref cur, out startTrimChars);
            while (i < cur.Length && comments > 0)
            {
                char c = cur[i];
                switch (c)
                {
                    case '*':
                        if ((i + 1 < cur.Length) && (cur[i + 1] == '/'))
                        {
                            comments--;
                            if (comments <= 0)
                            {
                                if (crForBeginning && i + 2 < cur.Length && (cur[i + 2] == '\r' || cur[i + 2] == '\n'))
                                    return i + 3 < cur.Length && (cur[i + 3] == '\r' || cur[i + 3] == '\n') ? i + 3 : i + 2;
                                return i + 1;
                            }
                            else
                                i++;
                        }
                        break;
                    case '/':
                        if ((i + 1 < cur.Length) && (cur[i + 1] == '*'))
                        {
                            i++;
                            comments++;
                        }
                        break;
                }//switch
                i++;
            }
            startTrimChars = 0;
            return -1;
        }

        /// <summary>
        /// Owner rules apply only when ManageOwners is on and the script type is Sync; in every
        /// other case defaultParam is returned unchanged.
        /// </summary>
        internal static ObjectNameHandlingParameters GetObjectNameHandlingParamsForSync(ISqlObject obj, ObjectNameHandlingParameters defaultParam)
        {
            int res = 0;
            if (obj.Formater.Options.ManageOwners && obj.Formater.Options.ScriptType == ObjectScriptType.Sync)
            {
                switch (obj.Formater.Options.IncludingOwnersType)
                {
                    case SelsaRen.Common.Scripting.IncludingOwners.Include: res = 1; break;
                    // res 1 means the owner is written; under this setting that happens only when
                    // the object's owner differs from the formatter's CurrentUser, and the dbo
                    // setting below compares with dbo instead.
                    case SelsaRen.Common.Scripting.IncludingOwners.ExcludeIfDifferentFromConnected:
                        if (obj.Owner != obj.Formater.CurrentUser)
                            res = 1;
                        break;
                    case SelsaRen.Common.Scripting.IncludingOwners.ExcludeIfDifferentFromDbo:
                        if (obj.Owner != "dbo")
                            res = 1;
                        break;
                    case SelsaRen.Common.Scripting.IncludingOwners.ExcludeAlways: res = 2; break;
                }
            }
            switch (res)
            {
                // The owner written is the mapped owner when one is set, otherwise the original
                // owner, and both names are delimited with square brackets.
                case 1:
                    return new ObjectNameHandlingParameters
                    {
                        Including = IncludingType.Include,
                        Delimiter = QuoteType.SquareBracket,
                        Rule = DelimitingRule.DelimitBoth,
                        ObjectOwnerSchema = !string.IsNullOrEmpty(obj.MappedOwner) ? obj.MappedOwner : obj.Owner,
                        ObjectName = obj.Name
                    };
                case 2:
                    return new ObjectNameHandlingParameters
                    {
                        Including = IncludingType.Include,
                        Delimiter = QuoteType.SquareBracket,
                        Rule = DelimitingRule.DelimitBoth,
                        ObjectOwnerSchema = !string.IsNullOrEmpty(obj.MappedOwner) ? obj.MappedOwner : obj.Owner,
                        ObjectName = obj.Name
                    };
                default:
                    return defaultParam;
            }
        }

        /// <summary>
        /// Starts from parameters that leave the owner out. It switches to the mapped owner when
        /// that differs from the original owner or when forceIncludingSchema is set, then lets the
        /// Sync owner rules override before the body text is rewritten.
        /// </summary>
        internal static string ManageOwners(SqlBody obj, bool forceIncludingSchema)
        {
            ObjectNameHandlingParameters par = new ObjectNameHandlingParameters
            {
                Including = IncludingType.None,
                Delimiter = QuoteType.SquareBracket,
                Rule = DelimitingRule.DelimitBoth,
                ObjectOwnerSchema = obj.Parent.Owner,
                ObjectName = obj.Parent.Name
            };

            if ((!string.IsNullOrEmpty(obj.Parent.MappedOwner) && obj.Parent.Owner != obj.Parent.MappedOwner) || forceIncludingSchema)
            {
                par.Including = IncludingType.Include;
                par.ObjectOwnerSchema = obj.Parent.MappedOwner;
            }

            par = GetObjectNameHandlingParamsForSync(obj.Parent, par);
            return ReformatBodyInSqlObject(obj, par, obj.Formater.Options.AddWithEncryption);
        }

        /// <summary>
        /// Comments and blanks are removed only for Parser scripts with IgnoreOptions off;
        /// TrimLastCr runs last in every case.
        /// </summary>
        internal static string OptedBody(SqlBody obj, ObjectScriptType ScriptType, bool forceIncludingSchema)
        {
            string body = ManageOwners(obj, forceIncludingSchema);
            // IgnoreComments(obj) keeps the comments of an encrypted body when the server version
            // is 90 or later.
            if (IgnoreComments(obj) && (!obj.Formater.Options.IgnoreOptions) && (ScriptType == ObjectScriptType.Parser))
                body = CutComments(body, CommentsCompatibilityLevel(ServerVersion(obj)));
            if (obj.Formater.Options.IgnoreSpace && (!obj.Formater.Options.IgnoreOptions) && (ScriptType == ObjectScriptType.Parser))
                ReduceBlanks(obj.Formater, ref body);
            return TrimLastCr(body);
        }

        /// <summary>
        /// Loads the original options through their XML form, so specificOptions stays a separate
        /// instance. It then sets the ignore and suppress flags below, turns off IncludeError and
        /// CheckForExistence, and switches on UseBlankDelimiter.
        /// </summary>
        internal static void PrepareOptions(SelsaRen.Diff.Engine.Options.Options originalOptions)
        {
            specificOptions.OptionsFromXml(originalOptions.AsXmlString);
            specificOptions.IgnoreANSIOptions = true;
            specificOptions.IgnoreExtendedProperties = true;
            specificOptions.IgnoreFullTextIndexes = true;
            specificOptions.IgnoreIndexes = true;
            specificOptions.IgnorePermissions = true;
            specificOptions.IgnoreStatistics = true;
            specificOptions.IgnoreDmlTriggersOrder = true;
            specificOptions.IgnoreEnabledState = true;
            specificOptions.SuppressComments = true;
            specificOptions.SuppressPrintStatements = true;
            specificOptions.IncludeError = false;
            specificOptions.CheckForExistence = false;
            specificOptions.IgnoreUniques = true;
            specificOptions.UseBlankDelimiter = true;
        }

        /// <summary>
        /// Overload that writes the reduced text back into sql.
        /// </summary>
        internal static void ReduceBlanks(IScriptFormatProvider formater, ref string sql)
        {
            sql = ReduceBlanks(formater, sql);
        }

        /// <summary>
        /// Swaps the formatter's options for specificOptions while scripting and puts the old ones
        /// back in finally, even when scripting throws. Exceptions are swallowed, so the result is
        /// whatever body held at the failure, which may be empty or unprocessed.
        /// </summary>
        internal static string ReformatBodyInSqlObject(ISqlObject obj, ObjectNameHandlingParameters reformatNamesParameters, bool addWithEncryption)
        {
            IScriptingOptions optOld = obj.Formater.Options;
            obj.Formater.Options = specificOptions;
            string body = string.Empty;
            try
            {
                SqlCommentedObject objectWithBodies = obj as SqlCommentedObject;
                if (objectWithBodies == null)
                {
                    obj.ScriptCreate(out body);
                    body = ServerParser.ScriptTools.HandleObjectNames(body, reformatNamesParameters, addWithEncryption);
                }
                else
                {
                    // Objects with separate bodies are scripted into a memory stream. Flush must
                    // come before Seek so that the writer's buffered text is in the stream when it
                    // is read back from the start.
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        StreamWriter sw = new StreamWriter(memStream);
                        objectWithBodies.Bodies.ScriptCreate(sw);
                        sw.Flush();
                        memStream.Seek(0, SeekOrigin.Begin);
                        ScriptFormatProvider.MemoryStreamToString(memStream, out body);
                        sw.Close();
                        
                        SqlTrigger triggerBody = obj as SqlTrigger;
                        // A DML trigger's name is rewritten together with its parent table's name
                        // and owner, taken from Parent when it is set.
                        if (obj.ObjectClass == SqlObjClass.Trigger && triggerBody != null)
                        {//for DML Trigger we need to add parent to object name                            
                            ObjectNameHandlingParameters parForDml = new ObjectNameHandlingParameters { Including = IncludingType.Include };
                            if (triggerBody.Parent != null)
                            {
                                parForDml.ObjectName = ((ISqlObject)triggerBody.Parent).Name;
                                parForDml.ObjectOwnerSchema = ((ISqlObject)triggerBody.Parent).Owner;
                            }
                            body = ServerParser.ScriptTools.HandleObjectNames(body, reformatNamesParameters, parForDml, addWithEncryption, true);
                        }
                        else
                        {//ordinary
                            body = ServerParser.ScriptTools.HandleObjectNames(body, reformatNamesParameters, addWithEncryption);
                        }
                    }
                }
            }
            catch
            {
                //ignore exceptions
            }
            finally
            {
                obj.Formater.Options = optOld;
            }
            return body;
        }

        /// <summary>
        /// Starts from obj.Body, so a failure inside HandleObjectNames returns the original text.
        /// </summary>
        internal static string ReformatBodyInSqlObject(SqlBody obj, ObjectNameHandlingParameters reformatNamesParameters, bool addWithEncryption)
        {
            string body = obj.Body;
            try
            {
                body = ServerParser.ScriptTools.HandleObjectNames(obj.Body, reformatNamesParameters, addWithEncryption);
            }
            catch
            {
                //ignore exceptions
            }
            return body;
        }

        internal static string ReplaceCreateByAlter(string inputScript)
        {
            int position = -1;
            int i = 0;
            int inputScriptLength = inputScript.Length;
            while (i < inputScriptLength)
            {
                char currentChar = inputScript[i++];
                if (currentChar == '-')
                {//check comments (--)
                    if (i >= inputScriptLength)
                        break;
                    currentChar = inputScript[i++];// -
                    if (currentChar != '-')
                        continue;
                    // --
                    i = FindChar(inputScript, "\n", i);
                    // FindChar returns the index just past the match, so scanning resumes after
                    // the newline; -1 means the comment never ends.
                    if (i < 0)
                        break;
                    // comment end
                    continue;
                }
                else if (currentChar == '/')
                {//check comments (/*)
                    if (i >= inputScriptLength)
                        break;
                    currentChar = inputScript[i++];// /
                    if (currentChar != '*')
                        continue;
                    // /*
                    i = FindChar(inputScript, "*/", i);
                    if (i < 0)
                        break;
                    // comment end
                    continue;
                }

                if (currentChar != 'c' && currentChar != 'C')
                    continue;// C
                bool isCreate = true;
                string create = "CREATE";
                // A partial match cut off by the end of the string is rejected. A match inside a
                // word such as RECREATE is also accepted.
                for (int j = 1; j < create.Length; ++j)
                {
                    if (i + j - 1 >= inputScriptLength || char.ToUpper(inputScript[i + j - 1]) != char.ToUpper(create[j]))
                    {
                        isCreate = false;
                        break;
                    }
                }
                if (isCreate)
                {
                    // i already points past the 'C', so the match starts at i - 1.
                    position = i - 1;
                    break;
                }
            }
            if (position >= 0)
            {
                return inputScript.Substring(0, position) + "ALTER" + inputScript.Substring(position + "CREATE".Length);
            }
            else
            {
                Logger.Warning("ReplaceCreateByAlter didn't detect CREATE statement:{0}", inputScript);
                return inputScript;
            }
        }

        /// <summary>
        /// Returns the server version of the parent object's database, or 90 when the parent is not
        /// a SqlObject or has no database.
        /// </summary>
        internal static int ServerVersion(SqlBody body)
        {
            SqlObject parentObj = body.Parent as SqlObject;
            if (parentObj != null && parentObj.Db != null)
                return parentObj.Db.ServerVersion;
            return 90;
        }

        /// <summary>
        /// Removes at most two trailing characters, and only CR or LF: abc\r\n and abc\n\n become
        /// abc, and abc\n becomes abc. A single-character string is returned as it is.
        /// </summary>
        internal static string TrimLastCr(string src)
        {
            if (src.Length > 2 && src.Substring(src.Length - 2).TrimEnd("\r\n".ToCharArray()).Length == 0)
            {
                src = src.Substring(0, src.Length - 2);
            }
            else
            {
                if (src.Length > 1 && src.Substring(src.Length - 1).TrimEnd("\r\n".ToCharArray()).Length == 0)
                {
                    src = src.Substring(0, src.Length - 1);
                }
            }
            return src;
        }

        #endregion static internal methods

        #region private static methods

        /// <summary>
        /// Walks backwards from the character before beg. It returns true on reaching a CR or LF,
        /// or the start of the text, with only spaces and tabs in between, counting them in
        /// startTrimChars. Any other character returns false with a count of 0.
        /// </summary>
        private static bool CutCommentWithCR(int beg, ref StringBuilder src, out int startTrimChars)
        {
            startTrimChars = 0;
            for (int i = beg - 1; i >= 0; i--)
            {
                if (src[i] == '\n' || src[i] == '\r')
                    return true;
                else if (src[i] != '\r' && src[i] != '\t' && src[i] != ' ')
                {
                    startTrimChars = 0;
                    return false;
                }
                startTrimChars++;
            }
            return true;
        }

        /// <summary>
        /// Searches forward from startPos, ignoring case, and returns the index just past the match
        /// or -1.
        /// </summary>
        private static int FindChar(string str, string findPart, int startPos)
        {
            int len = str.Length;
            while (startPos < len)
            {
                if (char.ToUpper(str[startPos]) == char.ToUpper(findPart[0]))
                {
                    bool allIsEqual = true;
                    for (int j = 1; j < findPart.Length && startPos + j < len; ++j)
                    {
                        if (char.ToUpper(str[startPos + j]) != char.ToUpper(findPart[j]))
                        {
                            allIsEqual = false;
                            break;
                        }
                    }
                    if (allIsEqual)
                        return startPos + findPart.Length;
                }
                ++startPos;
            }
            return -1;
        }

        /// <summary>
        /// Comments stay in an encrypted body on a server at version 90 or later, even when
        /// IgnoreComments is set; a parent without a database counts as an older server.
        /// </summary>
        private static bool IgnoreComments(SqlBody body)
        {
            bool sql2005 = false;
            SqlObject o = body.Parent as SqlObject;
            if (o != null && o.Db != null && o.Db.ServerVersion >= 90)
                sql2005 = true;
            return body.Formater.Options.IgnoreComments && !(body.IsEncrypted && sql2005);
        }

        private static bool IsPositionInsideComments(int position, string inputScript)
        {
            if (position < 0 || position > inputScript.Length - 1)
                return false;
            int comment1Begin = LastIndexOf("/*", inputScript, position);
            if (comment1Begin >= 0 && inputScript.IndexOf("*/", comment1Begin, StringComparison.Ordinal) > position)
                return true;
            comment1Begin = LastIndexOf("--", inputScript, position);
            if (comment1Begin >= 0 && inputScript.IndexOfAny("\r\n".ToCharArray(), comment1Begin) > position)
                return true;
            return false;
        }

        /// <summary>
        /// Scans forward with ordinal IndexOf, stepping past each hit, and keeps the last
        /// occurrence that starts before position; returns -1 when there is none.
        /// </summary>
        private static int LastIndexOf(string subString, string inputString, int position)
        {
            int result = -1;
            int currentPosition = 0;
            while (true)
            {
                currentPosition = inputString.IndexOf(subString, currentPosition, StringComparison.Ordinal);
                if (currentPosition < 0)
                    break;
                if (currentPosition < position)
                {
                    result = currentPosition;
                    currentPosition += subString.Length;
                }
                else
                    break;
            }
            return result;
        }

        /// <summary>
        /// formater.Cr is turned into \n first so that a CRLF is not counted as two breaks; then
        /// stray \r become \n and every \n becomes formater.Cr. With Cr set to \r\n, a\rb\r\nc
        /// becomes a\r\nb\r\nc.
        /// </summary>
        private static string NormalizeLinefeed(IScriptFormatProvider formater, string sql)
        {
            return sql.Replace(formater.Cr, "\n").Replace("\r", "\n").Replace("\n", formater.Cr);
        }

        /// <summary>
        /// Repeats because one Replace pass can leave matches behind: three spaces become two after
        /// the first pass and one after the second. newpart must not contain oldpart, or the loop
        /// never ends.
        /// </summary>
        private static void RecursiveReplace(ref string sql, string oldpart, string newpart)
        {
            while (sql.IndexOf(oldpart, StringComparison.Ordinal) >= 0)
                sql = sql.Replace(oldpart, newpart);
        }

        private static string ReduceBlanks(IScriptFormatProvider formater, string sql)
        {
            return ReduceBlanksInternal(formater, sql);
        }

        /// <summary>
        /// Null or empty input yields an empty string. It trims the ends, turns tabs, CR and LF
        /// into spaces, collapses runs of spaces, then drops spaces next to commas, single quotes
        /// and parentheses. For example, f ( a , b ) becomes f(a,b).
        /// </summary>
        private static string ReduceBlanksInternal(IScriptFormatProvider formater, string sql)
        {
            if (string.IsNullOrEmpty(sql))
                return string.Empty;
            string result = sql.Trim(" \r\n\t".ToCharArray());
            RecursiveReplace(ref result, "\t", " ");
            RecursiveReplace(ref result, "\r", " ");
            RecursiveReplace(ref result, "\n", " ");
            RecursiveReplace(ref result, "  ", " ");
            RecursiveReplace(ref result, ", ", ",");
            RecursiveReplace(ref result, " ,", ",");
            RecursiveReplace(ref result, " '", "'");
            RecursiveReplace(ref result, "' ", "'");
            RecursiveReplace(ref result, " )", ")");
            RecursiveReplace(ref result, ") ", ")");
            RecursiveReplace(ref result, " (", "(");
            RecursiveReplace(ref result, "( ", "(");
            return result;
        }
        #endregion
    }
}

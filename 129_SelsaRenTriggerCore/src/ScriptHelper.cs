/*
 * Turns a trigger template into VBScript, runs it through the MSScriptControl script control to
 * produce trigger SQL, and adds helpers for paths, tag checks and purge calls. ProcessTemplate
 * switches the current directory and creates the control. It exposes the static TriggerInfo.Audit
 * object to scripts as "Audit" and converts the template through ProcessScript and the private
 * line routines. It then wraps the result in ReturnThis, prepends the include files read by
 * ProcessInclude, runs it and reads the collected output. ProcessTemplateBatch writes that output
 * to the trigger file. Most methods read or change TriggerInfo.Audit, so they act on whichever
 * audit session is current.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Trigger.Utility;
using System.Runtime.InteropServices;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Functionality for sql and temple script
    /// </summary>
    public class ScriptHelper
    {
        #region Public methods

        /// <summary>
        /// Extract file name from full path
        /// </summary>
        /// <param name="fullFileName">Full path file name</param>
        /// <returns></returns>
        public static string ExtractFileName(string fullFileName)
        {
            // A null or empty path gives an empty name. The backslash search starts at the last
            // character and covers Length-1 characters, so position 0 is not examined. For
            // "C:\dir\a.inc", lastInd is 6 and Substring(7, 5) returns "a.inc". A name with no
            // backslash is returned whole.
            if (string.IsNullOrEmpty(fullFileName))
                return string.Empty;

            // Check for presence of "\"
            int startIndex = fullFileName.Length - 1;
            int lastInd = fullFileName.LastIndexOf("\\", startIndex, startIndex);
            if (lastInd == -1)
                return fullFileName;

            // Extract path
            return fullFileName.Substring(lastInd + 1, fullFileName.Length - lastInd - 1);
        }

        /// <summary>
        /// Extract file path from full file name
        /// </summary>
        /// <remarks>Return empty string if path can't be parsed</remarks>
        /// <param name="fullFileName">Full file name</param>
        /// <returns></returns>
        public static string ExtractFilePath(string fullFileName)
        {
            // Uses the same backward search as ExtractFileName but keeps the part before the last
            // backslash, without the backslash: "C:\dir\a.inc" gives "C:\dir". With no backslash
            // the result is an empty string, which ProcessInclude reads as a bare file name.
            if (string.IsNullOrEmpty(fullFileName))
                return string.Empty;

            // Check for presence of "\"
            int startIndex = fullFileName.Length - 1;
            int lastInd = fullFileName.LastIndexOf("\\", startIndex, startIndex);
            if (lastInd == -1)
                return string.Empty;

            // Extract path
            return fullFileName.Substring(0, lastInd);
        }

        /// <summary>
        /// Returns the number of selected tables for audit
        /// </summary>
        /// <returns></returns>
        public static int GetSelectedForAuditTableCount()
        {
            // Counts tables in the current audit's TablesCollection that are both selected for
            // audit and checked. A table with only one of the two flags is not counted.
            int count = 0;
            foreach (Table table in TriggerInfo.Audit.Database.TablesCollection)
                if (table.IsSelectedForAudit && (table.IsChecked))
                    count++;
            return count;
        }

        /// <summary>
        /// Check if some structure is closed
        /// </summary>
        /// <param name="text">Text contained opened strukture</param>
        /// <param name="openTag">opened string</param>
        /// <param name="closeTag">closed string</param>
        public static void IsStructureClosed(string text, string openTag, string closeTag)
        {
            // Reports a fault only by throwing TemplateParseException. Returning normally means
            // every opening tag is followed by its own closing tag before the next opening tag,
            // and no closing tag is left over. closeIndex carries the last matched close between
            // passes, and index moves one past each open found.
            int index = 0;
            int openIndex;
            int closeIndex = -1;
            while (index != -1)
            {
                openIndex = text.IndexOf(openTag, index);
                if (openIndex != -1)
                {
                    // The next close after the previously matched one is checked first. If it lies
                    // before this open, it has no opening tag and is reported with IsOpenTag
                    // false.
                    closeIndex = text.IndexOf(closeTag, closeIndex + 1);
                    if (openIndex > closeIndex && closeIndex != -1)
                        throw new TemplateParseException(false, closeIndex, openTag, closeTag);
                    closeIndex = text.IndexOf(closeTag, openIndex);
                    if (openIndex > closeIndex && closeIndex != -1)
                        throw new TemplateParseException(false, closeIndex, openTag, closeTag);
                    // If another open starts before this open's close, or the close is missing
                    // while another open follows, the tags are nested or unclosed and this open is
                    // reported. Example: "{% {% %} %}" finds the open at 0, its close at 6 and
                    // another open at 3, so it throws with offset 0.
                    int testIndex = text.IndexOf(openTag, openIndex + 1);
                    if (closeIndex > testIndex && closeIndex != -1 && testIndex != -1 || closeIndex == -1 && testIndex != -1)
                        throw new TemplateParseException(true, openIndex, openTag, closeTag);
                }
                else
                {
                    // No opens remain, so any close after the last matched one is a stray close.
                    // With none left, the loop ends and the check passes.
                    closeIndex = text.IndexOf(closeTag, closeIndex + 1);
                    if (closeIndex == -1)
                        break;

                    throw new TemplateParseException(false, closeIndex, openTag, closeTag);
                }
                // An open with no close anywhere after it is reported here. Example: the second
                // open of "a {% b %} c {% d" at offset 12.
                if (closeIndex == -1)
                    throw new TemplateParseException(true, openIndex, openTag, closeTag);
                int testIndex1 = text.IndexOf(openTag, openIndex + 1);
                if (closeIndex > testIndex1 && testIndex1 != -1)
                    throw new TemplateParseException(true, closeIndex, openTag, closeTag);
                index = openIndex + 1;
            }
        }

        /// <summary>
        /// Process include files
        /// </summary>
        /// <param name="include">include string</param>
        /// <param name="ctlObj">Script control object</param>
        /// <param name="includeLines"></param>
        /// <param name="errorFile"></param>
        /// <returns></returns>
        public static int ProcessInclude(ref string include, ref object ctlObj, ref int includeLines,
                                         out string errorFile, string memoryFile)
        {
            // Resolves and reads each name in TriggerInfo.Audit.Includes in order, appending its
            // content plus a newline to include and adding to includeLines. Returns a
            // TemplateError code as int. On success it is no error. A missing file gives file not
            // found, with errorFile holding the resolved path. Any other exception gives canceled,
            // with errorFile holding the message. Content read before a failure stays in include.
            string includeFile = string.Empty;
            errorFile = includeFile;

            try
            {
                foreach (string inc in TriggerInfo.Audit.Includes)
                {
                    bool fromMemory = false;

                    //this is one of the unsaved files, so take its memory content
                    if (!string.IsNullOrEmpty(TriggerInfo.Audit.IncludeFilePath) &&
                        inc == ExtractFileName(TriggerInfo.Audit.IncludeFilePath))
                    {
                        fromMemory = true;
                    }

                    includeFile = inc;

                    // Resolution order: a name containing a backslash is used as given.
                    // Utils2052.inc, compared ignoring case, comes from the startup folder. Any
                    // other bare name is joined to the directory of TemplatePath.
                    if (!string.IsNullOrEmpty(ExtractFilePath(includeFile)))
                    {
                        //full path, used as it is
                    }
                    else if (includeFile.Equals("Utils2052.inc", StringComparison.CurrentCultureIgnoreCase))
                    {
                        //read it from default app directory
                        includeFile = System.IO.Path.Combine(FileSystem.Instance.StartupFolder, includeFile);
                    }
                    else
                    {
                        //Read include files from directory of opened trigger template { TriggerInfo.Audit.TemplatePath }
                        includeFile = Path.Combine(Path.GetDirectoryName(TriggerInfo.Audit.TemplatePath), includeFile);
                    }

                    // Set before reading, so a failure on this file reports this path.
                    errorFile = includeFile;
                    StringBuilder sb = new StringBuilder();

                    if (fromMemory)
                    {
                        sb.Append(memoryFile + System.Environment.NewLine);
                    }
                    else
                    {
                        //Read content from hard disk
                        var reader = File.OpenText(includeFile);
                        sb.Append(reader.ReadToEnd() + System.Environment.NewLine);
                        reader.Close();
                    }

                    // Counts the '\n'-separated pieces of the appended text. Content "a\nb" plus
                    // "\r\n" splits into three pieces, so includeLines grows by 3.
                    includeLines = includeLines + sb.ToString().Split('\n').Length;
                    include = include + sb.ToString();
                }
                includeFile = string.Empty;
                return (int)TemplateError.TempalteErrorNoError;
            }
            catch (FileNotFoundException)
            {
                Common.Logging.Logger.Error("Include File: {0} not found", includeFile);
                return (int)TemplateError.TempalteErrorFileNotFound;
            }
            catch (Exception ex)
            {
                // Any other failure, such as DirectoryNotFoundException for a missing folder,
                // lands here rather than in the FileNotFoundException handler.
                errorFile = ex.Message;
                return (int)TemplateError.TempalteCanceled;
            }
        }

        /// <summary>
        /// Process string
        /// </summary>
        /// <param name="script"></param>
        /// <returns></returns>
        public static string ProcessQuotes(string script)
        {
            // Prepares text for a VBScript string literal: each double quote closes the literal,
            // concatenates Chr(34) and reopens it. Example: a"b becomes a" & Chr(34) & "b, which
            // wrapped in quotes yields "a" & Chr(34) & "b".
            return script.Replace("\"", "\" & Chr(34) & \"");
        }

        /// <summary>
        /// Process template script
        /// </summary>
        /// <param name="template"></param>
        /// <param name="script"></param>
        /// <returns></returns>
        public static int ProcessScript(string template, ref string script)
        {
            // Converts template text line by line into VBScript. ScriptContext is true outside {%
            // %} (literal text) and false inside code, and it carries over between lines, so a
            // code block may span lines. Example: "Hello {% x = 1 %} World" becomes the lines
            // Audit.Print "" & "Hello ", then " x = 1 ", then Audit.Print "" & " World" & vbCrLf.
            // Exceptions propagate; the return code is always no error.
            TextReader reader = null;
            try
            {
                reader = new StringReader(template);
                bool ScriptContext = true;
                StringBuilder vbScript = new StringBuilder();
                while (reader.Peek() != -1)
                {
                    ProcessScriptLineChangeScriptContext(reader.ReadLine(), vbScript, ref ScriptContext);
                    // Only lines that end in text context get a line break. A line ending inside a
                    // code block adds none. A line ending right after %} still starts an
                    // Audit.Print "" and so prints an empty line break.
                    if (ScriptContext)
                        vbScript.Append(" & vbCrLf\n");
                }
                reader.Close();
                // TrimStart with an empty array removes leading white space.
                script = vbScript.ToString().TrimStart(new char[] {});
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return (int)TemplateError.TempalteErrorNoError;
        }

        /// <summary>
        /// Template processor
        /// </summary>
        /// <param name="resultScript"></param>
        /// <returns></returns>
        public static int ProcessTemplate(out string resultScript)
        {
            // Generates the trigger script for the current audit and returns a TemplateError code.
            // On success resultScript is the collected Audit output. On failure it holds an error
            // message, or stays empty when building the VBScript fails. The process-wide current
            // directory is switched to the template's folder, or to AppMyDocuments when there is
            // no template path, and restored in finally.
            resultScript = string.Empty;
            string script = string.Empty;
            var result = 0;
            var include = string.Empty;
            //Get directory path from template file
            string directoryPath = string.IsNullOrEmpty(TriggerInfo.Audit.TemplatePath) ? null : Path.GetDirectoryName(TriggerInfo.Audit.TemplatePath);
            if (string.IsNullOrEmpty(directoryPath))
            {
                directoryPath = FileSystem.Instance.AppMyDocuments;
            }

            //Set current directory
            var currentDirectory = Directory.GetCurrentDirectory();
            try
            {
                Directory.SetCurrentDirectory(directoryPath);

                //Init template control
                object ctlInstance = TemplateHelper.GetScriptControlInstance();
                // The language is set before any object or code is added to the control.
                ctlInstance.GetType().GetProperty("Language").SetValue(ctlInstance, "VBScript", null);
                TriggerInfo triggerInfo = TriggerInfo.Audit;

                //Set first audited table
                SetFirstAuditedTable(triggerInfo);

                //Clear previous output
                triggerInfo.ClearOutput();

                try
                {
                    //Add trigger object to context
                    ctlInstance.GetType()
                        .GetMethod("AddObject")
                        .Invoke(ctlInstance, new object[] { "Audit", triggerInfo, true });
                    result = ScriptHelper.ProcessScript(triggerInfo.TriggerTemplate.TemplateText, ref script);
                    // The whole generated code becomes the body of ReturnThis, the name that Run
                    // calls below.
                    script = WrapCodeForExec(script);
                }
                catch
                {
                    // Any failure while registering the object or converting the template returns
                    // TempalteError and leaves resultScript empty.
                    return (int)TemplateError.TempalteError;
                }

                int includeLines = 0;

                // Additional includes are passed to SetIncludes before Includes is read.
                if (triggerInfo.AdditionalIncludes.Count > 0)
                {
                    triggerInfo.SetIncludes(triggerInfo.AdditionalIncludes);
                }

                if (triggerInfo.Includes.Count > 0)
                {
                    var errorFile = string.Empty;

                    //Process include files
                    result = ScriptHelper.ProcessInclude(ref include, ref ctlInstance, ref includeLines, out errorFile, string.Empty);

                    if (result == (int)TemplateError.TempalteErrorFileNotFound)
                    {
                        resultScript = string.Format("Include file '{0}' not found.", errorFile);
                        return result;
                    }
                    if (result != (int)TemplateError.TempalteErrorNoError)
                    {
                        resultScript = errorFile;
                        return result;
                    }
                }

                try
                {
                    // Include code is placed before the wrapped template, so its definitions exist
                    // when ReturnThis runs. Error line numbers from the control therefore count
                    // from the first include line.
                    ctlInstance.GetType()
                        .GetMethod("AddCode")
                        .Invoke(ctlInstance, new object[] { include + script });
                    object[] args = new object[] { };
                    ctlInstance.GetType()
                        .GetMethod("Run")
                        .Invoke(ctlInstance, new object[] { "ReturnThis", args });

                    // Output is read, then cleared so the next run starts empty.
                    resultScript = triggerInfo.Output;
                    triggerInfo.ClearOutput();
                }
                catch (COMException ex)
                {
                    //Get error description
                    var errorObj = ctlInstance.GetType().GetProperty("Error").GetValue(ctlInstance, null);
                    if (errorObj != null)
                    {
                        resultScript = string.Format("{2} at line {0}, position {1}",
                        errorObj.GetType().InvokeMember("Line", BindingFlags.GetProperty, null, errorObj, null),
                        ((int)errorObj.GetType().InvokeMember("Column", BindingFlags.GetProperty, null, errorObj, null) + 1),
                        errorObj.GetType().InvokeMember("Description", BindingFlags.GetProperty, null, errorObj, null));
                    }
                    else
                    {
                        resultScript = ex.Message;
                    }
                    return (int)TemplateError.TempalteError;
                }
                catch (Exception ex)
                {
                    // Non-COM failures keep their message and return TempalteError once the
                    // directory is restored.
                    resultScript = ex.Message;
                    result = (int)TemplateError.TempalteError;
                }

                return result;
            }
            finally
            {
                Directory.SetCurrentDirectory(currentDirectory);
            }
        }

        public static int ProcessTemplateBatch(bool delTrigger, out string error)
        {
            // Runs ProcessTemplate and writes its output to TriggerFilePath. Any non-zero code is
            // passed back with the message in error. A cancelled audit returns TempalteCanceled
            // without touching the file. With delTrigger false an existing file is appended to, so
            // repeated calls gather scripts in one file; with true it is deleted and recreated.
            // The writer is closed in finally even if writing throws.
            error = string.Empty;
            StreamWriter writer = null;
            int result = 0;
            try
            {
                string resultScript;

                result = ScriptHelper.ProcessTemplate(out resultScript);

                if (result != 0)
                {
                    error = resultScript;
                    return result;
                }
                if (TriggerInfo.Audit.Cancelled)
                {
                    error = "Operation cancelled";
                    result = (int)TemplateError.TempalteCanceled;
                    return result;
                }
                
                if (delTrigger)
                    CommonFunction.DeleteFile(TriggerInfo.Audit.TriggerFilePath);

                if (File.Exists(TriggerInfo.Audit.TriggerFilePath))
                    writer = File.AppendText(TriggerInfo.Audit.TriggerFilePath);
                else
                    writer = File.CreateText(TriggerInfo.Audit.TriggerFilePath);

                writer.Write(resultScript);

                return result;
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
        }

        /// <summary>
        /// Purge audit data
        /// </summary>
        /// <param name="results"></param>
        /// <returns></returns>
        public static bool PurgeAllData(System.Collections.Generic.ICollection<string> results)
        {
            // Passes 1 as deleteAll and NULL for the age, the age unit and the row limit.
            return (PurgeData("1", "NULL", "NULL", "NULL", results));
        }

        /// <summary>
        /// Purge data by speciffied parametres 
        /// </summary>
        /// <param name="deleteAll"></param>
        /// <param name="olderThan"></param>
        /// <param name="olderThanType"></param>
        /// <param name="maxRows"></param>
        /// <param name="results"></param>
        /// <returns></returns>
        public static bool PurgeData(string deleteAll, string olderThan, string olderThanType, string maxRows, System.Collections.Generic.ICollection<string> results)
        {
            // Builds "Exec [dbo].[AUDIT_prc_Purge_AUDIT_LOG] deleteAll, olderThan, olderThanType,
            // maxRows" followed by a GO line. The arguments are inserted as they stand, so callers
            // pass them as ready SQL literals such as NULL.
            StringBuilder purgeScript = new StringBuilder();

            purgeScript.Append("Exec ");
            purgeScript.Append("[dbo].[AUDIT_prc_Purge_AUDIT_LOG] ");
            purgeScript.Append(deleteAll);
            purgeScript.Append(", ");
            purgeScript.Append(olderThan);
            purgeScript.Append(", ");
            purgeScript.Append(olderThanType);
            purgeScript.Append(", ");
            purgeScript.Append(maxRows);
            purgeScript.Append(System.Environment.NewLine);
            purgeScript.Append("GO");
            purgeScript.Append(System.Environment.NewLine);

            bool hasError = false;

            System.Collections.Generic.ICollection<string> resultsFromScriptProcessing;
            // The two calls differ only in the last flag, which is true when the audit has a
            // repository name.
            if (string.IsNullOrEmpty(TriggerInfo.Audit.RepositoryName))
                resultsFromScriptProcessing = Scripts.ProcessScript(purgeScript.ToString(), "Purge SelsaRen Trigger data by custom criteria"
                , false, out hasError, false);
            else
                resultsFromScriptProcessing = Scripts.ProcessScript(purgeScript.ToString(), "Purge SelsaRen Trigger data by custom criteria"
                , false, out hasError, true);

            // Messages from the run are added to the caller's collection. The result is true only
            // when no error was reported.
            foreach (string s in resultsFromScriptProcessing)
            {
                results.Add(s);
            }

            return (!hasError);
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Set bolean property IsFirstAuditedTable to true for the first audited table
        /// </summary>
        /// <param name="objAudit"></param>
        public static void SetFirstAuditedTable(TriggerInfo objAudit)
        {
            // Marks only the first table in Database.Tables that is selected for audit. No table
            // is marked when none is selected.
            foreach (Table table in objAudit.Database.Tables)
            {
                if (table.IsSelectedForAudit)
                {
                    table.SetIsFirstAuditedTable(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Wrap script code into the ReturnThis function
        /// </summary>
        /// <param name="Code"></param>
        /// <returns></returns>
        public static string WrapCodeForExec(string Code)
        {
            // Example: code "x = 1" becomes "Function ReturnThis()", "x = 1" and "End Function" on
            // separate lines. Both ProcessTemplate methods run it by that name.
            StringBuilder wrapped = new StringBuilder();
            wrapped.Append("Function ReturnThis()" + System.Environment.NewLine);
            wrapped.Append(Code + System.Environment.NewLine);
            wrapped.Append("End Function");
            return wrapped.ToString();
        }

        /// <summary>
        /// Cancel event handler
        /// </summary>
        /// <returns></returns>
        private static bool CancelEventHandler()
        {
            // Sets the shared Cancelled flag that the batch methods check after generation, so no
            // output is written for a cancelled run.
            TriggerInfo.Audit.Cancelled = true;
            return true;
        }

        private static void ProcessScriptLine(string line, StringBuilder vbScript, ref bool ScriptContext)
        {
            // An empty line or remainder adds nothing, though ProcessScriptLineChangeScriptContext
            // may already have started an Audit.Print "" for it.
            if (string.IsNullOrEmpty(line))
                return;

            if (ScriptContext)
            {
                bool primary;
                // In text context the part before {% is quoted and appended as & "..." to the open
                // Audit.Print. When {% is present, the context switches to code and the rest,
                // after two tag characters, is processed recursively.
                int rightChars = line.IndexOf("{%");
                if (rightChars == -1)
                {
                    primary = false;
                    rightChars = line.Length;
                }
                else
                    primary = true;

                string text = line.Substring(0, rightChars);
                text = ProcessQuotes(text).Replace("\r", "\" & vbCrLf & \"");
                text = string.Format("\"{0}\"", text);
                vbScript.AppendFormat(" & {0}", text);

                if (primary)
                {
                    ScriptContext = false;
                    // The newline ends the Audit.Print statement before code begins.
                    vbScript.Append("\n");
                    ProcessScriptLineChangeScriptContext(line.Substring(rightChars + "%}".Length), vbScript, ref ScriptContext);
                }
            }
            else
            {
                bool hasClosingTag;

                // In code context the part before %} is copied unchanged as a VBScript line. After
                // a closing tag the context returns to text and the remainder is processed
                // recursively, starting a new Audit.Print.
                int leftChars = line.IndexOf("%}");
                if (leftChars == -1)
                {
                    hasClosingTag = false;
                    leftChars = line.Length;
                }
                else
                {
                    hasClosingTag = true;
                }
                string text = line.Substring(0, leftChars);
                vbScript.AppendFormat("{0}\n", text);

                if (hasClosingTag)
                {
                    ScriptContext = true;
                    ProcessScriptLineChangeScriptContext(line.Substring(leftChars + "{%".Length), vbScript, ref ScriptContext);
                }
            }
        }

        private static void ProcessScriptLineChangeScriptContext(string line, StringBuilder vbScript, ref bool ScriptContext)
        {
            // Each pass that starts in text context begins a fresh Audit.Print "" statement, so
            // the fragments ProcessScriptLine appends have a statement to join.
            if (ScriptContext)
            {
                vbScript.Append("Audit.Print \"\"");
            }
            ProcessScriptLine(line, vbScript, ref ScriptContext);
        }

        private static void ProcessTags(ref string var, ref bool inScript, ref string leftChars, ref string rightChars,
                                        ref string script)
        {
            // Splits one line into the text before {% (leftChars), the text after %} (rightChars)
            // and the code part (script), tracking inScript across calls. Outputs are set only in
            // the branches that apply, so the other ref values keep what the caller passed in.
            int leftTagPosition = var.IndexOf("{%");
            int rightTagPosition = var.IndexOf("%}");

            var leftTag = leftTagPosition == -1 ? false : true;
            var rightTag = rightTagPosition == -1 ? false : true;

            // Plain text outside a code block goes to rightChars.
            if (!leftTag && !rightTag && !inScript)
            {
                rightChars = var;
            }

            if (leftTag & rightTag)
            {
                if (leftTagPosition != 0 && rightTagPosition == var.Length - 2)
                {
                    leftChars = var.Substring(0, leftTagPosition);
                    script = var.Substring(leftTagPosition + 2);
                }
                else if (leftTagPosition == 0 && rightTagPosition != var.Length - 2)
                {
                    rightChars = var.Substring(rightTagPosition + 2);
                    script = var.Substring(0, rightTagPosition);
                }
                else if (leftTagPosition != 0 && rightTagPosition != var.Length - 2)
                {
                    rightChars = var.Substring(rightTagPosition + 2);
                    leftChars = var.Substring(0, leftTagPosition);
                    script = var.Substring(leftTagPosition, rightTagPosition - leftTagPosition);
                }
                else
                {
                    script = var;
                }
            }
            else if ((!leftTag && !rightTag))
            {
                if (inScript)
                {
                    script = var;
                }
            }
            else if (!leftTag & rightTag & inScript)
            {
                rightChars = var.Substring(rightTagPosition + 2);
                script = var.Substring(0, rightTagPosition);
            }
            else if (leftTag && !rightTag)
            {
                leftChars = var.Substring(0, leftTagPosition);
                script = var.Substring(leftTagPosition + 2);
            }

            // Any closing tag ends code mode. An opening tag without a closing one on the same
            // line starts it.
            if (rightTag)
                inScript = false;
            if (leftTag && !rightTag)
                inScript = true;
        }

        #endregion Private methods
    }
}

/*
 * Expands a snippet's text by replacing %NAME% placeholders with values, then hands the result and
 * a caret position to the snippet source for insertion. Load starts the work on a thread-pool
 * thread, and InternalLoad runs LoadText, which reads each placeholder through GetValue. Built-in
 * names map to the date, the time, machine and user data, SQL Server queries over the source's
 * connection string, clipboard or selection text, or an object picked from a hints list.
 * %PROMPT(...)% entries ask the user for a value and bind it to a new %name% placeholder.
 * Replacements are applied in reverse order so that positions recorded earlier still point at the
 * right text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using Microsoft.Data.SqlClient;
using System.Globalization;
using System.Threading;

namespace SelsaRen.Common.Formatting.Snippets
{
    public class SnippetsTextLoader
    {
        #region Singltone

        private SnippetsTextLoader()
        {
        }

        /// <summary>
        /// The single shared instance. Its per-load state lives in the fields below, so m_loading
        /// stops a second load from starting while one is still running.
        /// </summary>
        public static SnippetsTextLoader Instance { get; } = new SnippetsTextLoader();

        #endregion

        #region Constants

        /// <summary>
        /// Only a prefix, used by GetValue to send prompt placeholders to GetPromptValue.
        /// </summary>
        private const string BEGIN_PROMPT_VARIABLE = "%PROMPT";
        private const string CARET_VARIABLE = "%CARET%";
        private const string DATABASE_VARIABLE = "%DB%";
        private const string DATE_VARIABLE = "%DATE%";
        private const string GUID_VARIABLE = "%GUID%";
        private const string LOGIN_QUERY = "SELECT SUSER_SNAME()";
        private const string LOGIN_VARIABLE = "%LOGIN%";
        private const string MACHINE_VARIABLE = "%MACHINE%";
        private const string OBJECT_VARIABLE = "%OBJECT%";
        private const string OS_USER_VARIABLE = "%OSUSER%";
        private const string PASTE_VARIABLE = "%PASTE%";
        /// <summary>
        /// Takes exactly four comma-separated parts: a non-empty variable name, then prompt text,
        /// default value and title, which may be empty. None of the parts may contain a comma.
        /// </summary>
        private const string PROMPT_VARIABLE_PATTERN = @"\%PROMPT\((?<variable>[^,]+),(?<prompt_text>[^,]*),(?<default_value>[^,]*),(?<title>[^,]*)\)\%";
        private const string SELECTION_VARIABLE = "%SELECTION%";
        private const string SERVER_NAME_QUERY = "SELECT SERVERPROPERTY('ServerName')";
        private const string SERVER_VARIABLE = "%SERVER%";
        private const string TIME_VARIABLE = "%TIME%";
        private const string USER_QUERY = "SELECT SYSTEM_USER";
        private const string USER_VARIABLE = "%USER%";
        /// <summary>
        /// Any text between two percent signs that has no percent sign inside it, so a whole
        /// %PROMPT(...)% entry also matches as one placeholder.
        /// </summary>
        private const string VARIABLE_PATTERN = @"\%[^\%]+\%";

        /// <summary>
        /// Culture used by CheckFormatString for its format-and-parse round trip.
        /// </summary>
        private static CultureInfo cultureInfo = new CultureInfo("en-US");

        #endregion

        /// <summary>
        /// Set when %SELECTION% is expanded and passed to InsertSnippet, then cleared at the end of
        /// InternalLoad.
        /// </summary>
        private bool m_isSelectionSnippet;
        private bool m_loading;
        private string m_objectName;
        /// <summary>
        /// Set when the object hints end with no object chosen. LoadText then returns null, so
        /// nothing is inserted.
        /// </summary>
        private bool m_terminateSnippet = false;
        /// <summary>
        /// Blocks the worker thread during %OBJECT% until ProcessSnippetObject or
        /// ProcessHiddenHintsForm signals it.
        /// </summary>
        private readonly ManualResetEvent m_objectChoosed = new ManualResetEvent(false);

        public void Load(Snippet snippet, ISnippetSource snippetSource)
        {
            // A call made while a load is in progress is dropped without any notice.
            if (m_loading)
            {
                return;
            }

            m_loading = true;

            if (!ThreadPool.QueueUserWorkItem(InternalLoad, new LoadContext(snippet, snippetSource)))
            {
                // The worker was never queued, so the flag is cleared here because InternalLoad
                // will not run to clear it.
                m_loading = false;
            }
        }

        /// <summary>
        /// Checks a format string by formatting the current time with it and parsing the text back
        /// with the same format. The string is accepted only if the exact parse succeeds and no
        /// FormatException is thrown.
        /// </summary>
        private static bool CheckFormatString(string format)
        {
            try
            {
                if (!DateTime.TryParseExact(
                            DateTime.Now.ToString(format, cultureInfo),
                            format,
                            cultureInfo,
                            System.Globalization.DateTimeStyles.None,
                            out _))
                    return false;
            } catch (FormatException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens a new connection for each call and returns the scalar result as a string. It
        /// returns null if opening or running the query throws InvalidOperationException or
        /// SqlException.
        /// </summary>
        private static object ExecuteQuery(string connectionString, string query)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                try
                {
                    connection.Open();

                    SqlCommand cmd = connection.CreateCommand();
                    cmd.CommandText = query;
                    var result = cmd.ExecuteScalar() as string;
                    // For the SYSTEM_USER query, a result of the form "DOMAIN\name" is cut down to
                    // the text after the first backslash, giving "name".
                    if (result.Contains("\\") && query == USER_QUERY)
                    {
                        return result.Substring(result.IndexOf('\\') + 1);
                    }
                    else
                    {
                        // Any other result comes from running the command a second time.
                        return cmd.ExecuteScalar() as string;
                    }
                } catch (InvalidOperationException)
                { } catch (SqlException)
                { }
            }
            return null;
        }

        /// <summary>
        /// With a null or empty connection string no connection is tried and the value is null.
        /// </summary>
        private static string ExecuteQueryWithCheck(string query, string connectionString)
        {
            if (!string.IsNullOrEmpty(connectionString))
            {
                return ExecuteQuery(connectionString, query) as string;
            }

            return null;
        }

        /// <summary>
        /// Returns a zero-based line and column for the first %CARET%. Lines are counted by "\n"
        /// characters before it, and the column is measured from the character after the last "\n".
        /// Example: "ab\ncd%CARET%" has one break at index 2, so line becomes 2 and the break end
        /// is 3. The caret index is 5, so the column is 2 and the result is Location(1, 2).
        /// </summary>
        private Location GetCarretLocationFromSnippetText(string snippetText)
        {
            string selector = "\n";
            int line = 1, column = 1, index = 0, lineBreackIndex = 0;

            string leadUpToCarret = snippetText.Substring(0, snippetText.IndexOf(CARET_VARIABLE));
            while ((index = leadUpToCarret.IndexOf(selector, index)) != -1)
            {
                lineBreackIndex = index;
                index = index + selector.Length;
                line++;
            }
            if (line > 1)
            {
                lineBreackIndex = lineBreackIndex + selector.Length;
                column = snippetText.IndexOf(CARET_VARIABLE) - lineBreackIndex;
            }
            else
            {
                // With no line break before the caret, the column is the caret's index in the
                // whole text.
                column = leadUpToCarret.Length;
            }

            return new Location(line - 1, column);
        }

        /// <summary>
        /// Reads the initial catalog from the connection string itself; no query is run.
        /// </summary>
        private static string GetDatabase(ISnippetSource snippetSource)
        {
            string connectionString = snippetSource.ConnectionString;
            if (!string.IsNullOrEmpty(connectionString))
            {
                return new SqlConnectionStringBuilder(connectionString).InitialCatalog;
            }
            return null;
        }

        private static string GetLogin(ISnippetSource snippetSource)
        {
            return ExecuteQueryWithCheck(LOGIN_QUERY, snippetSource.ConnectionString);
        }

        private static string GetMachineName()
        {
            try
            {
                return Environment.MachineName;
            } catch (InvalidOperationException)
            { }

            return null;
        }

        private static LoadingResult GetPromptValue(string variable, ISnippetSource snippetSource)
        {
            // Matched case-insensitively. Text that starts with %PROMPT but does not fit the
            // four-part form is returned with a null value and stays in the snippet unchanged.
            Match m = Regex.Match(variable, PROMPT_VARIABLE_PATTERN, RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                return new LoadingResult(variable, null);
            }

            string var = m.Groups["variable"].Value;
            string promptText = m.Groups["prompt_text"].Value;
            string defaultValue = m.Groups["default_value"].Value;
            string title = m.Groups["title"].Value;

            // An empty prompt text falls back to the variable name, and an empty title falls back
            // to the resource default.
            if (promptText.Length <= 0)
            {
                promptText = var;
            }

            if (title.Length <= 0)
            {
                title = Resource.DEFAULT_SNIPPET_VARIABLE_TITLE;
            }

            // The returned name is the new placeholder "%var%", not the prompt text.
            // ProcessVariable stores the value under it, so %var% occurrences after the prompt get
            // the entered value.
            string newVar = string.Format(CultureInfo.InvariantCulture, "%{0}%", var);
            string value = snippetSource.GetSnippetVariableValue(var, promptText, defaultValue, title);

            return new LoadingResult(newVar, value);
        }

        private static string GetServerName(ISnippetSource snippetSource)
        {
            return ExecuteQueryWithCheck(SERVER_NAME_QUERY, snippetSource.ConnectionString);
        }

        private string GetSimpleValue(string variable, ISnippetSource snippetSource)
        {
            string dateFormat = "MM/dd/yyyy";
            string timeFormat = "hh:mm:ss tt";
            CultureInfo info = new System.Globalization.CultureInfo("en-US");

            // A placeholder such as %DATE&yyyy-MM-dd% carries its own format. The part after '&'
            // with the percent signs trimmed becomes the format. An invalid format gives null, and
            // a name containing neither DATE nor TIME falls through to the default case.
            if (variable.Contains("&"))
            {
                string variablePattern = variable.Split('&')[1].Trim('%');

                if (!CheckFormatString(variablePattern))
                    return null;

                if (variable.ToUpperInvariant().Contains("DATE")) 
                {
                    variable = DATE_VARIABLE;
                    dateFormat = variablePattern;
                }
                else if (variable.ToUpperInvariant().Contains("TIME"))
                { 
                    variable = TIME_VARIABLE;
                    timeFormat = variablePattern;
                }
            }


            // Unknown names, including %CARET%, return null and so stay in the text. This lets
            // InternalLoad still find the caret marker after expansion.
            switch (variable.ToUpperInvariant())
            {
                case DATE_VARIABLE:
                    return DateTime.Now.ToString(dateFormat, info);
                case TIME_VARIABLE:
                    return DateTime.Now.ToString(timeFormat, info);
                case SERVER_VARIABLE:
                    return GetServerName(snippetSource);
                case LOGIN_VARIABLE:
                    return GetLogin(snippetSource);
                case DATABASE_VARIABLE:
                    return GetDatabase(snippetSource);
                case USER_VARIABLE:
                    return GetUser(snippetSource);
                case OS_USER_VARIABLE:
                    return Environment.UserName;
                case MACHINE_VARIABLE:
                    return GetMachineName();
                case OBJECT_VARIABLE:
                    // The event is reset and the name cleared before the hints are shown, so a
                    // signal or choice left from an earlier load is not reused. If the source
                    // reports it showed no hints, the event is set at once and the wait returns
                    // with a null name.
                    m_objectChoosed.Reset();
                    m_objectName = null;
                    snippetSource.OnHiddenHintsForm += ProcessHiddenHintsForm;
                    if (!snippetSource.ShowSnippetObjectsHints(ProcessSnippetObject))
                        m_objectChoosed.Set();
                    m_objectChoosed.WaitOne();
                    snippetSource.OnHiddenHintsForm -= ProcessHiddenHintsForm;
                    // No object chosen: the whole snippet is cancelled rather than inserted with
                    // an empty value.
                    if (m_objectName == null)
                    {
                        m_terminateSnippet = true;
                    }
                    return m_objectName;
                case SELECTION_VARIABLE:
                    m_isSelectionSnippet = true;
                    return snippetSource.GetSelectedText();
                case PASTE_VARIABLE:
                    return snippetSource.GetTextFromClipboard();
                case GUID_VARIABLE:
                    return  Guid.NewGuid().ToString();
                default:
                    return null;
            }
        }

        private static string GetUser(ISnippetSource snippetSource)
        {
            return ExecuteQueryWithCheck(USER_QUERY, snippetSource.ConnectionString);
        }

        private LoadingResult GetValue(string variable, ISnippetSource snippetSource)
        {
            // Prompt placeholders are recognized by their prefix in any letter case. Every other
            // placeholder goes through the built-in lookup.
            if (variable.StartsWith(BEGIN_PROMPT_VARIABLE, StringComparison.OrdinalIgnoreCase))
            {
                return GetPromptValue(variable, snippetSource);
            }

            return new LoadingResult(variable, GetSimpleValue(variable, snippetSource));
        }

        /// <summary>
        /// Runs on the thread-pool thread. The loading and selection flags are cleared at the end
        /// whether the text was inserted or not.
        /// </summary>
        private void InternalLoad(object arg)
        {
            Location carretLocation = new Location(0, 0);
            // Default value is false, but we should know, if snippet really contains carret
            bool snippetContainsCarret = false;
            LoadContext context = arg as LoadContext;
            if (context == null)
            {
                return;
            }

            // Null here means the snippet was cancelled during object selection.
            string loadedText = LoadText(context.Snippet.Text, context.SnippetSource);
            // In case somethong goes wrong, or when snippet should be terminated
            if (loadedText != null)
            {
                if (loadedText.Contains(CARET_VARIABLE))
                {
                    snippetContainsCarret = true;
                    carretLocation = GetCarretLocationFromSnippetText(loadedText);
                    
                }
                context.SnippetSource.InsertSnippet(context.Snippet.Name, loadedText, m_isSelectionSnippet, snippetContainsCarret, carretLocation);
            }

            if (m_isSelectionSnippet)
            {
                m_isSelectionSnippet = false;
            }
            m_loading = false;
        }

        /// <summary>
        /// Works in two passes. First, line breaks after each prompt are removed, processing
        /// matches from last to first so earlier match indices stay valid. Then every placeholder
        /// is resolved in text order and replaced from the end backwards, for the same reason.
        /// </summary>
        private string LoadText(string snippetText, ISnippetSource snippetSource)
        {
            List<Match> matches = new List<Match>();
            foreach (Match match in Regex.Matches(snippetText, PROMPT_VARIABLE_PATTERN))
            {
                matches.Add(match);
            }
            // Removing text after a later match does not shift the indices of earlier ones, so the
            // list runs back to front.
            matches.Reverse();
            foreach (Match match in matches)
            {
                snippetText = RemoveEmptyLine(match, snippetText);
            }

            // Keys compare without regard to case, so %date% and %DATE% share one value and the
            // work is done only once.
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            List<VariableContext> contexts = new List<VariableContext>();
            foreach (Match match in Regex.Matches(snippetText, VARIABLE_PATTERN))
            {
                ProcessVariable(match, snippetSource, values, contexts);
            }
            
            // That means that no object was chosen in the object hints
            if (m_terminateSnippet)
            {
                m_terminateSnippet = false;
                return null;
            }

            contexts.Reverse();
            StringBuilder result = new StringBuilder(snippetText);
            contexts.ForEach(context =>
            {
                result.Remove(context.Index, context.Length);
                result.Insert(context.Index, context.Value);
            });
            return result.ToString();
        }

        private void ProcessHiddenHintsForm(object sender, EventArgs e)
        {
            m_objectChoosed.Set();
        }

        private void ProcessSnippetObject(string objectName)
        {
            m_objectName = objectName;
            m_objectChoosed.Set();
        }

        /// <summary>
        /// A placeholder seen before reuses the stored value. A stored null leaves that occurrence
        /// as it is. For a new placeholder, a prompt is itself replaced with an empty string even
        /// if no value came back, while a built-in with a null value is left in the text.
        /// </summary>
        private void ProcessVariable(Match match, ISnippetSource snippetSource, Dictionary<string, string> variablesValues, List<VariableContext> contexts)
        {
            // Because values are read in text order, a %var% that appears before its %PROMPT% is
            // looked up as a built-in and gets no value.
            if (variablesValues.ContainsKey(match.Value))
            {
                if (variablesValues[match.Value] != null)
                {
                    contexts.Add(new VariableContext(match.Index, match.Length, variablesValues[match.Value]));
                }
            }
            else
            {
                LoadingResult result = GetValue(match.Value, snippetSource);
                variablesValues[result.Variable] = result.Value;
                bool needsReplace = !result.Variable.Equals(match.Value, StringComparison.OrdinalIgnoreCase);
                if (result.Value != null)
                {
                    string val = needsReplace ? string.Empty : result.Value;
                    contexts.Add(new VariableContext(match.Index, match.Length, val));
                }
                else if (needsReplace)
                {
                    contexts.Add(new VariableContext(match.Index, match.Length, string.Empty));
                }
            }
        }

        /// <summary>
        /// Keeps the text up to and including the match and drops all carriage returns and line
        /// feeds right after it. Example: "%PROMPT(a,,,)%\r\n\r\nX" becomes "%PROMPT(a,,,)%X", so
        /// the prompt, once blanked, leaves no empty lines behind.
        /// </summary>
        private string RemoveEmptyLine(Match match, string text)
        {
            string textBeforeVariable = text.Substring(0, match.Index) + text.Substring(match.Index, match.Length);
            string textAfterVariable = text.Substring(match.Index + match.Length);
            textAfterVariable = textAfterVariable.TrimStart('\r', '\n');

            return textBeforeVariable + textAfterVariable;
        }

        #region Nested Types

        /// <summary>
        /// Bundles the snippet and its source into the single state object that the thread-pool
        /// callback accepts.
        /// </summary>
        private class LoadContext
        {
            public LoadContext(Snippet snippet, ISnippetSource snippetSource)
            {
                Snippet = snippet;
                SnippetSource = snippetSource;
            }

            public Snippet Snippet { get; }
            public ISnippetSource SnippetSource { get; }
        }

        /// <summary>
        /// Pairs the placeholder name to store, which differs from the matched text for prompts,
        /// with its resolved value, which may be null.
        /// </summary>
        private class LoadingResult
        {
            public LoadingResult(string variable, string value)
            {
                Variable = variable;
                Value = value;
            }

            public string Value { get; }
            public string Variable { get; }
        }

        /// <summary>
        /// One pending replacement: where the matched text starts in the prompt-trimmed snippet
        /// text, how long it is, and what replaces it.
        /// </summary>
        private class VariableContext
        {
            public VariableContext(int index, int length, string value)
            {
                Index = index;
                Length = length;
                Value = value;
            }

            public int Index { get; }
            public int Length { get; }
            public string Value { get; }
        }

        #endregion
    }
}

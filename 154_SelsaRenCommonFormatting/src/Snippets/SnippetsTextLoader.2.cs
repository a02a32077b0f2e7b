/*
 * Expands a snippet's text by replacing %NAME% placeholders with values, then hands the result to
 * an ISnippetSource for insertion, all on a thread-pool thread. Load queues InternalLoad.
 * InternalLoad calls LoadText, which strips line breaks after prompt placeholders, resolves each
 * placeholder through ProcessVariable and GetValue, and splices the values in from back to front.
 * Any %CARET% left in the text then gives the caret Location. Values come from the clock, SQL
 * queries over the source's connection string, the environment, the clipboard, the selection, a
 * prompt, or an object the user picks while the worker blocks on a ManualResetEvent. The single
 * shared instance keeps per-load flags in fields, and Load ignores any call made while m_loading
 * is set.
 */
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SelsaRen.Common.Formatting.Snippets
{
	/// <summary>
	/// Loads snippets text
	/// </summary>
	public class SnippetsTextLoader
	{
		#region Fields

		// Regular expressions for variables
		private const string VARIABLE_PATTERN = "\\%[^\\%]+\\%";
		/// <summary>
		/// Accepts exactly four comma-separated parts with no comma inside any of them; e.g.
		/// %PROMPT(Tbl,Table name,dbo.T,)% gives variable Tbl, prompt text "Table name", default
		/// "dbo.T" and an empty title. VARIABLE_PATTERN also matches such text as one placeholder,
		/// as long as it holds no %.
		/// </summary>
		private const string PROMPT_VARIABLE_PATTERN = "\\%PROMPT\\((?<variable>[^,]+),(?<prompt_text>[^,]*),(?<default_value>[^,]*),(?<title>[^,]*)\\)\\%";

		// Queries for variables
		private const string SERVER_NAME_QUERY = "SELECT SERVERPROPERTY('ServerName')";
		private const string LOGIN_QUERY = "SELECT SUSER_SNAME()";
		private const string USER_QUERY = "SELECT SYSTEM_USER";

		// Real values for variables (wrapped with %)
		private const string DATE_VARIABLE = "%DATE%"; // format is "MM/dd/yyyy";
		private const string TIME_VARIABLE = "%TIME%";
		private const string SERVER_VARIABLE = "%SERVER%";
		private const string LOGIN_VARIABLE = "%LOGIN%";
		private const string DATABASE_VARIABLE = "%DB%";
		private const string USER_VARIABLE = "%USER%";
		private const string OS_USER_VARIABLE = "%OSUSER%";
		private const string MACHINE_VARIABLE = "%MACHINE%";
		private const string OBJECT_VARIABLE = "%OBJECT%";
		private const string SELECTION_VARIABLE = "%SELECTION%";
		/// <summary>
		/// CARET has no case in GetSimpleValue, so it stays in the expanded text for InternalLoad
		/// to locate, and the text reaches InsertSnippet with the marker still in it.
		/// </summary>
		private const string CARET_VARIABLE = "%CARET%";
		/// <summary>
		/// A prefix only, with no closing %, because GetValue uses it to send any %PROMPT(...)%
		/// placeholder to GetPromptValue.
		/// </summary>
		private const string BEGIN_PROMPT_VARIABLE = "%PROMPT";
		private const string PASTE_VARIABLE = "%PASTE%";
		private const string GUID_VARIABLE = "%GUID%";

		/// <summary>
		/// Private, so the only instance is s_instance, reached through Instance.
		/// </summary>
		private SnippetsTextLoader()
		{ }

		/// <summary>
		/// Carries the snippet and its target through ThreadPool.QueueUserWorkItem, whose callback
		/// takes a single object.
		/// </summary>
		private class LoadContext
		{
			private readonly Snippet m_snippet;
			private readonly ISnippetSource m_snippetSource;

			public LoadContext(Snippet snippet, ISnippetSource snippetSource)
			{
				m_snippet = snippet;
				m_snippetSource = snippetSource;
			}
			public Snippet Snippet
			{
				get { return m_snippet; }
			}

			public ISnippetSource SnippetSource
			{
				get { return m_snippetSource; }
			}
		}

		/// <summary>
		/// One replacement to apply. Index and Length locate the placeholder in the text after
		/// prompt line breaks are removed, and Value, possibly empty, replaces it.
		/// </summary>
		private class VariableContext
		{
			private readonly int m_index;
			private readonly int m_length;
			private readonly string m_value;
			
			public VariableContext(int index, int length, string value)
			{
				m_index = index;
				m_length = length;
				m_value = value;
			}

			public int Index
			{
				get { return m_index; }
			}

			public int Length
			{
				get { return m_length; }
			}

			public string Value
			{
				get { return m_value; }
			}
			
		}

		/// <summary>
		/// Pairs a value with the placeholder it belongs to. For a prompt, Variable is the %name%
		/// it defines, not the matched %PROMPT(...)% text; Value is null when nothing was resolved.
		/// </summary>
		private class LoadingResult
		{
			private readonly string m_variable;
			private readonly string m_value;

			public LoadingResult(string variable, string value)
			{
				m_variable = variable;
				m_value = value;
			}

			public string Variable
			{
				get { return m_variable; }
			}

			public string Value
			{
				get { return m_value; }
			}
		}

		// The instance
		private static readonly SnippetsTextLoader s_instance = new SnippetsTextLoader();

		/// <summary>
		/// Set by ProcessSnippetObject from the user's pick; stays null if the hint form hides
		/// without a choice.
		/// </summary>
		private string m_objectName;
		/// <summary>
		/// Set by Load and cleared at the end of InternalLoad or when queueing fails; while it is
		/// set, further Load calls return at once.
		/// </summary>
		private bool m_loading;
		/// <summary>
		/// Set when %OBJECT% gets no object, which makes LoadText return null so nothing is
		/// inserted; LoadText clears it again.
		/// </summary>
		private bool m_terminateSnippet;
		/// <summary>
		/// Set once %SELECTION% is resolved, passed on to InsertSnippet and reset after insertion.
		/// </summary>
		private bool m_isSelectionSnippet;
		/// <summary>
		/// Blocks the worker during %OBJECT% until an object is picked, the hint form hides, or no
		/// hints could be shown.
		/// </summary>
		private readonly ManualResetEvent m_objectChoosed = new ManualResetEvent(false);
		/// <summary>
		/// A fixed culture for %DATE%, %TIME% and CheckFormatString, so the output does not depend
		/// on the machine's culture settings.
		/// </summary>
		private static CultureInfo cultureInfo = new CultureInfo("en-US");

		#endregion

		#region Properties

		/// <summary>
		/// Gets single instance of the class
		/// </summary>
		public static SnippetsTextLoader Instance
		{
			get
			{
				return s_instance;
			}
		}

		#endregion

		#region Methods

		#region Public

		/// <summary>
		/// Loads the specified snippet using specified snippet source
		/// </summary>
		/// <param name="snippet">The snippet</param>
		/// <param name="snippetSource">The snippet source</param>
		public void Load(Snippet snippet, ISnippetSource snippetSource)
		{
			if (m_loading)
			{
				return;
			}
			m_loading = true;
			// InternalLoad runs on a pool thread, so Load returns before the snippet is inserted;
			// the flag is reset here only when queueing fails.
			bool thqueued = ThreadPool.QueueUserWorkItem(InternalLoad, new LoadContext(snippet, snippetSource));
			if (thqueued == false)
			{
				m_loading = false;
				return;
			}
		}

		#endregion

		#region Private

		/// <summary>
		/// Opens a connection, runs the query as a scalar, and returns the result only if it is a
		/// string; an InvalidOperationException or SqlException gives null. For USER_QUERY, a
		/// result such as DOMAIN\name is cut after the first backslash to name.
		/// </summary>
		private static object ExecuteQuery(string connectionString, string query)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				try
				{
					// Open connection
					connection.Open();

					// Create command
					SqlCommand command = connection.CreateCommand();
					command.CommandText = query;

					string result = command.ExecuteScalar() as string;
					if (result.Contains("\\") && query == USER_QUERY)
					{
						return result.Substring(result.IndexOf('\\') + 1);
					}
					else
					{
						return command.ExecuteScalar() as string;
					}
				}
				catch (InvalidOperationException)
				{
				}
				catch (SqlException)
				{
				}
			}

			return null;
		}

		/// <summary>
		/// Returns null instead of throwing when the machine name cannot be read.
		/// </summary>
		private static string GetMachineName()
		{
			try
			{
				return Environment.MachineName;
			}
			catch (InvalidOperationException)
			{
			}
			return null;
		}

		private static string GetServerName(ISnippetSource snippetSource)
		{
			return ExecuteQueryWithCheck(SERVER_NAME_QUERY, snippetSource.ConnectionString);
		}

		private static string GetLogin(ISnippetSource snippetSource)
		{
			return ExecuteQueryWithCheck(LOGIN_QUERY, snippetSource.ConnectionString);
		}

		/// <summary>
		/// Reads the initial catalog from the connection string itself without running a query; a
		/// null or empty connection string gives null.
		/// </summary>
		private static string GetDatabase(ISnippetSource snippetSource)
		{
			string connectionString = snippetSource.ConnectionString;
			if (!string.IsNullOrEmpty(connectionString))
			{
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
				return builder.InitialCatalog;
			}

			return null;
		}

		private static string GetUser(ISnippetSource snippetSource)
		{
			return ExecuteQueryWithCheck(USER_QUERY, snippetSource.ConnectionString);
		}

		/// <summary>
		/// Shared guard for the query-based variables: with no connection string no connection is
		/// tried, and the variable resolves to null, which leaves it in the text.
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
		/// Text that is not a prompt yields a result whose Variable equals the input, which
		/// ProcessVariable reads as "not a prompt". An empty prompt text falls back to the variable
		/// name, and an empty title falls back to the resource default. The default value is passed
		/// on even when empty, and the source is asked for the value.
		/// </summary>
		private static LoadingResult GetPromptValue(string variable, ISnippetSource snippetSource)
		{
			Match match = Regex.Match(variable, PROMPT_VARIABLE_PATTERN, RegexOptions.IgnoreCase);

			// The variable is not prompt
			if (!match.Success)
			{
				return new LoadingResult(variable, null);
			}

			string v = match.Groups["variable"].Value;
			string promptText = match.Groups["prompt_text"].Value;
			string defaultValue = match.Groups["default_value"].Value;
			string title = match.Groups["title"].Value;

			// Check prompt text
			if (promptText.Length <= 0)
			{
				promptText = v;
			}

			// Check title
			if (title.Length <= 0)
			{
				title = Properties.Resource.DEFAULT_SNIPPET_VARIABLE_TITLE;
			}

			// Real variable used in snippet text
			string realVariable = string.Format(CultureInfo.InvariantCulture, "%{0}%", v);

			// Get prompt variable value
			string value = snippetSource.GetSnippetVariableValue(v, promptText, defaultValue, title);
			
			return new LoadingResult(realVariable, value);
		}

		/// <summary>
		/// Loads snippet text into snippet source
		/// </summary>
		/// <param name="arg">The LoadContext</param>
		private void InternalLoad(object arg)
		{
			// Starts at row 0, column 0 and is used only when the expanded text holds %CARET%.
			Location carretLocation = new Location(0, 0);
			bool isCarretSpecified = false;
			
			LoadContext context = arg as LoadContext;

			if (context == null)
			{
				return;
			}

			// A null result means %OBJECT% was cancelled, so nothing is inserted; the flags below
			// are still reset.
			string snippetText = LoadText(context.Snippet.Text, context.SnippetSource);

			if (snippetText != null)
			{
				if (snippetText.Contains(CARET_VARIABLE))
				{
					isCarretSpecified = true;
					carretLocation = this.GetCarretLocationFromSnippetText(snippetText);
				}
				
				context.SnippetSource.InsertSnippet(context.Snippet.Name, snippetText, m_isSelectionSnippet, isCarretSpecified, carretLocation);
			}

			if (m_isSelectionSnippet)
			{
				m_isSelectionSnippet = false;
			}
			m_loading = false;
		}

		/// <summary>
		/// Loads a snippet text in accordance with a snippet provider
		/// </summary>
		/// <param name="snippetText">The snippet text <see cref="Snippets.Snippet"/>.Text property</param>
		/// <param name="snippetSource">The snippet provider</param>
		/// <returns>A loaded text, or null if the snippet is canceled</returns>
		private string LoadText(string snippetText, ISnippetSource snippetSource)
		{
			// Matches are taken on the unmodified text and handled last to first, so cutting line
			// breaks after a later prompt never shifts the Index of an earlier one. This match is
			// case-sensitive, unlike the one in GetPromptValue, so only upper-case PROMPT has its
			// following line breaks removed.
			List<Match> promptMatches = new List<Match>();
			// Collect prompt variables
			foreach (Match match in Regex.Matches(snippetText, PROMPT_VARIABLE_PATTERN))
			{
				promptMatches.Add(match);
			}
			promptMatches.Reverse();
			// Remove empty lines from text for prompt variables
			foreach (Match match in promptMatches)
			{
				snippetText = RemoveEmptyLine(match, snippetText);
			}

			// Dictionary for variable and its value
			Dictionary<string, string> variablesValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

			// Gather variable contexts (index, length, value)
			List<SnippetsTextLoader.VariableContext> contexts = new List<SnippetsTextLoader.VariableContext>();
			// Placeholders are resolved in text order, so a prompt must come before the %name%
			// occurrences it defines. A use placed before it is looked up as a simple variable
			// and, unless the name is a known one, stays in the text.
			foreach (Match match in Regex.Matches(snippetText, VARIABLE_PATTERN))
			{
				ProcessVariable(match, snippetSource, variablesValues, contexts);
			}

			// Snippet is canceled
			if (m_terminateSnippet)
			{
				// Cleared here so the shared instance does not cancel the next load.
				m_terminateSnippet = false;
				return null;
			}

			// Replace variables in text using found values and prepared contexts
			contexts.Reverse();
			// Contexts are applied from last to first, so each Remove/Insert leaves the indices of
			// earlier placeholders valid; e.g. in "A %DB% B %DB%" the placeholder at index 9 is
			// replaced before the one at 2.
			StringBuilder result = new StringBuilder(snippetText);
			contexts.ForEach(context =>
				                 {
					                 result.Remove(context.Index, context.Length);
					                 result.Insert(context.Index, context.Value);
				                 });

			return result.ToString();
		}

		/// <summary>
		/// Keeps the text up to and including the match and drops any CR and LF directly after it,
		/// so a prompt on its own line leaves no blank line once it becomes empty text; e.g.
		/// "%PROMPT(x,,,)%\r\nSELECT" becomes "%PROMPT(x,,,)%SELECT".
		/// </summary>
		private string RemoveEmptyLine(Match match, string text)
		{
			string res = text.Substring(0, match.Index) + text.Substring(match.Index, match.Length);
			string next = text.Substring(match.Index + match.Length);
			next = next.TrimStart(new char[] { '\r', '\n' });

			return res + next;
		}

		/// <summary>
		/// Returns a zero-based row and the caret's column within that row, counting only \n as a
		/// line break. E.g. "ab\ncd%CARET%" has one \n at index 2, so the row is 1 and the column
		/// is 5 - 3 = 2, while "ab%CARET%" gives row 0, column 2. Only the first %CARET% counts,
		/// and a \r before \n stays in the previous line.
		/// </summary>
		private Location GetCarretLocationFromSnippetText(string snippetText)
		{
			// Only "\n" char for delete end of string
			string newLineChar = "\n";
			int charIndex = 1;
			int rowIndex = 1;

			string subSnippet = snippetText.Substring(0, snippetText.IndexOf(CARET_VARIABLE));

			//Calculate the row start
			int rowStart = 0;
			int helpIndex = 0;
			while ((rowStart = subSnippet.IndexOf(newLineChar, rowStart)) != -1)
			{
				helpIndex = rowStart;
				rowStart += newLineChar.Length;
				rowIndex++;
			}

			// Calculate the carret char
			if (rowIndex > 1)
			{
				helpIndex += newLineChar.Length;
				charIndex = snippetText.IndexOf(CARET_VARIABLE) - helpIndex;
			}
			else
			{
				charIndex = subSnippet.Length;
			}

			return new Location(rowIndex - 1, charIndex);
		}

		/// <summary>
		/// A repeated placeholder reuses its stored value, but a stored null adds no context, so
		/// unknown names stay in the text unchanged. A recognised prompt definition is replaced
		/// with empty text whether or not a value came back, and its value is stored under %name%
		/// for later occurrences.
		/// </summary>
		private void ProcessVariable(Match match, ISnippetSource snippetSource, Dictionary<string, string> variablesValues, List<SnippetsTextLoader.VariableContext> contexts)
		{
			// The value is found
			if (variablesValues.ContainsKey(match.Value))
			{
				// It's not null, so updating context and go further
				if (variablesValues[match.Value] != null)
				{
					contexts.Add(new VariableContext(match.Index, match.Length, variablesValues[match.Value]));
					return;
				}
			}
			else
			{
				// Get value for the variable 
				LoadingResult result = this.GetValue(match.Value, snippetSource);

				variablesValues[result.Variable] = result.Value;

				// GetValue returns a different Variable only for a recognised prompt, so an
				// unequal name marks one.
				bool isPrompt = !result.Variable.Equals(match.Value, StringComparison.OrdinalIgnoreCase);

				// The value is found
				if (result.Value != null)
				{
					// Replace empty value
					string value = isPrompt ? string.Empty : result.Value;
					contexts.Add(new VariableContext(match.Index, match.Length, value));
					return;
				}
				else
				{
					// Seems variable is not known for the loader
					// Check if the variable is a prompt
					if (isPrompt)
					{
						// It's empty prompt, so remove it from result text by adding the empty value context
						contexts.Add(new VariableContext(match.Index, match.Length, string.Empty));
					}
				}
			}
		}

		/// <summary>
		/// Prompts are detected by prefix alone; if the rest does not fit PROMPT_VARIABLE_PATTERN,
		/// GetPromptValue returns a null value and the text is left as it is.
		/// </summary>
		private LoadingResult GetValue(string variable, ISnippetSource snippetSource)
		{
			// Check if it's prompt first
			if (variable.StartsWith(SnippetsTextLoader.BEGIN_PROMPT_VARIABLE, StringComparison.OrdinalIgnoreCase))
			{
				return GetPromptValue(variable, snippetSource);
			}
			else
			{
				// It's a simple variable
				return new LoadingResult(variable, GetSimpleValue(variable, snippetSource));
			}
		}

		private string GetSimpleValue(string variable, ISnippetSource snippetSource)
		{
			string dateFormatString = "MM/dd/yyyy";
			string timeFormatString = "hh:mm:ss tt";

			// A format can follow after &, e.g. %DATE&yyyy-MM-dd% gives yyyy-MM-dd. DATE is tested
			// before TIME. A format that fails CheckFormatString, or a name holding neither DATE
			// nor TIME, yields null and the placeholder stays.
			if (variable.Contains("&"))
			{
				string format = variable.Split('&')[1].Trim('%');

				if (!CheckFormatString(format))
				{
					return null;
				}
				
				if (variable.ToUpperInvariant().Contains("DATE"))
				{
					variable = SnippetsTextLoader.DATE_VARIABLE;
					dateFormatString = format;
				}
				else if (variable.ToUpperInvariant().Contains("TIME"))
				{
					variable = SnippetsTextLoader.TIME_VARIABLE;
					timeFormatString = format;
				}
			}

			// Upper-casing makes the names case-insensitive, since all the constants are upper
			// case.
			switch (variable.ToUpperInvariant())
			{
				case SnippetsTextLoader.DATE_VARIABLE:
					return DateTime.Now.ToString(dateFormatString, cultureInfo);
				case SnippetsTextLoader.TIME_VARIABLE:
					return DateTime.Now.ToString(timeFormatString, cultureInfo);
				case SnippetsTextLoader.SERVER_VARIABLE:
					return GetServerName(snippetSource);
				case SnippetsTextLoader.LOGIN_VARIABLE:
					return GetLogin(snippetSource);
				case SnippetsTextLoader.DATABASE_VARIABLE:
					return GetDatabase(snippetSource);
				case SnippetsTextLoader.USER_VARIABLE:
					return GetUser(snippetSource);
				case SnippetsTextLoader.OS_USER_VARIABLE:
					return System.Environment.UserName;
				case SnippetsTextLoader.MACHINE_VARIABLE:
					return GetMachineName();
				case SnippetsTextLoader.OBJECT_VARIABLE:
					// Resets the event and the previous pick before showing hints, then blocks
					// this pool thread until a pick arrives, the hint form hides, or
					// ShowSnippetObjectsHints returns false. A null result cancels the whole
					// snippet.
					m_objectChoosed.Reset();
					m_objectName = null;
					snippetSource.OnHiddenHintsForm += new EventHandler(this.ProcessHiddenHintsForm);


					if (!snippetSource.ShowSnippetObjectsHints(ProcessSnippetObject))
					{
						// No objects, no hints, no user selection
						m_objectChoosed.Set();
					}

					// The object itself can be included 
					// into exclusion
					// so need to wait for the decision
					m_objectChoosed.WaitOne();
					snippetSource.OnHiddenHintsForm -= this.ProcessHiddenHintsForm;
					if (null == m_objectName)
					{
						m_terminateSnippet = true;
					}
					return m_objectName;
				case SnippetsTextLoader.SELECTION_VARIABLE:
					m_isSelectionSnippet = true;
					return snippetSource.GetSelectedText();
				case SnippetsTextLoader.PASTE_VARIABLE:
					return snippetSource.GetTextFromClipboard();
				case SnippetsTextLoader.GUID_VARIABLE:
					return Guid.NewGuid().ToString();
				default:
					break;
			}
			return null;
		}

		/// <summary>
		/// Check format string is in DateTimeFormat
		/// </summary>
		private static bool CheckFormatString(string format)
		{
			// Formats the current time with the format and parses it back with the same format and
			// culture; a format that throws or does not round-trip is rejected.
			try
			{
				DateTime resultDate;
				if (!(DateTime.TryParseExact(DateTime.Now.ToString(format,cultureInfo), format, cultureInfo, DateTimeStyles.None, out resultDate)))
				{
					return false;
				}
				return true;
			}
			catch (FormatException)
			{
				return false;
			}
		}

		/// <summary>
		/// Callback passed to ShowSnippetObjectsHints; records the pick and releases the waiting
		/// worker.
		/// </summary>
		void ProcessSnippetObject(string objectName)
		{
			m_objectName = objectName;
			m_objectChoosed.Set();
		}

		/// <summary>
		/// Releases the worker when the hint form hides; if no object was recorded, the snippet is
		/// cancelled.
		/// </summary>
		void ProcessHiddenHintsForm(object sender, EventArgs e)
		{
			m_objectChoosed.Set();
		}

		#endregion

		#endregion
	}
}

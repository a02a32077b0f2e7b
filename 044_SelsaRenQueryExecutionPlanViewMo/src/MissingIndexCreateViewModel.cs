/*
 * Builds an editable script from a missing-index suggestion and runs it against the database. The
 * constructor replaces every angle-bracketed placeholder with a fixed index name. It then tries to
 * read the schema and table after the first ON so it can put a guarded DROP INDEX batch in front,
 * and publishes the combined text through MissingIndexQuery. The two checkbox properties strip or
 * restore the drop and create parts of that text by regex, using the original pieces kept in
 * fields. ExecuteQuery splits the current text into batches, runs them in order on one connection,
 * and raises QueryExecutedSuccessfully only when all of them succeed.
 */
using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Windows.Input;
using SelsaRen.QueryExecutionPlan.Helpers;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using SelsaRen.QueryExecutionPlan.ViewModel.Properties;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
	public class MissingIndexCreateViewModel : ViewModelBase
	{
        const string DEFAULT_INDEX_NAME = "MissingIndexName";
        /// <summary>
        /// Format slots are {0} index name, {1} schema and {2} table; the closing END and GO are
        /// also the end markers that CheckDropString's pattern looks for when it locates this
        /// section.
        /// </summary>
        const string DROP_INDEX_STRING = @"IF EXISTS 
(SELECT * FROM sys.indexes WHERE object_id = object_id('{1}.{2}') AND NAME ='{0}') 
BEGIN 
DROP INDEX [{0}] ON [{1}].[{2}] 
END; 
GO";
		private readonly DbConnectionViewModel m_connection = null;
		private int m_cursorCharPosition = 1;
		private int m_cursorColumnPosition = 1;
		private int m_cursorLinePosition = 1;
		private bool m_createIndexChecked = true;
		private bool m_dropIndexChecked = true;
		/// <summary>
		/// Live script text bound to the editor; the checkbox handlers edit this string in place
		/// rather than rebuilding it from the stored pieces.
		/// </summary>
		private string m_missingIndexQuery;
		private bool m_isExecuting;
		/// <summary>
		/// Unchanged drop and create pieces from construction, used to put back a section that was
		/// removed; the drop piece stays null when no schema and table were found.
		/// </summary>
		private string m_originalDropIndexQuery;
		private string m_originalCreateIndexQuery;

		public event EventHandler QueryExecutedSuccessfully;

		public string MissingIndexQuery
		{
			get
			{
				return m_missingIndexQuery;
			}
			set
			{
				m_missingIndexQuery = value;
				RaisePropertyChanged("MissingIndexQuery");
			}
		}

		public int CursorCharPosition
		{
			get
			{
				return m_cursorCharPosition;
			}
			set
			{
				m_cursorCharPosition = value;
				RaisePropertyChanged(() => CursorCharPosition);
			}
		}

		public int CursorColumnPosition
		{
			get
			{
				return m_cursorColumnPosition;
			}
			set
			{
				m_cursorColumnPosition = value;
				RaisePropertyChanged(() => CursorColumnPosition);
			}
		}

		public int CursorLinePosition
		{
			get
			{
				return m_cursorLinePosition;
			}
			set
			{
				m_cursorLinePosition = value;
				RaisePropertyChanged(() => CursorLinePosition);
			}
		}

		public bool CreateIndexChecked
		{
			get
			{
				return m_createIndexChecked;
			}
			set
			{
                m_createIndexChecked = value;
                // The field is set before CheckCreateString runs because that method reads
                // CreateIndexChecked to decide whether to cut or restore the create part.
                CheckCreateString();
                RaisePropertyChanged("CreateIndexChecked");
            }
		}

		public bool DropIndexChecked
		{
			get
			{
				return m_dropIndexChecked;
			}
			set
			{
                m_dropIndexChecked = value;
                CheckDropString();
                RaisePropertyChanged("DropIndexChecked");
            }
		}

		public bool IsExecuting
		{
			get
			{
				return m_isExecuting;
			}
			set
			{
				m_isExecuting = value;
				RaisePropertyChanged("IsExecuting");
			}
		}

		public ICommand ExecuteCommand { get; set; }

		public MissingIndexCreateViewModel(string missingIndexQuery, DbConnectionViewModel connection)
		{
			m_connection = connection;
			ExecuteCommand = new RelayCommand(ExecuteQuery);
            ProcessQueries(missingIndexQuery);
		}

        private void ProcessQueries(string originalQuery)
        {
            // The lazy (.*?) turns each <...> placeholder into DEFAULT_INDEX_NAME, e.g. "CREATE
            // NONCLUSTERED INDEX [<Name of Missing Index>]" becomes "CREATE NONCLUSTERED INDEX
            // [MissingIndexName]".
            m_originalCreateIndexQuery = Regex.Replace(originalQuery, @"<(.*?)>", DEFAULT_INDEX_NAME, RegexOptions.Multiline);
            var matchOn = Regex.Match(m_originalCreateIndexQuery, @"\sON\s");
            if (matchOn.Index != 1)
            {
                // Skips the four characters of the matched whitespace, ON and whitespace, then
                // takes the first two bracketed names after it as schema and table; "ON
                // [dbo].[Orders] ([Id])" gives dbo and Orders.
                var matchBrackets = Regex.Match(m_originalCreateIndexQuery.Substring(matchOn.Index + 4), @"\[(.*?)\]");
                if(matchBrackets.Groups.Count > 1 && matchBrackets.NextMatch().Groups.Count > 1)
                {
                    var schema = matchBrackets.Groups[1].Value;
                    var table = matchBrackets.NextMatch().Groups[1].Value;
                    m_originalDropIndexQuery = string.Format(DROP_INDEX_STRING, DEFAULT_INDEX_NAME, schema, table);
                    MissingIndexQuery = m_originalDropIndexQuery + "\r\n\r\n" + m_originalCreateIndexQuery;
                    return;
                }
            }
            // The box is unchecked through the field, not the property, so CheckDropString does
            // not run during construction.
            MissingIndexQuery = m_originalCreateIndexQuery;
            //Cannot locate DROP index statements
            m_dropIndexChecked = false;
        }

        private async void ExecuteQuery()
        {
            try
            {
                // The text is split before IsExecuting is raised, so a failure while splitting
                // goes to the catch, and finally still resets the busy flag.
                var statements = QueryBatchParserHelper.SplitToBatches(MissingIndexQuery);
                IsExecuting = true;
                // One connection serves every batch, so batches run in order and a failing one
                // stops the rest; no transaction is opened here, so batches that already ran stay
                // applied.
                using (var connection = new SqlConnection(m_connection.ConnectionString()))
                {
                    await connection.OpenAsync();
                    foreach (var statement in statements)
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.CommandTimeout = m_connection.DatabaseConnectionOptions.ExecutionTimeout;
                            command.CommandText = statement;
                            await command.ExecuteNonQueryAsync();
                        }
                    }
                }
                DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.QuerySuccessfullyExecuted);
                OnQueryExecutedSuccessfully();
            }
            catch (Exception e)
            {
                // Any failure, including opening the connection, is shown as a warning with the
                // exception message, and the success event is not raised.
                DialogInvocationHelper.Instance.ShowWarningMessage(string.Format(ViewModelStrings.ExecutionFailed, e.Message),true);
            }
            finally
            {
                IsExecuting = false;
            }
        }

        private void CheckDropString()
        {
            // The greedy groups match from the start of the text up to the last GO that follows
            // EXISTS, BEGIN, DROP, INDEX and END in that order, so a match means a drop section
            // leads the text.
            var dropMatchRegex = Regex.Match(MissingIndexQuery, @"([\s\S]*)(EXISTS)([\s\S]*)(BEGIN)([\s\S]*)(DROP)([\s\S]*)(INDEX)([\s\S]*)END([\s\S]*)GO",
                RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
            if (dropMatchRegex.Success)
            {
                // When unchecked, everything up to the end of that match is cut and leading
                // whitespace is trimmed, leaving the create part.
                if (!DropIndexChecked)
                    MissingIndexQuery = MissingIndexQuery.Substring(dropMatchRegex.Length).TrimStart();
            }
            else
            {
                // When checked but absent, the stored drop text goes back in front, with a line
                // break added unless the text already starts with one; nothing happens if no drop
                // section was ever built.
                if (DropIndexChecked && !string.IsNullOrEmpty(m_originalDropIndexQuery))
                {
                    var addNewLine = MissingIndexQuery.StartsWith("\r\n") ? string.Empty : "\r\n";
                    MissingIndexQuery = m_originalDropIndexQuery + addNewLine + MissingIndexQuery;
                }
            }
        }

        private void CheckCreateString()
        {
            // The match begins at the first CREATE followed by NONCLUSTERED, INDEX and ON, and
            // runs to the end of the text.
            var createMatchRegex = Regex.Match(MissingIndexQuery, @"(CREATE)([\s\S]*)(NONCLUSTERED)([\s\S]*)(INDEX)([\s\S]*)(ON)([\s\S]*)",
                RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
            if(createMatchRegex.Success)
            {
                // When unchecked, the text is cut just before CREATE, leaving the drop part and
                // anything before it.
                if (!CreateIndexChecked)
                    MissingIndexQuery = MissingIndexQuery.Substring(0, createMatchRegex.Index);
            }
            else
            {
                if (CreateIndexChecked && !string.IsNullOrEmpty(m_originalCreateIndexQuery))
                {
                    // A CRLF is inserted only when the current text is non-empty and does not
                    // already end in a newline.
                    var addNewLine = MissingIndexQuery.EndsWith("\n") || MissingIndexQuery.Length == 0 ? string.Empty : "\r\n";
                    MissingIndexQuery = MissingIndexQuery + addNewLine + m_originalCreateIndexQuery;
                }
            }
        }

		/// <summary>
		/// The handler is copied to a local first so a subscriber removed between the null check
		/// and the call cannot cause a null invocation.
		/// </summary>
		protected virtual void OnQueryExecutedSuccessfully()
		{
			EventHandler handler = QueryExecutedSuccessfully;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}

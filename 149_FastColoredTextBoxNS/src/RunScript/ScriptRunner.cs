/*
 * Runs a SQL script against a database on a thread-pool thread, splitting it into batches at lines
 * that read GO and executing each batch with a SqlCommand. RunScriptAsync connects through the
 * Database object, stores the connection, reader and timeout in fields, and queues the
 * object-parameter RunScript, which passes those fields to the reader-based RunScript. That loop
 * reads line by line, hands each finished batch to RunBatch, and raises ProgressUpdate once per
 * batch and Finish once at the end. EndExecution, Pause and Resume only flip flags that the loop
 * polls before each line, so they act between lines, never inside a running batch.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Threading;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using RunScript.EventArguments;

namespace RunScript
{
    public class ScriptRunner
    {
        /// <summary>
        /// After a successful connection this is raised on the thread-pool thread, so handlers run
        /// off the caller's thread; if Connect fails it is raised synchronously inside
        /// RunScriptAsync.
        /// </summary>
        public event EventHandler<FinishEventArgs> Finish;
        public event EventHandler<ProgressUpdateEventArgs> ProgressUpdate;
        private SqlConnection m_connection;
        private Database m_database;
        private TextReader m_textReader;
        /// <summary>
        /// Set by EndExecution and cleared by RunScriptAsync; when true, the read loop stops before
        /// the next line.
        /// </summary>
        private bool m_endExecution;
        /// <summary>
        /// False while paused; the loop sleeps in 300 ms steps until this is true again or the run
        /// is ended.
        /// </summary>
        private bool m_inProgress;
        /// <summary>
        /// Zero leaves the SqlCommand default timeout in place; see RunBatch.
        /// </summary>
        private int m_commandTimeout;

        public ScriptRunner(Database r_database)
        {
            m_database = r_database;

        }

        #region methods(public)
        /// <summary>
        /// Takes effect before the next line is read: the pending batch is dropped, and Finish
        /// still reports success with the errors counted so far.
        /// </summary>
        public void EndExecution()
        {
            m_endExecution = true;
        }

        public void Pause()
        {
            m_inProgress = false;
        }

        public void Resume()
        {
            m_inProgress = true;
        }

        /// <summary>
        /// Returns once the work is queued; if Connect throws, Finish is raised here with success
        /// false and nothing is queued.
        /// </summary>
        public void RunScriptAsync(TextReader textReader)
        {
            m_connection = null;
            m_textReader = textReader;
            m_commandTimeout = 0;

            try
            {
                m_database.Connect();
            }
            catch (Exception ex)
            {
                LogMessage("Failed in connecting to database server");
                OnFinish(false, 0, ex.Message);
                return;
            }
            
            m_connection = m_database.Connection;
            m_commandTimeout = m_database.DatabaseInfo.ExecutionTimeout;            
            // Both flags are reset so that an earlier EndExecution or Pause does not carry over
            // into this run.
            m_endExecution = false;
            m_inProgress = true;
            // The queued callback reads the fields assigned above, so they must be set before this
            // call.
            ThreadPool.QueueUserWorkItem((RunScript));
        }

        #endregion

        #region methods(protected)
        protected void OnFinish(bool isSuccessed, ulong errorCount, string message)
        {
            // Copying the delegate to a local keeps a handler removed on another thread between
            // the check and the call from causing a null reference.
            EventHandler<FinishEventArgs> finish = Finish;

            if (finish != null)
                finish(this, new FinishEventArgs(isSuccessed, errorCount, message));

        }

        #endregion

        #region methods(private)
        private void LogMessage(string format, params object[] args)
        {
            LogMessage(true, format, args);
        }

        private void LogMessage(bool toConsole, string format, params object[] args)
        {
            string message;
            // With no args the text is used as-is, so braces inside a message such as a SQL batch
            // are not parsed as format items.
            if (args.Length == 0)
                message = format;
            else
                message = string.Format(format, args);

            try
            {
                if (toConsole)
                    Console.WriteLine(message);
            }
            catch (Exception ex)
            {
                // Console failures are reported through Logger instead of propagating, so logging
                // cannot break batch execution.
                Logger.Exception(ex);
                Logger.Warning("An error occurred while logging: {0}", ex.Message);
                Logger.Warning("Message that wasn't logged: {0}", message);
            }
        }

        private void LogMessageNoConsole(string format, params object[] args)
        {
            LogMessage(false, format, args);
        }

        private void OnProgressUpdate(bool isSuccessed, ulong firstLineNo, string errorMessage)
        {
            EventHandler<ProgressUpdateEventArgs> progressUpdate = ProgressUpdate;

            if (progressUpdate != null)
                progressUpdate(this, new ProgressUpdateEventArgs(isSuccessed, firstLineNo, errorMessage));
        }

        /// <summary>
        /// Reports failure through the return value and errorMessage instead of throwing. An empty
        /// batch, such as the one produced by two GO lines in a row, returns true without touching
        /// the database.
        /// </summary>
        private bool RunBatch(SqlConnection connection, string batch, ulong firstLineNo, ulong lastLineNo, int commandTimeout, out string errorMessage)
        {
            errorMessage = null;
            
            if (batch.Length == 0)
                return true;

            SqlCommand command = null;
            try
            {
                // A failed batch may leave the connection closed; reopening it here lets the
                // following batches still run.
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                    LogMessage("Connection was reopen due to previous error.");
                }

                command = new SqlCommand(batch, connection);
                // Zero or negative values keep the SqlCommand default timeout.
                if (commandTimeout > 0)
                    command.CommandTimeout = commandTimeout;

                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                LogMessage("An exception occurred during the execution of a batch between lines {0} and {1}: {2}", firstLineNo, lastLineNo, ex.Message);
                LogMessageNoConsole(batch);
                errorMessage = ex.Message;
                return false;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            
        }

        /// <summary>
        /// Opens the file by path and hands it to the reader overload, which closes it; if opening
        /// fails, only a log line is written and Finish is not raised.
        /// </summary>
        private void RunScript(SqlConnection connection, string scriptName, int commandTimeout)
        {                                    
            LogMessage("Executing script {0} (Command timeout {1})", scriptName, commandTimeout);
            TextReader textReader = null;
            try
            {
                textReader = new StreamReader(scriptName);
            }
            catch (Exception ex)
            {
                LogMessage("An exception occurred when accessing {0} script: {1}", scriptName, ex.Message);
                return;
            }

            RunScript(connection, textReader, commandTimeout);
            LogMessage("Finished executing script {0}", scriptName);

        }

        private void RunScript(SqlConnection connection, TextReader textReader, int commandTimeout)
        {
            LogMessage("Executing script [Reader](Command timeout {0})", commandTimeout);
            // Each line read increments lastLineNo, so it stays one past the number of lines read;
            // for a script of a line a followed by GO, firstLineNo moves from 1 to 3 after that
            // batch.
            ulong lastLineNo = 1;
            ulong firstLineNo = 1;
            ulong batchCount = 0;
            ulong badBatchCount = 0;
            try
            {
                StringBuilder batch = new StringBuilder();
                String line;
                while ((line = textReader.ReadLine()) != null)
                {
                    // Pause is checked only here, so a pause never interrupts a batch that is
                    // already executing.
                    while (m_endExecution == false && m_inProgress == false)
                        System.Threading.Thread.Sleep(300);

                    if (m_endExecution)
                        break;

                    lastLineNo++;

                    // Only a line whose trimmed text equals GO, ignoring case, ends a batch; the
                    // GO line itself is not sent, and a line such as GO 5 is appended as ordinary
                    // SQL.
                    if (!string.Equals("GO", line.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        batch.AppendLine(line);
                    }
                    else
                    {
                        string errorMessage;
                        if (!RunBatch(connection, batch.ToString(), firstLineNo, lastLineNo, commandTimeout, out errorMessage))
                        {
                            string logDir = "D:\\Temp";
                            // The failed batch text is also written to a file before the failure
                            // is reported.
                            File.WriteAllText(Path.Combine(logDir, Path.GetTempFileName()), batch.ToString());

                            OnProgressUpdate(false, firstLineNo, errorMessage);
                            badBatchCount++;                            
                        }
                        else
                        {
                            OnProgressUpdate(true, firstLineNo, null);
                        }

                        // Clearing the builder and moving firstLineNo start the next batch;
                        // batchCount also counts empty batches that RunBatch skipped.
                        batch.Length = 0;
                        firstLineNo = lastLineNo;
                        batchCount++;
                    }
                    
                }

                // An ended run skips any text left after the last GO.
                if (!m_endExecution)
                {
                    // Run last batch
                    if (batch.Length != 0)
                    {
                        string errorMessage;
                        if (!RunBatch(connection, batch.ToString(), firstLineNo, lastLineNo, commandTimeout, out errorMessage))
                        {
                            OnProgressUpdate(false, firstLineNo, errorMessage);
                            badBatchCount++;
                        }
                        else
                        {
                            OnProgressUpdate(true, firstLineNo, null);
                        }
                        batchCount++;
                    }
                }

                LogMessage("Finished executing script");
                // Success here means the loop finished without an exception; failed batches show
                // up only in the error count.
                OnFinish(true, badBatchCount, null);
            }
            catch (Exception ex)
            {
                // Reached when reading the script or writing the failed-batch file throws; Finish
                // is raised before the log line.
                OnFinish(false, badBatchCount, ex.Message);
                LogMessage("An exception occurred during the execution of a batch between lines {0} and {1}: {2}", firstLineNo, lastLineNo, ex.Message);
                
            }
            finally
            {
                LogMessage("Executed {0} batches out of which {1} batches had errors.", batchCount, badBatchCount);
                // The reader is closed whether the run finished, was ended or threw.
                textReader.Close();
            }
        }
        #endregion

        #region methods(private, delegates)
        /// <summary>
        /// Matches the thread-pool callback signature; the run parameters come from the fields set
        /// in RunScriptAsync.
        /// </summary>
        private void RunScript(Object o)
        {
            RunScript(m_connection, m_textReader, m_commandTimeout);
        }

        #endregion
    }
}

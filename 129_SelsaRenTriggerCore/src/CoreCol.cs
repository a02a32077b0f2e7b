/*
 * Manages SQL Server Agent jobs that purge this product's audit log, and exposes several lists to
 * COM callers through read-only wrappers that are indexed from 1. JobCollection loads jobs and job
 * history through Scripting into itself and into its ScriptingCollection and Histories properties.
 * Each agent call builds its own msdb connection from the Connection property and opens and closes
 * it within that call. RunJob and DeleteJobHistory call FetchData again so the cached collections
 * match the server after they act. Each wrapper class keeps the IList given to its constructor,
 * passes Count and enumeration through to it, and shifts indexer positions down by one.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Data;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Trigger.Core.Properties;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Holds one SQLJob per agent job found by the last FetchData. The list is cleared and refilled
    /// on each reload, so items taken from an earlier load stop matching the server.
    /// </summary>
    public class JobCollection : List<SQLJob>
    {
        /// <summary>
        /// Gets or sets database connection
        /// </summary>
        public SqlConnection Connection { get; private set; }
        /// <summary>
        /// FetchData replaces this with the Scripting job list. RunJob looks jobs up here by name
        /// to read their last run time and outcome.
        /// </summary>
        public SelsaRen.Common.ServerScripting.JobCollection ScriptingCollection { get; set; }
        /// <summary>
        /// FetchData replaces this as a whole. GetJobHistory reads only this cached copy, so it is
        /// only as current as the last reload.
        /// </summary>
        public SelsaRen.Common.ServerScripting.JobHistoryCollection Histories { get; set; }

        public JobCollection(SqlConnection sqlConnection)
        {
            ScriptingCollection = new SelsaRen.Common.ServerScripting.JobCollection();
            Histories = new SelsaRen.Common.ServerScripting.JobHistoryCollection();

            Scripting scripting = new Scripting();
            scripting.Free();
            scripting.Init(sqlConnection);
            scripting.Reload();

            // The catalog is blanked so Connection names the server but no database. The agent
            // methods later set msdb on copies of this string.
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(sqlConnection.ConnectionString);
            sqlBuilder.InitialCatalog = String.Empty;
            Connection = new SqlConnection(sqlBuilder.ToString());

            // On Azure SQL nothing is fetched, so the list stays empty and both scripting
            // collections stay the empty ones created above.
            if (!SQLServer.Server.IsSqlAzure)
            {
                FetchData();
            }
        }

        /// <summary>
        /// Rebuilds the cached job data from the server. It loads jobs and job history through a
        /// fresh Scripting instance, refills this list with SQLJob wrappers and swaps in the new
        /// collections.
        /// </summary>
        private void FetchData()
        {
            Scripting scripting = new Scripting();
            scripting.UseDecry = true;
            scripting.UseDecry2005 = true;
            // Only job and job-history objects are requested for loading.
            scripting.FormatProvider.Options.Load[SqlObjClass.Job] = true;
            scripting.FormatProvider.Options.Load[SqlObjClass.JobHistory] = true;

            // Connection is pointed at the last used session's connection string, replacing the
            // catalog-less string set in the constructor. Every later msdb call derives its
            // connection from this string.
            Connection.ConnectionString = TriggerOptions.RootOptions.LastUsedSession.ConnectionString;
            SqlConnection scriptingConnection = new SqlConnection(Connection.ConnectionString);
            scripting.Init(scriptingConnection);

            try
            {
                // A reload error is only logged, so the list is still rebuilt from whatever
                // Scripting managed to load and the refresh carries on.
                scripting.Reload();
            }
            catch (ReloadingErrorException ex)
            {
                Logger.Exception(ex);
            }

            // Clearing before the loop keeps a reload from duplicating jobs already in the list.
            this.Clear();

            foreach (object job in scripting.Jobs)
            {
                // The cast uses as, so an element of another type reaches the SQLJob constructor
                // as null.
                SQLJob jobObj = new SQLJob(job as SelsaRen.Common.ServerScripting.Job);
                this.Add(jobObj);
            }

            // The double cast through object compiles whatever static type Scripting exposes. It
            // throws InvalidCastException at run time if the objects are not these collection
            // types.
            Histories = (SelsaRen.Common.ServerScripting.JobHistoryCollection)(object)scripting.JobHistories;
            ScriptingCollection = (SelsaRen.Common.ServerScripting.JobCollection)(object)scripting.Jobs;
        }

        /// <summary>
        /// Creates and schedules an agent job whose single step runs the audit-log purge for
        /// dbName. At least one purge criterion is required. Any server error comes back as an
        /// ApplicationException that carries the job name.
        /// </summary>
        public void CreateJob(string jobName, string dbName, int olderThan, int olderThanType, int moreThan, bool deleteAll, SQLJobSchedule jobSchedule)
        {
            int propCount = 0;

            // Non-positive limits collapse to -1, meaning "not set". These markers only drive the
            // check below; the raw values go on to GeneratePurgeJobCode, which handles
            // non-positive values by itself.
            int olderThanParam;
            if (olderThan > 0)
            {
                olderThanParam = olderThan;
            }
            else
            {
                olderThanParam = -1;
            }

            int moreThanParam;
            if (moreThan > 0)
            {
                moreThanParam = moreThan;
            }
            else
            {
                moreThanParam = -1;
            }

            // Example: olderThan 0, moreThan 0 and deleteAll false give -1 and -1, so the method
            // throws. olderThan 30 on its own is enough to continue.
            if (olderThanParam == -1 && moreThanParam == -1 && !deleteAll)
            {
                throw new ApplicationException(SelsaRen.Trigger.Core.Properties.strings.ExceptionPurgeParameterNeeded);
            }

            string jobCode = GeneratePurgeJobCode(dbName, deleteAll, olderThan, olderThanType, moreThan);

            if (!StringHelper.HasLength(jobCode))
            {
                throw new ApplicationException(SelsaRen.Trigger.Core.Properties.strings.ExceptionJobNotGenerated);
            }

            // The agent job procedures live in msdb, so the catalog is switched on a copy of the
            // Connection string.
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(Connection.ConnectionString);
            csb.InitialCatalog = "MSDB";
            SqlConnection sqlCon = new SqlConnection(csb.ToString());


            SqlCommand sqlCom = new SqlCommand("sp_add_job", sqlCon);
            sqlCom.CommandType = CommandType.StoredProcedure;
            sqlCom.Parameters.Add("@job_name", SqlDbType.NVarChar).Value = jobName;
            sqlCom.Parameters.Add("@description", SqlDbType.NVarChar).Value = String.Format("Purge SelsaRen Trigger Log for {0}", dbName);

            SqlCommand sqlComServer = new SqlCommand("sp_add_jobserver", sqlCon);
            sqlComServer.CommandType = CommandType.StoredProcedure;
            sqlComServer.Parameters.Add("@job_name", SqlDbType.NVarChar).Value = jobName;
            // The target server is the data source of the connection, so the job is registered on
            // the server it is created from.
            sqlComServer.Parameters.Add("@server_name", SqlDbType.NVarChar).Value = csb.DataSource;

            SqlCommand sqlComStep = new SqlCommand("sp_add_jobstep", sqlCon);
            sqlComStep.CommandType = CommandType.StoredProcedure;
            sqlComStep.Parameters.Add("@job_name", SqlDbType.NVarChar).Value = jobName;
            sqlComStep.Parameters.Add("@step_name ", SqlDbType.NVarChar).Value = String.Format("Purge SelsaRen Trigger {0} {1}", dbName, propCount);
            sqlComStep.Parameters.Add("@step_id ", SqlDbType.SmallInt).Value = 1;
            sqlComStep.Parameters.Add("@database_name ", SqlDbType.NVarChar).Value = dbName;
            sqlComStep.Parameters.Add("@command ", SqlDbType.NVarChar).Value = jobCode;

            SqlCommand sqlComSchedule = new SqlCommand("sp_add_schedule", sqlCon);
            sqlComSchedule.CommandType = CommandType.StoredProcedure;
            // The schedule name joins the job and schedule names with an underscore: job "Purge"
            // and schedule "Daily" give "Purge_Daily". sp_attach_schedule below finds the schedule
            // by this same string.
            sqlComSchedule.Parameters.Add("@schedule_name", SqlDbType.NVarChar, 50).Value = jobName + "_" + jobSchedule.Name;
            sqlComSchedule.Parameters.Add("@enabled", SqlDbType.Int).Value = 1;
            sqlComSchedule.Parameters.Add("@freq_type", SqlDbType.Int).Value = jobSchedule.FrequencyType;
            sqlComSchedule.Parameters.Add("@freq_interval", SqlDbType.Int).Value = jobSchedule.FrequencyInterval;
            sqlComSchedule.Parameters.Add("@freq_subday_type", SqlDbType.Int).Value = jobSchedule.FrequencySubDay;
            sqlComSchedule.Parameters.Add("@freq_subday_interval", SqlDbType.Int).Value = jobSchedule.FrequencySubDayInterval;
            sqlComSchedule.Parameters.Add("@freq_relative_interval", SqlDbType.Int).Value = jobSchedule.FrequencyRelativeInterval;
            sqlComSchedule.Parameters.Add("@freq_recurrence_factor", SqlDbType.Int).Value = jobSchedule.FrequencyRecurrenceFactor;
            // Dates and times go to the agent as packed integers built by ConvertDate and
            // ConvertTime.
            sqlComSchedule.Parameters.Add("@active_start_date", SqlDbType.Int).Value = ConvertDate(jobSchedule.ActiveStartDate);
            sqlComSchedule.Parameters.Add("@active_end_date", SqlDbType.Int).Value = ConvertDate(jobSchedule.ActiveEndDate);
            sqlComSchedule.Parameters.Add("@active_start_time", SqlDbType.Int).Value = ConvertTime(jobSchedule.ActiveStartTimeOfDay);
            sqlComSchedule.Parameters.Add("@active_end_time", SqlDbType.Int).Value = ConvertTime(jobSchedule.ActiveEndTimeOfDay);

            SqlCommand sqlComAttach = new SqlCommand("sp_attach_schedule", sqlCon);
            sqlComAttach.CommandType = CommandType.StoredProcedure;
            sqlComAttach.Parameters.Add("@job_name", SqlDbType.NVarChar, 50).Value = jobName;
            sqlComAttach.Parameters.Add("@schedule_name", SqlDbType.NVarChar, 50).Value = jobName + "_" + jobSchedule.Name;

            try
            {
                // Order matters: the job must exist before a server, step or attach call can name
                // it, and the schedule must exist before it is attached. No transaction wraps
                // these calls, so a failure part way leaves the earlier calls applied in msdb.
                sqlCon.Open();
                sqlCom.ExecuteNonQuery();
                sqlComServer.ExecuteNonQuery();
                sqlComStep.ExecuteNonQuery();
                sqlComSchedule.ExecuteNonQuery();
                sqlComAttach.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Only the message of the original exception is kept in the new
                // ApplicationException.
                throw new ApplicationException(String.Format("Error creating job '{0}'. Following error occured:{1}{2}", jobName, Environment.NewLine, ex.Message));
            }
            finally
            {
                sqlCon.Close();
            }
        }

        /// <summary>
        /// Rewrites the schedule named schedule.Name with the other settings in schedule; jobName
        /// appears only in the error text. It returns true on success and otherwise throws an
        /// ApplicationException, so it never returns false.
        /// </summary>
        public bool UpdateJob(string jobName, SQLJobSchedule schedule)
        {
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(this.Connection.ConnectionString);
            csb.InitialCatalog = "MSDB";
            SqlConnection sqlCon = new SqlConnection(csb.ToString());

            SqlCommand sqlCom = new SqlCommand("sp_update_schedule", sqlCon);
            sqlCom.CommandType = CommandType.StoredProcedure;
            sqlCom.Parameters.Add("@name", SqlDbType.NVarChar, 50).Value = schedule.Name;
            sqlCom.Parameters.Add("@enabled", SqlDbType.Int).Value = 1;
            sqlCom.Parameters.Add("@freq_type", SqlDbType.Int).Value = schedule.FrequencyType;
            sqlCom.Parameters.Add("@freq_interval", SqlDbType.Int).Value = schedule.FrequencyInterval;
            sqlCom.Parameters.Add("@freq_subday_type", SqlDbType.Int).Value = schedule.FrequencySubDay;
            sqlCom.Parameters.Add("@freq_subday_interval", SqlDbType.Int).Value = schedule.FrequencySubDayInterval;
            sqlCom.Parameters.Add("@freq_relative_interval", SqlDbType.Int).Value = schedule.FrequencyRelativeInterval;
            sqlCom.Parameters.Add("@freq_recurrence_factor", SqlDbType.Int).Value = schedule.FrequencyRecurrenceFactor;
            sqlCom.Parameters.Add("@active_start_date", SqlDbType.Int).Value = ConvertDate(schedule.ActiveStartDate);
            sqlCom.Parameters.Add("@active_end_date", SqlDbType.Int).Value = ConvertDate(schedule.ActiveEndDate);
            sqlCom.Parameters.Add("@active_start_time", SqlDbType.Int).Value = ConvertTime(schedule.ActiveStartTimeOfDay);
            sqlCom.Parameters.Add("@active_end_time", SqlDbType.Int).Value = ConvertTime(schedule.ActiveEndTimeOfDay);

            try
            {
                sqlCon.Open();
                sqlCom.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(String.Format("Error update job schedule '{0}'. Following error occured:{1}{2}", jobName, Environment.NewLine, ex.Message));
            }
            finally
            {
                sqlCon.Close();
            }
        }

        private string GetServerName(string source)
        {
            if (source.IndexOf("\\") > 0)
            {
                return source.Substring(0, source.IndexOf("\\"));
            }
            else
            {
                return source;
            }
        }

        /// <summary>
        /// Packs a date as the integer yyyymmdd, equal to Year*10000 + Month*100 + Day. Components
        /// 2000, 3 and 7 give the string "20000307" and so the number 20000307.
        /// </summary>
        private int ConvertDate(DateTime date)
        {
            string strResult = String.Format("{0}{1}{2}", date.Year.ToString("0000"), date.Month.ToString("00"), date.Day.ToString("00"));
            int intResult = 0;
            int.TryParse(strResult, out intResult);

            return intResult;
        }

        /// <summary>
        /// Packs a time of day as the integer hhmmss. 9:05:30 gives "090530", which parses to
        /// 90530, so the leading zero is lost. Midnight gives 0.
        /// </summary>
        private int ConvertTime(DateTime date)
        {
            string strResult = String.Format("{0}{1}{2}", date.Hour.ToString("00"), date.Minute.ToString("00"), date.Second.ToString("00"));
            int intResult = 0;
            int.TryParse(strResult, out intResult);

            return intResult;
        }

        /// <summary>
        /// Asks SQL Server Agent to start the job by running sp_start_job in msdb as a text batch,
        /// with the name passed as a parameter. The agent starts jobs asynchronously, so this
        /// returns once the request is accepted, not when the job finishes.
        /// </summary>
        private void StartJob(string jobName)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(this.Connection.ConnectionString);
            builder.InitialCatalog = "MSDB";

            SqlConnection connection = new SqlConnection(builder.ToString());

            SqlCommand cmd = new SqlCommand("sp_start_job ", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@job_name", SqlDbType.NVarChar, 50).Value = jobName;

            SqlCommand sqlCommand = new SqlCommand();

            try
            {
                connection.Open();
                sqlCommand.CommandText = "USE msdb ;EXEC dbo.sp_start_job @job_name ;";
                sqlCommand.Parameters.Add("@job_name", SqlDbType.NVarChar).Value = jobName;
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.Connection = connection;
                
                sqlCommand.ExecuteReader();
            }
            catch (Exception ex)
            {
                // The full exception is logged first, then rethrown as an ApplicationException
                // that holds only its message.
                Logger.Exception(ex);
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                connection.Close();
            }
        }

        public bool UpdateSchedule(string jobName, SortedList parameters)
        {
            return true;
        }

        /// <summary>
        /// Public entry point for refreshing the cached jobs, history and scripting collections
        /// from the server.
        /// </summary>
        public void ReloadJobsInfo()
        {
            FetchData();
        }

        /// <summary>
        /// Returns one SQLJobHistory per run of jobName found in the cached Histories, as formatted
        /// strings, in the order Histories enumerates them. If no row matches, the list is empty.
        /// </summary>
        public ArrayList GetJobHistory(string jobName)
        {
            bool stop = false;
            ArrayList arrList = new ArrayList();

            foreach (SelsaRen.Common.ServerScripting.JobHistory job in Histories.AsICollection)
            {
                if (job.Name != jobName)
                    continue;

                // Agent history records the overall job outcome under step_id 0. Keeping only
                // those rows gives one entry per run instead of one per step.
                if (job.StepId != 0)
                    continue;

                // stop is checked only after the filters, so after a failed conversion the loop
                // ends at the next matching row. The result holds the rows converted before the
                // failure.
                if (stop)
                    break;

                try
                {
                    string runDateTime = job.RunDateTime.ToString();
                    // The run status is returned as its numeric value, such as "1", not as the
                    // enum name.
                    string runStatus = ((int)job.RunStatus).ToString();
                    string recip = job.OperatorEmailed + Environment.NewLine + job.OperatorNetsent + Environment.NewLine + job.OperatorPaged;
                    string message = job.Message;
                    // RunDuration is carried in a DateTime and only its time part is used. A run
                    // of 1 hour 2 minutes 3 seconds becomes "01:02:03".
                    DateTime dateTime = job.RunDuration;
                    int hours = dateTime.Hour;
                    int minutes = dateTime.Minute;
                    int seconds = dateTime.Second;
                    string runDuration = hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");

                    arrList.Add(new SQLJobHistory(runDateTime, runStatus, runDuration, recip, message));
                }
                catch (Exception)
                {
                    stop = true;
                }
            }

            return arrList;
        }

        /// <summary>
        /// Starts a job, waits a fixed time and reports the outcome as text. It compares the job's
        /// last run time before and after the wait to tell whether a new run finished.
        /// </summary>
        public string RunJob(string jobName, int waitMillisecs)
        {
            string result = "";

            try
            {
                ReloadJobsInfo();

                SelsaRen.Common.ServerScripting.Job scriptingJ = ScriptingCollection.GetByName(jobName);
                // For a job that is not in the cache, the baseline is the current clock, so only a
                // run recorded after this moment counts.
                DateTime lastRunDateTime = DateTime.Now;
                if (scriptingJ != null)
                {
                    lastRunDateTime = scriptingJ.LastRunDateTime;
                }
                
                StartJob(jobName);
                // The thread blocks for the whole wait. If the job has not finished by then, the
                // reload finds no newer run and the unknown-result text is returned. Example: a
                // 5000 ms wait for a job that takes ten seconds gives the unknown text.
                System.Threading.Thread.Sleep(waitMillisecs);
                ReloadJobsInfo();
                
                // This default stands unless a newer run with a Failed or Succeeded outcome is
                // found below.
                result = string.Format("Job '{0}' unknown result.{1}Please, make sure SQLAgent is running.", jobName, Environment.NewLine);
                
                scriptingJ = ScriptingCollection.GetByName(jobName);
                if (scriptingJ != null && scriptingJ.LastRunDateTime > lastRunDateTime)
                {
                    switch (scriptingJ.LastRunOutcome)
                    {
                        case SelsaRen.Common.ServerScripting.JobRunStatus.Failed:
                            result = "Job '" + jobName + "' Failed.";
                            break;
                        case SelsaRen.Common.ServerScripting.JobRunStatus.Succeeded:
                            result = "Job '" + jobName + "' Succeeded.";
                            break;
                        // Any other outcome of a newer run keeps the unknown-result text.
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are returned as text instead of being thrown, after
                // SqlCommon.CleanSQLMessage reworks the message.
                result = SqlCommon.CleanSQLMessage(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Removes the job from msdb through sp_delete_job. The cached list is not reloaded here,
        /// so call ReloadJobsInfo to see the change.
        /// </summary>
        public void DeleteJob(string jobName)
        {
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(this.Connection.ConnectionString);
            csb.InitialCatalog = "MSDB";
            SqlConnection sqlCon = new SqlConnection(csb.ToString());

            SqlCommand sqlCom = new SqlCommand("sp_delete_job", sqlCon);
            sqlCom.CommandType = CommandType.StoredProcedure;
            sqlCom.Parameters.Add("@job_name", SqlDbType.NVarChar).Value = jobName;

            try
            {
                sqlCon.Open();
                sqlCom.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new ApplicationException(String.Format("Error delete job '{0}'. Following error occurred:{1}{2}", jobName, Environment.NewLine, ex.Message));
            }
            finally
            {
                sqlCon.Close();
            }
        }

        /// <summary>
        /// Purges the agent history of jobName, then reloads the cache so Histories no longer lists
        /// those runs.
        /// </summary>
        public void DeleteJobHistory(string jobName)
        {
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(this.Connection.ConnectionString);
            csb.InitialCatalog = "MSDB";
            SqlConnection sqlCon = new SqlConnection(csb.ToString());

            SqlCommand sqlCom = new SqlCommand("sp_purge_jobhistory", sqlCon);
            sqlCom.CommandType = CommandType.StoredProcedure;
            sqlCom.Parameters.Add("@job_name", SqlDbType.NVarChar).Value = jobName;

            try
            {
                sqlCon.Open();
                sqlCom.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new ApplicationException(String.Format("Error delete job history'{0}'. Following error occurred:{1}{2}", jobName, Environment.NewLine, ex.Message));
            }
            finally
            {
                sqlCon.Close();
            }

            // Reached only when the purge succeeded, because a failure throws from the catch block
            // first.
            ReloadJobsInfo();
        }

        /// <summary>
        /// Builds the T-SQL for the purge step: a comment line, a USE of the database, and an EXEC
        /// of that database's audit purge procedure with positional arguments.
        /// </summary>
        private string GeneratePurgeJobCode(string dbName, Boolean deleteAll, int olderThan, int olderThanType, int maxRows)
        {
            string sMaxRows;
            string sOlderThan, sOlderThanType;

            // The age and its unit both become NULL when olderThan is not positive, so a unit
            // given without an age is dropped.
            if (olderThan > 0)
            {
                sOlderThan = olderThan.ToString();
                sOlderThanType = olderThanType.ToString();
            }
            else
            {
                sOlderThan = "NULL";
                sOlderThanType = "NULL";
            }

            // A non-positive row limit becomes the literal NULL instead of a number.
            if (maxRows > 0)
            {
                sMaxRows = maxRows.ToString();
            }
            else
            {
                sMaxRows = "NULL";
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("-- Purge data from Audit tables ");
            sb.Append(Environment.NewLine);
            sb.AppendFormat("USE [{0}]", dbName);
            sb.Append(Environment.NewLine);
            // Example: dbName "Sales", deleteAll false, olderThan 30, olderThanType 2 and maxRows
            // 0 give "EXEC [Sales].[dbo].[AUDIT_prc_Purge_AUDIT_LOG] 0, 30, 2, NULL".
            sb.AppendFormat("EXEC [{0}].{1} {2}, {3}, {4}, {5}", dbName, "[dbo].[AUDIT_prc_Purge_AUDIT_LOG]", deleteAll ? "1" : "0", sOlderThan, sOlderThanType, sMaxRows);
            sb.Append(Environment.NewLine);

            return sb.ToString();
        }
    }

    /// <summary>
    /// Read-only view of a LookupRelationship list, exposed to COM through an automatically
    /// generated dual interface. Items are read by an index that starts at 1.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class LookupRelationshipsCollection : System.Collections.ICollection
    {
        /// <summary>
        /// The wrapped list; Count, the indexer and the enumerator all read from it on each call.
        /// </summary>
        protected IList<LookupRelationship> baseList;

        public LookupRelationshipsCollection(IList<LookupRelationship> obj)
        {
            baseList = obj;
        }

        #region ICollection Members

        [Intellisence()]
        public int Count
        {
            get
            {
                // Read from the list on every call instead of being stored, so it always matches
                // the list's current size.
                return baseList.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public object SyncRoot
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        [Intellisence()]
        public LookupRelationship this[int index]
        {
            get
            {
                // Positions start at 1: this[1] returns baseList[0], and this[0] asks the list for
                // position -1.
                return baseList[index - 1];
            }
        }

        public void CopyTo(Array array, int index)
        {

            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Enumeration comes straight from the list, in the list's order, and does not use the
        /// indexer's offset of 1.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return baseList.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Read-only COM view of a Lookup list, built the same way as LookupRelationshipsCollection.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class LookupsCollection : System.Collections.ICollection
    {
        protected IList<Lookup> baseList;

        public LookupsCollection(IList<Lookup> obj)
        {
            baseList = obj;
        }

        #region ICollection Members

        [Intellisence()]
        public int Count
        {
            get
            {
                return baseList.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public object SyncRoot
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        [Intellisence()]
        public Lookup this[int index]
        {
            get
            {
                // With Count 3, valid indexes are 1 to 3, which map to list positions 0 to 2.
                return baseList[index - 1];
            }
        }

        public void CopyTo(Array array, int index)
        {

            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // Items come out in list order through the list's own enumerator.
            return baseList.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Read-only COM view of a Field list whose indexer starts at 1.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SQLFieldsCollection : System.Collections.ICollection
    {
        protected IList<Field> baseList;

        public SQLFieldsCollection(IList<Field> obj)
        {
            baseList = obj;
        }

        #region ICollection Members

        [Intellisence()]
        public int Count
        {
            get
            {
                return baseList.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public object SyncRoot
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        [Intellisence()]
        public Field this[int index]
        {
            get
            {
                // Subtracting one maps the index to the list: this[2] reads baseList[1].
                return baseList[index - 1];
            }
        }

        public void CopyTo(Array array, int index)
        {

            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // Iteration yields the list's items directly, starting with the one at this[1].
            return baseList.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Read-only COM view of an Index list, offering the same Count, indexer and enumerator
    /// behaviour as the other wrappers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SQLIndexesCollection : System.Collections.ICollection
    {
        protected IList<Index> baseList;

        public SQLIndexesCollection(IList<Index> obj)
        {
            baseList = obj;
        }

        #region ICollection Members

        [Intellisence()]
        public int Count
        {
            get
            {
                return baseList.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public object SyncRoot
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        [Intellisence()]
        public Index this[int index]
        {
            get
            {
                // The index starts at 1, so the last item is this[Count], not this[Count - 1].
                return baseList[index - 1];
            }
        }

        public void CopyTo(Array array, int index)
        {

            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return baseList.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Read-only COM view of a list of Table items whose indexer starts at 1.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SQLTablesCollection : System.Collections.ICollection
    {
        protected IList<Table> baseList;

        /// <summary>
        /// A TablesCollection is accepted and stored through its IList&lt;Table&gt; view, which is
        /// the interface the indexer and enumerator use.
        /// </summary>
        public SQLTablesCollection(TablesCollection obj)
        {
            baseList = obj;
        }

        #region ICollection Members

        [Intellisence()]
        public int Count
        {
            get
            {
                return baseList.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public object SyncRoot
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        [Intellisence()]
        public Table this[int index]
        {
            get
            {
                // this[1] returns the first table in the list.
                return baseList[index - 1];
            }
        }

        public void CopyTo(Array array, int index)
        {

            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return baseList.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Read-only COM view of a Trigger list whose indexer starts at 1.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SQLTriggersCollection : System.Collections.ICollection
    {
        protected IList<Trigger> baseList;

        public SQLTriggersCollection(IList<Trigger> obj)
        {
            baseList = obj;
        }

        #region ICollection Members

        [Intellisence()]
        public int Count
        {
            get
            {
                return baseList.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public object SyncRoot
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        [Intellisence()]
        public Trigger this[int index]
        {
            get
            {
                // The caller's position is shifted down by one before the list is read.
                return baseList[index - 1];
            }
        }

        public void CopyTo(Array array, int index)
        {

            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return baseList.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Read-only COM view of a string list whose indexer starts at 1.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class StringsCollection : System.Collections.ICollection
    {
        protected IList<string> baseList;

        public StringsCollection(IList<string> obj)
        {
            baseList = obj;
        }

        #region ICollection Members

        [Intellisence()]
        public int Count
        {
            get
            {
                return baseList.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public object SyncRoot
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        [Intellisence()]
        public string this[int index]
        {
            get
            {
                // this[1] is the first string; the value is returned exactly as the list holds it.
                return baseList[index - 1];
            }
        }

        public void CopyTo(Array array, int index)
        {

            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return baseList.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Read-only COM view of a Watch list whose indexer starts at 1.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class WatchesCollection : System.Collections.ICollection
    {
        protected IList<Watch> baseList;

        public WatchesCollection(IList<Watch> obj)
        {
            baseList = obj;
        }

        #region ICollection Members

        [Intellisence()]
        public int Count
        {
            get
            {
                return baseList.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public object SyncRoot
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        [Intellisence()]
        public Watch this[int index]
        {
            get
            {
                // The index starts at 1, so this[Count] returns the last watch.
                return baseList[index - 1];
            }
        }

        public void CopyTo(Array array, int index)
        {

            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // Enumeration is delegated to the list and is not affected by the offset of 1.
            return baseList.GetEnumerator();
        }

        #endregion
    }
}

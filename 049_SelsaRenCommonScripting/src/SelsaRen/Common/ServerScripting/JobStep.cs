using System;
using System.Text;
using System.Data;
using System.Globalization;
using SelsaRen.Common.Scripting.Metadata;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// Class providing access to information about step
    /// </summary>
    public class JobStep
    {
        /// <summary>
        /// Holds one step of a job; values stay at their defaults until Init is called.
        /// </summary>
        int cmdExecSuccessCode = 0;
        string onFailAction = string.Empty;
        int onFailStep = 0;
        string command = string.Empty;
        string onSuccessAction = string.Empty;
        string databaseName = string.Empty;
        int onSuccessStep = 0;
        string databaseUserName = string.Empty;
        string outputFileName = string.Empty;
        /// <summary>
        /// 1900-01-01 is used until a last run time is read.
        /// </summary>
        DateTime lastRunDateTime = new DateTime(1900, 1, 1);
        int retryAttempts = 0;
        int lastRunDuration = 0;
        int retryInterval = 0;
        /// <summary>
        /// Starts as Unknown until the last outcome is read.
        /// </summary>
        JobRunStatus lastRunOutcome = JobRunStatus.Unknown;
        int lastRunRetries = 0;
        int stepId = 0;
        string subsystem = string.Empty;
        string name = string.Empty;
        /// <summary>
        /// Null until the constructor sets it; the collection always passes a prefix.
        /// </summary>
        string key = null;

        /// <summary>
        /// Creates new instance of JobStep
        /// </summary>
        /// <param name="key">Unique identifier of object</param>
        public JobStep(string key)
        {
            this.key = key;
        }

        /// <summary>
        /// Specifies the action to take if the step fails: "Quit the job reporting failure" or "Go to next step".
        /// </summary>
        /// <remarks>
        /// Type of the data is nvarchar.
        /// This parameter can be NULL.
        /// </remarks>
        public string OnFailAction
        {
            get
            {
                return onFailAction;
            }
        }

        /// <summary>
        /// Return code indicating that the step executed successfully. 
        /// </summary>
        /// <remarks>
        /// Type of the data is int,The default is 0 indicates success.Ignored unless CmdExec is the value specified for subsystem parameter. 
        /// cmdexec_success_code is int, with 0 default.
        /// </remarks>
        public int CmdExecSuccessCode
        {
            get
            {
                return cmdExecSuccessCode;
            }
        }

        /// <summary>
        /// ID of the step to execute if this step fails and the on_fail_action value is "Go to step".
        /// </summary>
        /// <remarks>
        /// Type of the data is int,It must be NULL if on_fail_action has any value other than go to step. 
        /// This parameter can be NULL.on_fail_step_id is int, with NULL default.
        /// </remarks>
        public int OnFailStep
        {
            get
            {
                return onFailStep;
            }
        }

        /// <summary>
        /// Commands to be executed by subsystem.
        /// </summary>
        /// <remarks>
        /// Type of the data is nvarchar, The type of command executed depends on the value specified in subsystem. 
        /// This parameter can be NULL.
        /// </remarks>
        public string Command
        {
            get
            {
                return command;
            }
        }

        /// <summary>
        /// Action to take if the step succeeds: "Quit the job reporting success", "Quit the job report failure" or "Go to next step".
        /// </summary>
        /// <remarks>
        /// Type of the data is nvarchar. If the value of on_success_action is "Go to step",
        /// on_success_step_id must be a valid step identification number and cannot be NULL.
        /// on_success_action is nvarchar(50), with "Quit the job reporting success" default.
        /// </remarks>
        public string OnSuccessAction
        {
            get
            {
                return onSuccessAction;
            }
        }

        /// <summary>
        /// Database on which to execute this job step.This parameter applies only when subsystem has a value of TSQL or JSCRIPT; 
        /// otherwise, this parameter is ignored. This parameter can be NULL.
        /// </summary>
        /// <remarks>
        /// Type of the data is sysname, If no value is specified and the subsystem is TSQL or JSCRIPT, 
        /// the value of the default_database property of the login used to run the job is used.
        /// database_name is sysname, with NULL default.
        /// </remarks>
        public string DatabaseName
        {
            get
            {
                return databaseName;
            }
        }

        /// <summary>
        /// ID of the step to execute if the step succeeds and on_success_action value is "Go to step".
        /// </summary>
        /// <remarks>
        /// Type of the data is int, it must be NULL if on_success_action has any value other than go to step.
        /// This parameter can be NULL.
        /// </remarks>
        public int OnSuccessStep
        {
            get
            {
                return onSuccessStep;
            }
        }

        /// <summary>
        /// Microsoft SQL Server login name under which the step is run.
        /// </summary>
        /// <remarks>
        /// Type of the data is sysname, The login used depends on the value specified in subsystem. 
        /// This parameter can be NULL, in which case the login used is dependent on the subsystem value. 
        /// database_user_name is sysname, with NULL default.
        /// </remarks>
        public string DatabaseUserName
        {
            get
            {
                return databaseUserName;
            }
        }

        /// <summary>
        /// Name for the file specified by the job step. 
        /// </summary>
        /// <remarks>
        /// Type of the data is nvarchar. The file specified in @output_file_name must include a valid path (drive letter or Universal Naming Convention name). 
        /// SQLServerAgent must have create, write, and read privileges for the @output_file_name file. 
        /// This parameter can be NULL.output_file_name is nvarchar(200), with NULL default.
        /// </remarks>
        public string OutputFileName
        {
            get
            {
                return outputFileName;
            }
        }

        /// <summary>
        /// Date this step last ran. 
        /// </summary>
        /// <remarks>
        /// Type of the data is int, When this value is 0, it means that this step has not yet been executed. 
        /// Type of the date value is YYYYMMDD.last_run_date and ior last_run_time There is a strong chance that job scheduling properties might change after a job has run, 
        /// including when records are rearranged in the msdb system tables, which will prevent the stored job history log from being correctly matched with the associated rows in the system tables.
        /// </remarks>
        public DateTime LastRunDateTime
        {
            get
            {
                return lastRunDateTime;
            }
        }

        /// <summary>
        /// Number of times execution of this step has been retried. 
        /// </summary>
        /// <remarks>
        /// This must be a non-negative number. This parameter can be NULL. If both retry_attempts and retry_interval have non-zero values, 
        /// then the two parameters combine to indicate the number of execution retries to be made if this step fails. 
        /// For example, consider a value of 2 for retry_attempts and a value of 5 for retry_interval. This indicates that the step is to be retried twice, 
        /// at five-minute intervals, if the step fails.retry_attempts is int, with 0 default.
        /// </remarks>
        public int RetryAttempts
        {
            get
            {
                return retryAttempts;
            }
        }

        /// <summary>
        /// Duration of this step (hhmmss) when it last ran.
        /// </summary>
        /// <remarks>
        /// Type of the data is int.last_run_duration is int.
        /// </remarks>
        public int LastRunDuration
        {
            get
            {
                return lastRunDuration;
            }
        }

        /// <summary>
        /// Wait interval (in minutes) between retry attempts for this step.
        /// </summary>
        /// <remarks>
        /// Type of the data is int. This must be a non-negative number. 
        /// This parameter can be NULL. If both retry_attempts and retry_interval have non-zero values, 
        /// then together the two parameters indicate the number of execution retries to be made if this step fails. 
        /// For example, consider a value of 2 for retry_attempts and a value of 5 for retry_interval. 
        /// This indicates that the step is to be retried twice, at five-minute intervals, if the step fails.
        /// This parameter can be NULL.retry_interval is int, with NULL default.
        /// </remarks>
        public int RetryInterval
        {
            get
            {
                return retryInterval;
            }
        }

        /// <summary>
        /// Specifies the outcome of the job step the last time it ran: whether it succeeded or failed, and if it failed, why.
        /// </summary>
        /// <remarks>
        /// Type of the data is int. Ranges from 0 to 5 as shown below:
        /// 0 - Failed
        /// 1 - Succeeded
        /// 2 - Retry
        /// 3 - Canceled
        /// 4 - In Progress
        /// 5 - Unknown (status messages from SQLServerAgent are no longer being received)
        /// last_run_outcome is int.
        /// </remarks>
        public JobRunStatus LastRunOutcome
        {
            get
            {
                return lastRunOutcome;
            }
        }

        /// <summary>
        /// Number of times the step has been retried last time when step was ran. 
        /// </summary>
        /// <remarks>
        /// If retry_attempts is 0 (the step is not defined to be retried upon failure), last_run_retries is 0,last_run_retries is int.
        /// </remarks>
        public int LastRunRetries
        {
            get
            {
                return lastRunRetries;
            }
        }

        /// <summary>
        /// ID number of the step within the job (step IDs are unique for each job).
        /// </summary>
        /// <remarks>
        /// Type of the data is int,The steps are executed in the order specified in this field starting from 1. 
        /// step_id is int, with no default.
        /// </remarks>
        public int StepId
        {
            get
            {
                return stepId;
            }
        }

        /// <summary>
        /// String identifying the subsystem (component of Microsoft SQL Server) under which this job step executes. 
        /// </summary>
        /// <remarks>
        /// Type of the data is nvarchar. For a description of possible values, see sp_add_jobstep. subsystem is nvarchar(40), with no default.
        /// </remarks>
        public string Subsystem
        {
            get
            {
                return subsystem;
            }
        }

        /// <summary>
        /// Job step name. Each step name must be unique within a and must not contain the percent (%) character.
        /// </summary>
        /// <remarks>
        /// Type of the step_name data is sysname,job step_name is sysname, with no default.
        /// </remarks>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Unique identifier of an instance in the collection
        /// </summary>
        /// <remarks>
        /// Returns composite of name and collection identifier. Used as an key for underlying dictionary stuctrue
        /// </remarks>
        public string Key
        {
            get { return key; }
        }

        /// <summary>
        /// Reads one step row. No exception is caught, so a null in any int column such as
        /// on_fail_step_id throws InvalidCastException up to the caller.
        /// </summary>
        internal bool Init(DataRow row)
        {
            onFailAction = row["on_fail_action"].ToString();
            cmdExecSuccessCode = (int)row["cmdexec_success_code"];
            onFailStep = (int)row["on_fail_step_id"];

            command = row["Command"].ToString();
            onSuccessAction = row["on_success_action"].ToString();
            databaseName = row["database_name"].ToString();
            onSuccessStep = (int)row["on_success_step_id"];
            databaseUserName = row["database_user_name"].ToString();

            outputFileName = row["output_file_name"].ToString();
            // last_run_date and last_run_time are numbers turned into digit strings;
            // MetadataLoader combines them into one DateTime.
            lastRunDateTime = MetadataLoader.GetDateTime(row["last_run_date"].ToString(), row["last_run_time"].ToString());
            retryAttempts = (int)row["retry_attempts"];
            // The raw number is kept without conversion, so a run of 1 hour 2 minutes 5 seconds
            // stays as 10205.
            lastRunDuration = (int)row["last_run_duration"];
            retryInterval = (int)row["retry_interval"];
            // The cast is not checked against the enum, so unknown outcome numbers are kept as
            // they are.
            lastRunOutcome = (JobRunStatus)(int)row["last_run_outcome"];
            lastRunRetries = (int)row["last_run_retries"];
            stepId = (int)row["step_id"];
            subsystem = row["Subsystem"].ToString();
            name = row["step_name"].ToString();

            // The key is appended to, so calling Init again adds the name a second time.
            key += name;

            return true;
        }

        /// <summary>
        /// Same formatting as JobSchedule: "name: value", or "name: null" for a null value, with no
        /// separator between entries.
        /// </summary>
        private static void AddToString(StringBuilder builder, string name, object value)
        {
            if (value == null)
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0}: null", name);
            else
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1}", name, value);
        }

        /// <summary>
        /// Returns string representation of job step instance
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Entries are grouped as identity, command, flow control, retries and then last run.
            StringBuilder builder = new StringBuilder();

            AddToString(builder, "Name", name);
            AddToString(builder, "Step id", stepId);
            AddToString(builder, "Subsystem", subsystem);
            AddToString(builder, "Database name", databaseName);
            AddToString(builder, "Database user name", databaseUserName);
            AddToString(builder, "Output file name", outputFileName);

            AddToString(builder, "Command", command);
            AddToString(builder, "Command exec success code", cmdExecSuccessCode);

            AddToString(builder, "Sucess action", onSuccessAction);
            AddToString(builder, "On success step", onSuccessStep);
            AddToString(builder, "On fail action", onFailAction);
            AddToString(builder, "On fail step", onFailStep);

            AddToString(builder, "Retry attempts", retryAttempts);
            AddToString(builder, "Retry interval", retryInterval);

            AddToString(builder, "Last run datetime", lastRunDateTime);
            AddToString(builder, "Last run daration", lastRunDuration);
            AddToString(builder, "Last run outcome", lastRunOutcome);
            AddToString(builder, "Last run retries", lastRunRetries);

            return builder.ToString();
        }
    }
}

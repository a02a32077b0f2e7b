using System;
using System.IO;
using System.Globalization;
using System.Data;
using System.Data.SqlClient;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// Class providing access to job history parameters
    /// </summary>
    public class JobHistory : SqlObject
    {
        /// <summary>
        /// Each field keeps its initial value until Init succeeds, so a failed row leaves a history
        /// entry with zero ids and empty strings.
        /// </summary>
        int instanceId = 0;
        string jobId = string.Empty;
        string stepName = string.Empty;
        int stepId = 0;
        int sqlMessageId = 0;
        int severity = 0;
        string message = string.Empty;
        JobRunStatus runStatus;
        /// <summary>
        /// 1900-01-01 marks a run time that has not been read from a row.
        /// </summary>
        DateTime runDateTime = new DateTime(1900, 1, 1);
        /// <summary>
        /// Duration is held as a DateTime so that only its time-of-day part carries meaning; it
        /// starts at 1900-01-01 like the run time.
        /// </summary>
        DateTime runDuration = new DateTime(1900, 1, 1);
        int retriesAttempted = 0;
        string server = string.Empty;
        string operatorEmailed = string.Empty;
        string operatorNetsent = string.Empty;
        string operatorPaged = string.Empty;

        /// <summary>
        /// Creates new job history instance
        /// </summary>
        public JobHistory()
        {
            // The class is set before InitOrder runs, which lets the base class see the Job class
            // during its own setup.
            objectClass = SqlObjClass.Job;
            InitOrder();
        }

        /// <summary>
        /// Returns type of current object
        /// </summary>
        public override string ObjectClassName
        {
            get
            {
                return "Job";
            }
        }

        /// <summary>
        /// Returns class of current object
        /// </summary>
        public override SqlObjClass ObjectClass
        {
            get
            {
                return SqlObjClass.Job;
            }
        }

        /// <summary>
        /// Returns EXISTS statement for current object
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes statement for creating object to specific StreamWrier
        /// </summary>
        /// <param name="script">StreamWriter where statements are written</param>
        /// <returns>True if function succeded, False otherwise</returns>
        public override bool ScriptCreate(StreamWriter script)
        {
            // Run history is only read and displayed, so no create script is written and the call
            // still reports success.
            return true;
        }

        /// <summary>
        /// Writes statement for removing object to specific StreamWriter
        /// </summary>
        /// <param name="script">StreamWriter where statements are written</param>
        /// <returns>True if function succeded, False otherwise</returns>
        public override bool ScriptDrop(StreamWriter script)
        {
            // As with creation, nothing is written and success is reported.
            return true;
        }
        /// <summary>
        /// Unique identifier of log history record
        /// </summary>
        public int InstanceId
        {
            get
            {
                return instanceId;
            }
        }

        /// <summary>
        /// Unique identifier of current job
        /// </summary>
        public string JobId
        {
            get
            {
                return jobId;
            }
        }

        /// <summary>
        /// Identification number of current step
        /// </summary>
        public int StepId
        {
            get
            {
                return stepId;
            }
        }

        /// <summary>
        /// Name of current step
        /// </summary>
        public string StepName
        {
            get
            {
                return stepName;
            }
        }

        /// <summary>
        /// Message ID of error during execution
        /// </summary>
        public int SqlMessageId
        {
            get
            {
                return sqlMessageId;
            }
        }

        /// <summary>
        /// Severity of error during execution
        /// </summary>
        public int Severity
        {
            get
            {
                return severity;
            }
        }

        /// <summary>
        /// Message of error during execution
        /// </summary>
        public string Message
        {
            get
            {
                return message;
            }
        }

        /// <summary>
        /// Current step running status
        /// </summary>
        public JobRunStatus RunStatus
        {
            get
            {
                return runStatus;
            }
        }

        /// <summary>
        /// Date and time when step was executed
        /// </summary>
        public DateTime RunDateTime
        {
            get
            {
                return runDateTime;
            }
        }

        /// <summary>
        /// Duration of step execution
        /// </summary>
        public DateTime RunDuration
        {
            get
            {
                return runDuration;
            }
        }

        /// <summary>
        /// Number of attempts to retry execution is step fails
        /// </summary>
        public int RetriesAttempted
        {
            get
            {
                return retriesAttempted;
            }
        }

        /// <summary>
        /// Name of server where step was executed
        /// </summary>
        public string Server
        {
            get
            {
                return server;
            }
        }

        /// <summary>
        /// Email of operator for job notification
        /// </summary>
        public string OperatorEmailed
        {
            get
            {
                return operatorEmailed;
            }
        }

        /// <summary>
        /// Netsend of operator for job notification
        /// </summary>
        public string OperatorNetsent
        {
            get
            {
                return operatorNetsent;
            }
        }

        /// <summary>
        /// Page of operator for job notification
        /// </summary>
        public string OperatorPaged
        {
            get
            {
                return operatorPaged;
            }
        }

        /// <summary>
        /// Rebuilds unique key for identification (objectClass+instanceId+stepId)
        /// </summary>
        public override void RebuildKey()
        {
            // The key combines class, history record id and step id, for example "Job.1534.2"; two
            // rows that match on both ids give the same key.
            objectKey = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", ObjectClass, instanceId, stepId);
        }

        /// <summary>
        /// Fills the entry from one row of the job history query and returns false rather than
        /// throwing when a column is missing, null or of the wrong type. Fields set before the
        /// failing column keep their new values, so a false result can leave the object partly
        /// filled and with no key.
        /// </summary>
        public bool Init(DataRow row)
        {
            try
            {
                // A direct cast needs the column to hold a boxed int; DBNull or any other numeric
                // type throws InvalidCastException, which is caught below.
                instanceId = (int)row["instance_id"];
                jobId = row["job_id"].ToString();
                Name = row["job_name"].ToString();
                stepId = (int)row["step_id"];
                stepName = row["step_name"].ToString();
                sqlMessageId = (int)row["sql_message_id"];
                severity = (int)row["sql_severity"];
                message = row["message"].ToString();
                // The cast is not checked against the enum, so an unknown status number is kept as
                // an unnamed JobRunStatus value.
                runStatus = (JobRunStatus)(int)row["run_status"];
                // run_date and run_time arrive as numbers, so ToString gives digits such as
                // "20240105" and "93000"; MetadataLoader turns the pair into one DateTime.
                runDateTime = MetadataLoader.GetDateTime(row["run_date"].ToString(), row["run_time"].ToString());
                // run_duration holds HHMMSS digits and is added to a base date built from fixed
                // strings, so 125 gives 00:01:25 on that date.
                int duration = (int)row["run_duration"];
                runDuration = MetadataLoader.GetDateTime("00010101", "000000").AddHours(duration / 10000).AddMinutes(duration / 100 % 100).AddSeconds(duration % 100);
                retriesAttempted = (int)row["retries_attempted"];
                server = row["server"].ToString();
                operatorEmailed = row["operator_emailed"].ToString();
                operatorNetsent = row["operator_netsent"].ToString();
                operatorPaged = row["operator_paged"].ToString();
                // The key is built only after instance_id and step_id are read, because it depends
                // on both.
                RebuildKey();
                return true;
            }
            catch (NullReferenceException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }
    }
}

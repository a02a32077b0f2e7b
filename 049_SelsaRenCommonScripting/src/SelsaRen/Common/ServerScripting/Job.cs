/*
 * Represents one SQL Server job together with its steps and schedules. JobCollection feeds Init
 * the job's row and, on a full load, the step and schedule tables. Init copies the row into the
 * fields, builds the key from the name, and then fills the two owned child collections, steps
 * first. Every property here is read-write, so callers can change values after loading. Scripting
 * overrides write nothing and report success.
 */
using System;
using System.Data;
using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using System.Globalization;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// SQL Server job object
    /// </summary>
    public class Job : SqlObject
    {
        #region fields
        string category = string.Empty;
        /// <summary>
        /// Stays Unknown until a full load reads last_run_outcome.
        /// </summary>
        JobRunStatus lastRunOutcome = JobRunStatus.Unknown;
        Int32 currentRunRetryAttempt = 0;
        /// <summary>
        /// The date fields start at 1 January 1900 and keep that value until a full load supplies
        /// real ones.
        /// </summary>
        DateTime lastRunDateTime = new DateTime(1900, 1, 1);
        /// <summary>
        /// currentRunStatus, the LoggingCircumstances levels and type start at their enum's zero
        /// value until a full Init sets them.
        /// </summary>
        ExecutionStatus currentRunStatus;
        string currentRunStep = string.Empty;
        DateTime nextRunDate = new DateTime(1900, 1, 1);
        DateTime dateLastModified = new DateTime(1900, 1, 1);
        int nextRunScheduleID = 0;
        LoggingCircumstances eventLogNotifyLevel;
        LoggingCircumstances deleteLevel;
        LoggingCircumstances emailLevel;
        LoggingCircumstances netsendLevel;
        LoggingCircumstances pageLevel;
        string emailOperator = string.Empty;
        string netsendOperator = string.Empty;
        string pageOperator = string.Empty;
        string description = string.Empty;
        bool enabled = false;
        string server = string.Empty;
        bool hasSchedule = false;
        bool hasTargetServer = false;
        bool hasStep = false;
        /// <summary>
        /// Stored as long, although Init reads start_step_id as an int and widens it.
        /// </summary>
        long startStepId = 0;
        /// <summary>
        /// Text form of the job_id column, read in both load modes.
        /// </summary>
        string jobId = string.Empty;
        int version = 0;
        JobType type;

        /// <summary>
        /// Owned child collections created with the job. Init fills them, and JobSteps and
        /// JobSchedules hand out these same instances.
        /// </summary>
        private JobStepsCollection stepsCollection = new JobStepsCollection();
        private JobSchedulesCollection schedulesCollection = new JobSchedulesCollection();

        #endregion

        #region constructor
        /// <summary>
        /// ctor
        /// </summary>
        public Job()
            : base()
        {
            objectClass = SqlObjClass.Job;
            InitOrder();
            // Gives the inherited creation date the same 1900-01-01 placeholder the job's own date
            // fields use, until Init reads date_created.
            base.CreateDate = new DateTime(1900, 1, 1);
            return;
        }
        #endregion

        #region public properties
        /// <summary>
        /// the name of the sql object class
        /// </summary>
        override public string ObjectClassName
        {
            get
            {
                return "Job";
            }
        }

        /// <summary>
        /// the object type
        /// </summary>
        override public SqlObjClass ObjectClass
        {
            get
            {
                return SqlObjClass.Job;
            }
        }

        /// <summary>
        /// if this object has to check the existance before create it
        /// </summary>
        override public string ExistsStatement
        {
            get
            {
                // An empty string: no existence check is supplied for jobs.
                return string.Empty;
            }
        }

        /// <summary>
        /// script create object sql
        /// </summary>
        /// <param name="script">the output script</param>
        /// <returns>true if succeeds</returns>
        override public bool ScriptCreate(StreamWriter script)
        {
            // Nothing is written to script; the method only reports success.
            return true;
        }

        /// <summary>
        /// script drop object sql
        /// </summary>
        /// <param name="script">the output script</param>
        /// <returns>true if succeeds</returns>
        override public bool ScriptDrop(StreamWriter script)
        {
            // Nothing is written to script; the method only reports success.
            return true;
        }

        #endregion

        /// <summary>
        /// Job category
        /// </summary>
        public string Category
        {
            get
            {
                return this.category;
            }
            set
            {
                this.category = value;
                return;
            }
        }
        /// <summary>
        /// Status of last finish job
        /// </summary>
        public JobRunStatus LastRunOutcome
        {
            get
            {
                return this.lastRunOutcome;
            }
            set
            {
                this.lastRunOutcome = value;
                return;
            }
        }

        /// <summary>
        /// number of retry attempt
        /// </summary>
        public int CurrentRunRetryAttempt
        {
            get
            {
                return this.currentRunRetryAttempt;
            }
            set
            {
                this.currentRunRetryAttempt = value;
                return;
            }
        }

        /// <summary>
        /// last datetime job was run
        /// </summary>
        public DateTime LastRunDateTime
        {
            get
            {
                return this.lastRunDateTime;
            }
            set
            {
                this.lastRunDateTime = value;
                return;
            }
        }

        /// <summary>
        /// current job execution status
        /// </summary>
        public ExecutionStatus CurrentRunStatus
        {
            get
            {
                return this.currentRunStatus;
            }
            set
            {
                this.currentRunStatus = value;
                return;
            }
        }
        /// <summary>
        /// current executed job step
        /// </summary>
        public string CurrentRunStep
        {
            get
            {
                return this.currentRunStep;
            }
            set
            {
                this.currentRunStep = value;
                return;
            }
        }
        /// <summary>
        /// next job run datetime
        /// </summary>
        public DateTime NextRunDate
        {
            get
            {
                return this.nextRunDate;
            }
            set
            {
                this.nextRunDate = value;
                return;
            }
        }
        /// <summary>
        /// job last modification date
        /// </summary>
        public DateTime DateLastModified
        {
            get
            {
                return this.dateLastModified;
            }
            set
            {
                this.dateLastModified = value;
                return;
            }
        }

        /// <summary>
        /// next job schedule
        /// </summary>
        public Int32 NextRunScheduleID
        {
            get
            {
                return this.nextRunScheduleID;
            }
            set
            {
                this.nextRunScheduleID = value;
                return;
            }
        }
        /// <summary>
        /// job notify level eventlog
        /// </summary>
        public LoggingCircumstances EventLogNotifyLevel
        {
            get
            {
                return this.eventLogNotifyLevel;
            }
            set
            {
                this.eventLogNotifyLevel = value;
                return;
            }
        }

        /// <summary>
        /// job delete level
        /// </summary>
        public LoggingCircumstances DeleteLevel
        {
            get
            {
                return this.deleteLevel;
            }
            set
            {
                this.deleteLevel = value;
                return;
            }
        }
        /// <summary>
        /// notify email
        /// </summary>
        public LoggingCircumstances EmailLevel
        {
            get
            {
                return this.emailLevel;
            }
            set
            {
                this.emailLevel = value;
                return;
            }
        }
        /// <summary>
        /// notify netsend
        /// </summary>
        public LoggingCircumstances NetsendLevel
        {
            get
            {
                return this.netsendLevel;
            }
            set
            {
                this.netsendLevel = value;
                return;
            }
        }
        /// <summary>
        /// notify page
        /// </summary>
        public LoggingCircumstances PageLevel
        {
            get
            {
                return this.pageLevel;
            }
            set
            {
                this.pageLevel = value;
                return;
            }
        }
        /// <summary>
        /// notify email opertor
        /// </summary>
        public string EmailOperator
        {
            get
            {
                return this.emailOperator;
            }
            set
            {
                this.emailOperator = value;
                return;
            }
        }
        /// <summary>
        /// notify netsend opertor
        /// </summary>
        public string NetsendOperator
        {
            get
            {
                return this.netsendOperator;
            }
            set
            {
                this.netsendOperator = value;
                return;
            }
        }
        /// <summary>
        /// notify page opertor
        /// </summary>
        public string PageOperator
        {
            get
            {
                return this.pageOperator;
            }
            set
            {
                this.pageOperator = value;
                return;
            }
        }
        /// <summary>
        /// job description
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
                return;
            }
        }
        /// <summary>
        /// job is enabled
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
                return;
            }
        }

        /// <summary>
        /// job server
        /// </summary>
        public string Server
        {
            get
            {
                return this.server;
            }
            set
            {
                this.server = value;
                return;
            }
        }
        /// <summary>
        /// job has schedule
        /// </summary>
        public bool HasSchedule
        {
            get
            {
                return this.hasSchedule;
            }
            set
            {
                this.hasSchedule = value;
                return;
            }
        }
        /// <summary>
        /// job has target server
        /// </summary>
        public bool HasTargetServer
        {
            get
            {
                return this.hasTargetServer;
            }
            set
            {
                this.hasTargetServer = value;
                return;
            }
        }
        /// <summary>
        /// job has step
        /// </summary>
        public bool HasStep
        {
            get
            {
                return this.hasStep;
            }
            set
            {
                this.hasStep = value;
                return;
            }
        }

        /// <summary>
        /// job start step
        /// </summary>
        public long StartStepId
        {
            get
            {
                return this.startStepId;
            }
            set
            {
                this.startStepId = value;
                return;
            }
        }
        /// <summary>
        /// job id
        /// </summary>
        public string JobId
        {
            // Init sets this from job_id in both load modes.
            get { return this.jobId; }
            set { this.jobId = value; }
        }

        /// <summary>
        /// job version
        /// </summary>
        public int Version
        {
            get
            {
                return this.version;
            }
            set
            {
                this.version = value;
                return;
            }
        }
        /// <summary>
        /// job type
        /// </summary>
        public JobType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
                return;
            }
        }

        /// <summary>
        /// collection of job steps
        /// </summary>
        public IObjectsCollection JobSteps
        {
            get
            {
                // Typed as the IObjectsCollection interface, but the object returned is the job's
                // own steps collection, not a copy.
                return this.stepsCollection;
            }
        }

        /// <summary>
        /// collection of job schedules
        /// </summary>
        public IObjectsCollection JobSchedules
        {
            get
            {
                // Returns the job's own schedules collection, filled by Init after the steps.
                return this.schedulesCollection;
            }
        }

        #region overrided methods
        /// <summary>
        /// rebuild the object key
        /// </summary>
        public override void RebuildKey()
        {
            // Keyed by class and name, for example "Job.Nightly load", so two jobs with the same
            // name get the same key.
            this.objectKey = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.ObjectClass, this.Name);
            return;
        }
        #endregion

        #region internal methods
        /// <summary>
        /// sets the objects' members from a table data row
        /// </summary>
        /// <param name="row">the table data row</param>
        /// <param name="fullReload">if full load (with metadata) or not</param>
        internal bool Init(DataRow row, DataTable steps, DataTable schedules, bool fullReload)
        {
            Exception ex = null;
            try
            {
                // A null row returns false at once, before any field or the key is set.
                if (row == null)
                    return false;
                // The id and name are read in both modes, so the list-only query must supply
                // job_id and name columns.
                this.jobId = row["job_id"].ToString();
                this.Name = row["name"].ToString();

                // The columns below are read with unboxing casts, so each must arrive with exactly
                // the CLR type used. For example, a smallint column read as (int) throws
                // InvalidCastException; Init then returns false and the fields already assigned
                // keep their new values.
                if (fullReload)
                {
                    this.category = row["category"].ToString();
                    // The int code is cast to the enum without a range check, so an unmapped code
                    // is kept as a plain number.
                    this.lastRunOutcome = (JobRunStatus)((int)row["last_run_outcome"]);
                    this.currentRunRetryAttempt = (int)row["current_retry_attempt"];
                    // Date and time arrive as separate columns and are passed as strings to
                    // MetadataLoader.GetDateTime.
                    this.lastRunDateTime = MetadataLoader.GetDateTime(row["last_run_date"].ToString(), row["last_run_time"].ToString());
                    this.currentRunStatus = (ExecutionStatus)((int)row["current_execution_status"]);
                    this.currentRunStep = row["current_execution_step"].ToString();
                    // Writes the inherited creation date, replacing the 1900 placeholder set in
                    // the constructor.
                    this.CreateDate = (DateTime)row["date_created"];
                    this.dateLastModified = (DateTime)row["date_modified"];
                    this.nextRunDate = MetadataLoader.GetDateTime(row["next_run_date"].ToString(), row["next_run_time"].ToString());
                    this.nextRunScheduleID = (int)row["next_run_schedule_id"];
                    this.eventLogNotifyLevel = (LoggingCircumstances)((int)row["notify_level_eventlog"]);
                    this.deleteLevel = (LoggingCircumstances)((int)row["delete_level"]);
                    this.emailLevel = (LoggingCircumstances)((int)row["notify_level_email"]);
                    this.netsendLevel = (LoggingCircumstances)((int)row["notify_level_netsend"]);
                    this.pageLevel = (LoggingCircumstances)((int)row["notify_level_page"]);
                    this.emailOperator = row["notify_email_operator"].ToString();
                    this.netsendOperator = row["notify_netsend_operator"].ToString();
                    this.pageOperator = row["notify_page_operator"].ToString();
                    this.description = row["description"].ToString();
                    // enabled is read as a byte, while the has_* flags below are read as int. In
                    // each case any non-zero value counts as true.
                    this.enabled = ((byte)row["enabled"] == 0 ? false : true);
                    this.server = row["originating_server"].ToString();
                    this.hasSchedule = ((int)row["has_schedule"] == 0 ? false : true);
                    // Owner is an inherited property, filled here from the owner column.
                    this.Owner = row["owner"].ToString();

                    this.hasTargetServer = ((int)row["has_target"] == 0 ? false : true);
                    this.hasStep = ((int)row["has_step"] == 0 ? false : true);
                    // Unboxed as int, then widened into the long field.
                    this.startStepId = (int)row["start_step_id"];
                    this.version = (int)row["version_number"];
                    this.type = (JobType)((int)row["Type"]);
                }

                // The key is built before the child tables are checked, so a job loaded without
                // steps or schedules still has its name-based key.
                this.RebuildKey();

                // In list-only mode JobCollection passes null tables, so Init returns false here
                // even though the id, name and key are already set.
                if (steps == null)
                    return false;
                // Steps are filled before schedules. If filling the steps reports failure, the
                // schedules are not filled and Init returns false.
                if (!this.stepsCollection.Fill(steps))
                    return false;

                if (schedules == null)
                    return false;
                if (!this.schedulesCollection.Fill(schedules))
                    return false;
            }
            catch (System.InvalidCastException exp)
            {
                ex = exp;
            }
            catch (System.NullReferenceException exp)
            {
                ex = exp;
            }
            catch (System.ArgumentException exp)
            {
                ex = exp;
            }
            catch (System.OutOfMemoryException exp)
            {
                ex = exp;
            }
            catch (System.InvalidOperationException exp)
            {
                ex = exp;
            }
            // True when no caught exception occurred; the early returns above give false on their
            // own.
            return (ex == null);
        }

        #endregion
    }
}

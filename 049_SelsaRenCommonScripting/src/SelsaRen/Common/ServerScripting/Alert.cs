using System;
using System.Data;
using System.IO;
using System.Globalization;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// Alert object
    /// </summary>
    public class Alert : SqlObject
    {
        #region fields
        string event_source = string.Empty;
        int message_id = 0;
        int severity = 0;
        bool enabled = false;
        int delay_between_responses = 0;
        DateTime last_occurrence_datetime = new DateTime(1900, 1, 1);
        DateTime last_response_datetime = new DateTime(1900, 1, 1);
        string notification_message = string.Empty;
        int include_event_description = 0;
        string database_name = string.Empty;
        string event_description_keyword = string.Empty;
        int occurrence_count = 0;
        DateTime count_reset_datetime = new DateTime(1900, 1, 1);
        string job_id = string.Empty;
        string job_name = string.Empty;
        AlertNotification has_notification;
        string performance_condition = string.Empty;
        string category_name = string.Empty;
        AlertType type;
        string wmi_namespace = string.Empty;
        string wmi_query = string.Empty;
        #endregion

        #region constructor
        /// <summary>
        /// ctor
        /// </summary>
        public Alert()
            : base()
        {
            this.objectClass = SqlObjClass.Alert;
            InitOrder();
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
                return "Alert";
            }
        }

        /// <summary>
        /// the object type
        /// </summary>
        override public SqlObjClass ObjectClass
        {
            get
            {
                return SqlObjClass.Alert;
            }
        }

        /// <summary>
        /// if this object has to check the existance before create it
        /// </summary>
        override public string ExistsStatement
        {
            get
            {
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
            return true;
        }

        /// <summary>
        /// script drop object sql
        /// </summary>
        /// <param name="script">the output script</param>
        /// <returns>true if succeeds</returns>
        override public bool ScriptDrop(StreamWriter script)
        {
            return true;
        }

        /// <summary>
        /// gets the alert id
        /// </summary>
        public int AlertId
        {
            get
            {
                return this.Id;
            }
        }

        /// <summary>
        /// gets the alert event source
        /// </summary>
        public string EventSource
        {
            get
            {
                return this.event_source;
            }
        }

        /// <summary>
        /// gets the message id
        /// </summary>
        public int MessageId
        {
            get
            {
                return this.message_id;
            }
        }

        /// <summary>
        /// gets the severity
        /// </summary>
        public int Severity
        {
            get
            {
                return this.severity;
            }
        }

        /// <summary>
        /// gets the enabled
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
        }

        /// <summary>
        /// gets the delay between responses
        /// </summary>
        public int DelayBetweenResponses
        {
            get
            {
                return this.delay_between_responses;
            }
        }

        /// <summary>
        /// gets the last occurrence datetime
        /// </summary>
        public DateTime LastOccurrenceDatetime
        {
            get
            {
                return this.last_occurrence_datetime;
            }
        }

        /// <summary>
        /// gets the last response datetime
        /// </summary>
        public DateTime LastResponseDatetime
        {
            get
            {
                return this.last_response_datetime;
            }
        }

        /// <summary>
        /// gets the notification message
        /// </summary>
        public string NotificationMessage
        {
            get
            {
                return this.notification_message;
            }
        }

        /// <summary>
        /// gets the include event description
        /// </summary>
        public int IncludeEventDescription
        {
            get
            {
                return this.include_event_description;
            }
        }

        /// <summary>
        /// gets the database name
        /// </summary>
        public string DatabaseName
        {
            get
            {
                return this.database_name;
            }
        }

        /// <summary>
        /// gets the event description keyword
        /// </summary>
        public string EventDescriptionKeyword
        {
            get
            {
                return this.event_description_keyword;
            }
        }

        /// <summary>
        /// gets the occurrence count
        /// </summary>
        public int OccurrenceCount
        {
            get
            {
                return this.occurrence_count;
            }
        }

        /// <summary>
        /// gets the count reset datetime
        /// </summary>
        public DateTime CountResetDatetime
        {
            get
            {
                return this.count_reset_datetime;
            }
        }

        /// <summary>
        /// gets the job id
        /// </summary>
        public string JobId
        {
            get
            {
                return this.job_id;
            }
        }

        /// <summary>
        /// gets the job name
        /// </summary>
        public string JobName
        {
            get
            {
                return this.job_name;
            }
        }

        /// <summary>
        /// gets the has notification
        /// </summary>
        public AlertNotification HasNotification
        {
            get
            {
                return this.has_notification;
            }
        }

        /// <summary>
        /// gets the performance condition
        /// </summary>
        public string PerformanceCondition
        {
            get
            {
                return this.performance_condition;
            }
        }

        /// <summary>
        /// gets the category name
        /// </summary>
        public string CategoryName
        {
            get
            {
                return this.category_name;
            }
        }

        /// <summary>
        /// gets the alert type
        /// </summary>
        public AlertType Type
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// gets the alert wmi namespace
        /// </summary>
        public string WmiNamespace
        {
            get
            {
                return this.wmi_namespace;
            }
        }

        /// <summary>
        /// gets the alert wmi query
        /// </summary>
        public string WmiQuery
        {
            get
            {
                return this.wmi_query;
            }
        }
        #endregion

        #region overrided methods
        /// <summary>
        /// rebuild the object key
        /// </summary>
        public override void RebuildKey()
        {
            this.objectKey = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.ObjectClass, this.AlertId);
            return;
        }
        #endregion

        #region internal methods
        /// <summary>
        /// sets the objects' members from a table data row
        /// </summary>
        /// <param name="row">the table data row</param>
        /// <param name="fullReload">if full load (with metadata) or not</param>
        internal bool Init(DataRow row, bool fullReload)
        {
            Exception ex = null;
            try
            {
                this.Id = (int)row["id"];
                this.Name = row["name"].ToString();
                if (fullReload)
                {
                    this.event_source = row["event_source"].ToString();
                    this.message_id = MetadataLoader.GetInt(row["message_id"], -1);
                    this.severity = (int)row["severity"];
                    this.enabled = ((byte)row["enabled"] == 0 ? false : true);
                    this.delay_between_responses = (int)row["delay_between_responses"];
                    this.last_occurrence_datetime = MetadataLoader.GetDateTime(row["last_occurrence_date"].ToString(), row["last_occurrence_time"].ToString());
                    this.last_response_datetime = MetadataLoader.GetDateTime(row["last_response_date"].ToString(), row["last_response_time"].ToString());
                    this.notification_message = row["notification_message"].ToString();
                    this.include_event_description = (byte)row["include_event_description"];
                    this.database_name = row["database_name"].ToString();
                    this.event_description_keyword = row["event_description_keyword"].ToString();
                    this.occurrence_count = (int)row["occurrence_count"];
                    this.count_reset_datetime = MetadataLoader.GetDateTime(row["count_reset_date"].ToString(), row["count_reset_time"].ToString());
                    this.job_id = row["job_id"].ToString();
                    this.job_name = row["job_name"].ToString();
                    this.has_notification = (AlertNotification)((int)row["has_notification"]);
                    this.performance_condition = row["performance_condition"].ToString();
                    this.category_name = row["category_name"].ToString();
                    this.type = (AlertType)((int)row["type"]);
                    if (row.Table.Columns.Contains("wmi_namespace"))
                        this.wmi_namespace = row["wmi_namespace"].ToString();
                    if (row.Table.Columns.Contains("wmi_query"))
                        this.wmi_query = row["wmi_query"].ToString();
                }
                this.RebuildKey();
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

            return (ex == null);
        }

        #endregion
    }
}

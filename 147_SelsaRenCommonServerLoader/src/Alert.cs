using System;
using System.Collections.Specialized;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Agent = Microsoft.SqlServer.Management.Smo.Agent;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// This class is a wrapper for Agent.Alert object
    /// </summary>
    public class Alert : SqlScriptableObject<Agent.Alert>, ISqlScriptableObject
    {

        internal Alert(Agent.Alert OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public Alert()
        {
        }

        /// <summary>
        /// Alert type.
        /// </summary>
        public AlertType AlertType
        {
            get
            {
                // When a snapshot reader is attached, every property getter reads the cached
                // snapshot value and never touches the live SMO object; GetProperty is used only
                // when no reader was set by FromXml.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<AlertType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AlertType", true);
                }
                return (AlertType)GetProperty(x => x.AlertType) ;
            }
        }
        /// <summary>
        /// The name of the alert category.
        /// </summary>
        public string CategoryName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CategoryName", true);
                }
                return GetProperty(x => x.CategoryName) ;
            }
        }
        /// <summary>
        /// The date and time the alert occurrence count was last reset.
        /// </summary>
        public DateTime CountResetDate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CountResetDate", true);
                }
                return GetProperty(x => x.CountResetDate) ;
            }
        }
        /// <summary>
        /// The database the fired event/condition must occur before an alert can occur.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DatabaseName", true);
                }
                return GetProperty(x => x.DatabaseName) ;
            }
        }
        /// <summary>
        /// The time, in seconds, between responses to the alert.
        /// 0-86400
        /// </summary>
        public int DelayBetweenResponses
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Values 0 to 86400 are seconds; for example 3600 means at most one response
                    // per hour.
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DelayBetweenResponses", true);
                }
                return GetProperty(x => x.DelayBetweenResponses) ;
            }
        }
        /// <summary>
        /// The full or partial event description that must be present for an alert to occur.
        /// </summary>
        public string EventDescriptionKeyword
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EventDescriptionKeyword", true);
                }
                return GetProperty(x => x.EventDescriptionKeyword) ;
            }
        }
        /// <summary>
        /// The source of the error message to monitor.
        /// </summary>
        public string EventSource
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EventSource", true);
                }
                return GetProperty(x => x.EventSource) ;
            }
        }
        /// <summary>
        /// Zero indicates that there are no notifications configured to this alert.
        /// Nonzero values indicate that one or more notification types are associated with this alert.
        /// </summary>
        public int HasNotification
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // This is a count-like flag, not a bool: 0 means no notifications, and any
                    // nonzero value means at least one.
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasNotification", true);
                }
                return GetProperty(x => x.HasNotification) ;
            }
        }
        /// <summary>
        /// The ID of the alert.
        /// </summary>
        public int ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                }
                return GetProperty(x => x.ID) ;
            }
        }
        /// <summary>
        /// Whether the detailed error information should be included in the alert notification message.
        /// </summary>
        public NotifyMethods IncludeEventDescription
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<NotifyMethods>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IncludeEventDescription", true);
                }
                return GetProperty(x => x.IncludeEventDescription) ;
            }
        }

        /// <summary>
        /// True if the alert is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEnabled", true);
                }
                return GetProperty(x => x.IsEnabled) ;
            }
        }
        /// <summary>
        /// The job ID of the job that will be executed when this alert is triggered.
        /// </summary>
        public Guid JobID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "JobID", true);
                }
                return GetProperty(x => x.JobID) ;
            }
        }
        /// <summary>
        /// The name of the job that will be executed when this alert is triggered.
        /// </summary>
        public string JobName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "JobName", true);
                }
                return GetProperty(x => x.JobName) ;
            }
        }
        /// <summary>
        /// The date and time the alert has last been raised.
        /// </summary>
        public DateTime LastOccurrenceDate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastOccurrenceDate", true);
                }
                return GetProperty(x => x.LastOccurrenceDate) ;
            }
        }
        /// <summary>
        /// The date and time a response has last been executed in response to this alert.
        /// </summary>
        public DateTime LastResponseDate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastResponseDate", true);
                }
                return GetProperty(x => x.LastResponseDate) ;
            }
        }
        /// <summary>
        /// The message ID that must be present in the fired event for the alert to occur.
        /// </summary>
        public int MessageID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MessageID", true);
                }
                return GetProperty(x => x.MessageID) ;
            }
        }

        /// <summary>
        /// The name cannot contain the characters \, /, :, *, ?, ", <, and >. The name cannot contain only periods or spaces.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                return GetProperty(x => x.Name) ;
            }
        }
        /// <summary>
        /// The message sent to the operator when the alert occurs.
        /// </summary>
        public string NotificationMessage
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NotificationMessage", true);
                }
                return GetProperty(x => x.NotificationMessage) ;
            }
        }
        /// <summary>
        /// The number of times the alert has occurred since CountResetDate.
        /// </summary>
        public int OccurrenceCount
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OccurrenceCount", true);
                }
                return GetProperty(x => x.OccurrenceCount) ;
            }
        }
        /// <summary>
        /// The full or partial performance condition that must occur for an alert to occur.
        /// </summary>
        public string PerformanceCondition
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PerformanceCondition", true);
                }
                return GetProperty(x => x.PerformanceCondition) ;
            }
        }
        /// <summary>
        /// The severity that must be present in the event for this alert to occur.
        /// Values of this property range from 1 to 25.
        /// A zero indicates that the severity is excluded in the condition.
        /// </summary>
        public int Severity
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // The range is 1 to 25, and 0 means severity plays no part in the alert
                    // condition.
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Severity", true);
                }
                return GetProperty(x => x.Severity) ;
            }
        }
        /// <summary>
        /// If not null, the WMI namespace used to perform WMI event queries.
        /// </summary>
        public string WmiEventNamespace
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "WmiEventNamespace", true);
                }
                return GetProperty(x => x.WmiEventNamespace) ;
            }
        }
        /// <summary>
        /// If not null, the WMI query used to detect performance or configuration changes relevant to SQL Server.
        /// </summary>
        public string WmiEventQuery
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "WmiEventQuery", true);
                }
                return GetProperty(x => x.WmiEventQuery) ;
            }
        }

        /// <summary>
        /// Script the object to string
        /// </summary>
        public StringCollection Script()
        {
            // Script generation is delegated to the base class; when the object came from a
            // snapshot this needs the underlying SMO object, which the snapshot alone does not
            // supply.
            return GenerateScript();

        }

        /// <summary>
        /// Script the object to string
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        /// <summary>
        /// Load object from xml reader
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // The reader and parent id are only stored here; values are pulled on the first getter
            // call unless ForceLoad asks for them at once.
            m_reader = reader;
            m_parentId = parentId;
            // With ForceLoad every cached attribute is read now, which keeps the reader's current
            // position meaningful for later reads.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Name of the object, valid from SSMS
        /// </summary>
        public override string ToString()
        {
            // ToString returns Name, so it goes through the same snapshot-or-live choice as the
            // getter and can be null.
            return Name;
        }

        /// <summary>
        /// Writes object to xml serializer
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {

            // Attribute names written here must match the names InternalLoad reads, or the value
            // reloads as missing; add any new property to both lists.
            WriteStartElement(w, parentId);
            // GetValueSafe wraps each read so a property the server cannot supply does not stop
            // the rest of the element from being written.
            XmlSerializationHelper.WriteAttributeString(w, "AlertType", GetValueSafe(() => this.AlertType));
            XmlSerializationHelper.WriteAttributeString(w, "CategoryName", GetValueSafe(() => this.CategoryName));
            XmlSerializationHelper.WriteAttributeString(w, "CountResetDate", GetValueSafe(() => this.CountResetDate));
            XmlSerializationHelper.WriteAttributeString(w, "DatabaseName", GetValueSafe(() => this.DatabaseName));
            XmlSerializationHelper.WriteAttributeString(w, "DelayBetweenResponses", GetValueSafe(() => this.DelayBetweenResponses));
            XmlSerializationHelper.WriteAttributeString(w, "EventDescriptionKeyword", GetValueSafe(() => this.EventDescriptionKeyword));
            XmlSerializationHelper.WriteAttributeString(w, "EventSource", GetValueSafe(() => this.EventSource));
            XmlSerializationHelper.WriteAttributeString(w, "HasNotification", GetValueSafe(() => this.HasNotification));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "IncludeEventDescription", GetValueSafe(() => this.IncludeEventDescription));
            XmlSerializationHelper.WriteAttributeString(w, "IsEnabled", GetValueSafe(() => this.IsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "JobID", GetValueSafe(() => this.JobID));
            XmlSerializationHelper.WriteAttributeString(w, "JobName", GetValueSafe(() => this.JobName));
            XmlSerializationHelper.WriteAttributeString(w, "LastOccurrenceDate", GetValueSafe(() => this.LastOccurrenceDate));
            XmlSerializationHelper.WriteAttributeString(w, "LastResponseDate", GetValueSafe(() => this.LastResponseDate));
            XmlSerializationHelper.WriteAttributeString(w, "MessageID", GetValueSafe(() => this.MessageID));
            XmlSerializationHelper.WriteAttributeString(w, "NotificationMessage", GetValueSafe(() => this.NotificationMessage));
            XmlSerializationHelper.WriteAttributeString(w, "OccurrenceCount", GetValueSafe(() => this.OccurrenceCount));
            XmlSerializationHelper.WriteAttributeString(w, "PerformanceCondition", GetValueSafe(() => this.PerformanceCondition));
            XmlSerializationHelper.WriteAttributeString(w, "Severity", GetValueSafe(() => this.Severity));
            XmlSerializationHelper.WriteAttributeString(w, "WmiEventNamespace", GetValueSafe(() => this.WmiEventNamespace));
            XmlSerializationHelper.WriteAttributeString(w, "WmiEventQuery", GetValueSafe(() => this.WmiEventQuery));

            // Name, State and UserData come from the base wrapper and are written after the
            // alert-specific attributes, matching the read order in InternalLoad.
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));
            // The element is closed before any child data, so the script, Urn and Properties are
            // written as siblings linked through UniqId rather than nested.
            WriteEndElement(w);
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId); // IXmlSerializable object has has to be written with GetSchema / ReadXML, workaround is to write each of these objects script
            // Urn and Properties are written only when present, so a reloaded object may lack them
            // and its lazy loader must cope with that.
            if (Urn != null) Urn.ToXml(w, UniqId, options);
            if (Properties != null) Properties.ToXml(w, UniqId, options);

        }

        /// <summary>
        /// Loads the object from the snapshot reader, lite XML version
        /// </summary>
        /// <returns>boolean</returns>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {


            // A null reader means the wrapper was built over a live SMO object, so returning false
            // sends every getter to GetProperty on that object.
            if (reader == null) return false;

            if (!m_loaded)
            {
                // The flag is set before any value is read, so a failure partway through is not
                // retried and later getters fall back to whatever the cache already holds.
                m_loaded = true;
                // UniqId is read with the final argument false, unlike the other values, and is
                // assigned here because ToXml uses it as the parent id for the script, Urn and
                // Properties children.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // Each call below fills the per-object cache for one attribute, so the getters
                // that follow use values already read instead of going back to the snapshot one by
                // one.
                XmlSerializationHelper.GetPropertyCached<AlertType>(reader, this, options, "AlertType", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "CategoryName", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CountResetDate", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DatabaseName", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "DelayBetweenResponses", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "EventDescriptionKeyword", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "EventSource", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "HasNotification", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<NotifyMethods>(reader, this, options, "IncludeEventDescription", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<Guid>(reader, this, options, "JobID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "JobName", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "LastOccurrenceDate", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "LastResponseDate", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MessageID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "NotificationMessage", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "OccurrenceCount", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "PerformanceCondition", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Severity", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "WmiEventNamespace", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "WmiEventQuery", true);

                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // Urn and Properties are child objects, not attributes; the factory given for
                // Properties builds an empty collection owned by this wrapper, while Urn gets no
                // factory.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SqlPropertyCollection(this, null); });
            }

            // Returning true even on a repeat call tells the getters that the snapshot, not the
            // live object, is the source of truth.
            return true;
        }


    }
}

/*
 * Wraps a SQL Server Agent job schedule so its active date and time window, frequency settings,
 * enabled flag, job count, identifiers and name can be read from a live SMO object or from a saved
 * XML snapshot, and written back to XML. An instance made with the internal constructor answers
 * each getter through GetProperty on the wrapped SMO schedule. An instance filled by FromXml holds
 * the SnapReader, and InternalLoad pulls every value through the cached helper in one pass, either
 * at once under ForceLoad or on the first getter call. ToXml writes all values as attributes, then
 * the optional script and the Urn and Properties children keyed by UniqId.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Specialized;

using SelsaRen.SchemaLoaderCommon;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;



namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents a job schedule defined on an instance of SQL Server running on an instance of Microsoft SQL Server.
    /// </summary>
    public class JobSchedule : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Agent.JobSchedule>, ISqlScriptableObject
    {
        #region Interface definition

        /// <summary>
        /// Live mode: the SMO schedule and parent go to the base class, and m_reader stays unset,
        /// so InternalLoad returns false and every getter reads from the SMO object.
        /// </summary>
        internal JobSchedule(Microsoft.SqlServer.Management.Smo.Agent.JobSchedule OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent) { }


        /// <summary>
        /// Initializes a new instance of the SchemaLoader.JobSchedule class:
        /// 		JobSchedule () 
        /// </summary>
        public JobSchedule() { }

        /// <summary>
        /// Property ActiveEndDate : Date
        /// </summary>
        public System.DateTime ActiveEndDate
        {
            get
            {
                // Every getter here has two branches. With a reader, InternalLoad loads the whole
                // snapshot once and the value is read back through GetPropertyCached. Without one,
                // GetProperty reads the wrapped SMO schedule. The getter always passes the
                // lazy-load template options, not the options given to FromXml.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ActiveEndDate", true);

                // Reached only when no reader is held, that is, for an instance built around a
                // live SMO object.
                return GetProperty(x => x.ActiveEndDate);
            }
        }
        /// <summary>
        /// Property ActiveEndTimeOfDay : TimeSpan
        /// </summary>
        public System.TimeSpan ActiveEndTimeOfDay
        {
            get
            {
                // The type argument and name string here match those InternalLoad passes for this
                // property. A change to one has to be made in InternalLoad and in ToXml's
                // attribute name as well.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ActiveEndTimeOfDay", true);

                return GetProperty(x => x.ActiveEndTimeOfDay);
            }
        }
        /// <summary>
        /// Property ActiveStartDate : Date
        /// </summary>
        public System.DateTime ActiveStartDate
        {
            get
            {
                // Example: suppose an instance was filled by FromXml without ForceLoad and first
                // reads ActiveStartDate. InternalLoad then reads UniqId, the eighteen attribute
                // values, Urn and Properties. A later read of DateCreated finds m_loaded true and
                // goes straight to the cached read.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ActiveStartDate", true);

                return GetProperty(x => x.ActiveStartDate);
            }
        }
        /// <summary>
        /// Property ActiveStartTimeOfDay : TimeSpan
        /// </summary>
        public System.TimeSpan ActiveStartTimeOfDay
        {
            get
            {
                // Start and end times of day are TimeSpan values, kept apart from the DateTime
                // start and end dates, each under its own attribute.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ActiveStartTimeOfDay", true);

                return GetProperty(x => x.ActiveStartTimeOfDay);
            }
        }
        /// <summary>
        /// Property DateCreated : Date
        /// </summary>
        public System.DateTime DateCreated
        {
            get
            {
                // With no reader, InternalLoad returns false before touching m_loaded, so
                // live-mode access never marks the object as loaded.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateCreated", true);

                return GetProperty(x => x.DateCreated);
            }
        }
        /// <summary>
        /// Property FrequencyInterval : Int32
        /// </summary>
        public System.Int32 FrequencyInterval
        {
            get
            {
                // Plain Int32 in both modes. In snapshot mode it is whatever was saved under the
                // "FrequencyInterval" attribute, with no check against FrequencyTypes here.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FrequencyInterval", true);

                return GetProperty(x => x.FrequencyInterval);
            }
        }
        /// <summary>
        /// Property FrequencyRecurrenceFactor : Int32
        /// </summary>
        public System.Int32 FrequencyRecurrenceFactor
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FrequencyRecurrenceFactor", true);

                return GetProperty(x => x.FrequencyRecurrenceFactor);
            }
        }
        /// <summary>
        /// Property FrequencyRelativeIntervals : Microsoft.SqlServer.Management.Smo.Agent.FrequencyRelativeIntervals
        /// </summary>
        public Microsoft.SqlServer.Management.Smo.Agent.FrequencyRelativeIntervals FrequencyRelativeIntervals
        {
            get
            {
                // Enum types such as FrequencyRelativeIntervals are passed as the type argument,
                // so the snapshot value comes back as the SMO enum type rather than as text.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.Agent.FrequencyRelativeIntervals>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FrequencyRelativeIntervals", true);

                return GetProperty(x => x.FrequencyRelativeIntervals);
            }
        }
        /// <summary>
        /// Property FrequencySubDayInterval : Int32
        /// </summary>
        public System.Int32 FrequencySubDayInterval
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FrequencySubDayInterval", true);

                return GetProperty(x => x.FrequencySubDayInterval);
            }
        }
        /// <summary>
        /// Property FrequencySubDayTypes : Microsoft.SqlServer.Management.Smo.Agent.FrequencySubDayTypes
        /// </summary>
        public Microsoft.SqlServer.Management.Smo.Agent.FrequencySubDayTypes FrequencySubDayTypes
        {
            get
            {
                // FrequencySubDayTypes and FrequencySubDayInterval are separate entries, loaded
                // and written independently; nothing here checks one against the other.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.Agent.FrequencySubDayTypes>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FrequencySubDayTypes", true);

                return GetProperty(x => x.FrequencySubDayTypes);
            }
        }
        /// <summary>
        /// Property FrequencyTypes : Microsoft.SqlServer.Management.Smo.Agent.FrequencyTypes
        /// </summary>
        public Microsoft.SqlServer.Management.Smo.Agent.FrequencyTypes FrequencyTypes
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.Agent.FrequencyTypes>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FrequencyTypes", true);

                return GetProperty(x => x.FrequencyTypes);
            }
        }
        /// <summary>
        /// Property ID : System.Int32
        /// </summary>
        public System.Int32 ID
        {
            get
            {
                // ID comes near the end in both InternalLoad and ToXml, after the
                // schedule-specific values, though its getter sits among the others here. The
                // order of properties in this class does not set the XML order.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);

                return GetProperty(x => x.ID);
            }
        }
        /// <summary>
        /// Property IsEnabled : System.Boolean
        /// </summary>
        public System.Boolean IsEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEnabled", true);

                return GetProperty(x => x.IsEnabled);
            }
        }
        /// <summary>
        /// Property JobCount : Int32
        /// </summary>
        public System.Int32 JobCount
        {
            get
            {
                // In snapshot mode this is the count saved in the snapshot, not a fresh count from
                // the server.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "JobCount", true);

                return GetProperty(x => x.JobCount);
            }
        }
        /// <summary>
        /// Property Name : System.String
        /// </summary>
        public override System.String Name
        {
            get
            {
                // Overrides the base Name so both modes are covered. ToString returns this value,
                // so printing a snapshot instance can trigger the full load.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);

                return GetProperty(x => x.Name);
            }
        }
        /// <summary>
        /// Property ScheduleUid : System.Guid
        /// </summary>
        public System.Guid ScheduleUid
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ScheduleUid", true);

                return GetProperty(x => x.ScheduleUid);
            }
        }


        /// <summary>
        /// Method Script gets default script for the object
        /// </summary>
        public StringCollection Script()
        {
            // Delegates to the base GenerateScript with default options; ToXml calls this overload
            // when IncludeScript is set.
            return GenerateScript();
        }

        /// <summary>
        /// Method Script gets the script for the object with the specified options
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }


        /// <summary>
        /// Method FromXml reads current object from SnapReader
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Stores the reader and parent id for later. Nothing is read unless ForceLoad is set,
            // in which case InternalLoad runs now with the options given here.
            m_reader = reader; //save reader for lazy load
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Return string representation of the object.
        /// </summary>
        public override string ToString()
        {
            // Goes through the Name getter, so it may load the snapshot or query the SMO object.
            return this.Name;
        }


        /// <summary>
        /// Method ToXml put current object to XmlWriter
        /// </summary>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            // parentId is handed to WriteStartElement, while the script, Urn and Properties
            // written below are given UniqId in that position.
            this.WriteStartElement(w, parentId);

            // Attributes are written in the same order and under the same names that InternalLoad
            // reads. Each getter is wrapped in GetValueSafe rather than called directly.
            XmlSerializationHelper.WriteAttributeString(w, "ActiveEndDate", this.GetValueSafe(()=>ActiveEndDate));
            XmlSerializationHelper.WriteAttributeString(w, "ActiveEndTimeOfDay", this.GetValueSafe(()=>ActiveEndTimeOfDay));
            XmlSerializationHelper.WriteAttributeString(w, "ActiveStartDate", this.GetValueSafe(()=>ActiveStartDate));
            XmlSerializationHelper.WriteAttributeString(w, "ActiveStartTimeOfDay", this.GetValueSafe(()=>ActiveStartTimeOfDay));
            XmlSerializationHelper.WriteAttributeString(w, "DateCreated", this.GetValueSafe(()=>DateCreated));
            XmlSerializationHelper.WriteAttributeString(w, "FrequencyInterval", this.GetValueSafe(()=>FrequencyInterval));
            XmlSerializationHelper.WriteAttributeString(w, "FrequencyRecurrenceFactor", this.GetValueSafe(()=>FrequencyRecurrenceFactor));
            XmlSerializationHelper.WriteAttributeString(w, "FrequencyRelativeIntervals", this.GetValueSafe(()=>FrequencyRelativeIntervals));
            XmlSerializationHelper.WriteAttributeString(w, "FrequencySubDayInterval", this.GetValueSafe(()=>FrequencySubDayInterval));
            XmlSerializationHelper.WriteAttributeString(w, "FrequencySubDayTypes", this.GetValueSafe(()=>FrequencySubDayTypes));
            XmlSerializationHelper.WriteAttributeString(w, "FrequencyTypes", this.GetValueSafe(()=>FrequencyTypes));
            XmlSerializationHelper.WriteAttributeString(w, "IsEnabled", this.GetValueSafe(()=>IsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "JobCount", this.GetValueSafe(()=>JobCount));
            XmlSerializationHelper.WriteAttributeString(w, "ScheduleUid", this.GetValueSafe(()=>ScheduleUid));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(()=>ID));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(()=>Name));
            // State and UserData are not declared in this class; they are written and loaded like
            // the others, typed as SQLState and object.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(()=>State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(()=>UserData));

            // Script, Urn and Properties are all written after WriteEndElement, each tagged with
            // UniqId.
            this.WriteEndElement(w);
            if (options.IncludeScript)
            {
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
            }
            // Urn and Properties are skipped when null; otherwise each writes itself with this
            // object's UniqId as its parent id.
            if (this.Urn != null)
                this.Urn.ToXml(w, this.UniqId,options);

            if (this.Properties != null)
                this.Properties.ToXml(w, this.UniqId, options);

        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // A null reader means live mode. Returning false makes the getter fall back to
            // GetProperty and leaves m_loaded unchanged.
            if (reader == null) return false;
            if (!m_loaded)
            {
                // Set before the reads, so a call that re-enters InternalLoad during loading
                // returns true without repeating the pass.
                m_loaded = true;
                // UniqId is the only value stored in a field, and the only one read with false as
                // the last argument. ToXml uses it to tag the script, Urn and Properties.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // The returned values are discarded; the getters fetch them again through
                // GetPropertyCached using the same name and type.
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "ActiveEndDate", true);
                XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(reader, this, options, "ActiveEndTimeOfDay", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "ActiveStartDate", true);
                XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(reader, this, options, "ActiveStartTimeOfDay", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateCreated", true);
                XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "FrequencyInterval", true);
                XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "FrequencyRecurrenceFactor", true);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.Agent.FrequencyRelativeIntervals>(reader, this, options, "FrequencyRelativeIntervals", true);
                XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "FrequencySubDayInterval", true);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.Agent.FrequencySubDayTypes>(reader, this, options, "FrequencySubDayTypes", true);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.Agent.FrequencyTypes>(reader, this, options, "FrequencyTypes", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "IsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "JobCount", true);
                XmlSerializationHelper.GetPropertyCached<System.Guid>(reader, this, options, "ScheduleUid", true);
                XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                // Urn is loaded as an object with no factory, while Properties is given one that
                // builds a SqlPropertyCollection owned by this schedule.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", ()=>new SqlPropertyCollection(this, null));
            }
            // Returns true on every call made with a reader, whether or not this call did the
            // loading.
            return true;
        }
        #endregion


    }
}

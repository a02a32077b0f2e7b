/*
 * Wraps an SQL Server Agent target server so that its enlistment, polling and status values come
 * either from a live SMO object or from a saved XML snapshot. Every getter calls InternalLoad with
 * the lazy-load template. When a reader is attached, that call reads every value into the cache on
 * first use and the getter returns the cached value. With no reader, the getter falls back to the
 * wrapped SMO object through GetProperty. FromXml attaches the reader without parsing unless
 * ForceLoad is set. ToXml writes the attributes that InternalLoad reads back, then the Urn and
 * property collection as children keyed by UniqId.
 */
using System;
using System.Xml;
using SqlPropertyCollection = SelsaRen.Common.ServerLoader.SqlPropertyCollection;
using Microsoft.SqlServer.Management.Smo.Agent;
using SnapReader = SelsaRen.Common.ServerLoader.SnapReader;
using SnapOptions = SelsaRen.Common.ServerLoader.SnapOptions;
using SqlNamedObject = SelsaRen.Common.ServerLoader.SqlNamedObject<Microsoft.SqlServer.Management.Smo.Agent.TargetServer>;
using XmlSerializationHelper = SelsaRen.Common.ServerLoader.XmlSerializationHelper;

namespace SelsaRen.Common.ServerLoader
{

    /// <summary>
    /// Derives from the named-object base rather than the scriptable one, so there are no Script
    /// overloads and ToXml writes no script lines.
    /// </summary>
    public class TargetServer : SqlNamedObject
    {
        internal TargetServer(
            Microsoft.SqlServer.Management.Smo.Agent.TargetServer OriginalObject,
            SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        { }

        public TargetServer()
        { }

        /// <summary>
        /// Dates are read from the snapshot with DateTime as the type argument, matching the type
        /// InternalLoad uses for the same names.
        /// </summary>
        public DateTime EnlistDate
        {
            get
            {
                // Passing the lazy-load template rather than caller options makes the first access
                // of any property load the whole snapshot record once.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EnlistDate", true);
                }
                // Used only when no snapshot reader is attached; the selector reads the property
                // from the wrapped SMO target server.
                return GetProperty(x => x.EnlistDate);
            }
        }

        public int ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                }
                return GetProperty(x => x.ID);
            }
        }

        public DateTime LastPollDate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastPollDate", true);
                }
                return GetProperty(x => x.LastPollDate);
            }
        }

        public DateTime LocalTime
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LocalTime", true);
                }
                return GetProperty(x => x.LocalTime);
            }
        }

        public string Location
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Location", true);
                }
                return GetProperty(x => x.Location);
            }
        }

        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                return GetProperty(x => x.Name);
            }
        }

        public int PendingInstructions
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PendingInstructions", true);
                }
                return GetProperty(x => x.PendingInstructions);
            }
        }

        public int PollingInterval
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PollingInterval", true);
                }
                return GetProperty(x => x.PollingInterval);
            }
        }

        /// <summary>
        /// InternalLoad reads Status with the same TargetServerStatus type argument, so a change to
        /// the type here should be made there as well.
        /// </summary>
        public TargetServerStatus Status
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<TargetServerStatus>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Status", true);
                }
                return GetProperty(x => x.Status);
            }
        }

        public int TimeZoneAdjustment
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TimeZoneAdjustment", true);
                }
                return GetProperty(x => x.TimeZoneAdjustment);
            }
        }


        /// <summary>
        /// Stores the reader and parent id for later lazy reads; the record is parsed now only when
        /// options.ForceLoad is set, and then with the caller's options instead of the lazy
        /// template.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // Without ForceLoad, the first getter call does the load, so errors in the snapshot
            // surface at that point instead of here.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        /// <summary>
        /// Returns Name, so converting to text may trigger the snapshot load or a call to the SMO
        /// object.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Writes this object's attributes inside its element, then the Urn and property collection
        /// after the element, passing UniqId as their parent id so they can be matched back on
        /// load.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            // Every attribute name must match the name InternalLoad and the getters use, or that
            // value is lost on reload.
            XmlSerializationHelper.WriteAttributeString(w, "EnlistDate", this.GetValueSafe(() => EnlistDate));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "LastPollDate", this.GetValueSafe(() => LastPollDate));
            XmlSerializationHelper.WriteAttributeString(w, "LocalTime", this.GetValueSafe(() => LocalTime));
            XmlSerializationHelper.WriteAttributeString(w, "Location", this.GetValueSafe(() => Location));
            XmlSerializationHelper.WriteAttributeString(w, "PendingInstructions", this.GetValueSafe(() => PendingInstructions));
            XmlSerializationHelper.WriteAttributeString(w, "PollingInterval", this.GetValueSafe(() => PollingInterval));
            XmlSerializationHelper.WriteAttributeString(w, "TimeZoneAdjustment", this.GetValueSafe(() => TimeZoneAdjustment));

            // Status, Name, State and UserData come after the numeric and date values, in the same
            // order InternalLoad reads them.
            XmlSerializationHelper.WriteAttributeString(w, "Status", this.GetValueSafe(() => Status));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => Name));
            // State and UserData are inherited members that are still saved and restored with this
            // object.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => UserData));
            WriteEndElement(w);

            // The null-conditional calls skip the Urn or the property collection when it is null,
            // so only the attribute element is written.
            this.Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Returns false only when no reader is attached, which tells getters to use the SMO
        /// object; otherwise returns true even when the record was already loaded.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }
            if (!m_loaded)
            {
                // The flag is set before any read, so a re-entrant call during these reads skips
                // the block, and a read that throws leaves the object marked as loaded.
                m_loaded = true;

                // UniqId goes into a field because ToXml needs it as the parent id of the child
                // elements; it is the only read here with false as its last argument.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // The results are thrown away; these calls fill the cache that each getter reads
                // later under the same name and type.
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "EnlistDate", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "LastPollDate", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "LocalTime", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Location", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "PendingInstructions", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "PollingInterval", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "TimeZoneAdjustment", true);
                XmlSerializationHelper.GetPropertyCached<TargetServerStatus>(reader, this, options, "Status", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                // Urn is read with no factory, while Properties is given a factory that creates a
                // SqlPropertyCollection owned by this object.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this));
            }
            return true;
        }
    }
}

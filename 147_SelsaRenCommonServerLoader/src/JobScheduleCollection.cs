/*
 * Wraps the schedules of a SQL Server Agent object for reading from a snapshot or from live SMO
 * data, and for writing to XML. Unlike the sibling collections, the live source is the generic
 * ISmoCollection. Name lookups and index lookups on that path therefore cast the items to
 * JobSchedule and scan them with LINQ instead of using a typed indexer. Loading works the same way
 * as elsewhere: FromXml stores a reader, InternalLoad fills the snapshot on first use, and every
 * member prefers the snapshot once it has loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.Management.Smo.Agent;
using System.Xml;


namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// The first generic argument is the untyped ISmoCollection, so the typed SMO collection API is
    /// not available inside this class.
    /// </summary>
    public class JobScheduleCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.ISmoCollection, Microsoft.SqlServer.Management.Smo.Agent.JobSchedule, JobSchedule>, ISqlObjectCollection, ISqlObjectCollection<JobSchedule>, IEnumerable<JobSchedule>
    {
        internal JobScheduleCollection(Microsoft.SqlServer.Management.Smo.ISmoCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {

        }

        public JobScheduleCollection()
        {

        }
        
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public new IEnumerator<JobSchedule> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (JobSchedule item in m_snapCollection)
                    yield return item;
            }

            // Live schedules follow any snapshot schedules whenever OriginalCollection is set.
            // Each live item is cast with as and converted by GetDestinationObject.
            if (OriginalCollection != null)
            {
                foreach (object item in OriginalCollection)
                    yield return GetDestinationObject(item as Microsoft.SqlServer.Management.Smo.Agent.JobSchedule);
            }
        }

        public bool Contains(string Name)
        {
            // The live fallback walks the cast schedules one by one and returns true at the first
            // ordinal, case-sensitive name match.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);

            else
                return GetProperty(X => X.Cast<Microsoft.SqlServer.Management.Smo.Agent.JobSchedule>().Any(s => s.Name == Name));
        }

        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                return GetProperty(x => x.Count);
            }
        }

        public string Name
        {
            get
            {
                return "JobSchedules";
            }
        }

        public bool Refresh()
        {
            return RefreshCollection();
        }

        public JobSchedule this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                // The name search returns the first matching schedule, or null if none matches. On
                // a hit, the match is wrapped in a new JobSchedule with this collection's Parent.
                Microsoft.SqlServer.Management.Smo.Agent.JobSchedule obj = GetProperty(x => x.Cast<Microsoft.SqlServer.Management.Smo.Agent.JobSchedule>().FirstOrDefault(s => s.Name == Name));

                if (obj != null)
                    return new JobSchedule(obj, Parent);

                return null;
            }
        }

        public JobSchedule this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                // ElementAtOrDefault returns null for a negative or too-large index, so the live
                // path yields null here rather than throwing. Example: three schedules and Index 5
                // give null.
                Microsoft.SqlServer.Management.Smo.Agent.JobSchedule obj = GetProperty(x => x.Cast<Microsoft.SqlServer.Management.Smo.Agent.JobSchedule>().ElementAtOrDefault(Index));

                if (obj != null)
                    return new JobSchedule(obj, Parent);

                return null;
            }
        }

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            // ForceLoad reads everything immediately. Otherwise the first call to Count, Contains,
            // an indexer or the enumerator does the reading.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);

            w.WriteAttributeString("State", GetValueSafe(() => State));
            w.WriteAttributeString("UserData", GetValueSafe(() => UserData));

            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            try
            {
                // Enumeration runs InternalLoad. The first exception ends the loop and is passed
                // to ExceptionHandler.Handle along with this collection.
                foreach (var item in this)
                    item?.ToXml(w, UniqId, options);
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            if (!m_loaded)
            {

                m_loaded = true;

                UniqId = reader.GetPropertyCached<int>(this, options, "UniqId", false);
                reader.GetPropertyCached<SQLState>(this, options, "State", true);
                reader.GetPropertyCached<object>(this, options, "UserData", true);

                reader.GetPropertyObjectCached<Urn>(this, options, "Urn", null);
                reader.GetPropertyObjectCached<SqlPropertyCollection>(this, options, "Properties", () => new SqlPropertyCollection(this, null));

                reader.GetCollectionCached(this, options, "Item", m_snapCollection, () => new JobSchedule(null, Parent));
            }
            return true;
        }
    }
}

/*
 * Presents SQL Server Agent jobs either from a live SMO JobCollection or from a snapshot loaded
 * through a SnapReader, and serializes them to XML. A reader stored by FromXml is read lazily by
 * InternalLoad. Once that read has happened, Count, Contains, both indexers and enumeration answer
 * from the snapshot list; otherwise they query the SMO collection through GetProperty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.Management.Smo.Agent;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class JobCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Agent.JobCollection, Microsoft.SqlServer.Management.Smo.Agent.Job, Job>, ISqlObjectCollection, ISqlObjectCollection<Job>, IEnumerable<Job>
    {
        internal JobCollection(Microsoft.SqlServer.Management.Smo.Agent.JobCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {

        }

        public JobCollection()
        {

        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public new IEnumerator<Job> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (Job item in m_snapCollection)
                    yield return item;
            }

            if (OriginalCollection != null)
            {
                foreach (object item in OriginalCollection)
                    yield return GetDestinationObject(item as Microsoft.SqlServer.Management.Smo.Agent.Job);
            }
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);

            else
                return GetProperty(X => X.Contains(Name));
        }

        /// <summary>
        /// With a reader present, Count is the number of loaded snapshot jobs. Without one, it is
        /// SMO's own count.
        /// </summary>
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
                return "Jobs";
            }
        }

        public bool Refresh()
        {
            return RefreshCollection();
        }

        public Job this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                // On the live path, the SMO job returned by name is wrapped in a new Job on every
                // call. The enumerator uses GetDestinationObject instead, so the two paths may
                // return different wrapper instances.
                Microsoft.SqlServer.Management.Smo.Agent.Job obj = GetProperty(x => x[Name]);

                if (obj != null)
                    return new Job(obj, Parent);

                return null;
            }
        }

        public Job this[int Index]
        {
            get
            {
                // In the snapshot branch, Index goes straight to m_snapCollection, so that list's
                // own bounds handling applies.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                Microsoft.SqlServer.Management.Smo.Agent.Job obj = GetProperty(x => x[Index]);

                if (obj != null)
                    return new Job(obj, Parent);

                return null;
            }
        }

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);

            w.WriteAttributeString("State", GetValueSafe(() => State));
            w.WriteAttributeString("UserData", GetValueSafe(() => UserData));

            WriteEndElement(w);

            // Urn, Properties and the jobs are written after the collection element is closed.
            // Each receives UniqId as its parent id, which is what ties them back to this entry.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            try
            {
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
            // A false result tells every caller that no snapshot exists and sends it to the live
            // SMO collection.
            if (reader == null)
                return false;

            if (!m_loaded)
            {

                m_loaded = true;

                // UniqId is the only value kept in a field here. ToXml needs it as the parent id
                // for everything written beneath the collection.
                UniqId = reader.GetPropertyCached<int>(this, options, "UniqId", false);
                reader.GetPropertyCached<SQLState>(this, options, "State", true);
                reader.GetPropertyCached<object>(this, options, "UserData", true);

                reader.GetPropertyObjectCached<Urn>(this, options, "Urn", null);
                reader.GetPropertyObjectCached<SqlPropertyCollection>(this, options, "Properties", () => new SqlPropertyCollection(this, null));

                // Snapshot jobs are built without an SMO object and are owned by this collection's
                // Parent.
                reader.GetCollectionCached(this, options, "Item", m_snapCollection, () => new Job(null, Parent));
            }
            return true;
        }
    }
}

/*
 * Gives access to the steps of a SQL Server Agent job, taken from a live SMO JobStepCollection or
 * from a snapshot read with a SnapReader. It can also emit them as XML. FromXml remembers the
 * reader; InternalLoad fills the snapshot once, on first need. After that, lookups and counts come
 * from the snapshot, and without a reader they go to SMO through GetProperty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.Management.Smo.Agent;
using System.Xml;


namespace SelsaRen.Common.ServerLoader
{
    public class JobStepCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Agent.JobStepCollection, Microsoft.SqlServer.Management.Smo.Agent.JobStep, JobStep>, ISqlObjectCollection, ISqlObjectCollection<JobStep>, IEnumerable<JobStep>
    {
        internal JobStepCollection(Microsoft.SqlServer.Management.Smo.Agent.JobStepCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {

        }

        public JobStepCollection()
        {

        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public new IEnumerator<JobStep> GetEnumerator()
        {
            // Snapshot steps are yielded when a reader is present; otherwise live SMO steps
            // are yielded when OriginalCollection is set.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (JobStep item in m_snapCollection)
                    yield return item;
            }
            else if (OriginalCollection != null)
            {
                foreach (object item in OriginalCollection)
                    yield return GetDestinationObject(item as Microsoft.SqlServer.Management.Smo.Agent.JobStep);
            }
        }

        public bool Contains(string Name)
        {
            // Once a snapshot is loaded, the match is an ordinal, case-sensitive compare of step
            // names. Otherwise SMO's Contains decides.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);

            else
                return GetProperty(X => X.Contains(Name));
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
                return "JobSteps";
            }
        }

        public bool Refresh()
        {
            return RefreshCollection();
        }

        public JobStep this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                // The SMO step found by name is wrapped in a fresh JobStep each time. If there is
                // no match, null is returned.
                Microsoft.SqlServer.Management.Smo.Agent.JobStep obj = GetProperty(x => x[Name]);

                if (obj != null)
                    return new JobStep(obj, Parent);

                return null;
            }
        }

        public JobStep this[int Index]
        {
            get
            {
                // In the snapshot branch, Index is applied directly to m_snapCollection, so its
                // bounds rules decide what an invalid index does.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                Microsoft.SqlServer.Management.Smo.Agent.JobStep obj = GetProperty(x => x[Index]);

                if (obj != null)
                    return new JobStep(obj, Parent);

                return null;
            }
        }

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            // Loading is deferred unless ForceLoad is set. parentId is kept in m_parentId either
            // way.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The element header written here carries only State and UserData. GetValueSafe guards
            // both reads.
            WriteStartElement(w, parentId);

            w.WriteAttributeString("State", GetValueSafe(() => State));
            w.WriteAttributeString("UserData", GetValueSafe(() => UserData));

            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            try
            {
                // Iterating this loads a lazy snapshot first. If an exception is thrown, no
                // further steps are written and the exception is handed to
                // ExceptionHandler.Handle.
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

                // The flag is set before any reads, so the loading happens once. A read that
                // throws will not be retried by later calls.
                m_loaded = true;

                UniqId = reader.GetPropertyCached<int>(this, options, "UniqId", false);
                reader.GetPropertyCached<SQLState>(this, options, "State", true);
                reader.GetPropertyCached<object>(this, options, "UserData", true);

                reader.GetPropertyObjectCached<Urn>(this, options, "Urn", null);
                reader.GetPropertyObjectCached<SqlPropertyCollection>(this, options, "Properties", () => new SqlPropertyCollection(this, null));

                // Each snapshot step starts with no SMO object and takes this collection's Parent
                // as its owner.
                reader.GetCollectionCached(this, options, "Item", m_snapCollection, () => new JobStep(null, Parent));
            }
            return true;
        }
    }
}

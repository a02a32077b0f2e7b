/*
 * Exposes SQL Server Agent job categories from one of two sources: a live SMO collection, or a
 * snapshot read through a SnapReader. It can also write the collection out as XML. FromXml only
 * stores the reader and parent id. InternalLoad then fills the snapshot the first time any member
 * needs it, or at once under ForceLoad. Each lookup member uses the snapshot once it has loaded,
 * and otherwise falls back to the SMO collection through GetProperty. ToXml enumerates the
 * collection itself, so writing also triggers the lazy load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.Management.Smo.Agent;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class JobCategoryCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Agent.JobCategoryCollection, Microsoft.SqlServer.Management.Smo.Agent.JobCategory, JobCategory>, ISqlObjectCollection, ISqlObjectCollection<JobCategory>, IEnumerable<JobCategory>
    {
        internal JobCategoryCollection(Microsoft.SqlServer.Management.Smo.Agent.JobCategoryCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {

        }

        public JobCategoryCollection()
        {

        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// When a reader was supplied, the snapshot items are yielded first. Live items follow
        /// whenever OriginalCollection is non-null, each passed through GetDestinationObject. With
        /// neither source set, the sequence is empty.
        /// </summary>
        public new IEnumerator<JobCategory> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (JobCategory item in m_snapCollection)
                    yield return item;
            }

            if (OriginalCollection != null)
            {
                foreach (object item in OriginalCollection)
                    yield return GetDestinationObject(item as Microsoft.SqlServer.Management.Smo.Agent.JobCategory);
            }
        }

        /// <summary>
        /// The snapshot branch compares names with C#'s ordinal, case-sensitive string equality.
        /// The live branch leaves the match to SMO's own Contains.
        /// </summary>
        public bool Contains(string Name)
        {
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
                return "JobCategories";
            }
        }

        public bool Refresh()
        {
            return RefreshCollection();
        }

        public JobCategory this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                Microsoft.SqlServer.Management.Smo.Agent.JobCategory obj = GetProperty(x => x[Name]);

                if (obj != null)
                    return new JobCategory(obj, Parent);

                return null;
            }
        }

        public JobCategory this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                Microsoft.SqlServer.Management.Smo.Agent.JobCategory obj = GetProperty(x => x[Index]);

                if (obj != null)
                    return new JobCategory(obj, Parent);

                return null;
            }
        }

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            // Without ForceLoad, nothing is read here. The snapshot stays untouched until the
            // first member that calls InternalLoad.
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
                // Enumerating this runs InternalLoad, so a lazily loaded collection is read in
                // full at this point. If reading or writing an item throws, the remaining items
                // are skipped and the exception goes to ExceptionHandler.Handle.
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

                // The flag is raised before any reads. Every later call therefore returns true
                // without using the reader again, even if one of the reads below throws part way.
                m_loaded = true;

                UniqId = reader.GetPropertyCached<int>(this, options, "UniqId", false);
                reader.GetPropertyCached<SQLState>(this, options, "State", true);
                reader.GetPropertyCached<object>(this, options, "UserData", true);

                reader.GetPropertyObjectCached<Urn>(this, options, "Urn", null);
                reader.GetPropertyObjectCached<SqlPropertyCollection>(this, options, "Properties", () => new SqlPropertyCollection(this, null));

                // Each snapshot item is created without an SMO object. Its owner is this
                // collection's Parent, not the collection itself.
                reader.GetCollectionCached(this, options, "Item", m_snapCollection, () => new JobCategory(null, Parent));
            }
            return true;
        }
    }
}

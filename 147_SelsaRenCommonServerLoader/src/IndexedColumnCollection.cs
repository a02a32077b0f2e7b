/*
 * Presents the columns of a SQL Server index as one collection, backed either by a saved XML
 * snapshot or by a live SMO IndexedColumnCollection. FromXml keeps the reader, and nothing is read
 * until a member calls InternalLoad. That first call copies the collection's own values and all
 * its IndexedColumn items into m_snapCollection, and later calls reuse them. Without a reader,
 * each member queries OriginalCollection through GetProperty and wraps the SMO column it gets
 * back. ToXml writes the header attributes, Urn, Properties and then each enumerated column,
 * tagging all children with this collection's UniqId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    public class IndexedColumnCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.IndexedColumnCollection, Microsoft.SqlServer.Management.Smo.IndexedColumn, IndexedColumn>,
                                          ISqlObjectCollection<IndexedColumn>
    {
        /// <summary>
        /// Columns wrapped from this SMO collection are given Parent, the owning object, as their
        /// parent instead of the collection itself.
        /// </summary>
        internal IndexedColumnCollection(Microsoft.SqlServer.Management.Smo.IndexedColumnCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        {
        }

        public IndexedColumnCollection(){}

        #region ISqlObjectCollection Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Two sources can both contribute: m_snapCollection when a reader exists, then
        /// OriginalCollection when it is not null. Each live element is mapped through
        /// GetDestinationObject.
        /// </summary>
        public new IEnumerator<IndexedColumn> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (IndexedColumn current in m_snapCollection)
                {
                    yield return current;
                }
            if (OriginalCollection != null)
            {
                foreach (object originalObject in OriginalCollection)
                {
                    // Elements that are not SMO IndexedColumn instances become null here, since as
                    // does not throw.
                    Microsoft.SqlServer.Management.Smo.IndexedColumn originalObject1 = originalObject as Microsoft.SqlServer.Management.Smo.IndexedColumn;
                    yield return GetDestinationObject(originalObject1);
                }
            }
        }

        /// <summary>
        /// Snapshot matching uses string ==, which is ordinal and case-sensitive, so "ColA" and
        /// "cola" differ. Live matching is done by SMO's own Contains.
        /// </summary>
        public new bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);
            return this.GetProperty(X => X.Contains(Name));
        }

        public new int Count
        {
            get
            {
                // The first read on a snapshot-backed instance triggers the full one-time load
                // before the count is returned.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;
                return this.GetProperty(x => x.Count);
            }
        }

        public new string Name
        {
            get
            {
                // Constant name, independent of the data source.
                return "IndexedColumns";
            }
        }

        public bool Refresh()
        {
            return this.RefreshCollection();
        }

        public new IndexedColumn this[string Name]
        {
            get
            {
                // FirstOrDefault returns the first column whose name matches exactly, or null when
                // none does.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                var value = this.GetProperty(x => x[Name]);
                // Each live read builds a fresh IndexedColumn, so reference comparison between two
                // reads of the same column fails.
                return value == null ? null : new IndexedColumn(value, Parent);
            }
        }

        public new IndexedColumn this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                var value = this.GetProperty(x => x[Index]);
                return value == null ? null : new IndexedColumn(value, Parent);
            }
        }

        #endregion

        #region ISqlSnapable Members

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            m_parentId = parentId;
            // Without ForceLoad, the load waits until the first property or enumeration access.
            if (options.ForceLoad) 
                this.InternalLoad(this.m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => UserData));
            WriteEndElement(w);
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            // Errors raised while enumerating are passed to ExceptionHandler.Handle, so the
            // columns written before the failure are kept and the remaining ones are not written.
            try
            {
                foreach (var item in this)
                {
                    item?.ToXml(w, UniqId, options);
                }
            }
            catch(Exception e){ ExceptionHandler.Handle(e, this); }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // With no reader there is nothing to load, and false makes each member use the SMO
            // collection instead.
            if (reader == null) 
                return false;
            if (!this.m_loaded)
            {
                // Marking loaded before reading means the reads below run at most once per
                // instance.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
                // Each snapshot column is created by this factory with Parent, which matches how
                // the live indexers wrap their columns.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new IndexedColumn(null, Parent));
            }
            return true;
        }

        #endregion
    }
}

/*
 * Exposes the indexes of a SQL Server object as one collection that reads either from a saved XML
 * snapshot or from a live SMO index collection. FromXml only stores the reader. The first member
 * access calls InternalLoad, which fills m_snapCollection once, and from then on lookups answer
 * from the snapshot. When no reader was given, InternalLoad returns false and each member falls
 * back to OriginalCollection, wrapping SMO indexes as Index objects. ToXml writes the collection's
 * header, Urn and Properties, then every enumerated index, passing UniqId so each child points
 * back to this collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    public class IndexCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.IndexCollection, Microsoft.SqlServer.Management.Smo.Index, Index>,
                                          ISqlObjectCollection<Index>
    {
        /// <summary>
        /// Parent is the owning object, and every Index built from the live collection is attached
        /// to it rather than to this collection.
        /// </summary>
        internal IndexCollection(Microsoft.SqlServer.Management.Smo.IndexCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        {
        }

        public IndexCollection(){}

        #region ISqlObjectCollection Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Snapshot items are yielded first, and live items follow whenever OriginalCollection is
        /// set, so an instance with both a reader and an SMO collection yields both sets. Live
        /// items go through GetDestinationObject instead of being wrapped directly.
        /// </summary>
        public new IEnumerator<Index> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (Index current in m_snapCollection)
                {
                    yield return current;
                }
            if (OriginalCollection != null)
            {
                foreach (object originalObject in OriginalCollection)
                {
                    // The as cast gives null, rather than throwing, for any element that is not an
                    // SMO Index.
                    Microsoft.SqlServer.Management.Smo.Index originalObject1 = originalObject as Microsoft.SqlServer.Management.Smo.Index;
                    yield return GetDestinationObject(originalObject1);
                }
            }
        }

        /// <summary>
        /// The snapshot branch compares with string ==, which is ordinal and case-sensitive, so
        /// "IX_a" does not match "IX_A". The live branch leaves matching to SMO through
        /// GetProperty.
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
                // Calling InternalLoad here is what starts the lazy load, so the first Count on a
                // snapshot-backed collection reads every item before counting.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;
                return this.GetProperty(x => x.Count);
            }
        }

        public new string Name
        {
            get
            {
                // Fixed label, the same whatever the source or parent.
                return "Indexes";
            }
        }

        public bool Refresh()
        {
            return this.RefreshCollection();
        }

        public new Index this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                var value = this.GetProperty(x => x[Name]);
                // A new wrapper is built on every call, so two reads of the same name return
                // different Index instances. A null from the lookup stays null.
                return value == null ? null : new Index(value, Parent);
            }
        }

        public new Index this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                var value = this.GetProperty(x => x[Index]);
                return value == null ? null : new Index(value, Parent);
            }
        }

        #endregion

        #region ISqlSnapable Members

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Loading is deferred: only the reader and parentId are kept, unless options.ForceLoad
            // asks for an immediate InternalLoad.
            this.m_reader = reader;
            m_parentId = parentId;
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
            // A failure while enumerating goes to ExceptionHandler.Handle instead of escaping.
            // Indexes already written stay in the writer, and the rest are skipped.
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
            // A null reader means there is no snapshot, and returning false sends every caller to
            // the live SMO branch.
            if (reader == null) 
                return false;
            if (!this.m_loaded)
            {
                // The flag is set before the reads, so any later call returns true at once without
                // reading again.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
                // Snapshot items are created with the collection's Parent, the same parent the
                // live indexers give their wrappers.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new Index(null, Parent));
            }
            return true;
        }

        #endregion
    }
}

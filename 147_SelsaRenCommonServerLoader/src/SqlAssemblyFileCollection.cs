/*
 * Exposes the files of a SQL assembly either live, through the wrapped SMO collection, or from a
 * saved XML snapshot. FromXml keeps a reader and a parent id; InternalLoad reads UniqId, State,
 * UserData, Urn, Properties and the items into m_snapCollection the first time it runs with a
 * reader. Every count, lookup and enumeration tries that load with the lazy-load template first
 * and falls back to GetProperty on the wrapped collection when there is no reader. ToXml writes
 * the same pieces that InternalLoad reads back.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class SqlAssemblyFileCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.SqlAssemblyFileCollection,
        Microsoft.SqlServer.Management.Smo.SqlAssemblyFile, SqlAssemblyFile>, ISqlObjectCollection, ISqlObjectCollection<SqlAssemblyFile>
    {
        /// <summary>
        /// Files built by this collection receive this.Parent as their parent, not the collection
        /// itself.
        /// </summary>
        internal SqlAssemblyFileCollection(Microsoft.SqlServer.Management.Smo.SqlAssemblyFileCollection OriginalCollection,
            SqlObjectBase Parent) : base(OriginalCollection, Parent)
        {
        }

        public SqlAssemblyFileCollection()
        {
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public new IEnumerator<SqlAssemblyFile> GetEnumerator()
        {
            // Snapshot items are yielded first when a reader is set. No yield break follows, so
            // the wrapped items are also yielded whenever OriginalCollection is set.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (var X in m_snapCollection)
                    yield return X;

            // Unlike the lookups, enumeration does not check Count first; it ends only when there
            // is no wrapped collection.
            if (OriginalCollection == null)
                yield break;

            foreach (var Obj in OriginalCollection)
            {
                // An item of another type becomes null through the as cast before it reaches
                // GetDestinationObject.
                var X = Obj as Microsoft.SqlServer.Management.Smo.SqlAssemblyFile;

                yield return GetDestinationObject(X);
            }
        }

        public new bool Contains(string Name)
        {
            // Names are matched with ==, which is ordinal and case-sensitive.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);

            return GetProperty(X => X.Contains(Name));
        }

        public new int Count
        {
            get
            {
                // With a reader the snapshot size is returned and the wrapped collection is not
                // queried.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                return GetProperty(x => x.Count);
            }
        }

        public string Name
        {
            get { return "SqlAssemblyFiles"; }
        }

        public bool Refresh()
        {
            return RefreshCollection();
        }

        public new SqlAssemblyFile this[string Name]
        {
            get
            {
                // Returns the first snapshot file whose Name is equal, or null when none matches.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                // A live hit is wrapped in a new SqlAssemblyFile on every call, so two lookups
                // give separate wrappers.
                var X = GetProperty(x => x[Name]);

                if (X != null)
                    return new SqlAssemblyFile(X, this.Parent);

                return null;
            }
        }

        public new SqlAssemblyFile this[int Index]
        {
            get
            {
                // The index is passed unchanged to m_snapCollection, with no range check here.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                // A null from the wrapped collection is returned as null, with no wrapper.
                var X = GetProperty(x => x[Index]);

                if (X != null)
                    return new SqlAssemblyFile(X, this.Parent);

                return null;
            }
        }

        #region Serialization

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            // Without ForceLoad the read waits for the first member that calls InternalLoad.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The element opened for parentId holds only State and UserData; Urn, Properties and
            // the items follow after it closes and use UniqId as their parent id.
            WriteStartElement(w, parentId);

            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));

            WriteEndElement(w);


            this.Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            // An exception while enumerating ends the item output, keeps the items already
            // written, and is passed to ExceptionHandler instead of leaving ToXml.
            try
            {
                foreach (var Item in this)
                {
                    Item?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // No reader means no snapshot; false makes callers use the wrapped collection.
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is set before reading, so later calls, even ones made during these
                // reads, return true at once, and only the first call's options take effect.
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",
           () => new SqlPropertyCollection(this, null));

                // Each Item element becomes a SqlAssemblyFile built with no SMO object and
                // this.Parent as parent, and is added to m_snapCollection.
                XmlSerializationHelper.GetCollectionCached<SqlAssemblyFile>(reader, this, options, "Item", m_snapCollection,
                           () => new SqlAssemblyFile(null, this.Parent));
            }

            return true;
        }

        #endregion
    }
}

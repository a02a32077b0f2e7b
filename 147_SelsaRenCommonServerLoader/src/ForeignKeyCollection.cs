/*
 * Presents the foreign keys of a SQL Server object as ServerLoader.ForeignKey wrappers, taken from
 * either an XML snapshot or a live SMO collection. FromXml stores a SnapReader, and each accessor
 * calls InternalLoad first. With a reader, InternalLoad loads the snapshot into m_snapCollection
 * once and the accessor answers from there. Without one, the accessor passes the request through
 * GetProperty to the SMO collection and wraps the result. ToXml writes the state, Urn, properties
 * and items back out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class ForeignKeyCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.ForeignKeyCollection,
        Microsoft.SqlServer.Management.Smo.ForeignKey,
        ForeignKey>,ISqlObjectCollection, ISqlObjectCollection<ServerLoader.ForeignKey>
    {
        #region Construction

        /// <summary>
        /// Wraps a live SMO collection; no filtering applies, so every SMO foreign key is exposed.
        /// </summary>
        internal ForeignKeyCollection(Microsoft.SqlServer.Management.Smo.ForeignKeyCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
	    /// Create an empty collection
	    /// </summary>
        public ForeignKeyCollection()
        {                        
        }

        #endregion Construction

        #region Public Methods

        #region ALERT These helpers are needed because of cast to this type in GetProperty of the base type.
	
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// When a reader exists, snapshot items are yielded first. Live items follow only when an
        /// SMO collection is present, each passed through GetDestinationObject.
        /// </summary>
        public new IEnumerator<ServerLoader.ForeignKey> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (ServerLoader.ForeignKey x in m_snapCollection)
                {
                    yield return x;
                }
            }

            if (OriginalCollection == null) yield break;

            foreach (var destinationObject in OriginalCollection)
            {
                // The as cast gives null for an entry of any other type, and that null is what
                // GetDestinationObject receives.
                Microsoft.SqlServer.Management.Smo.ForeignKey foreignKey = destinationObject as Microsoft.SqlServer.Management.Smo.ForeignKey;
                yield return GetDestinationObject(foreignKey);
            }
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return m_snapCollection.Any(X => X.Name == Name);
            }

            // Without a snapshot, the name test is left to the SMO collection's own Contains.
            return GetProperty(X => X.Contains(Name));
        }

        public new int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection.Count;
                return GetProperty(x => x.Count);
            }
        }

        public string Name
        {
            get { return "ForeignKeys"; }
        }

        public new bool Refresh()
        {
            return RefreshCollection();
        }
		
        /// <summary>
        /// In snapshot mode the first item with an exactly equal Name wins. Returns null when the
        /// name is not found in the active source.
        /// </summary>
        public new ServerLoader.ForeignKey this[string Name]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                Microsoft.SqlServer.Management.Smo.ForeignKey destinationObject = GetProperty(x => x[Name]);
                if (destinationObject != null)
                {
                    // A fresh wrapper is built per call, so repeated lookups return different
                    // instances over the same SMO key.
                    return new ServerLoader.ForeignKey(destinationObject, Parent);
                }

                return null;
            }
        }

        public new ServerLoader.ForeignKey this[int Index]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Indexes the loaded snapshot list directly, so the index refers to snapshot
                    // order.
                    return m_snapCollection[Index];
                }

                Microsoft.SqlServer.Management.Smo.ForeignKey destinationObject = GetProperty(x => x[Index]);
                if (destinationObject != null)
                {
                    return new ServerLoader.ForeignKey(destinationObject, Parent);
                }

                return null;
            }
        }

        #endregion ALERT

        /// <summary>
        /// Defers reading until an accessor needs the data, unless options.ForceLoad requests an
        /// immediate load.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Writes State and UserData as attributes, then the Urn, the property set and each
            // item, using UniqId as their parent id.
            WriteStartElement(w, parentId);

            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));

            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);

            Properties?.ToXml(w, UniqId, options);

            try
            {
                // Iterating this picks the snapshot or the live collection the same way
                // GetEnumerator does.
                foreach (ServerLoader.ForeignKey v in this)
                {
                    v?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            {
                // Failures while enumerating are handed to the handler, so items already written
                // remain and ToXml returns normally.
                ExceptionHandler.Handle(e, this);
            }

        }

        #endregion Public Methods

        #region Helpers
	
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // A missing reader yields false, sending callers to the live SMO path.
            if (reader == null) return false;

            if (!m_loaded)
            {
                // Marked loaded before reading, so the snapshot is read at most once per instance.
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<Object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<ServerLoader.Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<ServerLoader.SqlPropertyCollection>(reader, this, options, "Properties", () => new ServerLoader.SqlPropertyCollection(this));

                // Items are created empty, without an SMO object, under the collection's Parent
                // and gathered into m_snapCollection.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new ServerLoader.ForeignKey(null, Parent));
            }

            return true;
        }

        #endregion Helpers

    }
}

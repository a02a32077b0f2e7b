/*
 * Presents the columns of a SQL Server foreign key as ServerLoader.ForeignKeyColumn wrappers,
 * taken from a stored XML snapshot or from the live SMO collection. Every accessor first calls
 * InternalLoad. When FromXml has supplied a reader, InternalLoad loads the snapshot into
 * m_snapCollection on the first call, and that list answers all queries. Otherwise queries go to
 * the SMO collection via GetProperty, and found objects are wrapped with the collection's Parent.
 * ToXml writes the same data back, item by item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class ForeignKeyColumnCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.ForeignKeyColumnCollection,
        Microsoft.SqlServer.Management.Smo.ForeignKeyColumn,
        ForeignKeyColumn>,ISqlObjectCollection, ISqlObjectCollection<ServerLoader.ForeignKeyColumn>
    {
        #region Construction

        /// <summary>
        /// Wraps a live SMO column collection. All its entries are exposed, with no system-object
        /// filter.
        /// </summary>
        internal ForeignKeyColumnCollection(Microsoft.SqlServer.Management.Smo.ForeignKeyColumnCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
	    /// Create an empty collection
	    /// </summary>
        public ForeignKeyColumnCollection()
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
        /// Yields snapshot columns when a reader is present. SMO columns follow only when
        /// OriginalCollection is set; otherwise the enumeration ends.
        /// </summary>
        public new IEnumerator<ServerLoader.ForeignKeyColumn> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (ServerLoader.ForeignKeyColumn x in m_snapCollection)
                {
                    yield return x;
                }
            }

            if (OriginalCollection == null) yield break;

            foreach (var destinationObject in OriginalCollection)
            {
                // An entry that is not an SMO ForeignKeyColumn becomes null through the as cast
                // before reaching GetDestinationObject.
                Microsoft.SqlServer.Management.Smo.ForeignKeyColumn foreignKeyColumn = destinationObject as Microsoft.SqlServer.Management.Smo.ForeignKeyColumn;
                yield return GetDestinationObject(foreignKeyColumn);
            }
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return m_snapCollection.Any(X => X.Name == Name);
            }

            // With no snapshot, the lookup is delegated to the SMO collection's Contains through
            // GetProperty.
            return GetProperty(X => X.Contains(Name));
        }

        public new int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection.Count;
                // Counts snapshot items when a reader exists, otherwise asks the SMO collection
                // for its count.
                return GetProperty(x => x.Count);
            }
        }

        public string Name
        {
            get { return "ForeignKeyColumns"; }
        }

        public new bool Refresh()
        {
            return RefreshCollection();
        }
		
        /// <summary>
        /// Snapshot lookup returns the first column whose Name equals the argument exactly. Returns
        /// null if no column matches in the active source.
        /// </summary>
        public new ServerLoader.ForeignKeyColumn this[string Name]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                Microsoft.SqlServer.Management.Smo.ForeignKeyColumn destinationObject = GetProperty(x => x[Name]);
                if (destinationObject != null)
                {
                    // Each access builds a new wrapper, so comparing two lookups by reference
                    // fails even for the same column.
                    return new ServerLoader.ForeignKeyColumn(destinationObject, Parent);
                }

                return null;
            }
        }

        public new ServerLoader.ForeignKeyColumn this[int Index]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Reads straight from the snapshot list, so the index follows the order in
                    // which the snapshot items were loaded.
                    return m_snapCollection[Index];
                }

                Microsoft.SqlServer.Management.Smo.ForeignKeyColumn destinationObject = GetProperty(x => x[Index]);
                if (destinationObject != null)
                {
                    return new ServerLoader.ForeignKeyColumn(destinationObject, Parent);
                }

                return null;
            }
        }

        #endregion ALERT

        /// <summary>
        /// Stores the reader and parent id for a later lazy load; options.ForceLoad makes the load
        /// happen at once.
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
            // Emits the collection element with State and UserData, then the Urn, the property set
            // and each column, passing UniqId as their parent id.
            WriteStartElement(w, parentId);

            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));

            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);

            Properties?.ToXml(w, UniqId, options);

            try
            {
                // Iterating this uses the same snapshot-or-live choice as GetEnumerator.
                foreach (ServerLoader.ForeignKeyColumn v in this)
                {
                    v?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            {
                // An exception from enumeration is passed to the handler instead of propagating,
                // so columns written before it remain in the output.
                ExceptionHandler.Handle(e, this);
            }

        }

        #endregion Public Methods

        #region Helpers
	
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // No reader means no snapshot: false tells the caller to fall back to SMO.
            if (reader == null) return false;

            if (!m_loaded)
            {
                // Flag set first, so the snapshot is read no more than once for this instance.
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<Object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<ServerLoader.Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<ServerLoader.SqlPropertyCollection>(reader, this, options, "Properties", () => new ServerLoader.SqlPropertyCollection(this));

                // Column items start without an SMO object, under the same Parent, and are
                // gathered into m_snapCollection.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new ServerLoader.ForeignKeyColumn(null, Parent));
            }

            return true;
        }

        #endregion Helpers

    }
}

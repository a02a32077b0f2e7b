using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents a collection of SqlObjectBase
    /// instances: Databases
    /// </summary>
    public class DatabaseCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.DatabaseCollection, Microsoft.SqlServer.Management.Smo.Database, Database>, ISqlObjectCollection, ISqlObjectCollection<Database>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<Database>
    {
        //---------------------------
        #region CONSTRUCTION FOLLOWS
        //---------------------------

        internal DatabaseCollection(Microsoft.SqlServer.Management.Smo.DatabaseCollection OriginalCollection, SqlObjectBase Parent) : base (OriginalCollection, Parent) { }

        /// <summary>
        /// Parameterless constructor leaves the original collection unset; items come only from a
        /// snapshot given later through FromXml.
        /// </summary>
        public DatabaseCollection() { }

        #endregion

        //-------------------------
        #region METHODS FOLLOW
        //-------------------------

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>
        /// Enumerates the cached objects, then the objects of the original collection.
        /// </summary>
        public System.Collections.Generic.IEnumerator<SelsaRen.Common.ServerLoader.Database> GetEnumerator()
        {
            // Snapshot databases are yielded first, then live ones, so the same database can
            // appear twice when both sources are set.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (Database Item in m_snapCollection)
                    yield return Item;

            if (OriginalCollection != null)
                foreach (Microsoft.SqlServer.Management.Smo.Database Item in (Microsoft.SqlServer.Management.Smo.ISmoCollection)OriginalCollection)
                    yield return GetDestinationObject(Item);
        }

        /// <summary>
        /// Checks if an object with the given name is in the cache or collection
        /// </summary>
        public bool Contains(string Name)
        {
            // With a reader present, only the snapshot names are searched.
            return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ?
                   m_snapCollection.Any(X => X.Name == Name) :
                   GetProperty(obj => obj.Contains(Name));
        }

        /// <summary>
        /// Count elements
        /// </summary>
        public int Count
        {
            get
            {
                // Count uses the snapshot once a reader exists, whatever the live collection
                // holds.
                return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ?
                       m_snapCollection.Count :
                       GetProperty(obj => obj.Count);
            }
        }

        /// <summary>
        /// Get collection name (always the same)
        /// </summary>
        public string Name
        {
            // Fixed name, independent of the source of the items.
            get { return "Databases"; }
        }

        /// <summary>
        /// Refresh the collection
        /// </summary>
        public bool Refresh()
        {
            // Delegates to the base collection refresh and returns its result.
            return RefreshCollection();
        }

        /// <summary>
        /// Returns object with the specified name from the collection.
        /// </summary>
        /// <param name="Name">Object name.</param>
        public SelsaRen.Common.ServerLoader.Database this[string Name]
        {
            get
            {
                // Snapshot lookup returns the first database with that name, or null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                else
                {
                    // With neither a snapshot nor an original collection, a name lookup returns
                    // null instead of querying.
                    if (OriginalCollection != null)
                    {
                        //Ensure we are getting the selected object from the original collection
                        Microsoft.SqlServer.Management.Smo.Database Result = GetProperty(obj => obj[Name]);
                        // A new wrapper is created on every lookup.
                        if (Result != null) { return new Database(Result, Parent); }
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Returns object at the specified index from the collection.
        /// </summary>
        /// <param name="Index">Object index.</param>
        public SelsaRen.Common.ServerLoader.Database this[int Index]
        {
            get
            {
                // Snapshot indexing throws for an index out of range instead of returning null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                {
                    //Ensure we are getting the selected object from the original collection
                    Microsoft.SqlServer.Management.Smo.Database Result = GetProperty(obj => obj[Index]);
                    return (Result != null ? new Database(Result, Parent) : null);
                }
            }
        }
        #endregion

        #region STREAMING FOLLOWS
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // The reader is stored for lazy loading on the first access.
            m_reader = reader;
            m_parentId = parentId;

            // Loading happens now only when forced; otherwise it is deferred.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            // GetValueSafe keeps a failing property read from breaking the element.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() =>  State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);

            // Children are written under this collection's UniqId.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            //serializes all databases including system
            //so iterate collection and serialize those which are not filtered out
            foreach (Database item in this)
            {
                try
                {
                    var dbName = item?.Name;

                    // Ignored names are matched exactly as IgnoredDatabases.Contains compares
                    // them; skipped databases are left out of the output entirely.
                    if (!options.IgnoredDatabases.Contains(dbName))
                    {
                        item?.ToXml(w, UniqId, options);
                    }
                }
                //probably was dropped meanwhile during streaming
                catch (System.Exception e) { ExceptionHandler.Handle(e, this); }
            }
        }

        //internal loading routine
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // Without a reader the snapshot path is off and callers use the live collection.
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is set first, so the snapshot is read at most once.
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

                // Databases created here have no live SMO object and are filled only from the
                // snapshot.
                XmlSerializationHelper.GetCollectionCached<Database>(reader, this, options, "Item", m_snapCollection, () => new Database(null, Parent));
            }

            // True means the snapshot is the source, whether it was loaded just now or earlier.
            return true;
        }
        #endregion
    }
}

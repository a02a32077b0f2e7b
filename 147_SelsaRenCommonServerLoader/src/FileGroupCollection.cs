using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents a collection of SqlObjectBase
    /// instances: FileGroups
    /// </summary>
    public class FileGroupCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.FileGroupCollection, Microsoft.SqlServer.Management.Smo.FileGroup, FileGroup>, ISqlObjectCollection, ISqlObjectCollection<FileGroup>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<FileGroup>
    {
        //---------------------------
        #region CONSTRUCTION FOLLOWS
        //---------------------------

        internal FileGroupCollection(Microsoft.SqlServer.Management.Smo.FileGroupCollection OriginalCollection, SqlObjectBase Parent) : base (OriginalCollection, Parent) { }

        /// <summary>
        /// Parameterless constructor: items come only from a later snapshot.
        /// </summary>
        public FileGroupCollection() { }

        #endregion

        //-------------------------
        #region METHODS FOLLOW
        //-------------------------

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>
        /// Enumerates the cached objects, then the objects of the original collection.
        /// </summary>
        public System.Collections.Generic.IEnumerator<SelsaRen.Common.ServerLoader.FileGroup> GetEnumerator()
        {
            // Snapshot filegroups are yielded before any live ones.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (FileGroup Item in m_snapCollection)
                    yield return Item;

            // A zero Count, possibly taken from the snapshot, skips live enumeration entirely.
            if (OriginalCollection != null)
            {
                //stop if count is 0 to avoid server errors later on
                if (Count == 0) yield break;

                // Live filegroups are wrapped one by one as they are yielded.
                foreach (Microsoft.SqlServer.Management.Smo.FileGroup Item in (Microsoft.SqlServer.Management.Smo.ISmoCollection)OriginalCollection)
                    yield return GetDestinationObject(Item);
            }
        }

        /// <summary>
        /// Checks if an object with the given name is in the cache or collection
        /// </summary>
        public bool Contains(string Name)
        {
            // With a reader, only snapshot names are checked.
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
                // This value also decides whether GetEnumerator reads the live collection.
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
            // Fixed name for both sources.
            get { return "FileGroups"; }
        }

        /// <summary>
        /// Refresh the collection
        /// </summary>
        public bool Refresh()
        {
            // Delegates to the base refresh.
            return RefreshCollection();
        }

        /// <summary>
        /// Returns object with the specified name from the collection.
        /// </summary>
        /// <param name="Name">Object name.</param>
        public SelsaRen.Common.ServerLoader.FileGroup this[string Name]
        {
            get
            {
                // Snapshot lookup returns the first match or null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                else
                {
                    //Ensure we are getting the selected object from the original collection
                    Microsoft.SqlServer.Management.Smo.FileGroup Result = GetProperty(obj => obj[Name]);
                    // A new wrapper is created on every call.
                    return (Result != null ? new FileGroup(Result, Parent) : null);
                }
            }
        }

        /// <summary>
        /// Returns object at the specified index from the collection.
        /// </summary>
        /// <param name="Index">Object index.</param>
        public SelsaRen.Common.ServerLoader.FileGroup this[int Index]
        {
            get
            {
                // Snapshot indexing throws for an index out of range.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                {
                    //Ensure we are getting the selected object from the original collection
                    Microsoft.SqlServer.Management.Smo.FileGroup Result = GetProperty(obj => obj[Index]);
                    return (Result != null ? new FileGroup(Result, Parent) : null);
                }
            }
        }
        #endregion

        #region STREAMING FOLLOWS
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // The reader is kept for lazy loading.
            m_reader = reader;
            m_parentId = parentId;

            // Loading happens now only when forced.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            // GetValueSafe keeps a failing read from breaking the element.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() =>  State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);

            // Children are written under this collection's UniqId.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            try
            {
                // An exception partway through stops the loop silently after the groups already
                // written.
                foreach (FileGroup item in this)
                {
                    item?.ToXml(w, UniqId, options);
                }
            }
            //probably was dropped meanwhile during streaming
            catch (System.Exception ) { }
        }

        //internal loading routine
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // No reader means the live collection is used.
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

                // Filegroups are built without a live object and filled from the snapshot.
                XmlSerializationHelper.GetCollectionCached<FileGroup>(reader, this, options, "Item", m_snapCollection, () => new FileGroup(null, Parent));
            }

            // True marks the snapshot as the active source.
            return true;
        }
        #endregion
    }
}

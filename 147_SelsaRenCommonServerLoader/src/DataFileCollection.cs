using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents a collection of SqlObjectBase
    /// instances: DataFiles
    /// </summary>
    public class DataFileCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.DataFileCollection, Microsoft.SqlServer.Management.Smo.DataFile, DataFile>, ISqlObjectCollection, ISqlObjectCollection<DataFile>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<DataFile>
    {
        //---------------------------
        #region CONSTRUCTION FOLLOWS
        //---------------------------

        internal DataFileCollection(Microsoft.SqlServer.Management.Smo.DataFileCollection OriginalCollection, SqlObjectBase Parent) : base (OriginalCollection, Parent) { }

        /// <summary>
        /// Parameterless constructor: items come only from a snapshot given later through FromXml.
        /// </summary>
        public DataFileCollection() { }

        #endregion

        //-------------------------
        #region METHODS FOLLOW
        //-------------------------

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>
        /// Enumerates the cached objects, then the objects of the original collection.
        /// </summary>
        public System.Collections.Generic.IEnumerator<SelsaRen.Common.ServerLoader.DataFile> GetEnumerator()
        {
            // Snapshot files are yielded first, then any live ones.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (DataFile Item in m_snapCollection)
                    yield return Item;

            // Count here may itself come from the snapshot when a reader is set, which ends the
            // enumeration before live files are read.
            if (OriginalCollection != null)
            {
                //stop if count is 0 to avoid server errors later on
                if (Count == 0) yield break;

                // Reached only when Count is nonzero; each live file is wrapped as it is yielded.
                foreach (Microsoft.SqlServer.Management.Smo.DataFile Item in (Microsoft.SqlServer.Management.Smo.ISmoCollection)OriginalCollection)
                    yield return GetDestinationObject(Item);
            }
        }

        /// <summary>
        /// Checks if an object with the given name is in the cache or collection
        /// </summary>
        public bool Contains(string Name)
        {
            // A reader present means only the snapshot is searched.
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
                // This value also decides in GetEnumerator whether live files are enumerated.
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
            // Fixed name, the same for both sources.
            get { return "DataFiles"; }
        }

        /// <summary>
        /// Refresh the collection
        /// </summary>
        public bool Refresh()
        {
            // Delegates to the base refresh and returns its result.
            return RefreshCollection();
        }

        /// <summary>
        /// Returns object with the specified name from the collection.
        /// </summary>
        /// <param name="Name">Object name.</param>
        public SelsaRen.Common.ServerLoader.DataFile this[string Name]
        {
            get
            {
                // Snapshot lookup returns the first match or null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                else
                {
                    //Ensure we are getting the selected object from the original collection
                    Microsoft.SqlServer.Management.Smo.DataFile Result = GetProperty(obj => obj[Name]);
                    // Each lookup builds a new wrapper.
                    return (Result != null ? new DataFile(Result, Parent) : null);
                }
            }
        }

        /// <summary>
        /// Returns object at the specified index from the collection.
        /// </summary>
        /// <param name="Index">Object index.</param>
        public SelsaRen.Common.ServerLoader.DataFile this[int Index]
        {
            get
            {
                // Snapshot indexing throws when the index is out of range.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                {
                    //Ensure we are getting the selected object from the original collection
                    Microsoft.SqlServer.Management.Smo.DataFile Result = GetProperty(obj => obj[Index]);
                    return (Result != null ? new DataFile(Result, Parent) : null);
                }
            }
        }
        #endregion

        #region STREAMING FOLLOWS
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // The reader is kept for lazy loading on first access.
            m_reader = reader;
            m_parentId = parentId;

            // Snapshot is read immediately only when forced.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            // GetValueSafe keeps a failing read from aborting the element.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() =>  State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);

            // Children are written under this collection's UniqId.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            try
            {
                // Any exception during enumeration ends the loop silently, leaving only the files
                // written so far.
                foreach (DataFile item in this)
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
            // No reader means there is no snapshot; callers fall back to the live collection.
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is set before reading, so the snapshot is read at most once.
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

                // Files are created without a live object and filled from the snapshot.
                XmlSerializationHelper.GetCollectionCached<DataFile>(reader, this, options, "Item", m_snapCollection, () => new DataFile(null, Parent));
            }

            // Stays true after the first load for as long as a reader exists.
            return true;
        }
        #endregion
    }
}

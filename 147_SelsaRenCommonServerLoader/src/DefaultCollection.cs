using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// A collection containing Default objects.
    /// </summary>
    [ComVisible(false)]
    public class DefaultCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.DefaultCollection, Microsoft.SqlServer.Management.Smo.Default, Default>, ISqlObjectCollection, ISqlObjectCollection<Default>, IEnumerable, IEnumerable<Default>
    {
        /// <summary>
        /// Internal so only wrappers that already hold a live SMO collection can create it with an
        /// original collection and a parent.
        /// </summary>
        internal DefaultCollection(Microsoft.SqlServer.Management.Smo.DefaultCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent) { }

        /// <summary>
        /// Default empty constructor of the DefaultCollection instance.
        /// </summary>
        public DefaultCollection()
        {
        }

        /// <summary>
        /// Gets a item from the collection with the specified name.
        /// </summary>
        /// <param name="Name">Name of the object.</param>
        public new Default this[String Name, String Schema]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(X => X.Name == Name && X.Schema == Schema);

                Microsoft.SqlServer.Management.Smo.Default obj = GetProperty(x => x[Name, Schema]);
                if (obj != null)
                    return new Default(obj, Parent);

                return null;
            }
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Snapshot items are yielded when a reader is set; otherwise live items are yielded, so a
        /// collection that has both a reader and a live collection yields only the snapshot set.
        /// </summary>
        public IEnumerator<Default> GetEnumerator()
        {
            //Return the enumerable collection from the snapped data
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (Default dobj in m_snapCollection)
                    yield return dobj;
                yield break;
            }

            //Return the enumerable collection from the live data if available
            if (OriginalCollection == null)
                yield break;

            if (this.Count == 0)
                yield break;

            foreach (object o in OriginalCollection)
            {
                // A live item that is not a Default becomes null here and is passed on to
                // GetDestinationObject as null.
                Microsoft.SqlServer.Management.Smo.Default obj = o as Microsoft.SqlServer.Management.Smo.Default;
                yield return GetDestinationObject(obj);
            }
        }
        #endregion


        /// <summary>
        /// Checks if the database object in the collection exist
        /// </summary>
        /// <param name="name">The object name to look for</param>
        public new bool Contains(string Name)
        {
            // The snapshot check matches the name only, so the same name in two schemas counts as
            // found.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);

            return GetProperty<bool>(X => X.Contains(Name));
        }

        /// <summary>
        /// The count of the objects in the collection
        /// </summary>
        public new Int32 Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                return GetProperty(x => x.Count);
            }
        }

        /// <summary>
        /// Name of the collection.
        /// </summary>
        public string Name
        {
            get
            {
                return "Defaults";
            }
        }

        /// <summary>
        /// Refresh the collection.
        /// </summary>
        public new bool Refresh()
        {
            return RefreshCollection();
        }

        /// <summary>
        /// Gets a item from the collection with the specified name.
        /// </summary>
        /// <param name="Name">Name of the object.</param>
        public new Default this[String Name]
        {
            get
            {
                // Snapshot lookup ignores schema and returns the first item whose name matches
                // exactly.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x=>x.Name == Name);

                // Each live hit is wrapped in a new Default, so two lookups of the same name
                // return different wrapper instances.
                Microsoft.SqlServer.Management.Smo.Default obj = GetProperty(x => x[Name]);
                if (obj != null)
                    return new Default(obj, Parent);

                return null;
            }
        }

        /// <summary>
        /// Gets a item from the collection with the specified index.
        /// </summary>
        /// <param name="Index">Index of the object.</param>
        public new Default this[Int32 Index]
        {
            get
            {
                // Snapshot indexing throws for an index outside the list instead of returning
                // null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                Microsoft.SqlServer.Management.Smo.Default obj = GetProperty(x => x[Index]);
                if (obj != null)
                    return new Default(obj, Parent);

                return null;
            }
        }

        /// <summary>
        /// Checks if the schema object in the collection exist
        /// </summary>
        /// <param name="name">The object name to look for</param>
        /// <param name="schema">The schema name to look for</param>
        public bool Contains(string Name, string Schema)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name && X.Schema == Schema);

            return GetProperty<bool>(X => X.Contains(Name, Schema));
        }

        /// <summary>
        /// Initialises the state of the collection from an XmlStream.
        /// </summary>
        /// <param name="reader">The XmlReader object that we are reading from.</param>
        /// <param name="parentId">The parentId of the collection in the XmlStream</param>
        public override void FromXml(SnapReader reader, SnapOptions options, Int32 parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            // Without ForceLoad only the reader and parent id are kept, and the snapshot is read
            // on first access.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Serialises the state of the collection to an XmlStream.
        /// </summary>
        /// <param name="w">Xmlwriter object that we are writing to.</param>
        /// <param name="parentId">Id of the current block</param>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            //Write the block tag.
            WriteStartElement(w, parentId);

            #region Handle all the properties that we should load automatically in their native types

            //Set the state of the collection
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));

            //Set the UserData of the collection
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));

            #endregion

            // The collection's own element is closed before the URN, properties and items are
            // written, so those follow it as siblings tied by UniqId.
            WriteEndElement(w);

            #region Handle object and enumerated properties

            //Handle the URN of the object if available
            Urn?.ToXml(w, UniqId, options);

            //Handle the properties of the object if needed.
            Properties?.ToXml(w, UniqId, options);

            #endregion

            #region Handle the collection

            try
            {
                foreach (Default itm in this)
                {
                    //Loop through the objects in the collection expecting them to serialise themselves to the stream
                    itm?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }

            #endregion
        }

        /// <summary>
        /// Snaps all the properties that are available in the collection
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            // The flag is set before reading, so a failed read is not retried and the snapshot
            // stays partly filled.
            if (!m_loaded)
            {
                m_loaded = true;

                #region Snap sub objects

                UniqId = XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "UniqId", false);

                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<Object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this));

                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new Default(null, Parent));

                #endregion
            }

            // True means a reader is set, even when the snapshot holds no items.
            return true;
        }
    }
}

using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// A collection containing ExtendedProperty objects.
    /// </summary>
    [ComVisible(false)]
    public class ExtendedPropertyCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection, Microsoft.SqlServer.Management.Smo.ExtendedProperty, ExtendedProperty>, ISqlObjectCollection, ISqlObjectCollection<ExtendedProperty>, IEnumerable, IEnumerable<ExtendedProperty>
    {
        /// <summary>
        /// Internal so only wrappers that already hold a live SMO collection can create it with an
        /// original collection and a parent.
        /// </summary>
        internal ExtendedPropertyCollection(Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent) { }

        /// <summary>
        /// Default empty constructor of the ExtendedPropertyCollection instance.
        /// </summary>
        public ExtendedPropertyCollection()
        {
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Unlike the other collections, the live items are enumerated without checking Count
        /// first, so an empty snapshot does not hide them.
        /// </summary>
        public IEnumerator<ExtendedProperty> GetEnumerator()
        {
            //Return the enumerable collection from the snapped data
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (ExtendedProperty dobj in m_snapCollection)
                    yield return dobj;

            //Return the enumerable collection from the live data if available
            if (OriginalCollection == null)
                yield break;

            foreach (object o in OriginalCollection)
            {
                // A live item that is not an ExtendedProperty becomes null here and is passed on
                // to GetDestinationObject as null.
                Microsoft.SqlServer.Management.Smo.ExtendedProperty obj = o as Microsoft.SqlServer.Management.Smo.ExtendedProperty;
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
            // Once a reader is set, lookups go only to the snapshot and never fall back to the
            // live collection.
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
                return "ExtendedProperties";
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
        public new ExtendedProperty this[String Name]
        {
            get
            {
                // Snapshot lookup compares names exactly and case-sensitively, and returns null
                // when nothing matches.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x=>x.Name == Name);

                Microsoft.SqlServer.Management.Smo.ExtendedProperty obj = GetProperty(x => x[Name]);
                if (obj != null)
                    return new ExtendedProperty(obj, Parent);

                return null;
            }
        }

        /// <summary>
        /// Gets a item from the collection with the specified index.
        /// </summary>
        /// <param name="Index">Index of the object.</param>
        public new ExtendedProperty this[Int32 Index]
        {
            get
            {
                // Snapshot indexing throws for an index outside the list instead of returning
                // null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                Microsoft.SqlServer.Management.Smo.ExtendedProperty obj = GetProperty(x => x[Index]);
                if (obj != null)
                    return new ExtendedProperty(obj, Parent);

                return null;
            }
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
            // When extended properties are excluded by the options, nothing is written, not even
            // the collection element.
            if (options.IgnoreObjectType[SnapObjectType.EXTENDEDPROPERTY])
                return;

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
                foreach (ExtendedProperty itm in this)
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

                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new ExtendedProperty(null, Parent));

                #endregion
            }

            // True means a reader is set, even when the snapshot holds no items.
            return true;
        }
    }
}

/*
 * Exposes a parent's backup devices through one set of members, fed either by a snapshot read back
 * from XML or by a live SMO collection. Every accessor calls InternalLoad with the lazy-load
 * template first. Once FromXml has stored a SnapReader, the snapshot is read a single time into
 * m_snapCollection and used for answers. Without a reader, the accessor turns to the SMO
 * collection, and here the live count comes from base.Count and live indexer results go through
 * GetDestinationObject. ToXml writes the collection element and then its Urn, Properties and every
 * device, each linked back through UniqId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    public class BackupDeviceCollection : SqlObjectsCollection< Microsoft.SqlServer.Management.Smo.BackupDeviceCollection,Microsoft.SqlServer.Management.Smo.BackupDevice,BackupDevice >, ISqlObjectCollection, ISqlObjectCollection<BackupDevice>, System.Collections.Generic.IEnumerable<BackupDevice>
	{
        #region .ctor

        internal BackupDeviceCollection(Microsoft.SqlServer.Management.Smo.BackupDeviceCollection OriginalCollection, SqlObjectBase Parent) : 
        base(OriginalCollection, Parent)
		  {
		  }

		// For serialization
		public BackupDeviceCollection()
		{
		}

        #endregion // .ctor

        #region IEnumerable

	    /// <summary>
	    /// Shares the typed iterator with the non-generic interface so the source choice lives in
	    /// one place.
	    /// </summary>
	    IEnumerator IEnumerable.GetEnumerator()
	    {
	        return this.GetEnumerator();
	    }

        /// <summary>
        /// Being an iterator, this loads or queries nothing until the caller first advances it.
        /// </summary>
        public new IEnumerator<BackupDevice> GetEnumerator()
        {
            // When a reader is stored, InternalLoad returns true and the snapshot devices come out
            // first.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (var Item in m_snapCollection)
                {
                    yield return Item;
                }
            }

            // No live SMO collection means nothing further to enumerate.
            if (OriginalCollection == null)
            {
                yield break;
            }

            // Skip if collection is empty
            if (Count == 0) yield break;

            // Walks the SMO collection through the ISmoCollection cast, and GetDestinationObject
            // turns each SMO device into its wrapper.
            foreach (Microsoft.SqlServer.Management.Smo.BackupDevice Item in (Microsoft.SqlServer.Management.Smo.ISmoCollection)OriginalCollection)
            {
                yield return GetDestinationObject(Item);
            }
        }

        #endregion // IEnumerable

        #region misc method

        public bool Contains(System.String Name)
		{
            // load snap collection
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // The snapshot match uses string ==, so it is exact and case-sensitive.
                return this.m_snapCollection.Any(X => X.Name == Name);
            }

            // Get original
            return GetProperty(X => X.Contains(Name));
		}
        #endregion // misc method

        #region Properties

        /// <summary>
        ///  Gets the number of items in the collection. 
        /// </summary>
        public new int Count
		{
			get
			{
                // A loaded snapshot answers with its item count; otherwise the count is taken from
                // base.Count rather than from GetProperty.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Count;                    
                }
                
                return base.Count;
			}
		}

        public string Name
        {
            get
            {
                return "BackupDevices";
            }
        }

        #endregion // Properties

        #region Methods

        public new bool Refresh()
        {
            // Passes on the result of the base class's RefreshCollection.
            return RefreshCollection();
        }
        #endregion // Methods

        #region Indexers
        
        public new BackupDevice this[string Name]
		{
			get
			{
                // load snap collection
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Null comes back when no snapshot device has that name.
                    return this.m_snapCollection.FirstOrDefault(x=> x.Name == Name);
                }

				// Get original
                var OriginalVal = GetProperty(X => X[Name]);
                // Here the live SMO device is mapped through GetDestinationObject instead of a
                // direct constructor call; a missing device gives null.
                if (OriginalVal != null)
                    return GetDestinationObject(OriginalVal);
                
                return null;
			}
		}		

        public new BackupDevice this[int Index]
        {
            get
			{
                // load snap collection
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Indexing outside 0 to snapshot count minus one throws
                    // ArgumentOutOfRangeException.
                    return this.m_snapCollection[Index];
                }

                // Get original
                var OriginalVal = GetProperty(X => X[Index]);
                if (OriginalVal != null)
                    return GetDestinationObject(OriginalVal);

                return null;
            }
        }
        #endregion // Indexers

        #region Xml serialization

        /// <summary>
        /// Keeps the reader and parent id for later; reading starts on first access unless
        /// options.ForceLoad forces it now.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
            	InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Serializes object to XML
        /// </summary>
        /// <param name="w">XML writer</param>
        /// <param name="options">Serialization options</param>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// The element closes right after its attributes, so Urn, Properties and the devices
			// are written as siblings and are given UniqId as their parent id.
			WriteStartElement(w, parentId);



            // attributes
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));


			WriteEndElement(w);

			Urn?.ToXml(w, UniqId, options);

            Properties?.ToXml(w, UniqId, options);


            try
            {
                // This enumeration may hit the snapshot or the server; on an exception the loop
                // stops, ExceptionHandler receives it, and output already written is kept.
                foreach (SelsaRen.Common.ServerLoader. BackupDevice Item in this)
                {
                    Item?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            { ExceptionHandler.Handle(e, this); }
        }


        /// <summary>
        /// Deserializes the object from XML
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // Returning false without a reader sends every caller to the live collection.
            if (reader == null)
                return false;

            // On the first call it reads UniqId, State, UserData, Urn, Properties and every "Item"
            // element, building each as a BackupDevice with no SMO object and this collection's
            // Parent.
            if (!m_loaded)
            {
                // Because the flag is raised before reading, no later call reads the snapshot
                // again.
                m_loaded = true;

                // public properties
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

				// Urn has no factory; Properties has one that makes a SqlPropertyCollection tied
				// to this collection.
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this));

                


                // collections
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new BackupDevice(null, Parent));
            }

            // Returns true for any stored reader, whichever call did the loading.
            return true;
        }


        #endregion //Xml serialization

    }
}

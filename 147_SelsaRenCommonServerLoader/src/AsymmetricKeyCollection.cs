/*
 * Gives access to a parent's asymmetric keys with the same members whether the data comes from a
 * snapshot read back from XML or from a live SMO collection. Each accessor starts by calling
 * InternalLoad with the lazy-load template. If FromXml has stored a SnapReader, the snapshot is
 * read once into m_snapCollection and the answer comes from that list. If no reader is stored, the
 * accessor falls back to the SMO collection through GetProperty or enumeration. ToXml emits the
 * collection element, then its Urn, its Properties and every key as following elements that point
 * back to it through UniqId.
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
    public class AsymmetricKeyCollection : SqlObjectsCollection< Microsoft.SqlServer.Management.Smo.AsymmetricKeyCollection,Microsoft.SqlServer.Management.Smo.AsymmetricKey,AsymmetricKey >, ISqlObjectCollection, ISqlObjectCollection<AsymmetricKey>, System.Collections.Generic.IEnumerable<AsymmetricKey>
	{
        #region .ctor

        internal AsymmetricKeyCollection(Microsoft.SqlServer.Management.Smo.AsymmetricKeyCollection OriginalCollection, SqlObjectBase Parent) : 
        base(OriginalCollection, Parent)
		  {
		  }

		// For serialization
		public AsymmetricKeyCollection()
		{
		}

        #endregion // .ctor

        #region IEnumerable

	    /// <summary>
	    /// Routes the non-generic enumerator to the typed one, so both use the same source
	    /// selection.
	    /// </summary>
	    IEnumerator IEnumerable.GetEnumerator()
	    {
	        return this.GetEnumerator();
	    }

        /// <summary>
        /// Runs as an iterator, so loading and querying wait until enumeration actually starts.
        /// </summary>
        public new IEnumerator<AsymmetricKey> GetEnumerator()
        {
            // A stored reader makes InternalLoad return true, and the snapshot keys are yielded
            // first.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (var Item in m_snapCollection)
                {
                    yield return Item;
                }
            }

            // Enumeration stops here when there is no live SMO collection.
            if (OriginalCollection == null)
            {
                yield break;
            }

            // Skip if collection is empty
            if (Count == 0) yield break;

            // Iterates the SMO collection via the ISmoCollection cast and passes every SMO key
            // through GetDestinationObject, so callers see wrapper objects.
            foreach (Microsoft.SqlServer.Management.Smo.AsymmetricKey Item in (Microsoft.SqlServer.Management.Smo.ISmoCollection)OriginalCollection)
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
                // Names are compared with string ==, which is exact and case-sensitive.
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
                // Count is taken from the snapshot list when one was read, otherwise from the live
                // SMO collection.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Count;                    
                }


				return GetProperty(X => X.Count);
			}
		}

        public string Name
        {
            get
            {
                return "AsymmetricKeys";
            }
        }

        #endregion // Properties

        #region Methods

        public new bool Refresh()
        {
            // Returns whatever the base class's RefreshCollection reports.
            return RefreshCollection();
        }
        #endregion // Methods

        #region Indexers
        
        public new AsymmetricKey this[string Name]
		{
			get
			{
                // load snap collection
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Returns null when no snapshot key carries that name.
                    return this.m_snapCollection.FirstOrDefault(x=> x.Name == Name);
                }

				// Get original
				var OriginalVal = GetProperty(X => X[Name]);
                // Every live read builds a new AsymmetricKey around the SMO key, so repeated reads
                // give distinct instances; an absent key yields null.
                if (OriginalVal != null)
				    return new AsymmetricKey(OriginalVal, Parent);

                return null;
			}
		}		

        public new AsymmetricKey this[int Index]
        {
            get
			{
                // load snap collection
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // An Index below zero or at or past the snapshot count makes the list throw
                    // ArgumentOutOfRangeException.
                    return this.m_snapCollection[Index];
                }

                // Get original
                var OriginalVal = GetProperty(X => X[Index]);
                if (OriginalVal != null)
                    return new AsymmetricKey(OriginalVal, Parent);

                return null;
            }
        }
        #endregion // Indexers

        #region Xml serialization

        /// <summary>
        /// Stores the reader and parent id only; the snapshot is read on first use, or immediately
        /// when options.ForceLoad is set.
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
			// Closing the element straight after its attributes makes Urn, Properties and the keys
			// siblings of it, each receiving UniqId as its parent id.
			WriteStartElement(w, parentId);



            // attributes
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));


			WriteEndElement(w);

			Urn?.ToXml(w, UniqId, options);

            Properties?.ToXml(w, UniqId, options);


            try
            {
                // The loop may read the snapshot or query the server; if an exception is thrown,
                // the remaining keys are skipped, the exception goes to ExceptionHandler, and XML
                // already written stays.
                foreach (SelsaRen.Common.ServerLoader. AsymmetricKey Item in this)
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
            // A false result means there is no snapshot, and callers use the live collection.
            if (reader == null)
                return false;

            // The first call reads UniqId, State, UserData, Urn, Properties and each "Item"
            // element; every key is created as an AsymmetricKey with no SMO object and this
            // collection's Parent.
            if (!m_loaded)
            {
                // Setting the flag before reading means later calls go straight to returning true
                // and never read again.
                m_loaded = true;

                // public properties
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

				// Urn is read without a factory; Properties uses one that creates a
				// SqlPropertyCollection bound to this collection.
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this));

                


                // collections
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new AsymmetricKey(null, Parent));
            }

            // Any stored reader yields true, whether the loading happened now or earlier.
            return true;
        }


        #endregion //Xml serialization

    }
}

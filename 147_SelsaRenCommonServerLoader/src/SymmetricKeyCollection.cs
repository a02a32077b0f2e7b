/*
 * Wraps the SMO symmetric key collection so it can be read either live from a server or from a
 * saved snapshot. FromXml only records a reader and a parent id. The first member that calls
 * InternalLoad with a reader reads the collection's own values and its keys into m_snapCollection
 * once, and from then on Contains, Count, both indexers and enumeration answer from that list.
 * Without a reader, InternalLoad returns false and the same members query the wrapped SMO
 * collection through GetProperty, wrapping each SMO key in a new SymmetricKey. ToXml writes the
 * collection header, its Urn and Properties, then every key, all nested under UniqId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.Management.Smo;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class SymmetricKeyCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.SymmetricKeyCollection, Microsoft.SqlServer.Management.Smo.SymmetricKey, SymmetricKey>, ISqlObjectCollection, ISqlObjectCollection<SymmetricKey>, IEnumerable<SymmetricKey>
    {
        #region Constructors
        /// <summary>
        /// Wraps a live SMO collection; Parent is handed on to every SymmetricKey created from it.
        /// </summary>
        internal
        SymmetricKeyCollection(Microsoft.SqlServer.Management.Smo.SymmetricKeyCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        { }

        public
        SymmetricKeyCollection() : base()
        { }
        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

		public IEnumerator<SymmetricKey> GetEnumerator()
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				foreach (SymmetricKey key in m_snapCollection)
				{
					yield return key;
				}
			}

	        if (OriginalCollection == null)
	            yield break;

			// Count goes through the same snapshot-or-live choice, and when it is zero the SMO
			// collection is not walked at all.
			if (Count == 0)
				yield break;

			foreach (object smoKey in OriginalCollection)
			{
			    // The as cast gives null for an item that is not an SMO symmetric key, and that
			    // null is passed on to GetDestinationObject.
			    yield return GetDestinationObject(smoKey as Microsoft.SqlServer.Management.Smo.SymmetricKey);
			}
		}

        #endregion

		#region Public properties
		public bool
		Contains(string Name)
		{
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
                // Matching uses string equality, so it is case-sensitive: with keys "KeyA" and
                // "KeyB" loaded, Contains("keya") returns false.
                return m_snapCollection.Any(X => X.Name == Name);
			}
			else
			{
				 return GetProperty<bool>(X => X.Contains(Name));
			}
		}

        public int Count
        {
            get
            {
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return m_snapCollection.Count;
				}
				else
				{
					return GetProperty<int>(x => x.Count);

				}
            }
        }


        public string Name { get { return "SymmetricKeys"; } }

        public bool Refresh()
        {
            return RefreshCollection();
        }
        public SymmetricKey this[string Name]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return m_snapCollection.FirstOrDefault(x => x.Name == Name);
				}
				else
				{
					// Each call builds a new SymmetricKey wrapper, so two lookups of the same name
					// return different objects; a name the SMO collection lacks gives null.
					Microsoft.SqlServer.Management.Smo.SymmetricKey obj = GetProperty<Microsoft.SqlServer.Management.Smo.SymmetricKey>(x => x[Name]);

					if (obj != null)
					{
						return new SymmetricKey(obj, Parent);
					}

					return null;
				}
			}
		}

		public SymmetricKey this[int Index]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// There is no range check here, so an index outside 0 to Count-1 is left to
					// the snapshot list's own indexer.
					return m_snapCollection[Index];
				}
				else
				{
					Microsoft.SqlServer.Management.Smo.SymmetricKey obj = GetProperty<Microsoft.SqlServer.Management.Smo.SymmetricKey>(x => x[Index]);

					if (obj != null)
					{
						return new SymmetricKey(obj, Parent);
					}

					return null;
				}

			}

		}
		#endregion

		#region Xml Support

		/// <summary>
		/// The reader and parentId are only stored; the snapshot is read on first access with the
		/// lazy-load template, unless options.ForceLoad asks for it now with the given options.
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
			WriteStartElement(w, parentId);

			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));
			WriteEndElement(w);

			// Urn, Properties and the keys take UniqId, not parentId, as their parent id, which
			// ties them to the element just written.
			Urn?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);

			try{
				// Enumerating this runs the snapshot-or-live path, so a failed read stops the key
				// loop and is handed to ExceptionHandler.Handle rather than leaving ToXml.
				foreach (SymmetricKey val in this)
				{
					val?.ToXml(w, UniqId, options);
				}
			}catch(Exception e){ ExceptionHandler.Handle(e, this); }
		}

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{

			if (reader == null)
			{
				return false;
			}

			if (!m_loaded)
			{
				// The flag is set before any read, so a call that reenters InternalLoad while the
				// values below are being read returns true instead of starting a second read.
				m_loaded = true;

                //!!! UniqueID MUST BE FIRST !!!!!

				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader,this,options,"Properties", () => new SqlPropertyCollection(this, null));

				// Item entries go into m_snapCollection; the factory supplies a SymmetricKey with
				// no SMO object and this collection's Parent.
				XmlSerializationHelper.GetCollectionCached<SymmetricKey>(reader, this, options, "Item", m_snapCollection, () => new SymmetricKey(null, Parent));
			}

			// Returns true whenever a reader exists, on this and every later call, which is what
			// switches all members over to the snapshot.
			return true;
		}

		#endregion
    }

}

/*
 * Gives database users a single collection interface whose contents come either from a live SMO
 * user collection or from a snapshot read through a SnapReader. FromXml stores the reader and
 * parent id, and the snapshot is loaded into m_snapCollection the first time Contains, Count, an
 * indexer or enumeration calls InternalLoad. Each of those members checks InternalLoad first and,
 * when no reader is attached, falls back to the SMO collection via GetProperty, wrapping results
 * in new User objects. ToXml writes the collection's own attributes, Urn and Properties, then each
 * user under UniqId.
 */
using System;
using Microsoft.SqlServer.Management.Smo;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class UserCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.UserCollection, Microsoft.SqlServer.Management.Smo.User, User>, ISqlObjectCollection, ISqlObjectCollection<User>, IEnumerable<User>
    {
        #region Constructors
        /// <summary>
        /// Parent is kept so that each User wrapper created by the indexers and the snapshot
        /// factory points back to the same owner.
        /// </summary>
        internal
        UserCollection(Microsoft.SqlServer.Management.Smo.UserCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {}

        public
        UserCollection() : base()
        { }
        #endregion
        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

		public IEnumerator<User> GetEnumerator()
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// Once a reader is attached, users come from m_snapCollection, which InternalLoad
				// has filled.
				foreach (User item in m_snapCollection)
				{
					yield return item;
				}
			}

	        if (OriginalCollection == null)
	            yield break;

			// An empty collection ends the enumeration before OriginalCollection is iterated.
			if (Count == 0)
				yield break;

			foreach (object smoItem in OriginalCollection)
			{
			    yield return GetDestinationObject(smoItem as Microsoft.SqlServer.Management.Smo.User);
			}
		}

        #endregion

		#region Public properties
		public bool
		Contains(string Name)
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
			    // Only the snapshot's Name values are compared, with exact case-sensitive
			    // equality.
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
				// With a reader, for example one whose snapshot holds three users, this returns 3
				// without touching SMO.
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

        public string Name { get { return "Users"; } }

        public bool Refresh()
        {
            return RefreshCollection();
        }


		public User this[string Name]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return m_snapCollection.FirstOrDefault(x => x.Name == Name);
				}
				else
				{
					// Without a reader the lookup goes to SMO, and a user that is found is wrapped
					// in a fresh User each time; a missing user gives null.
					Microsoft.SqlServer.Management.Smo.User obj = GetProperty<Microsoft.SqlServer.Management.Smo.User>(X => X[Name]);
					if (obj != null)
					{
						return new User(obj, Parent);
					}

					return null;
				}
			}
		}

		public User this[int Index]
		{
			get
			{

				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// Positions follow the order in which InternalLoad added items to
					// m_snapCollection.
					return m_snapCollection[Index];
				}
				else
				{
					Microsoft.SqlServer.Management.Smo.User obj = GetProperty<Microsoft.SqlServer.Management.Smo.User>(X => X[Index]);

					if (obj != null)
					{
						return new User(obj, Parent);
					}

					return null;
				}

			}

		}
		#endregion

		#region Xml Support

		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{

			m_reader = reader;
            m_parentId = parentId;
			// Without ForceLoad nothing is read here; later reads use
			// SnapOptions.OptionsTemplateLazyLoad, not these options.
			if (options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}

		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// The collection element itself is nested under parentId, while everything written
			// after it uses this collection's UniqId.
			WriteStartElement(w, parentId);

			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));
			WriteEndElement(w);

			Urn?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);

			// Any exception from enumerating or writing users goes to ExceptionHandler.Handle, so
			// users already written stay in the output.
			try{
				foreach (User val in this)
				{
					// Null entries, such as those from an SMO item that failed the cast during
					// enumeration, are skipped.
					val?.ToXml(w, UniqId, options);
				}
			}catch(Exception e){ ExceptionHandler.Handle(e, this); }
		}

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{

			// No reader means this collection is live, and every caller takes its SMO branch.
			if (reader == null)
			{
				return false;
			}

			if (!m_loaded)
			{
				// Setting the flag first makes the load one-time: the reads below run once per
				// collection, however many members call InternalLoad.
				m_loaded = true;

                //!!! UniqueID MUST BE FIRST !!!!!

				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);

				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader,this,options,"Properties", () => new SqlPropertyCollection(this, null));

				// Users read from Item entries are built with no SMO object and share this
				// collection's Parent.
				XmlSerializationHelper.GetCollectionCached<User>(reader, this, options, "Item", m_snapCollection, () => new User(null, Parent));
			}

			return true;
		}

		#endregion
    }

}

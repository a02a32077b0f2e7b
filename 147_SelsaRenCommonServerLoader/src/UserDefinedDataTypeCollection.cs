/*
 * Exposes user-defined data types through a collection that reads either from a live SMO
 * collection or from a snapshot stored in XML. A SnapReader passed to FromXml is held until
 * InternalLoad first runs, which reads the collection's values and its types into m_snapCollection
 * a single time. From then on every member, including the name-and-schema lookup and the
 * two-argument Contains, answers from that list. With no reader, each member queries the SMO
 * collection via GetProperty and wraps any SMO type it finds in a new UserDefinedDataType. ToXml
 * writes the collection header, Urn, Properties and then each type, nested under UniqId.
 */
using System;
using Microsoft.SqlServer.Management.Smo;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Types can be looked up by name alone or by name plus schema.
    /// </summary>
    public class UserDefinedDataTypeCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.UserDefinedDataTypeCollection, Microsoft.SqlServer.Management.Smo.UserDefinedDataType, UserDefinedDataType>
        , ISqlObjectCollection, ISqlObjectCollection<UserDefinedDataType>, IEnumerable<UserDefinedDataType>
    {
        #region Constructors
        /// <summary>
        /// Parent is stored so that every UserDefinedDataType wrapper made by lookups or by the
        /// snapshot factory shares the same owner.
        /// </summary>
        internal
        UserDefinedDataTypeCollection(Microsoft.SqlServer.Management.Smo.UserDefinedDataTypeCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {}

        /// <summary>
        /// Passes no SMO collection to the base.
        /// </summary>
        public
        UserDefinedDataTypeCollection() : base()
        { }
        #endregion

		#region Public properties
		/// <summary>
		/// Both Name and Schema must match: with "Money" in schemas dbo and sales, this["Money",
		/// "sales"] returns only the sales type.
		/// </summary>
		public UserDefinedDataType this[string Name, string Schema]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return m_snapCollection.FirstOrDefault(x => x.Name == Name && x.Schema == Schema);
				// This line runs only when no reader is attached; it asks SMO for the type in that
				// schema.
				Microsoft.SqlServer.Management.Smo.UserDefinedDataType obj = GetProperty<Microsoft.SqlServer.Management.Smo.UserDefinedDataType>(X => X[Name, Schema]);
				if (obj != null)
				{
					// A new wrapper is built on every successful lookup, and a type SMO cannot
					// find gives null.
					return new UserDefinedDataType(obj, Parent);
				}

				return null;
			}
		}
		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

		public IEnumerator<UserDefinedDataType> GetEnumerator()
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				foreach (UserDefinedDataType item in m_snapCollection)
				{
					yield return item;
				}
				// Stopping here means a snapshot-backed collection yields only its snapshot items.
				yield break;
			}

	        if (OriginalCollection == null)
	            yield break;

			// Count takes the SMO branch here, and a zero count ends enumeration before
			// OriginalCollection is walked.
			if (Count == 0)
				yield break;

			foreach (object smoItem in OriginalCollection)
			{
			    // The as cast hands GetDestinationObject null for any item that is not an SMO
			    // user-defined data type.
			    yield return GetDestinationObject(smoItem as Microsoft.SqlServer.Management.Smo.UserDefinedDataType);
			}
		}

        #endregion

		#region Public properties
		public bool
		Contains(string Name)
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
			    // This overload ignores schema, so it is true if any schema holds a type with that
			    // name.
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
					// The SMO collection supplies the count whenever no snapshot reader is
					// attached.
					return GetProperty<int>(x => x.Count);

				}
            }
        }

        public string Name { get { return "UserDefinedDataTyps"; } }

        public bool Refresh()
        {
            return RefreshCollection();
        }

		public UserDefinedDataType this[string Name]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// Schema is ignored: with the same name in two schemas, the first one in the
					// snapshot list is returned.
					return m_snapCollection.FirstOrDefault(x => x.Name == Name);
				}
				else
				{
					Microsoft.SqlServer.Management.Smo.UserDefinedDataType obj = GetProperty<Microsoft.SqlServer.Management.Smo.UserDefinedDataType>(x => x[Name]);
					if (obj != null)
					{
						return new UserDefinedDataType(obj, Parent);
					}

					return null;
				}
			}
		}

		public UserDefinedDataType this[int Index]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// Items keep the order in which they were read into m_snapCollection.
					return m_snapCollection[Index];
				}
				else
				{
					Microsoft.SqlServer.Management.Smo.UserDefinedDataType obj = GetProperty<Microsoft.SqlServer.Management.Smo.UserDefinedDataType>(x => x[Index]);
					if (obj != null)
					{
						return new UserDefinedDataType(obj, Parent);
					}

					return null;
				}
			}

		}

		public bool Contains(string Name, string Schema)
		{
			// Name and Schema both have to match exactly in the snapshot; otherwise SMO answers
			// for the same pair.
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				return m_snapCollection.Any(X => X.Name == Name && X.Schema == Schema);
			return GetProperty<bool>(X => X.Contains(Name, Schema));
		}
		#endregion

		#region Xml Support

		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{

			m_reader = reader;
            m_parentId = parentId;
			// Only ForceLoad reads now, using these options; otherwise reading waits until the
			// first member access, which uses the lazy-load template.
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

			// Urn and Properties are written with UniqId, so they nest under the element written
			// just above.
			Urn?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);

			// A failure while enumerating or writing types goes to ExceptionHandler.Handle,
			// leaving the types already written in place.
			try{
				foreach (UserDefinedDataType val in this)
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
				// Raising the flag before the reads below makes loading one-time and stops a
				// reentrant call from reading again.
				m_loaded = true;

                //!!! UniqueID MUST BE FIRST !!!!!

				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader,this,options,"Properties", () => new SqlPropertyCollection(this, null));

				// Each Item entry yields a UserDefinedDataType built with no SMO object and this
				// collection's Parent.
				XmlSerializationHelper.GetCollectionCached<UserDefinedDataType>(reader, this, options, "Item", m_snapCollection, () => new UserDefinedDataType(null, Parent));
			}

			// Any call with a reader gets true, on first load or after, and so takes the snapshot
			// branch.
			return true;
		}

		#endregion
    }

}

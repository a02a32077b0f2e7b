/*
 * Presents the parameters of a user-defined aggregate through one collection type that works both
 * on a live SMO collection and on a snapshot loaded from XML. A SnapReader given to FromXml is
 * kept until a member calls InternalLoad, which then fills m_snapCollection once from the reader.
 * While a reader is attached, every lookup, count and enumeration uses that list; otherwise each
 * one goes to the SMO collection and wraps its results in new UserDefinedAggregateParameter
 * objects. ToXml writes the collection's header, Urn and Properties, then serialises each
 * parameter with UniqId as its parent.
 */
using System;
using Microsoft.SqlServer.Management.Smo;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class UserDefinedAggregateParameterCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.UserDefinedAggregateParameterCollection, Microsoft.SqlServer.Management.Smo.UserDefinedAggregateParameter, UserDefinedAggregateParameter>, ISqlObjectCollection, ISqlObjectCollection<UserDefinedAggregateParameter>, IEnumerable<UserDefinedAggregateParameter>
    {
        #region Constructors
        /// <summary>
        /// Used when building the wrapper from a live server object; Parent becomes the owner of
        /// each parameter wrapper created from it.
        /// </summary>
        internal
        UserDefinedAggregateParameterCollection(Microsoft.SqlServer.Management.Smo.UserDefinedAggregateParameterCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {}

        /// <summary>
        /// Passes no SMO collection to the base.
        /// </summary>
        public
        UserDefinedAggregateParameterCollection() : base()
        { }
        #endregion
        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

		public IEnumerator<UserDefinedAggregateParameter> GetEnumerator()
		{
			// InternalLoad gives true once a reader is attached, and the snapshot is then the sole
			// source of parameters.
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				foreach (UserDefinedAggregateParameter item in m_snapCollection)
				{
					yield return item;
				}
				// Ending here keeps a snapshot-backed collection from also yielding items of
				// OriginalCollection.
				yield break;
			}

	        // Without a reader or an SMO collection there is nothing to enumerate, so the sequence
	        // is empty.
	        if (OriginalCollection == null)
	            yield break;


			// No Count check precedes this loop; an empty SMO collection simply yields nothing.
			foreach (object smoItem in OriginalCollection)
			{
			    // Items that are not SMO aggregate parameters reach GetDestinationObject as null
			    // because of the as cast.
			    yield return GetDestinationObject(smoItem as Microsoft.SqlServer.Management.Smo.UserDefinedAggregateParameter);
			}
		}

        #endregion

		#region Public properties
		public bool
		Contains(string Name)
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
			    // Parameters are matched by exact, case-sensitive Name equality.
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
					// The live count is read through GetProperty from the SMO collection rather
					// than by enumerating.
					return GetProperty<int>(x => x.Count);

				}
            }
        }

        public string Name { get { return "UserDefinedAggregateParameters"; } }

        public bool Refresh()
        {
            return RefreshCollection();
        }

		public UserDefinedAggregateParameter this[string Name]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// FirstOrDefault returns the first parameter with that name and null when none
					// matches.
					return m_snapCollection.FirstOrDefault(x => x.Name == Name);
				}
				else
				{
					// A parameter found in SMO is wrapped in a new UserDefinedAggregateParameter
					// on every call.
					Microsoft.SqlServer.Management.Smo.UserDefinedAggregateParameter obj = GetProperty<Microsoft.SqlServer.Management.Smo.UserDefinedAggregateParameter>(x => x[Name]);
					if (obj != null)
					{
						return new UserDefinedAggregateParameter(obj, Parent);
					}

					return null;
				}
			}
		}

		public UserDefinedAggregateParameter this[int Index]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// Index order is the order the snapshot list was filled; an out-of-range index
					// is not caught here.
					return m_snapCollection[Index];
				}
				else
				{
					Microsoft.SqlServer.Management.Smo.UserDefinedAggregateParameter obj = GetProperty<Microsoft.SqlServer.Management.Smo.UserDefinedAggregateParameter>(x => x[Index]);
					if (obj != null)
					{
						return new UserDefinedAggregateParameter(obj, Parent);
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
			// ForceLoad reads the snapshot immediately with these options; otherwise the first
			// member access reads it with the lazy-load template.
			if (options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}

		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			WriteStartElement(w, parentId);

			// State and UserData go through GetValueSafe before being written as attributes.
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));
			WriteEndElement(w);

			// These calls take UniqId rather than parentId, so the Urn and Properties attach to
			// this collection's element.
			Urn?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);

			try{
				// This loop uses the enumerator above, so a snapshot-backed collection writes only
				// its snapshot parameters.
				foreach (UserDefinedAggregateParameter val in this)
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
				// The flag goes up before any read, so a reentrant InternalLoad call returns true
				// at once rather than reading the same values twice.
				m_loaded = true;

                //!!! UniqueID MUST BE FIRST !!!!!

				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader,this,options,"Properties", () => new SqlPropertyCollection(this, null));

				// Parameter entries are read under the name Item, each created with no SMO object
				// and this collection's Parent.
				XmlSerializationHelper.GetCollectionCached<UserDefinedAggregateParameter>(reader, this, options, "Item", m_snapCollection, () => new UserDefinedAggregateParameter(null, Parent));
			}

			// A reader was supplied, so the caller should use m_snapCollection whether it was just
			// filled or filled earlier.
			return true;
		}

		#endregion
    }

}

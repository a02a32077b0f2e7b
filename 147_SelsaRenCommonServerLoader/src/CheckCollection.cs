/*
 * Lists the check constraints of a SQL Server object, taken either from a live SMO CheckCollection
 * or from an XML snapshot. FromXml stores a reader, and the first access loads the snapshot into
 * m_snapCollection through InternalLoad. From then on, Count, Contains, the indexers and
 * enumeration read that list. Without a reader, the same members query the wrapped SMO collection.
 * ToXml serializes the collection header followed by each enumerated check.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
	public class CheckCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.CheckCollection, Microsoft.SqlServer.Management.Smo.Check, Check>, ISqlObjectCollection, ISqlObjectCollection<Check>, IEnumerable, IEnumerable<Check>
	{
		internal CheckCollection(Microsoft.SqlServer.Management.Smo.CheckCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
		{
		}

		public CheckCollection()
		{
		}

		#region IEnumerator<Check> 

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Yields snapshot checks when InternalLoad succeeds, then wraps each SMO check via
		/// GetDestinationObject when OriginalCollection is set.
		/// </summary>
		public new IEnumerator<Check> GetEnumerator()
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				foreach (var c in m_snapCollection)
				{
					yield return c;
				}
			}

			if (!(OriginalCollection is null))
			{
                foreach (var item in OriginalCollection)
                {
					var c = item as Microsoft.SqlServer.Management.Smo.Check;
					yield return GetDestinationObject(c);
				}
			}
		}

		#endregion

		public bool Contains(string Name)
		{
			// InternalLoad returns true only when a reader exists, so true here means the answer
			// comes from the snapshot.
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return m_snapCollection.Any((X) =>
				{
					return X.Name == Name;
				});
			}

			return GetProperty((X) =>
			{
				return X.Contains(Name);
			});
		}

		public int Count
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return m_snapCollection.Count;
				}

				return GetProperty((x) =>
				{
					return x.Count;
				});
			}
		}

		public string Name
		{
			get
			{
				return "Checks";
			}
		}

		public bool Refresh()
		{
			return RefreshCollection();
		}

		public Check this[string Name]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return m_snapCollection.FirstOrDefault((x) =>
					{
						return x.Name == Name;
					});
				}

				var _prop = GetProperty((x) =>
				{
					return x[Name];
				});

				// Each call builds a new Check wrapper around the SMO object, with null passed
				// through when the name is absent.
				return _prop is null ? null : new Check(_prop, Parent);
			}
		}

		public Check this[int Index]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return m_snapCollection[Index];
				}

				var _prop = GetProperty((x) =>
				{
					return x[Index];
				});

				return _prop is null ? null : new Check(_prop, Parent);
			}
		}

		#region XML Serialization & Deserialization 

		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;

			// Without ForceLoad, nothing is read yet; later members trigger a lazy load using
			// OptionsTemplateLazyLoad.
			if (options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}

		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// When checks are excluded by the options, nothing at all is written for this
			// collection, not even its header.
			if (options.IgnoreObjectType[SnapObjectType.CHECK])
				return;

			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
			WriteEndElement(w);

			Urn?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);

			try
			{
				foreach (var item in this)
				{
					// Each check is written with this collection's UniqId as its parent id,
					// linking it back to the header.
					item?.ToXml(w, UniqId, options);
				}
			}
			catch (Exception e)
			{
				ExceptionHandler.Handle(e, this);
			}
		}

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader is null)
				return false;

			if (!m_loaded)
			{
				// Marking the collection loaded first means a failed read is not retried on later
				// access.
				m_loaded = true;


				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);


				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
				// Each Item entry becomes a new Check with a null source and this collection's
				// Parent, stored in m_snapCollection.
				XmlSerializationHelper.GetCollectionCached<Check>(reader, this, options, "Item", m_snapCollection, () => new Check(null, Parent));
			}

			return true;
		}

		#endregion
	}
}

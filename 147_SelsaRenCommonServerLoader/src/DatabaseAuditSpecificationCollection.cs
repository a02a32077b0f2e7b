/*
 * Wraps the database audit specifications of a SQL Server database, sourced from a live SMO
 * DatabaseAuditSpecificationCollection or from an XML snapshot. Every public member calls
 * InternalLoad first. If FromXml has supplied a reader, the snapshot is loaded once into
 * m_snapCollection and used for counting, lookup and enumeration. Without a reader, each member
 * reaches the SMO collection through GetProperty or GetDestinationObject. ToXml emits a header
 * element, then Urn, Properties and each specification, all linked by UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
	public class DatabaseAuditSpecificationCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.DatabaseAuditSpecificationCollection, Microsoft.SqlServer.Management.Smo.DatabaseAuditSpecification, DatabaseAuditSpecification>, ISqlObjectCollection, ISqlObjectCollection<DatabaseAuditSpecification>, IEnumerable, IEnumerable<DatabaseAuditSpecification>
	{
		internal DatabaseAuditSpecificationCollection(Microsoft.SqlServer.Management.Smo.DatabaseAuditSpecificationCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
		{
		}

		public DatabaseAuditSpecificationCollection()
		{
		}

		#region IEnumerator<DatabaseAuditSpecification> 

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Yields snapshot specifications first when InternalLoad succeeds, then the SMO ones when
		/// OriginalCollection is set.
		/// </summary>
		public new IEnumerator<DatabaseAuditSpecification> GetEnumerator()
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
				// Count goes through the same snapshot-first logic; when it reports zero,
				// enumeration ends without iterating OriginalCollection.
				if (Count == 0)
					yield break;

                foreach (var item in OriginalCollection)
                {
					var c = item as Microsoft.SqlServer.Management.Smo.DatabaseAuditSpecification;
					yield return GetDestinationObject(c);
				}
			}
		}

		#endregion

		public bool Contains(string Name)
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// A name matches only on exact, case-sensitive equality; an empty snapshot gives
				// false.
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

				// Without a snapshot, the count is read from the SMO collection through
				// GetProperty.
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
				return "DatabaseAuditSpecifications";
			}
		}

		public bool Refresh()
		{
			return RefreshCollection();
		}

		public DatabaseAuditSpecification this[string Name]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// Returns null when no snapshot specification carries this name.
					return m_snapCollection.FirstOrDefault((x) =>
					{
						return x.Name == Name;
					});
				}

				var _prop = GetProperty((x) =>
				{
					return x[Name];
				});

				// Wraps the SMO result in a new DatabaseAuditSpecification on every call; a null
				// result gives null.
				return _prop is null ? null : new DatabaseAuditSpecification(_prop, Parent);
			}
		}

		public DatabaseAuditSpecification this[int Index]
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

				return _prop is null ? null : new DatabaseAuditSpecification(_prop, Parent);
			}
		}

		#region XML Serialization & Deserialization 

		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;

			// ForceLoad reads the snapshot now; otherwise the reader is only kept until the first
			// member access.
			if (options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}

		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// The header holds State and UserData via GetValueSafe; Urn, Properties and items are
			// written after WriteEndElement with this UniqId as parent id.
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
			// Without a reader there is no snapshot, so callers take the SMO path.
			if (reader is null)
				return false;

			if (!m_loaded)
			{
				// Setting the flag first keeps the load to a single run even when a helper call
				// throws.
				m_loaded = true;


				// Only UniqId is kept from these calls; it becomes the parent id for everything
				// ToXml writes under this collection.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);


				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
				// Each Item entry becomes a new DatabaseAuditSpecification with a null source and
				// this collection's Parent, filled into m_snapCollection.
				XmlSerializationHelper.GetCollectionCached<DatabaseAuditSpecification>(reader, this, options, "Item", m_snapCollection, () => new DatabaseAuditSpecification(null, Parent));
			}

			return true;
		}

		#endregion
	}
}

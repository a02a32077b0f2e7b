/*
 * Gives access to the columns of a SQL Server object, either by wrapping an SMO ColumnCollection
 * or by reading a snapshot written earlier as XML. The members are snapshot-first: InternalLoad
 * fills m_snapCollection once from the reader set in FromXml, and lookups use that list. When
 * there is no reader, lookups go through GetProperty to the SMO collection. ToXml writes the
 * header element, the Urn, the Properties and each column, all keyed by UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
	public class ColumnCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.ColumnCollection, Microsoft.SqlServer.Management.Smo.Column, Column>, ISqlObjectCollection, ISqlObjectCollection<Column>, IEnumerable, IEnumerable<Column>
	{
		/// <summary>
		/// Wraps a live SMO collection; Parent is handed to every Column wrapper created later.
		/// </summary>
		internal ColumnCollection(Microsoft.SqlServer.Management.Smo.ColumnCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
		{
		}

		public ColumnCollection()
		{
		}

		#region IEnumerator<Column> 

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Snapshot columns come first, then SMO columns; the as cast yields null for an item that
		/// is not an SMO Column.
		/// </summary>
		public new IEnumerator<Column> GetEnumerator()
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
					var c = item as Microsoft.SqlServer.Management.Smo.Column;
					yield return GetDestinationObject(c);
				}
			}
		}

		#endregion

		public bool Contains(string Name)
		{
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
				return "Columns";
			}
		}

		/// <summary>
		/// Delegates to the base collection's RefreshCollection and returns its result.
		/// </summary>
		public bool Refresh()
		{
			return RefreshCollection();
		}

		public Column this[string Name]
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

				// A fresh Column wrapper is made per call, or null when SMO returns none.
				return _prop is null ? null : new Column(_prop, Parent);
			}
		}

		public Column this[int Index]
		{
			get
			{
				// With a snapshot present, Index addresses m_snapCollection directly; otherwise it
				// is passed to the SMO indexer.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return m_snapCollection[Index];
				}

				var _prop = GetProperty((x) =>
				{
					return x[Index];
				});

				return _prop is null ? null : new Column(_prop, Parent);
			}
		}

		#region XML Serialization & Deserialization 

		/// <summary>
		/// Records the reader and parentId for a later lazy load; ForceLoad makes the read happen
		/// at once instead.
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
			// The header carries State and UserData, read through GetValueSafe; children follow
			// after WriteEndElement.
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
				// Failures while enumerating or writing columns are routed to ExceptionHandler
				// instead of propagating, so the output may hold only some columns.
				ExceptionHandler.Handle(e, this);
			}
		}

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader is null)
				return false;

			if (!m_loaded)
			{
				// Set before reading so that reentrant calls made by members during the load do
				// not start a second load.
				m_loaded = true;


				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);


				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
				// Each Item entry becomes a new Column with a null source and this collection's
				// Parent, stored in m_snapCollection.
				XmlSerializationHelper.GetCollectionCached<Column>(reader, this, options, "Item", m_snapCollection, () => new Column(null, Parent));
			}

			return true;
		}

		#endregion
	}
}

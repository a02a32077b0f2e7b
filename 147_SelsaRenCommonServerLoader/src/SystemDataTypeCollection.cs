/*
 * Wraps an SMO system data type collection so it can be read either live from the server or from
 * an XML snapshot. Each member first calls InternalLoad. When FromXml has attached a snapshot
 * reader, the loaded items answer the call. Otherwise the wrapped SMO collection answers through
 * GetProperty, and its objects are wrapped in new SystemDataType instances. ToXml works the other
 * way: it writes a collection element, then its Urn, its properties and each item as separate
 * elements that point back to it by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;
using MSMO = Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
	public class SystemDataTypeCollection
		: SqlObjectsCollection<MSMO.SystemDataTypeCollection, MSMO.SystemDataType, SystemDataType>
		, ISqlObjectCollection<SystemDataType>
	{
		internal SystemDataTypeCollection(MSMO.SystemDataTypeCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent) { }
		public SystemDataTypeCollection() : base() { }

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
		public new IEnumerator<SystemDataType> GetEnumerator()
		{
			// Snapshot items are yielded first; if a live collection is also wrapped, its items
			// follow.
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				foreach (var X in m_snapCollection) yield return X;
			}

			if (OriginalCollection != null)
			{
				// Count answers from the snapshot whenever a reader is attached, so an empty
				// snapshot also ends the enumeration here; in live mode this avoids enumerating an
				// empty SMO collection.
				if (Count == 0) yield break;
				foreach (var X in OriginalCollection)
				{
					var Current = X as MSMO.SystemDataType;
					yield return GetDestinationObject(Current);
				}
			}
		}
		public bool Contains(string Name)
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection.Any(X => X.Name == Name);
			// Unlike the message collections, the live name check is passed straight to the SMO
			// collection instead of scanning wrappers.
			return GetProperty(X => X.Contains(Name));
		}
		public int Count
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection.Count;
				return GetProperty(x => x.Count);
			}
		}
		public string Name { get { return "SystemDataTypes"; } }
		public bool Refresh() { return RefreshCollection(); }

		public SystemDataType this[string Name]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection.FirstOrDefault(x => x.Name == Name);
				var OriginalObject = GetProperty(x => x[Name]);
				// An unknown name gives null instead of a wrapper around nothing.
				return OriginalObject != null ? new SystemDataType(OriginalObject, Parent) : null;
			}
		}
		public SystemDataType this[int Index]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection[Index];
				var OriginalObject = GetProperty(x => x[Index]);
				return OriginalObject != null ? new SystemDataType(OriginalObject, Parent) : null;
			}
		}

		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			// Without ForceLoad nothing is read yet; the first member access loads from the stored
			// reader.
			if (options.ForceLoad) InternalLoad(m_reader, options);
		}

		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
			WriteEndElement(w);
			// Child elements are written after the collection element is closed and carry its
			// UniqId as their parent id, so nesting is expressed by ids rather than by XML
			// structure.
			Urn?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);
			try
			{
				foreach (var Item in this)
					Item?.ToXml(w, UniqId, options);
			}
			catch (Exception ex)
			{
				// A failure while enumerating stops the remaining items, but elements already
				// written stay in the output.
				ExceptionHandler.Handle(ex, this);
			}
		}

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null) return false;
			if (!m_loaded)
			{
				// Set before reading, so a re-entry during the reads returns true without loading
				// again, and later calls skip the reads.
				m_loaded = true;

				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true); // Smo.SqlObjectStateBase.State
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true); // Smo.SqlObjectStateBase.UserData
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null); // Smo.SqlObjectStateBase.Urn
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null)); // Smo.SqlObjectStateBase.Properties
				XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new SystemDataType(null, Parent));
			}
			return true;
		}
	}

}

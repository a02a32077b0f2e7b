/*
 * Wraps an SMO system message collection so it can be read live or from an XML snapshot. Each
 * member calls InternalLoad first. When FromXml has stored a reader, the snapshot items answer the
 * call. Otherwise the wrapped SMO collection answers, and its objects are wrapped in new
 * SystemMessage instances. Messages can be found by index, by name, or by ID and language
 * together. ToXml writes the collection element and then, as sibling elements linked by UniqId,
 * its Urn, properties and items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;
using MSMO = Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
	public class SystemMessageCollection
		: SqlObjectsCollection<MSMO.SystemMessageCollection, MSMO.SystemMessage, SystemMessage>
		, ISqlObjectCollection<SystemMessage>
	{
		internal SystemMessageCollection(MSMO.SystemMessageCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent) { }
		public SystemMessageCollection() : base() { }

		public SystemMessage this[int ID, string Language]
		{
			get
			{
				// Reads the snapshot when one is attached; otherwise wraps the live result, or returns null.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection.FirstOrDefault(x => x.ID == ID && x.Language == Language);
				// The live lookup uses SMO's two-key indexer, so both ID and Language must match.
				var OriginalObject = GetProperty(x => x[ID, Language]);
				return OriginalObject != null ? new SystemMessage(OriginalObject, Parent) : null;
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
		public new IEnumerator<SystemMessage> GetEnumerator()
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// Snapshot items come first; live items follow only when an SMO collection is also
				// wrapped.
				foreach (var X in m_snapCollection) yield return X;
			}

			if (OriginalCollection != null)
			{
				// In snapshot mode Count reads the snapshot, so an empty snapshot also stops the
				// live part here.
				if (Count == 0) yield break;
				foreach (var X in OriginalCollection)
				{
					var Current = X as MSMO.SystemMessage;
					yield return GetDestinationObject(Current);
				}
			}
		}
		public bool Contains(string Name)
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection.Any(X => X.Name == Name);
			// The live check enumerates this collection and compares each wrapper's Name, so it
			// costs a full pass and builds a wrapper per message.
			return this.Any(X => X.Name == Name);
		}
		public int Count
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection.Count;
				return GetProperty(x => x.Count);
			}
		}
		public string Name { get { return "SystemMessages"; } }
		public bool Refresh() { return RefreshCollection(); }

		public SystemMessage this[string Name]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection.FirstOrDefault(x => x.Name == Name);
				// Like Contains, the live lookup is a linear scan that returns the first match, or
				// null when none matches.
				return this.FirstOrDefault(x => x.Name == Name);
			}
		}
		public SystemMessage this[int Index]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection[Index];
				var OriginalObject = GetProperty(x => x[Index]);
				// A null SMO result stays null instead of becoming an empty wrapper.
				return OriginalObject != null ? new SystemMessage(OriginalObject, Parent) : null;
			}
		}

		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			// Without ForceLoad the reader is only stored, and loading waits for the first member
			// access.
			if (options.ForceLoad) InternalLoad(m_reader, options);
		}

		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
			WriteEndElement(w);
			Urn?.ToXml(w, UniqId, options);
			// Urn, properties and items are written after the collection element closes, each with
			// this collection's UniqId as parent id.
			Properties?.ToXml(w, UniqId, options);
			try
			{
				foreach (var Item in this)
					Item?.ToXml(w, UniqId, options);
			}
			catch (Exception ex)
			{
				// An exception from enumeration or from an item's ToXml ends the loop; items
				// written before it remain.
				ExceptionHandler.Handle(ex, this);
			}
		}

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null) return false;
			if (!m_loaded)
			{
				// Set first so any re-entry during the reads returns true instead of loading
				// again.
				m_loaded = true;

				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true); // Smo.SqlObjectStateBase.State
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true); // Smo.SqlObjectStateBase.UserData
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null); // Smo.SqlObjectStateBase.Urn
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null)); // Smo.SqlObjectStateBase.Properties
				XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new SystemMessage(null, Parent));
			}
			return true;
		}
	}

}

/*
 * Wraps an SMO user-defined message collection so it can be read live or from an XML snapshot.
 * Most members call InternalLoad first. When FromXml has stored a reader, the snapshot items
 * answer the call. Otherwise the wrapped SMO collection answers, and its objects are wrapped in
 * new UserDefinedMessage instances. Lookups by ID and language always go to the wrapped SMO
 * collection. ToXml writes the collection element, then its Urn, properties and items as sibling
 * elements linked to it by UniqId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;
using MSMO = Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
	public class UserDefinedMessageCollection
		: SqlObjectsCollection<MSMO.UserDefinedMessageCollection, MSMO.UserDefinedMessage, UserDefinedMessage>
		, ISqlObjectCollection<UserDefinedMessage>
	{
		internal UserDefinedMessageCollection(MSMO.UserDefinedMessageCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent) { }
		public UserDefinedMessageCollection() : base() { }

		public UserDefinedMessage this[int ID, string Language]
		{
			get
			{
				// This lookup has no snapshot branch and asks the wrapped SMO collection directly;
				// a null result stays null.
				var OriginalObject = GetProperty(x => x[ID, Language]);
				return OriginalObject != null ? new UserDefinedMessage(OriginalObject, Parent) : null;
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
		public new IEnumerator<UserDefinedMessage> GetEnumerator()
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// Snapshot items are yielded first, followed by live items when an SMO collection
				// is also wrapped.
				foreach (var X in m_snapCollection) yield return X;
			}

			if (OriginalCollection != null)
			{
				// Count reads the snapshot whenever a reader is attached, so an empty snapshot
				// also ends the live part here.
				if (Count == 0) yield break;
				foreach (var X in OriginalCollection)
				{
					var Current = X as MSMO.UserDefinedMessage;
					yield return GetDestinationObject(Current);
				}
			}
		}
		public bool Contains(string Name)
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection.Any(X => X.Name == Name);
			// The live check scans wrappers built by GetEnumerator and compares Name, which costs
			// one pass over the collection.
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
		public string Name { get { return "UserDefinedMessages"; } }
		public bool Refresh() { return RefreshCollection(); }

		public UserDefinedMessage this[string Name]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection.FirstOrDefault(x => x.Name == Name);
				// A linear scan returns the first wrapper with that name, or null when none
				// matches.
				return this.FirstOrDefault(x => x.Name == Name);
			}
		}
		public UserDefinedMessage this[int Index]
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection[Index];
				var OriginalObject = GetProperty(x => x[Index]);
				return OriginalObject != null ? new UserDefinedMessage(OriginalObject, Parent) : null;
			}
		}

		public bool Contains(int ID, string Language)
		{
			// Like the two-key indexer, this answers only from the wrapped SMO collection through
			// GetProperty.
			return GetProperty(X => X.Contains(ID, Language));
		}

		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			// Without ForceLoad the reader is only stored, and the first member access loads it.
			if (options.ForceLoad) InternalLoad(m_reader, options);
		}

		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
			WriteEndElement(w);
			Urn?.ToXml(w, UniqId, options);
			// Children are written after the collection element is closed, each with this
			// collection's UniqId as its parent id.
			Properties?.ToXml(w, UniqId, options);
			try
			{
				foreach (var Item in this)
					Item?.ToXml(w, UniqId, options);
			}
			catch (Exception ex)
			{
				// An exception during enumeration ends the item loop; elements already written
				// stay in the output.
				ExceptionHandler.Handle(ex, this);
			}
		}

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null) return false;
			if (!m_loaded)
			{
				// Set first, so re-entry during the reads returns true without reading the
				// snapshot again.
				m_loaded = true;

				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true); // Smo.SqlObjectStateBase.State
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true); // Smo.SqlObjectStateBase.UserData
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null); // Smo.SqlObjectStateBase.Urn
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null)); // Smo.SqlObjectStateBase.Properties
				XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new UserDefinedMessage(null, Parent));
			}
			return true;
		}
	}

}

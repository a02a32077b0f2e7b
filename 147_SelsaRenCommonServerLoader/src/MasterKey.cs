/*
 * Exposes a database master key's dates, its encryption flag and its open flag from one of two
 * sources: a live SMO master key passed to the internal constructor, or a snapshot read through a
 * SnapReader. Every getter first calls InternalLoad. When no reader is set, InternalLoad returns
 * false and the getter falls back to GetProperty on the wrapped SMO object. FromXml has to run
 * before any snapshot read, because it stores the reader that InternalLoad needs. ToXml writes the
 * values back out as one element, followed by child nodes keyed by UniqId.
 */
using System;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
	public partial class MasterKey : SqlObject<Microsoft.SqlServer.Management.Smo.MasterKey>, ISqlObject
	{
		/// <summary>
		/// Partial hook; if no part of the class implements it, the call in the constructor is
		/// removed at compile time.
		/// </summary>
		static partial void OnConstructorCreated(Microsoft.SqlServer.Management.Smo.MasterKey OriginalObject, SqlObjectBase Parent);
		internal MasterKey(Microsoft.SqlServer.Management.Smo.MasterKey OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
		{
			OnConstructorCreated(OriginalObject, Parent);
		}


		/// <summary>
		/// Takes no SMO object, unlike the internal constructor; the getters can answer from a
		/// snapshot only once FromXml has assigned a reader.
		/// </summary>
		public MasterKey()
		{
		}


		public DateTime CreateDate
		{
			get
			{
				// With a reader, InternalLoad caches the whole element once and the value is then
				// read from that cache under the lazy-load template; with no reader, the live SMO
				// property is used.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (DateTime)XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
				return GetProperty<DateTime>(x=>x.CreateDate);
			}
		}
		public DateTime DateLastModified
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (DateTime)XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
				return GetProperty<DateTime>(x=>x.DateLastModified);
			}
		}
		public bool IsEncryptedByServer
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (bool)XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEncryptedByServer", true);
				return GetProperty<bool>(x=>x.IsEncryptedByServer);
			}
		}
		public bool IsOpen
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (bool)XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsOpen", true);
				return GetProperty<bool>(x=>x.IsOpen);
			}
		}
		/// <summary>
		/// Fixed text rather than a stored value: it is neither read in InternalLoad nor written by
		/// ToXml.
		/// </summary>
		public string Name
		{
			get
			{
				return "MasterKey";
			}
		}


		/// <summary>
		/// Only records the reader and parent id; the element is parsed now when ForceLoad is set,
		/// and otherwise on the first getter call.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			if(options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}
		public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
		{
			// Attributes must be written between the start and end element; Urn and Properties
			// follow as separate nodes that carry UniqId as their parent id, which links them back
			// to this element.
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "CreateDate",   GetValueSafe<DateTime>(() => CreateDate));
			XmlSerializationHelper.WriteAttributeString(w, "DateLastModified",   GetValueSafe<DateTime>(() => DateLastModified));
			XmlSerializationHelper.WriteAttributeString(w, "IsEncryptedByServer",   GetValueSafe<bool>(() => IsEncryptedByServer));
			XmlSerializationHelper.WriteAttributeString(w, "IsOpen",   GetValueSafe<bool>(() => IsOpen));
			XmlSerializationHelper.WriteAttributeString(w, "State",   GetValueSafe<SQLState>(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData",   GetValueSafe<object>(() => UserData));

			WriteEndElement(w);

			Urn?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);
		}


		#region Inner Parsing Methods
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if(reader == null) return false;
			// m_loaded is set before any read, so a re-entrant call, or a call after a read that
			// threw, returns true without parsing again.
			if(m_loaded == false)
			{
				m_loaded = true;
				// UniqId is read first and stored on the object because the child Urn and
				// Properties entries are linked to it; this read passes false as the last flag,
				// while every other value passes true.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
				XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEncryptedByServer", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsOpen", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", ()=> new SqlPropertyCollection(this, null));
			}
			return true;
		}
		#endregion
    }
}

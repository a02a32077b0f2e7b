/*
 * Exposes one SQL Server indexed XML path namespace through a single set of properties, backed
 * either by a live SMO object or by a snapshot read back from XML. FromXml stores the snapshot
 * reader and the parent id. Each getter then calls InternalLoad, which returns true when a reader
 * exists and, on its first call, pulls every attribute into the helper's cache. With a reader, a
 * getter reads that cache; without one, it asks the wrapped SMO object through GetProperty. ToXml
 * writes the attributes and then the Urn and Properties children.
 */
using System;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
	public class IndexedXmlPathNamespace : SqlNamedObject<Microsoft.SqlServer.Management.Smo.IndexedXmlPathNamespace>, ISqlObject
	{
		internal IndexedXmlPathNamespace(Microsoft.SqlServer.Management.Smo.IndexedXmlPathNamespace OriginalObject, SqlObjectBase Parent)
			: base(OriginalObject, Parent)
		{
		}

		public IndexedXmlPathNamespace()
		{
		}

		public bool IsDefaultUri
		{
			get
			{
				// InternalLoad returns false only when no reader is set, so a wrapper built from a
				// live SMO object always reaches the GetProperty line below.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDefaultUri", true);
				}
				return GetProperty<bool>((Microsoft.SqlServer.Management.Smo.IndexedXmlPathNamespace x) => x.IsDefaultUri);
			}
		}

		public string Uri
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Uri", true);
				}
				return GetProperty<string>((Microsoft.SqlServer.Management.Smo.IndexedXmlPathNamespace x) => x.Uri);
			}
		}

		public override string Name
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
				}
				return GetProperty<string>((Microsoft.SqlServer.Management.Smo.IndexedXmlPathNamespace x) => x.Name);
			}
		}

		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			// Without ForceLoad nothing is read here, and loading waits until the first getter
			// runs.
			if (options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}

		public override string ToString()
		{
			return Name;
		}

		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			WriteStartElement(w, parentId);
			// These attribute names are the keys InternalLoad reads back, so a name changed on one
			// side breaks the round trip.
			XmlSerializationHelper.WriteAttributeString(w, "IsDefaultUri", GetValueSafe(() => IsDefaultUri));
			XmlSerializationHelper.WriteAttributeString(w, "Uri", GetValueSafe(() => Uri));
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
			WriteEndElement(w);
			Urn?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);
		}

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null)
			{
				return false;
			}
			if (!m_loaded)
			{
				// The flag is set before the reads, so later calls skip this block even if a read
				// below throws.
				m_loaded = true;
				// UniqId is the only value kept in a field and the only read passed false; the
				// other reads just fill the cache that the getters use.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDefaultUri", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Uri", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this));
			}
			return true;
		}
	}
}

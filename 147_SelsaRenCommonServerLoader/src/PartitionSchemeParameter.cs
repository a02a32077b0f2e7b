/*
 * Wraps a SMO partition scheme parameter with ID and Name, giving either a live value from the
 * server object or a value cached from an XML snapshot. A non-null reader from FromXml switches
 * every getter to the cache. The first getter call loads all fields once through InternalLoad.
 * ToXml writes ID, Name, State and UserData as attributes, then the Urn and property children.
 */
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
	public class PartitionSchemeParameter : SqlNamedObject<Microsoft.SqlServer.Management.Smo.PartitionSchemeParameter>, ISqlObject
	{
		internal PartitionSchemeParameter(Microsoft.SqlServer.Management.Smo.PartitionSchemeParameter OriginalObject, SqlObjectBase Parent)
			: base(OriginalObject, Parent)
		{
		}

		public PartitionSchemeParameter()
		{
		}

		public int ID
		{
			get
			{
				// When a reader is present, this call both loads the cache if needed and selects
				// the cached branch.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
				}
				return GetProperty<int>((Microsoft.SqlServer.Management.Smo.PartitionSchemeParameter x) => x.ID);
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
				return GetProperty<string>((Microsoft.SqlServer.Management.Smo.PartitionSchemeParameter x) => x.Name);
			}
		}

		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			// Without ForceLoad the reader is only stored, so a reader that cannot supply the data
			// goes unnoticed until a property is first read.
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
			XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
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
				m_loaded = true;
				// Unlike the other keys, UniqId is requested with false and is the only one
				// assigned to a field.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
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

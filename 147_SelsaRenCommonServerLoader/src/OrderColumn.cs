/*
 * Represents one SMO order column (Descending, ID, Name) that can come from a live server object
 * or from a saved XML snapshot. After FromXml has supplied a reader, the first property access
 * loads all attributes at once through InternalLoad, and later accesses read the cached values. If
 * no reader was ever given, each getter reads straight from the wrapped SMO object. ToXml emits
 * the same attribute names that InternalLoad expects, followed by the Urn and property children.
 */
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
	public class OrderColumn : SqlNamedObject<Microsoft.SqlServer.Management.Smo.OrderColumn>, ISqlObject
	{
		internal OrderColumn(Microsoft.SqlServer.Management.Smo.OrderColumn OriginalObject, SqlObjectBase Parent)
			: base(OriginalObject, Parent)
		{
		}

		public OrderColumn()
		{
		}

		public bool Descending
		{
			get
			{
				// The getters always pass the lazy-load template, so a first load started here
				// uses those options rather than the ones given to FromXml.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Descending", true);
				}
				return GetProperty<bool>((Microsoft.SqlServer.Management.Smo.OrderColumn x) => x.Descending);
			}
		}

		public int ID
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
				}
				return GetProperty<int>((Microsoft.SqlServer.Management.Smo.OrderColumn x) => x.ID);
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
				return GetProperty<string>((Microsoft.SqlServer.Management.Smo.OrderColumn x) => x.Name);
			}
		}

		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			// With ForceLoad the whole object is read at once; otherwise reading waits until the
			// first getter runs.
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
			XmlSerializationHelper.WriteAttributeString(w, "Descending", GetValueSafe(() => Descending));
			XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
			WriteEndElement(w);
			// Children are written with UniqId as their parent, so UniqId must already be set when
			// this runs, either by a load or by the base class.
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
				// Read first and stored, because the children written in ToXml are keyed by this
				// id.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Descending", true);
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

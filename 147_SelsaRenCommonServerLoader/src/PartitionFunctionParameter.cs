/*
 * Holds one partition function parameter's collation, length, numeric precision and scale, plus
 * its ID and name, taken from a live SMO parameter or from a snapshot. Each getter calls
 * InternalLoad, which parses the element once into the cache when a reader is present; without a
 * reader, the getter falls back to GetProperty on the SMO object. FromXml only stores the reader
 * and parent id, unless ForceLoad asks for parsing right away. ToXml writes the same values back
 * as attributes, followed by the Urn and Properties children keyed by UniqId.
 */
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
	public partial class PartitionFunctionParameter : SqlNamedObject<Microsoft.SqlServer.Management.Smo.PartitionFunctionParameter>, ISqlObject
	{
		/// <summary>
		/// Partial hook; if no part of the class implements it, the call in the constructor is
		/// removed at compile time.
		/// </summary>
		static partial void OnConstructorCreated(Microsoft.SqlServer.Management.Smo.PartitionFunctionParameter OriginalObject, SqlObjectBase Parent);
		internal PartitionFunctionParameter(Microsoft.SqlServer.Management.Smo.PartitionFunctionParameter OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
		{
			OnConstructorCreated(OriginalObject, Parent);
		}


		/// <summary>
		/// Takes no SMO object; until FromXml supplies a reader, InternalLoad returns false and the
		/// getters use GetProperty.
		/// </summary>
		public PartitionFunctionParameter()
		{
		}


		public string Collation
		{
			get
			{
				// The cached snapshot value is returned under the lazy-load template; the live
				// path is taken only when InternalLoad returns false, that is, when no reader has
				// been set.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (string)XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Collation", true);
				return GetProperty<string>(x=>x.Collation);
			}
		}
		public int ID
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (int)XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
				return GetProperty<int>(x=>x.ID);
			}
		}
		public int Length
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (int)XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Length", true);
				return GetProperty<int>(x=>x.Length);
			}
		}
		public int NumericPrecision
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (int)XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumericPrecision", true);
				return GetProperty<int>(x=>x.NumericPrecision);
			}
		}
		public int NumericScale
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (int)XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumericScale", true);
				return GetProperty<int>(x=>x.NumericScale);
			}
		}
		public override string Name
		{
			get
			{
				// Overrides the base Name so that it can also come from the snapshot; ToString
				// relies on this getter.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (string)XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
				return GetProperty<string>(x=>x.Name);
			}
		}


		/// <summary>
		/// Stores the reader and parent id for later lazy loading; ForceLoad parses the element
		/// immediately instead.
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


		public override string ToString()
		{
			return Name;
		}
		public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
		{
			// Each GetValueSafe call goes through a getter, so in snapshot mode the first
			// attribute triggers the full InternalLoad before anything else is written.
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "Collation",   GetValueSafe<string>(() => Collation));
			XmlSerializationHelper.WriteAttributeString(w, "ID",   GetValueSafe<int>(() => ID));
			XmlSerializationHelper.WriteAttributeString(w, "Length",   GetValueSafe<int>(() => Length));
			XmlSerializationHelper.WriteAttributeString(w, "NumericPrecision",   GetValueSafe<int>(() => NumericPrecision));
			XmlSerializationHelper.WriteAttributeString(w, "NumericScale",   GetValueSafe<int>(() => NumericScale));
			XmlSerializationHelper.WriteAttributeString(w, "Name",   GetValueSafe<string>(() => Name));
			XmlSerializationHelper.WriteAttributeString(w, "State",   GetValueSafe<SQLState>(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData",   GetValueSafe<object>(() => UserData));

			WriteEndElement(w);

			// Child nodes come after the closing element and use UniqId as their parent id, which
			// ties them back to this parameter.
			Urn?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);
		}


		#region Inner Parsing Methods
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if(reader == null) return false;
			// m_loaded is flipped before reading, so a re-entrant call, or a call after a read
			// that threw, returns true without parsing again.
			if(m_loaded == false)
			{
				m_loaded = true;
				// UniqId is stored on the object because the Urn and Properties children are
				// linked through it; it is the only read here that passes false as the final flag.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Collation", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Length", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "NumericPrecision", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "NumericScale", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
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

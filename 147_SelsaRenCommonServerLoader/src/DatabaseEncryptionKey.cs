/*
 * Wraps an SMO database encryption key so each of its properties can be read either from the live
 * server object or from a saved XML snapshot. Every getter first calls InternalLoad with the
 * lazy-load template. That call returns true only once FromXml has stored a reader, and then the
 * value comes from the snapshot cache. Otherwise the value comes from the wrapped SMO object
 * through GetProperty. ToXml writes the same properties back out as attributes of one element,
 * followed by optional script text and the Urn and Properties children, all tied to UniqId. The
 * m_loaded flag makes the full snapshot read happen at most once per object.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using Smo = Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
	public class DatabaseEncryptionKey : SqlScriptableObject<Smo.DatabaseEncryptionKey>
	{
		/// <summary>
		/// Wraps an existing SMO key under its parent. Each getter falls back to this object
		/// whenever no snapshot reader has been set.
		/// </summary>
		internal DatabaseEncryptionKey(Smo.DatabaseEncryptionKey OriginalObject, SqlObjectBase Parent)
		: base(OriginalObject, Parent)
		{

		}

		public DatabaseEncryptionKey()
		: base()
		{

		}

		/// <summary>
		/// This two-way pattern repeats in every property below. The getter reads from the snapshot
		/// cache when a reader exists and from the live SMO value otherwise. The lazy-load template
		/// is passed here even if FromXml received other options. After the first load, though,
		/// m_loaded stops InternalLoad from reading again, so the options of that first load are
		/// the ones that took effect.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public System.DateTime CreateDate
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
				}
				else
				{

					return GetProperty(delegate (Smo.DatabaseEncryptionKey x) { return x.CreateDate; });
				}
			}
		}
		public DatabaseEncryptionAlgorithm EncryptionAlgorithm
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.DatabaseEncryptionAlgorithm>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EncryptionAlgorithm", true);
				}
				else
				{

					// The cast converts the SMO enum by its underlying number. The local
					// DatabaseEncryptionAlgorithm members must therefore keep the same numeric
					// values as the SMO ones, or live values will map to the wrong member. The
					// same rule holds for EncryptionState and EncryptionType.
					return (DatabaseEncryptionAlgorithm)GetProperty(delegate (Smo.DatabaseEncryptionKey x) { return x.EncryptionAlgorithm; });
				}
			}
		}
		public DatabaseEncryptionState EncryptionState
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.DatabaseEncryptionState>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EncryptionState", true);
				}
				else
				{

					return (DatabaseEncryptionState)GetProperty(delegate (Smo.DatabaseEncryptionKey x) { return x.EncryptionState; });
				}
			}
		}
		public DatabaseEncryptionType EncryptionType
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.DatabaseEncryptionType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EncryptionType", true);
				}
				else
				{

					return (DatabaseEncryptionType)GetProperty(delegate (Smo.DatabaseEncryptionKey x) { return x.EncryptionType; });
				}
			}
		}
		public string EncryptorName
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EncryptorName", true);
				}
				else
				{

					return GetProperty(delegate (Smo.DatabaseEncryptionKey x) { return x.EncryptorName; });
				}
			}
		}
		public System.DateTime ModifyDate
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ModifyDate", true);
				}
				else
				{

					return GetProperty(delegate (Smo.DatabaseEncryptionKey x) { return x.ModifyDate; });
				}
			}
		}
		public System.DateTime OpenedDate
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OpenedDate", true);
				}
				else
				{

					return GetProperty(delegate (Smo.DatabaseEncryptionKey x) { return x.OpenedDate; });
				}
			}
		}
		public System.DateTime RegenerateDate
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RegenerateDate", true);
				}
				else
				{

					return GetProperty(delegate (Smo.DatabaseEncryptionKey x) { return x.RegenerateDate; });
				}
			}
		}
		public System.DateTime SetDate
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SetDate", true);
				}
				else
				{

					return GetProperty(delegate (Smo.DatabaseEncryptionKey x) { return x.SetDate; });
				}
			}
		}
		public byte[] Thumbprint
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.Byte[]>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Thumbprint", true);
				}
				else
				{

					return GetProperty(delegate (Smo.DatabaseEncryptionKey x) { return x.Thumbprint; });
				}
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
				else
				{
					// Without a reader, the name is this fixed text and is not read from the SMO
					// object. Every live-wrapped key therefore reports the same name, and that
					// text is what ToXml writes as the Name attribute.
					return "DatabaseEncryptionKey";
				}
			}
		}
		/// <summary>
		/// Declared with new, so a call made through this type, such as the one in ToXml, binds
		/// here and produces the script from GenerateScript.
		/// </summary>
		public new System.Collections.Specialized.StringCollection Script()
		{

			return GenerateScript();

		}
		public new System.Collections.Specialized.StringCollection Script(SelsaRen.Common.ServerLoader.ScriptGeneratorOptions Options)
		{

			return GenerateScript(Options);

		}
		/// <summary>
		/// Only keeps the reader and parent id, so the object stays unloaded until a getter needs a
		/// value. With ForceLoad set, every property is cached at once, using the options given
		/// here instead of the lazy-load template.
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

		public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
		{
			// Each attribute value is read through its getter. With a reader the value comes from
			// the snapshot; without one it comes from the live server. Writing a loaded object
			// therefore round-trips its snapshot.
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe(delegate () { return CreateDate; }));
			XmlSerializationHelper.WriteAttributeString(w, "EncryptionAlgorithm", this.GetValueSafe(delegate () { return EncryptionAlgorithm; }));
			XmlSerializationHelper.WriteAttributeString(w, "EncryptionState", this.GetValueSafe(delegate () { return EncryptionState; }));
			XmlSerializationHelper.WriteAttributeString(w, "EncryptionType", this.GetValueSafe(delegate () { return EncryptionType; }));
			XmlSerializationHelper.WriteAttributeString(w, "EncryptorName", this.GetValueSafe(delegate () { return EncryptorName; }));
			XmlSerializationHelper.WriteAttributeString(w, "ModifyDate", this.GetValueSafe(delegate () { return ModifyDate; }));
			XmlSerializationHelper.WriteAttributeString(w, "OpenedDate", this.GetValueSafe(delegate () { return OpenedDate; }));
			XmlSerializationHelper.WriteAttributeString(w, "RegenerateDate", this.GetValueSafe(delegate () { return RegenerateDate; }));
			XmlSerializationHelper.WriteAttributeString(w, "SetDate", this.GetValueSafe(delegate () { return SetDate; }));
			XmlSerializationHelper.WriteAttributeString(w, "Thumbprint", this.GetValueSafe(delegate () { return Thumbprint; }));
			XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(delegate () { return Name; }));
			XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(delegate () { return State; }));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(delegate () { return UserData; }));
			WriteEndElement(w);

			// Script lines are written as separate AxScript entries keyed by UniqId, so they can
			// be matched back to this element.
			if (options.IncludeScript)
			{
				XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
			}

			// Child objects take UniqId as their parent id. With a reader, that id comes from the
			// snapshot during InternalLoad.
			if (Urn != null)
			{
				Urn.ToXml(w, UniqId, options);
			}
			if (Properties != null)
			{
				Properties.ToXml(w, UniqId, options);
			}
		}

		/// <summary>
		/// Returns false when no reader is set, which sends every getter to the live SMO path. With
		/// a reader it always returns true, whether it loaded now or earlier.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null)
			{
				return false;
			}
			else
			{
				if (!m_loaded)
				{
					// The flag is set before the reads begin. Any call back into InternalLoad
					// during them therefore returns true without starting a second load.
					m_loaded = true;
					// UniqId is the only value assigned to a field here. The other calls only fill
					// the property cache that the getters read later.
					UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
					XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
					XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.DatabaseEncryptionAlgorithm>(reader, this, options, "EncryptionAlgorithm", true);
					XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.DatabaseEncryptionState>(reader, this, options, "EncryptionState", true);
					XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.DatabaseEncryptionType>(reader, this, options, "EncryptionType", true);
					XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "EncryptorName", true);
					XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "ModifyDate", true);
					XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "OpenedDate", true);
					XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "RegenerateDate", true);
					XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "SetDate", true);
					XmlSerializationHelper.GetPropertyCached<System.Byte[]>(reader, this, options, "Thumbprint", true);
					XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
					XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.SQLState>(reader, this, options, "State", true);
					XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData", true);
					XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
					// Properties gets a factory that builds a SqlPropertyCollection bound to this
					// object; Urn is given none.
					XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", delegate () { return new SqlPropertyCollection(this, null); });
				}
				return true;
			}
		}
	}
}

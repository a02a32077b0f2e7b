/*
 * Wraps an SMO database role so its properties can be read live from the server or from an XML
 * snapshot that FromXml points to. Each getter calls InternalLoad with the lazy-load template and,
 * when a reader is set, returns the cached snapshot value. Otherwise it returns the value from the
 * wrapped SMO role. ToXml writes the scalar properties as attributes, then the optional script and
 * the Urn, ExtendedProperties and Properties children under UniqId. A single m_loaded flag keeps
 * the snapshot read to one pass.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using Smo = Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
	public class DatabaseRole : SqlScriptableObject<Smo.DatabaseRole>
	{
		internal DatabaseRole(Smo.DatabaseRole OriginalObject, SqlObjectBase Parent)
		: base(OriginalObject, Parent)
		{

		}

		public DatabaseRole()
		: base()
		{

		}

		/// <summary>
		/// Every property in this class follows the same pattern. The value comes from the snapshot
		/// cache when a reader exists; otherwise it comes from the live SMO role.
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

					return GetProperty(delegate (Smo.DatabaseRole x) { return x.CreateDate; });
				}
			}
		}
		public System.DateTime DateLastModified
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
				}
				else
				{

					return GetProperty(delegate (Smo.DatabaseRole x) { return x.DateLastModified; });
				}
			}
		}
		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
				}
				else
				{

					// On the live path each access builds a new wrapper around the SMO collection.
					// ToXml reads this property twice, once to test for null and once to write, so
					// it gets two separate wrappers.
					return new SelsaRen.Common.ServerLoader.ExtendedPropertyCollection(GetProperty(delegate (Smo.DatabaseRole x) { return x.ExtendedProperties; }), this);
				}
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
				else
				{

					return GetProperty(delegate (Smo.DatabaseRole x) { return x.ID; });
				}
			}
		}
		public bool IsFixedRole
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsFixedRole", true);
				}
				else
				{

					return GetProperty(delegate (Smo.DatabaseRole x) { return x.IsFixedRole; });
				}
			}
		}
		public string Owner
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
				}
				else
				{

					return GetProperty(delegate (Smo.DatabaseRole x) { return x.Owner; });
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

					// Unlike the encryption key, a live role reports its real SMO name. ToString
					// relies on this getter.
					return GetProperty(delegate (Smo.DatabaseRole x) { return x.Name; });
				}
			}

		}
		public new System.Collections.Specialized.StringCollection Script()
		{

			return GenerateScript();

		}
		public new System.Collections.Specialized.StringCollection Script(SelsaRen.Common.ServerLoader.ScriptGeneratorOptions Options)
		{

			return GenerateScript(Options);

		}
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			if (options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}

		/// <summary>
		/// Returns whatever Name yields on the current path, snapshot or live.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
		{
			// Attribute values go through the getters, so with a reader they come from the
			// snapshot and without one from the server.
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe(delegate () { return CreateDate; }));
			XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe(delegate () { return DateLastModified; }));
			XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(delegate () { return ID; }));
			XmlSerializationHelper.WriteAttributeString(w, "IsFixedRole", this.GetValueSafe(delegate () { return IsFixedRole; }));
			XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(delegate () { return Name; }));
			XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe(delegate () { return Owner; }));
			XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(delegate () { return State; }));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(delegate () { return UserData; }));
			WriteEndElement(w);

			if (options.IncludeScript)
			{
				// Script text is written only on request, keyed by UniqId.
				XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
			}

			if (Urn != null)
			{
				Urn.ToXml(w, UniqId, options);
			}
			// Extended properties are written after Urn and before Properties, each with UniqId as
			// its parent id.
			if (ExtendedProperties != null)
			{
				ExtendedProperties.ToXml(w, UniqId, options);
			}
			if (Properties != null)
			{
				Properties.ToXml(w, UniqId, options);
			}
		}

		/// <summary>
		/// A null reader returns false and routes getters to the SMO object. Any other reader
		/// returns true, and the snapshot is read only on the first call.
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
					// The flag is set before the reads, so any reentrant call returns true instead
					// of loading twice.
					m_loaded = true;
					UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
					XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
					XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
					XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
					XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFixedRole", true);
					XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
					XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Owner", true);
					XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.SQLState>(reader, this, options, "State", true);
					XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData", true);
					XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
					// The factory builds an ExtendedPropertyCollection with no SMO collection,
					// bound to this role as its parent.
					XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", delegate () { return new SelsaRen.Common.ServerLoader.ExtendedPropertyCollection(null, this); });
					XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", delegate () { return new SqlPropertyCollection(this, null); });
				}
				return true;
			}
		}
	}
}

/*
 * Wraps an SMO XML schema collection so that its properties can be read either from the live
 * server object or from a snapshot reader, and can be written back out as XML. Each property
 * getter first calls InternalLoad on the stored reader. When FromXml has supplied a reader, the
 * value comes from the snapshot cache; otherwise it is read from the wrapped SMO object through
 * GetProperty. FromXml only records the reader and the parent id, so reading is deferred until the
 * first property access unless ForceLoad is set. ToXml writes the scalar attributes, then
 * optionally the script, then the child collections keyed by UniqId.
 */
namespace SelsaRen.Common.ServerLoader
{
	using System;
    using System.Xml;
    using System.Collections.Specialized;

    public class XmlSchemaCollection : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.XmlSchemaCollection>
	{
		/// <summary>
		/// Wraps an existing SMO object, which GetProperty reads when no snapshot reader has been
		/// set.
		/// </summary>
		internal XmlSchemaCollection(Microsoft.SqlServer.Management.Smo.XmlSchemaCollection OriginalObject, SqlObjectBase Parent) 
			: base(OriginalObject, Parent)
		{
		}
		public XmlSchemaCollection() : base()
		{
		}

		public DateTime CreateDate
		{
			get
			{
				// InternalLoad returns false only while m_reader is null, so once a reader is set
				// it takes precedence over the SMO object for every getter.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
				}
				return GetProperty(x => {return x.CreateDate;});
			}
		}
		public DateTime DateLastModified
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
				}
				return GetProperty(x => {return x.DateLastModified;});
			}
		}
		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// Passes null here, whereas InternalLoad gives a factory for an empty
					// collection under the same key.
					return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
				}
				// On the live path a new wrapper around the SMO collection is built on every
				// access.
				return new ExtendedPropertyCollection(GetProperty(x => {return x.ExtendedProperties;}), this);
			}
		}
		public Int32 ID
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
				}
				return GetProperty(x => {return x.ID;});
			}
		}
		public String Schema
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schema", true);
				}
				return GetProperty(x => {return x.Schema;});
			}
		}
		public String Text
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Text", true);
				}
				return GetProperty(x => {return x.Text;});
			}
		}
		public override String Name
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
				}
				return GetProperty(x => {return x.Name;});
			}
		}

        public StringCollection Script()
        {
            return GenerateScript();
        }
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

		/// <summary>
		/// Only stores the reader and parent id; nothing is read now unless ForceLoad is set,
		/// otherwise the first property getter triggers the load.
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
		public override string ToString()
		{
			return this.Name;
		}
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			WriteStartElement(w, parentId);
			// Each value goes through its own getter, so the snapshot-or-SMO choice is made the
			// same way as for normal property access.
			XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe(() => CreateDate));
			XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe(() => DateLastModified));
			XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => ID));
			XmlSerializationHelper.WriteAttributeString(w, "Text", this.GetValueSafe(() => Text));
			XmlSerializationHelper.WriteAttributeString(w, "Schema", this.GetValueSafe(() => this.Schema));
			XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => UserData));
			WriteEndElement(w);

			// The script comes from Script(), which uses GenerateScript with no options, and is
			// written under the key AxScript with this object's UniqId.
			if (options.IncludeScript)
			{
				XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
			}

			// Child objects are written after the end element and receive UniqId as their parent
			// id, which ties them back to this element.
			if (this.Urn != null)
			{
				this.Urn.ToXml(w,  this.UniqId, options);
			}
			if (this.ExtendedProperties != null)
			{
				this.ExtendedProperties.ToXml(w,  this.UniqId, options);
			}

			if (this.Properties != null)
			{
				this.Properties.ToXml(w, this.UniqId, options);
			}

		}

		/// <summary>
		/// Returns false only when there is no reader. The first call with a reader caches every
		/// serialized key in one pass, so that later getters read from the cache.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null) {return false;}
			if (!m_loaded)
			{
				// The flag is set before the reads, so calls made while loading, or later ones,
				// skip this block.
				m_loaded = true;
				// UniqId is the only value assigned to a field here, and it is read with false
				// where every other key passes true; the remaining values are only cached.
				this.UniqId = XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
				XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
				XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "ID", true);
				XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Text", true);
				XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Schema", true);
				XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.Urn>(reader, this, options, "Urn", null);
				XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => {return new SelsaRen.Common.ServerLoader.ExtendedPropertyCollection((Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection)null, this);});
				XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.SqlPropertyCollection>(reader, this, options, "Properties", () => {return new SelsaRen.Common.ServerLoader.SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null);});
			}
			// Returns true on every call after the first as well, as long as a reader is present.
			return true;
		}
	}
}

/*
 * Wraps a database schema so that its ID, system-object flag, owner, name and extended properties
 * can be read from a live SMO object or from an XML snapshot, and can be scripted. FromXml stores
 * a reader, and from then on the getters use the cache that InternalLoad fills on first use.
 * Without a reader they ask the SMO object instead. ToXml can leave out system schemas, can
 * include the generated script, and writes Urn, ExtendedProperties and Properties as child
 * collections under UniqId.
 */
using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
	public class Schema : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Schema>, ISqlObject, ISqlScriptableObject
	{
		internal Schema(Microsoft.SqlServer.Management.Smo.Schema OriginalObject, SqlObjectBase Parent)
			: base(OriginalObject, Parent)
		{
		}

		public Schema()
		{
		}

		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// In snapshot mode the collection comes from the cache, where InternalLoad
					// registered it under this key.
					return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
				}
				// In live mode a new wrapper around the SMO collection is created on each access,
				// so two reads do not return the same instance.
				return new ExtendedPropertyCollection(GetProperty((Microsoft.SqlServer.Management.Smo.Schema x) => x.ExtendedProperties), this);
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
				return GetProperty((Microsoft.SqlServer.Management.Smo.Schema x) => x.ID);
			}
		}

		public bool IsSystemObject
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Schema x) => x.IsSystemObject);
			}
		}

		public string Owner
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Schema x) => x.Owner);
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
				return GetProperty((Microsoft.SqlServer.Management.Smo.Schema x) => x.Name);
			}
		}

		/// <summary>
		/// Both overloads pass straight to the base GenerateScript; this one uses its default
		/// options.
		/// </summary>
		public StringCollection Script()
		{
			return GenerateScript();
		}

		public StringCollection Script(ScriptGeneratorOptions Options)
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

		public override string ToString()
		{
			return Name;
		}

		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// When IgnoreSystemObject is set and the schema is a system object, nothing is
			// written, including the script and child collections. Reading IsSystemObject may
			// trigger the lazy load first.
			if (!options.IgnoreSystemObject || !IsSystemObject)
			{
				WriteStartElement(w, parentId);
				XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
				XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", GetValueSafe(() => IsSystemObject));
				XmlSerializationHelper.WriteAttributeString(w, "Owner", GetValueSafe(() => Owner));
				XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
				XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
				XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
				WriteEndElement(w);
				if (options.IncludeScript)
				{
					// The script lines are written as an AxScript string collection keyed by
					// UniqId, using the no-options Script overload.
					XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
				}
				Urn?.ToXml(w, UniqId, options);
				// ExtendedProperties goes between Urn and Properties, the same order in which
				// InternalLoad reads them.
				ExtendedProperties?.ToXml(w, UniqId, options);
				Properties?.ToXml(w, UniqId, options);
			}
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
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				// Unlike Urn, which passes null, ExtendedProperties and Properties pass a factory
				// that builds a collection owned by this schema; the ExtendedProperties one has a
				// null SMO source.
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this));
			}
			return true;
		}
	}
}

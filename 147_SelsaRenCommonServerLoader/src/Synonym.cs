/*
 * Wraps a SQL Server SMO synonym so that its properties can be read from a live SMO object or from
 * a saved XML snapshot. Every property getter first calls InternalLoad with m_reader. When that
 * returns true, the value comes from the snapshot cache through XmlSerializationHelper; otherwise
 * GetProperty reads it from the wrapped SMO object. FromXml supplies the reader and parent id that
 * switch the object into snapshot mode. ToXml writes the values back out as one element, followed
 * by child data keyed by UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
using System;

namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
	/// Exposes the SMO synonym's read-only metadata, plus scripting and XML round-tripping of that
	/// metadata.
	/// </summary>
	public class Synonym : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Synonym>, ISqlObject, ISqlScriptableObject
	{
		/// <summary>
		/// Wraps an existing SMO synonym under its parent node, so the getters can fall back to the
		/// live object.
		/// </summary>
		internal Synonym(Microsoft.SqlServer.Management.Smo.Synonym OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
		{
		}

		public Synonym()
		{
		}

		public string BaseDatabase
		{
			get
			{
				// InternalLoad returns true whenever m_reader is non-null and loads the snapshot
				// at most once. The cached value is then read with the lazy-load template options,
				// and GetProperty on the SMO object is skipped. Every getter below follows this
				// same two-way pattern.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BaseDatabase");
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Synonym x) => x.BaseDatabase);
			}
		}

		public string BaseObject
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BaseObject");
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Synonym x) => x.BaseObject);
			}
		}

		public string BaseSchema
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BaseSchema");
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Synonym x) => x.BaseSchema);
			}
		}

		public string BaseServer
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BaseServer");
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Synonym x) => x.BaseServer);
			}
		}

		public SynonymBaseType BaseType
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<SynonymBaseType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BaseType");
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Synonym x) => x.BaseType);
			}
		}

		public DateTime CreateDate
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate");
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Synonym x) => x.CreateDate);
			}
		}

		public DateTime DateLastModified
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified");
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Synonym x) => x.DateLastModified);
			}
		}

		/// <summary>
		/// Unlike the scalar properties, this getter returns a wrapper collection rather than a
		/// plain value.
		/// </summary>
		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// Uses the object variant of the cached read, because the snapshot holds a
					// collection under this name rather than a single attribute.
					return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties");
				}
				// Builds a new wrapper around the SMO collection on each call, so two reads return
				// different instances.
				return new ExtendedPropertyCollection(GetProperty((Microsoft.SqlServer.Management.Smo.Synonym x) => x.ExtendedProperties), this);
			}
		}

		public int ID
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID");
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Synonym x) => x.ID);
			}
		}

		public bool IsSchemaOwned
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSchemaOwned");
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Synonym x) => x.IsSchemaOwned);
			}
		}

		public string Owner
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner");
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Synonym x) => x.Owner);
			}
		}

		public string Schema
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schema");
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Synonym x) => x.Schema);
			}
		}

		/// <summary>
		/// Overrides the base name so that ToString and ToXml both resolve it through the same
		/// snapshot-or-live choice.
		/// </summary>
		public override string Name
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
				}
				return GetProperty((Microsoft.SqlServer.Management.Smo.Synonym x) => x.Name);
			}
		}

		/// <summary>
		/// Delegates to the base GenerateScript with its default options; ToXml uses this form when
		/// scripts are included.
		/// </summary>
		public System.Collections.Specialized.StringCollection Script()
		{
			return GenerateScript();
		}

		public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
		{
			return GenerateScript(Options);
		}

		/// <summary>
		/// Stores the reader and parent id but does not read anything yet. From then on, every
		/// getter takes the snapshot path. Loading is deferred to the first property access unless
		/// options.ForceLoad asks for it immediately.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			if (options.ForceLoad)
			{
				// The bool result is ignored here because the reader was just assigned, so the
				// only purpose of the call is to fill the cache eagerly.
				InternalLoad(m_reader, options);
			}
		}

		public override string ToString()
		{
			return Name;
		}

		public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
		{
			// Each attribute is taken from its public getter. A snapshot-backed object therefore
			// writes back its cached values, while a live object writes the current SMO values.
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "BaseDatabase", this.GetValueSafe(() => BaseDatabase));
			XmlSerializationHelper.WriteAttributeString(w, "BaseObject", this.GetValueSafe(() => BaseObject));
			XmlSerializationHelper.WriteAttributeString(w, "BaseSchema", this.GetValueSafe(() => BaseSchema));
			XmlSerializationHelper.WriteAttributeString(w, "BaseServer", this.GetValueSafe(() => BaseServer));
			XmlSerializationHelper.WriteAttributeString(w, "BaseType", this.GetValueSafe(() => BaseType));
			XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe(() => CreateDate));
			XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe(() => DateLastModified));
			XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => ID));
			XmlSerializationHelper.WriteAttributeString(w, "IsSchemaOwned", this.GetValueSafe(() => IsSchemaOwned));
			XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe(() => Owner));
			XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => Name));
			XmlSerializationHelper.WriteAttributeString(w, "Schema", this.GetValueSafe(() => Schema));
			XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => UserData));
			WriteEndElement(w);
			// The script is written only on request, as a string collection named AxScript and
			// tied to this object through UniqId.
			if (options.IncludeScript)
			{
				XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
			}
			// Child data goes after the element is closed and carries UniqId as its parent id. The
			// null-conditional calls skip any member that has no value.
			Urn?.ToXml(w, UniqId, options);
			ExtendedProperties?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);
		}

		/// <summary>
		/// Returns false only for a null reader, which sends the calling getter to its SMO
		/// fallback. Any non-null reader yields true, both on the first call and on later ones.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null)
			{
				return false;
			}
			if (!m_loaded)
			{
				// The flag is set before the reads begin, so a later call never repeats them, even
				// if one of the reads below throws part way through.
				m_loaded = true;
				// UniqId is the only value assigned here. The remaining calls discard their
				// results, and the getters later ask for the same names again.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "BaseDatabase");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "BaseObject");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "BaseSchema");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "BaseServer");
				XmlSerializationHelper.GetPropertyCached<SynonymBaseType>(reader, this, options, "BaseType");
				XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate");
				XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified");
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSchemaOwned");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Schema");
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");
				// Urn is read with the object variant because it is written by its own ToXml as
				// child data rather than as an attribute.
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
				// The lambdas give the helper a way to build collections owned by this synonym,
				// with no SMO collection behind them, for use when it creates these objects from
				// the snapshot.
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
			}
			return true;
		}
	}
}

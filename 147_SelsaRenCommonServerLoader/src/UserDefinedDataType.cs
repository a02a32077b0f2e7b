/*
 * Wraps a SQL Server SMO user-defined data type so that its properties can be read from either of
 * two sources: the live SMO object, or a saved XML snapshot. Every property getter first calls
 * InternalLoad with the stored reader. When a reader was set by FromXml, the value comes from the
 * helper's cache, which is filled once per object. Otherwise it comes from the wrapped SMO object
 * through GetProperty. ToXml writes the same properties back out as attributes, followed by child
 * elements tied to UniqId. Attribute names must therefore match the keys that InternalLoad reads.
 */
using System;
using System.Xml;
using SelsaRen.Common.Shared.Enumerators;
using BaseSqlDataType = Microsoft.SqlServer.Management.Smo.UserDefinedDataType;

namespace SelsaRen.Common.ServerLoader
{
	public class UserDefinedDataType : SqlScriptableObject<BaseSqlDataType>, ISqlObject, ISqlScriptableObject
	{
		
		#region Constructors
		
		/// <summary>
		/// Used when the object is built from a live server object; getters use GetProperty on it
		/// as long as no snapshot reader has been set.
		/// </summary>
		internal UserDefinedDataType(BaseSqlDataType OriginalObject, SqlObjectBase Parent)
			: base(OriginalObject, Parent)
		{
		}

		
		// required for serialization
		public UserDefinedDataType()
		{
		}

		#endregion

		#region Public properties
		
		/// <summary>
		/// Each getter follows the same pattern: InternalLoad returns false when m_reader is null,
		/// which sends the call to the live SMO object. When a reader exists, the first getter call
		/// loads every cached value, and the property is then looked up by the key string.
		/// </summary>
		public bool AllowIdentity
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// The type argument and key here must match the ones InternalLoad uses for
					// "AllowIdentity", or the cached value will not line up.
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AllowIdentity");
				}

				return this.GetProperty(x => x.AllowIdentity);
			}
		}
		
		public string Collation
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Collation");
				}

				return this.GetProperty(x => x.Collation);
			}
		}
		
		public string Default
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Default");
				}

				return this.GetProperty(x => x.Default);
			}
		}
		
		public string DefaultSchema
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultSchema");
				}

				return this.GetProperty(x => x.DefaultSchema);
			}
		}
		
		/// <summary>
		/// On the live path a new wrapper is built on every access, so the result is never null
		/// there. Two reads, such as the null check and the call in ToXml, get different instances.
		/// </summary>
		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// Uses GetPropertyObjectCached rather than GetPropertyCached because the value
					// is an object collection, created in InternalLoad by the factory lambda.
					return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties");
				}

				return new ExtendedPropertyCollection(this.GetProperty(x => x.ExtendedProperties), this);
			}
		}
		
		public int ID
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID");
				}

				return this.GetProperty(x => x.ID);
			}
		}
		
		public bool IsSchemaOwned
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSchemaOwned");
				}

				return this.GetProperty(x => x.IsSchemaOwned);
			}
		}
		
		public int Length
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Length");
				}

				return this.GetProperty(x => x.Length);
			}
		}
		
		/// <summary>
		/// Typed as short, unlike Length which is int; the snapshot read uses short as well, so the
		/// two types must stay in step.
		/// </summary>
		public short MaxLength
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<short>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaxLength");
				}

				return this.GetProperty(x => x.MaxLength);
			}
		}
		
		public bool Nullable
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Nullable");
				}

				return this.GetProperty(x => x.Nullable);
			}
		}
		
		public int NumericPrecision
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumericPrecision");
				}

				return this.GetProperty(x => x.NumericPrecision);
			}
		}
		
		public int NumericScale
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumericScale");
				}

				return this.GetProperty(x => x.NumericScale);
			}
		}
		
		public string Owner
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner");
				}

				return this.GetProperty(x => x.Owner);
			}
		}
		
		public string Rule
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Rule");
				}

				return this.GetProperty(x => x.Rule);
			}
		}
		
		public string RuleSchema
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RuleSchema");
				}

				return this.GetProperty(x => x.RuleSchema);
			}
		}
		
		public string Schema
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schema");
				}

				return this.GetProperty(x => x.Schema);
			}
		}
		
		public string SystemType
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SystemType");
				}

				return this.GetProperty(x => x.SystemType);
			}
		}
		
		public bool VariableLength
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "VariableLength");
				}

				return this.GetProperty(x => x.VariableLength);
			}
		}
		
		/// <summary>
		/// Overrides the base Name so that ToString and ToXml return the snapshot value when a
		/// reader is present.
		/// </summary>
		public override string Name 
		{
			get
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
				}

				return this.GetProperty(x => x.Name);
			}
		}
		#endregion
		
		#region Public methods
		
		/// <summary>
		/// Both overloads delegate to the base GenerateScript; ToXml calls this parameterless form
		/// when options.IncludeScript is set.
		/// </summary>
		public System.Collections.Specialized.StringCollection Script()
		{
			return this.GenerateScript();
		}
		
		public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
		{
			return this.GenerateScript(Options);
		}
		
		/// <summary>
		/// Only records the reader and parent id. Unless ForceLoad is set, nothing is read until
		/// the first getter triggers InternalLoad. That first load then uses
		/// OptionsTemplateLazyLoad, not the options passed here. With ForceLoad, these options are
		/// used instead, and m_loaded stops any later reload.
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
		
		/// <summary>
		/// Writes the element start with parentId, then one attribute per property, then closes the
		/// element. Script text, Urn, extended properties and properties follow as separate
		/// elements keyed by UniqId, which lets a reader link them back to this object.
		/// </summary>
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			this.WriteStartElement(w, parentId);
		
			// Each getter is wrapped in GetValueSafe, so reading a property that the source cannot
			// supply goes through that helper instead of calling the getter directly.
			XmlSerializationHelper.WriteAttributeString(w, "AllowIdentity", GetValueSafe(() => AllowIdentity));
			XmlSerializationHelper.WriteAttributeString(w, "Collation", GetValueSafe(() => this.Collation));
			XmlSerializationHelper.WriteAttributeString(w, "Default", GetValueSafe(() => this.Default));
			XmlSerializationHelper.WriteAttributeString(w, "DefaultSchema", GetValueSafe(() => this.DefaultSchema));
			XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
			XmlSerializationHelper.WriteAttributeString(w, "IsSchemaOwned", GetValueSafe(() => IsSchemaOwned));
			XmlSerializationHelper.WriteAttributeString(w, "Length", GetValueSafe(() => Length));
			XmlSerializationHelper.WriteAttributeString(w, "MaxLength", GetValueSafe(() => MaxLength));
			XmlSerializationHelper.WriteAttributeString(w, "Nullable", GetValueSafe(() => Nullable));
			XmlSerializationHelper.WriteAttributeString(w, "NumericPrecision", GetValueSafe(() => NumericPrecision));
			XmlSerializationHelper.WriteAttributeString(w, "NumericScale", GetValueSafe(() => NumericScale));
			XmlSerializationHelper.WriteAttributeString(w, "Owner", GetValueSafe(() => Owner));
			XmlSerializationHelper.WriteAttributeString(w, "Rule", GetValueSafe(() => this.Rule));
			XmlSerializationHelper.WriteAttributeString(w, "RuleSchema", GetValueSafe(() => RuleSchema));
			XmlSerializationHelper.WriteAttributeString(w, "SystemType", GetValueSafe(() => SystemType));
			XmlSerializationHelper.WriteAttributeString(w, "VariableLength", GetValueSafe(() => VariableLength));
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
			XmlSerializationHelper.WriteAttributeString(w, "Schema", GetValueSafe(() => this.Schema));
			// State and UserData have no getters in this class. InternalLoad reads them back as
			// SQLState and object.
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
			WriteEndElement(w);

			if (options.IncludeScript)
			{
				// The generated script lines are stored as a collection named "AxScript" under
				// this object's UniqId.
				XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", UniqId);
			}

			if (this.Urn != null)
			{
				this.Urn.ToXml(w, UniqId, options);
			}

			// Reading ExtendedProperties here may itself trigger InternalLoad if the object has a
			// reader that has not been loaded yet.
			if (ExtendedProperties != null)
			{
				ExtendedProperties.ToXml(w, UniqId, options);
			}

			if (Properties != null)
			{
				Properties.ToXml(w, UniqId, options);
			}
		}
		#endregion

		#region Protected & private methods
		/// <summary>
		/// Returning false means no snapshot is attached and callers should use the live object.
		/// Returning true means the cache is usable, both on the first call and on later calls.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null)
			{
				return false;
			}

			if (!m_loaded)
			{
				// The flag is set before any read. If a read below throws, the object stays marked
				// as loaded, and the values after the failing key are never read on a later call.
				m_loaded = true;

				// UniqId is read first and assigned here, because ToXml and the child collections
				// use it as their parent id. It is the only read that passes the extra false
				// argument.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AllowIdentity");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Collation");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Default");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultSchema");
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSchemaOwned");
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Length");
				XmlSerializationHelper.GetPropertyCached<short>(reader, this, options, "MaxLength");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Nullable");
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "NumericPrecision");
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "NumericScale");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Rule");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "RuleSchema");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "SystemType");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "VariableLength");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Schema");
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");

				// Urn is cached here so that ToXml's Urn check sees the snapshot object.
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");

				// The factories pass a null SMO collection, since a snapshot-loaded object has no
				// live collection to wrap.
				XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", ()=>new ExtendedPropertyCollection((Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection)null, this));
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", ()=>new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));

			}

			// Returns true even when the data was already loaded, so getters read from the cache
			// on every call once a reader exists.
			return true;
		}
		#endregion
	} // public class UserDefinedDataType
} // namespace SelsaRen.Common.ServerLoader

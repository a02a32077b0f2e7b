/*
 * Wraps a SQL Server sequence so its settings can be read from either of two sources: a live SMO
 * Sequence object, or a snapshot read back from XML. Each property getter first calls
 * InternalLoad. When a SnapReader was attached by FromXml, the getter returns the cached snapshot
 * value; when no reader was attached, it asks the wrapped SMO object. ToXml writes the opposite
 * direction: one element holding the scalar attributes, then optional script lines, then child
 * objects keyed by this object's UniqId. The attribute names written there are the same keys the
 * getters and InternalLoad look up, so a snapshot can be read back.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System.Xml;
using System.Xml.Serialization;
using Dapper;
using System.Data.SqlClient;
using SelsaRen.Common.Extensions;
using SelsaRen.Common.ServerLoader.SequenceUtil;

namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
	/// Represents a SQL Sequence. Implements <see cref="ISqlObject"/> interface.
	/// </summary>
	public class Sequence : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Sequence>, ISqlObject, ISqlScriptableObject
	{

		/// <summary>
		/// Live mode: m_reader stays null unless FromXml is called later, so InternalLoad returns
		/// false and every getter falls through to GetProperty on this SMO object.
		/// </summary>
		internal Sequence(Microsoft.SqlServer.Management.Smo.Sequence OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
		{
		}

		/// <summary>
		/// Initializes an instance of Sequence
		/// </summary>
		/// <remarks><example>
		/// How to use this empty constructor
		/// </example>
		/// <code>
		/// Sequence SqlObj = new Sequence();
		/// </code>
		/// </remarks>
        public Sequence() : base()
        {
        }

		/// <summary>Sequence cache value.</summary>
		public int CacheSize { get
		{
			// The lazy-load options template is used here, so the first getter touched after
			// FromXml triggers the full snapshot load; later calls find m_loaded set and go
			// straight to the cache.
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// The key "CacheSize" must match the attribute name in ToXml and the key in
				// InternalLoad; if any one of the three is renamed alone, the value is no longer
				// found on reload.
				return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CacheSize", true);
			}
			// Reached only when no reader is attached; the lambda picks the matching property off
			// the wrapped SMO Sequence.
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.CacheSize);
		}
		}

		/// <summary>When the object was created.</summary>
		public DateTime CreateDate { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.CreateDate);
		}
		}

		/// <summary>Sequence current value.</summary>
		public object CurrentValue { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// Typed object, matching the SMO getter, because the value's numeric type depends
				// on the sequence's DataType; the cache is read as object as well, so callers must
				// cast.
				return XmlSerializationHelper.GetPropertyCached<object>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CurrentValue", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.CurrentValue);
		}
		}

		/// <summary>
		/// Data type of the sequential numbers.
		/// </summary>
		public DataType DataType { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// Passes a null factory here, while InternalLoad passes one that builds an empty
				// DataType; this getter relies on that earlier load having filled the cache.
				return XmlSerializationHelper.GetPropertyObjectCached<DataType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DataType", null);
			}
			// Builds a new wrapper around the SMO DataType on every call, so two reads return two
			// distinct DataType instances.
			return new DataType(GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.DataType), this);
		}
		}

		/// <summary>When the object was last modified.</summary>
		public DateTime DateLastModified { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.DateLastModified);
		}
		}

		/// <summary>Collection of user extended attributes.</summary>
		public ExtendedPropertyCollection ExtendedProperties { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
			}
			// Like DataType, a fresh ExtendedPropertyCollection wrapper is built on each live
			// read, with this sequence as its parent.
			return new ExtendedPropertyCollection(GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.ExtendedProperties), this);
		}
		}

		/// <summary>Internal SQL Server ID.</summary>
		public int ID { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.ID);
		}
		}

		/// <summary>Sequence increment value.</summary>
		public object IncrementValue { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// Increment, max, min and start values are all kept as object for the same reason
				// as CurrentValue.
				return XmlSerializationHelper.GetPropertyCached<object>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IncrementValue", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.IncrementValue);
		}
		}

		/// <summary>Indicates whether the sequence restarts at the minimum value when it reaches the maximum value.</summary>
		public bool IsCycleEnabled { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsCycleEnabled", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.IsCycleEnabled);
		}
		}

		/// <summary>Indicates whether the sequence has been used to its fullest extent.</summary>
		public bool IsExhausted { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsExhausted", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.IsExhausted);
		}
		}

		/// <summary>Indicates whether the Sequence object owns its schema.</summary>
		public bool IsSchemaOwned { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSchemaOwned", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.IsSchemaOwned);
		}
		}

		/// <summary>Sequence max value.</summary>
		public object MaxValue { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<object>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaxValue", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.MaxValue);
		}
		}

		/// <summary>Sequence min value.</summary>
		public object MinValue { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<object>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MinValue", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.MinValue);
		}
		}

		/// <summary>Gets the owner of the sequence.</summary>
		public string Owner { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.Owner);
		}
		}

		/// <summary>Database objects are assigned to schemas that group associated objects together.</summary>
		public string Schema { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schema", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.Schema);
		}
		}

		/// <summary>Indicates whether sequential numbers are to be stored in cache.</summary>
		public SequenceCacheType SequenceCacheType { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// Enum value; in snapshot mode it is read back through the same typed cache as the
				// other scalars.
				return XmlSerializationHelper.GetPropertyCached<SequenceCacheType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SequenceCacheType", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.SequenceCacheType);
		}
		}

		/// <summary>Sequence start value.</summary>
		public object StartValue { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<object>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "StartValue", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.StartValue);
		}
		}

		/// <summary>Gets the property Name. The name of the object.</summary>
		public override string Name { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// Overrides the base Name so that ToString and the written "Name" attribute follow
				// the same cache-or-SMO choice as the other properties.
				return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Sequence x) => x.Name);
		}
		}

		/// <summary>Generate SQL DDL Script.</summary>
		public StringCollection Script()
		{
			// Delegates to the base script generator with its default options.
			return GenerateScript();
		}

		/// <summary>
		/// Generates a SQL DDL Script with specific options
		/// </summary>
		/// <param name="Options">Options to use for generation.</param>
		public StringCollection Script(ScriptGeneratorOptions Options)
		{
			return GenerateScript(Options);
		}

		///<summary>
		///Loads an object from XML stream
		///</summary>
		///<param name="reader">XML reader object</param>
		///<param name="options">Optional options that instruct how to load</param>
		///<param name="parentId">Optional parent object id</param>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			// Only stores the reader and parent id; no data is read yet unless ForceLoad is set.
			m_reader = reader;
			m_parentId = parentId;
			// Without ForceLoad the load waits for the first property access. Example: FromXml
			// with ForceLoad false, then reading Owner, runs InternalLoad once and returns the
			// cached Owner.
			if (options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}

		/// <summary>
		/// <see cref="object.ToString"/> member
		/// </summary>	
		/// <returns>Name</returns>
		public override string ToString()
		{
			// Goes through the Name getter, so in snapshot mode this can trigger the lazy load.
			return Name;
		}

		///<summary>
		///Writes an object to XML stream
		///</summary>
		///<param name="w">XML writer object</param>
		///<param name="options">Optional options that instruct what to include</param>
		///<param name="parentId">Optional parent object id</param>
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// Opens this object's element; the scalar attributes below must be written before
			// WriteEndElement closes it.
			WriteStartElement(w, parentId);

			// Each getter is passed as a lambda, so GetValueSafe decides when, and whether, the
			// property is evaluated.
			XmlSerializationHelper.WriteAttributeString(w, "CacheSize", GetValueSafe(() => CacheSize));
			XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe(() => CreateDate));
			XmlSerializationHelper.WriteAttributeString(w, "CurrentValue", GetValueSafe(() => CurrentValue));
			XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe(() => DateLastModified));
			XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
			XmlSerializationHelper.WriteAttributeString(w, "IncrementValue", GetValueSafe(() => IncrementValue));
			XmlSerializationHelper.WriteAttributeString(w, "IsCycleEnabled", GetValueSafe(() => IsCycleEnabled));
			XmlSerializationHelper.WriteAttributeString(w, "IsExhausted", GetValueSafe(() => IsExhausted));
			XmlSerializationHelper.WriteAttributeString(w, "IsSchemaOwned", GetValueSafe(() => IsSchemaOwned));
			XmlSerializationHelper.WriteAttributeString(w, "MaxValue", GetValueSafe(() => MaxValue));
			XmlSerializationHelper.WriteAttributeString(w, "MinValue", GetValueSafe(() => MinValue));
			XmlSerializationHelper.WriteAttributeString(w, "Owner", GetValueSafe(() => Owner));
			XmlSerializationHelper.WriteAttributeString(w, "SequenceCacheType", GetValueSafe(() => SequenceCacheType));
			XmlSerializationHelper.WriteAttributeString(w, "StartValue", GetValueSafe(() => StartValue));
			XmlSerializationHelper.WriteAttributeString(w, "Schema", GetValueSafe(() => Schema));
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			// State and UserData are not declared in this class; they are still written here and
			// reloaded in InternalLoad with the same keys.
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));

			WriteEndElement(w);

			// Script lines are stored under the key "AxScript", tied to this object by UniqId.
			if (options.IncludeScript)
            {
				XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
			}

			// Child objects are written after this element is closed, and UniqId is passed as
			// their parent id so they can be matched back to this sequence.
			Urn?.ToXml(w, UniqId, options);

			ExtendedProperties?.ToXml(w, UniqId, options);

			// In live mode the getter builds a new wrapper, so this null check only matters for a
			// cached value.
			DataType?.ToXml(w, UniqId, options);

			Properties?.ToXml(w, UniqId, options);
		}

		///<summary>
		///Loads an object from SnapReader
		///</summary>
		///<param name="reader">SnapReader object</param>
		///<param name="options">Options that instruct how to load</param>
		///<returns>True if loaded, false otherwise</returns>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			// No reader means live mode; returning false sends each getter to the SMO object.
			if(reader == null)
			{
				return false;
			}

			if(!m_loaded)
			{
				// The flag is set before any reads, so a second call made during or after the load
				// does not repeat it; if a read throws partway, later calls will not retry it.
				m_loaded = true;


				// UniqId is assigned directly because ToXml and the child objects use it as the
				// parent id; the remaining calls only fill the cache.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "CacheSize", true);
				XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
				// The declared type of each cached value must match the type its getter asks for,
				// or the two lookups would disagree.
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "CurrentValue", true);
				XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "IncrementValue", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsCycleEnabled", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsExhausted", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSchemaOwned", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "MaxValue", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "MinValue", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
				XmlSerializationHelper.GetPropertyCached<SequenceCacheType>(reader, this, options, "SequenceCacheType", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "StartValue", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Schema", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				// Urn gets no factory, so a snapshot without a Urn leaves it without an instance;
				// ToXml guards it with a null check.
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				// These factories build wrappers with no SMO object behind them, each tied to this
				// sequence as parent, so the helper has an instance to fill from the snapshot.
				XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached<DataType>(reader, this, options, "DataType", () => new DataType(null, this));
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
				}
		// Returns true whenever a reader exists, whether or not this call performed the load.
		return true;
		}

		

	
	}

}

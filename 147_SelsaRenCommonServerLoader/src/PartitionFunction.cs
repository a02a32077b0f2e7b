/*
 * Represents a partition function, with its range boundary values, parameters and extended
 * properties, taken either from a live SMO partition function or from a snapshot loaded through a
 * SnapReader. Each getter tries InternalLoad first and uses the cached snapshot value when a
 * reader exists; otherwise it reads the SMO object through GetProperty. In live mode, the
 * collection getters build a new local collection around the SMO one, with this object as parent,
 * on every call. ToXml writes the scalar attributes, then the optional script text and child
 * collections, and finally the range values as separate objects, all tied to this object's UniqId.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
	public partial class PartitionFunction : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.PartitionFunction>, ISqlObject, ISqlScriptableObject
	{
		/// <summary>
		/// Partial hook; if no part of the class implements it, the call below is removed at
		/// compile time.
		/// </summary>
		static partial void OnConstructorCreated(Microsoft.SqlServer.Management.Smo.PartitionFunction OriginalObject, SqlObjectBase Parent);
		internal PartitionFunction(Microsoft.SqlServer.Management.Smo.PartitionFunction OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
		{
			OnConstructorCreated(OriginalObject, Parent);
		}


		public PartitionFunction()
		{
		}


		public DateTime CreateDate
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (DateTime)XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
				return GetProperty<DateTime>(x=>x.CreateDate);
			}
		}
		public SelsaRen.Common.ServerLoader.ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				// In snapshot mode the collection comes from the cache that InternalLoad
				// registered with a factory; in live mode a fresh wrapper is built around the SMO
				// collection on each access.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (SelsaRen.Common.ServerLoader.ExtendedPropertyCollection)XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
				return new ExtendedPropertyCollection(GetProperty<Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection>(x=>x.ExtendedProperties), this);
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
		public int NumberOfPartitions
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (int)XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumberOfPartitions", true);
				return GetProperty<int>(x=>x.NumberOfPartitions);
			}
		}
		public SelsaRen.Common.ServerLoader.PartitionFunctionParameterCollection PartitionFunctionParameters
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (SelsaRen.Common.ServerLoader.PartitionFunctionParameterCollection)XmlSerializationHelper.GetPropertyObjectCached<PartitionFunctionParameterCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PartitionFunctionParameters", null);
				return new PartitionFunctionParameterCollection(GetProperty<Microsoft.SqlServer.Management.Smo.PartitionFunctionParameterCollection>(x=>x.PartitionFunctionParameters), this);
			}
		}
		public RangeType RangeType
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (RangeType)XmlSerializationHelper.GetPropertyCached<RangeType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RangeType", true);
				return GetProperty<Microsoft.SqlServer.Management.Smo.RangeType>(x=>x.RangeType);
			}
		}
		public object[] RangeValues
		{
			get
			{
				// Unlike the other values, RangeValues is not read with GetPropertyCached and
				// InternalLoad never touches it; each snapshot access calls FromXmlObjects with
				// UniqId to gather the RangeValues objects written by ToXml.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (object[])XmlSerializationHelper.FromXmlObjects(m_reader, this, UniqId, "RangeValues");
				// The SMO value is cast to object[]; this array is what ToXml writes both as an
				// attribute and as separate objects.
				return GetProperty<object[]>(x=>(object[])x.RangeValues);
			}
		}
		public override string Name
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return (string)XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
				return GetProperty<string>(x=>x.Name);
			}
		}


		/// <summary>
		/// Both overloads hand off to the base GenerateScript; ToXml calls the parameterless one
		/// when IncludeScript is set.
		/// </summary>
		public StringCollection Script()
		{
			return GenerateScript();
		}
		public StringCollection Script(ScriptGeneratorOptions Options)
		{
			return GenerateScript(Options);
		}


		/// <summary>
		/// Only stores the reader and parent id; parsing happens now under ForceLoad, and otherwise
		/// on the first getter call.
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


		/// <summary>
		/// Returns Name, so in snapshot mode turning the object into text triggers InternalLoad.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
		public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
		{
			// RangeValues is written twice: once as an attribute on the element, and at the end as
			// separate objects under UniqId, which is the form the RangeValues getter reads back.
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "CreateDate",   GetValueSafe<DateTime>(() => CreateDate));
			XmlSerializationHelper.WriteAttributeString(w, "ID",   GetValueSafe<int>(() => ID));
			XmlSerializationHelper.WriteAttributeString(w, "NumberOfPartitions",   GetValueSafe<int>(() => NumberOfPartitions));
			XmlSerializationHelper.WriteAttributeString(w, "RangeType",   GetValueSafe<RangeType>(() => RangeType));
			XmlSerializationHelper.WriteAttributeString(w, "Name",   GetValueSafe<string>(() => Name));
			XmlSerializationHelper.WriteAttributeString(w, "RangeValues",   GetValueSafe<object[]>(() => RangeValues));
			XmlSerializationHelper.WriteAttributeString(w, "State",   GetValueSafe<SQLState>(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData",   GetValueSafe<object>(() => UserData));

			WriteEndElement(w);

			// Script lines are written as an AxScript string collection linked by UniqId; with
			// IncludeScript off, no script is generated at all.
			if (options.IncludeScript) XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
			Urn?.ToXml(w, UniqId, options);
			ExtendedProperties?.ToXml(w, UniqId, options);
			// Parameters are left out when IgnoreObjectType marks PARTITIONFUNCTIONPARAMETER; Urn,
			// extended properties and Properties are skipped only when they are null.
			if (!options.IgnoreObjectType[SelsaRen.Common.ServerLoader.SnapObjectType.PARTITIONFUNCTIONPARAMETER]) PartitionFunctionParameters?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);
			XmlSerializationHelper.ToXmlObjects(w, RangeValues, "RangeValues", UniqId);
		}


		#region Inner Parsing Methods
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if(reader == null) return false;
			// Loads every cached value in one pass on the first call; m_loaded is set first, so
			// later or re-entrant calls go straight to returning true.
			if(m_loaded == false)
			{
				m_loaded = true;
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "NumberOfPartitions", true);
				XmlSerializationHelper.GetPropertyCached<RangeType>(reader, this, options, "RangeType", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				// Each lambda builds a collection with no SMO source and this object as parent;
				// SqlPropertyCollection takes the parent as its first argument, while the other
				// two collections take it second.
				XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", ()=> new ExtendedPropertyCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached<PartitionFunctionParameterCollection>(reader, this, options, "PartitionFunctionParameters", ()=> new PartitionFunctionParameterCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", ()=> new SqlPropertyCollection(this, null));
			}
			return true;
		}
		#endregion
    }
}

/*
 * Wraps one SQL Server user-defined aggregate so its metadata can be read either live from an SMO
 * object or from a snapshot XML reader, and written back to XML. Each property getter first calls
 * InternalLoad. When FromXml has set a reader, the value comes from the reader-backed cache;
 * otherwise it comes from the wrapped SMO object through GetProperty. InternalLoad pulls every
 * attribute and child object into that cache once per instance, guarded by m_loaded. ToXml writes
 * the scalar attributes, the optional script and then the child objects under this object's
 * UniqId, in the same order InternalLoad reads them.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    public class UserDefinedAggregate : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.UserDefinedAggregate>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// Wraps a live SMO aggregate under its parent; while m_reader stays null, every getter
        /// reads from this SMO object.
        /// </summary>
        internal UserDefinedAggregate(Microsoft.SqlServer.Management.Smo.UserDefinedAggregate OriginalObject, SqlObjectBase Parent)
        : base(OriginalObject, Parent)
        {}
        
        /// <summary>
        /// Builds an instance with no SMO object passed in; FromXml is the path shown here that
        /// gives it a reader to read values from.
        /// </summary>
        public UserDefinedAggregate()
        {}
        
        /// <summary>
        /// Every getter in this class follows the same pattern: InternalLoad returns true only for
        /// a non-null m_reader, so a snapshot-loaded object answers from the cache, while a live
        /// one reads the SMO property on each access.
        /// </summary>
        public string AssemblyName
        {
            get 
            {
              // The cache is queried with the shared lazy-load template options, not with the
              // options that were passed to FromXml.
              if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))	
        			return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AssemblyName", true);
               return GetProperty<string>(x=> x.AssemblyName);
            }
        }
        
        public string ClassName
        {
            get 
            {
              if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))	
        			return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ClassName", true);
               return GetProperty<string>(x=> x.ClassName);
            }
        }
        
        public System.DateTime CreateDate
        {
            get 
            {
              if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))	
        			return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
               return GetProperty<System.DateTime>(x=> x.CreateDate);
            }
        }
        
        /// <summary>
        /// Object-valued property. On the snapshot path a null factory is passed here, whereas
        /// InternalLoad, which runs just before, passes one that builds a DataType with no SMO
        /// object. On the live path a new DataType wrapper parented to this object is built on
        /// every call.
        /// </summary>
        public DataType DataType
        {
            get 
            {
              if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))	
        			return XmlSerializationHelper.GetPropertyObjectCached<DataType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DataType", null);
              return new DataType(GetProperty<Microsoft.SqlServer.Management.Smo.DataType>(x=> x.DataType), this);
            }
        }
        
        public System.DateTime DateLastModified
        {
            get 
            {
              if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))	
        			return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
               return GetProperty<System.DateTime>(x=> x.DateLastModified);
            }
        }
        
        /// <summary>
        /// As with DataType, the live path wraps the SMO collection in a fresh
        /// ExtendedPropertyCollection on each call, so two reads return two distinct wrappers.
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get 
            {
              if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))	
        			return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
              return new ExtendedPropertyCollection(GetProperty<Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection>(x=> x.ExtendedProperties), this);
            }
        }
        
        public int ID
        {
            get 
            {
              if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))	
        			return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
               return GetProperty<int>(x=> x.ID);
            }
        }
        
        public bool IsSchemaOwned
        {
            get 
            {
              if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))	
        			return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSchemaOwned", true);
               return GetProperty<bool>(x=> x.IsSchemaOwned);
            }
        }
        
        public string Owner
        {
            get 
            {
              if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))	
        			return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
               return GetProperty<string>(x=> x.Owner);
            }
        }
        
        /// <summary>
        /// The same two-path rule applies; ToXml can skip writing this collection through
        /// IgnoreObjectType, but reading it is not gated.
        /// </summary>
        public UserDefinedAggregateParameterCollection Parameters
        {
            get 
            {
              if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))	
        			return XmlSerializationHelper.GetPropertyObjectCached<UserDefinedAggregateParameterCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Parameters", null);
              return new UserDefinedAggregateParameterCollection(GetProperty<Microsoft.SqlServer.Management.Smo.UserDefinedAggregateParameterCollection>(x=> x.Parameters), this);
            }
        }
        
        public string Schema
        {
            get 
            {
              if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))	
        			return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schema", true);
               return GetProperty<string>(x=> x.Schema);
            }
        }

        /// <summary>
        /// Overrides the base name so that ToString and the XML Name attribute follow the same
        /// reader-or-SMO choice as the other properties.
        /// </summary>
        public override string Name
        {
            get 
            {
              if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))	
        			return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
               return GetProperty<string>(x=> x.Name );
            }
        }
        
        /// <summary>
        /// Both overloads hand off to the base GenerateScript; ToXml uses this no-argument form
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
        /// Only records the reader and the parent id, and loading waits for the first property
        /// access unless ForceLoad asks for it now. For example, with ForceLoad false nothing is
        /// read until Name is first requested, which then runs InternalLoad once.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override string ToString()
        {
            return Name;
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The attributes below are produced through the public getters, so a snapshot-loaded
            // instance writes back the values it read, and a live one writes the current SMO
            // values.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "AssemblyName", GetValueSafe(()=>this.AssemblyName));
            XmlSerializationHelper.WriteAttributeString(w, "ClassName", GetValueSafe(()=>this.ClassName));
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe(()=>this.CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe(()=>this.DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(()=>this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsSchemaOwned", GetValueSafe(()=>this.IsSchemaOwned));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", GetValueSafe(()=>this.Owner));
            XmlSerializationHelper.WriteAttributeString(w, "Schema", GetValueSafe(()=>this.Schema));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(()=>this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(()=>this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(()=>this.UserData));
            WriteEndElement(w);
            // The script is written only on request and is tagged with UniqId, the same id the
            // child objects below receive as their parent.
            if (options.IncludeScript)
            {
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", UniqId);
            }
            
            
            // Children are written after WriteEndElement and are linked by passing UniqId as their
            // parent id. The order Urn, ExtendedProperties, Parameters, DataType, Properties
            // matches the order InternalLoad reads them.
            Urn?.ToXml(w, UniqId, options);
            ExtendedProperties?.ToXml(w, UniqId, options);
            // Only Parameters can be left out through the IgnoreObjectType flag; the other
            // children have no such check here.
            if (!options.IgnoreObjectType[SnapObjectType.USERDEFINEDAGGREGATEPARAMETER])
                Parameters?.ToXml(w, UniqId, options);
            DataType?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

		/// <summary>
		/// Returns false only when there is no reader, which is what sends every getter to the SMO
		/// path. It returns true for any non-null reader, whether or not this call did the loading.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                // The flag is set before the reads, so the batch runs at most once per instance,
                // and a read that throws is not retried on later calls.
                m_loaded = true;
                // UniqId is fetched first and kept in a field because ToXml passes it to the
                // script and to every child as the parent id.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AssemblyName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ClassName", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSchemaOwned", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Schema", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // Child objects get factories that build wrappers with a null SMO object, parented
                // to this instance. SqlPropertyCollection takes its two arguments in the opposite
                // order, and Urn gets no factory at all.
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", ()=>new ExtendedPropertyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<UserDefinedAggregateParameterCollection>(reader, this, options, "Parameters", ()=>new UserDefinedAggregateParameterCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<DataType>(reader, this, options, "DataType", ()=>new DataType(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", ()=>new SqlPropertyCollection(this, null));}

            return true;
        }
    }
}

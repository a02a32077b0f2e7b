using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents a Default Constraint
    /// </summary>
    public class DefaultConstraint : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.DefaultConstraint>, ISqlObject, ISqlScriptableObject
    {
        #region Constructor & Destructor

        /// <summary>
        /// Represents a Default Constraint
        /// </summary>
        internal DefaultConstraint(Microsoft.SqlServer.Management.Smo.DefaultConstraint OriginalObject, SqlObjectBase Parent)
            :base(OriginalObject, Parent)
        {
            
        }

        /// <summary>
        /// Represents a Default Constraint
        /// </summary>
        public DefaultConstraint()
        {
            
        }
        #endregion Constructor & Destructor


        #region Public Properties
		
		/// <summary>
        /// Property exposed in SMO Type: System.DateTime
        /// </summary>
        public DateTime CreateDate
        {
           // Once a snapshot reader has been set, every getter in this class reads the cached
           // snapshot value and never queries the server.
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
                    
                // Else return current data
                else
		            return GetProperty<System.DateTime>(x => x.CreateDate);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: System.DateTime
        /// </summary>
        public DateTime DateLastModified
        {
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
                    
                // Else return current data
                else
		            return GetProperty<System.DateTime>(x => x.DateLastModified);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
           // In snapshot mode the collection comes from the object cache filled by InternalLoad.
           // In live mode every call builds a new wrapper around the SMO collection.
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                    
                // Else return current data
                else
		            return new ExtendedPropertyCollection(GetProperty<Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection>(x => x.ExtendedProperties), this);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: System.Int32
        /// </summary>
        public int ID
        {
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                    
                // Else return current data
                else
		            return GetProperty<System.Int32>(x => x.ID);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: System.Boolean
        /// </summary>
        public bool IsFileTableDefined
        {
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsFileTableDefined", true);
                    
                // Else return current data
                else
		            return GetProperty<System.Boolean>(x => x.IsFileTableDefined);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: System.Boolean
        /// </summary>
        public bool IsSystemNamed
        {
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemNamed", true);
                    
                // Else return current data
                else
		            return GetProperty<System.Boolean>(x => x.IsSystemNamed);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: System.String
        /// </summary>
        public string Text
        {
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Text", true);
                    
                // Else return current data
                else
		            return GetProperty<System.String>(x => x.Text);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: System.String
        /// </summary>
        public override string Name
        {
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                    
                // Else return current data
                else
		            return GetProperty<System.String>(x => x.Name);
            }
        }		
		
        #endregion Public Properties


        #region Public Methods
        /// <summary>
        /// Script an object.
        /// </summary>
        public StringCollection Script()
        {
                // Script generation is delegated to the base class. ToXml calls this whenever
                // IncludeScript is set.
                return GenerateScript();
        }
        
        /// <summary>
        /// Script an object with options
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
                return GenerateScript(Options);
        }
        
        /// <summary>
        /// Loads XML serialization.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Only the reader and parent id are kept here. Reading is deferred until the first
            // property access unless ForceLoad is set.
            m_reader = reader;
            m_parentId = parentId;
            
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }
        
        /// <summary>
        /// Returns an object Name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }  

        /// <summary>
        /// Serializes to XML all properties defined with SnapProperyWithUrnAttribute or SnapProperyNoUrnAttribute.
        /// This method is the lower level of the framework's methods to serialize to XML. Every other ToXml method will
        /// call this method to serialize an object to XML. This method will serialize only SMO objects in memory with loaded data. This
        /// method executes no additional query to serialize more objects to XML.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // When this object type is ignored in the options, the element, its script and all
            // child objects are skipped.
            if (options.IgnoreObjectType[SnapObjectType.DEFAULTCONSTRAINT])
                return;
            WriteStartElement(w, parentId);
            // The constant true guards let each attribute be switched off individually without
            // changing the call shape.
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe(() => CreateDate));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe(() => DateLastModified));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "IsFileTableDefined", GetValueSafe(() => IsFileTableDefined));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "Text", GetValueSafe(() => Text));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "IsSystemNamed", GetValueSafe(() => IsSystemNamed));}
            // State and UserData come from the base class and are also restored by InternalLoad.
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));}
            // The element is closed before the script and children are written, so these follow as
            // siblings keyed by UniqId rather than being nested inside it.
            WriteEndElement(w);
            
            // Serialize object script
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            
            // Serialize classes inside current one.    
            if (Urn != null)
                Urn.ToXml(w, UniqId, options);
            // In live mode this getter is called twice and builds two separate wrappers. In
            // snapshot mode both calls return the cached instance.
            if (ExtendedProperties != null)
                ExtendedProperties.ToXml(w, UniqId, options);
            if (Properties != null)
                Properties.ToXml(w, UniqId, options);

        }
        #endregion Public Methods

	
    #region Internal Methods
		
		/// <summary>
		/// Returns false only when there is no reader, which tells the getters to fall back to live
		/// data. After that it returns true on every call.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // A null reader means this instance wraps a live SMO object and not a snapshot.
            if(reader == null)
                return false;
                
            // The flag is set before any reads, so a getter that re-enters InternalLoad during a
            // read finds it already true and does not recurse.
            if(!m_loaded)
            {
                // Set flag immediately to 'true' to prevent subsequence lazy load calls.
                m_loaded = true;
                
                // UniqId must be read first, because the script and child objects written by ToXml
                // are keyed by it.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // These locals are never used. The calls exist only for their effect of filling
                // the per-object cache that the property getters read later.
                var prop_CreateDate = XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
                var prop_DateLastModified = XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", true);
                var prop_ID = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                var prop_IsFileTableDefined = XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFileTableDefined", true);
                var prop_Text = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Text", true);
                var prop_Name = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                var prop_IsSystemNamed = XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemNamed", true);
                var prop_State = XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                var prop_UserData = XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // The factory supplies an empty collection bound to this object when the snapshot
                // holds none. Urn passes no factory.
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => {return new ExtendedPropertyCollection(null, this);});
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => {return new SqlPropertyCollection(this, null);});
            }
            
            return true;
        }
        #endregion Internal Methods
    }
}

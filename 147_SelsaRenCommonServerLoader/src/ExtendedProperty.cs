using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents an Extended Property
    /// </summary>
    public class ExtendedProperty : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.ExtendedProperty>, ISqlObject, ISqlScriptableObject
    {
        #region Constructor & Destructor

        /// <summary>
        /// Represents an Extended Property
        /// </summary>
        internal ExtendedProperty(Microsoft.SqlServer.Management.Smo.ExtendedProperty OriginalObject, SqlObjectBase Parent)
            :base(OriginalObject, Parent)
        {
            
        }

        /// <summary>
        /// Represents an Extended Property
        /// </summary>
        public ExtendedProperty()
        {
            
        }
        #endregion Constructor & Destructor


        #region Public Properties
		
		/// <summary>
        /// Property exposed in SMO Type: System.Object
        /// </summary>
        public object Value
        {
           // Once a snapshot reader has been set, every getter in this class reads the cached
           // snapshot value and never queries the server.
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<object>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Value", true);
                    
                // Else return current data
                else
		            return GetProperty<System.Object>(x => x.Value);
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
            // No IgnoreObjectType check happens here, unlike the other object types, so an
            // extended property is always written when ToXml is called.
            WriteStartElement(w, parentId);
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "Value", GetValueSafe(() => Value));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));}
            // The element is closed before the script and children are written, so these follow as
            // siblings keyed by UniqId.
            WriteEndElement(w);
            
            // Serialize object script
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            
            // Serialize classes inside current one.    
            if (Urn != null)
                Urn.ToXml(w, UniqId, options);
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
            if(reader == null)
                return false;
                
            // The flag is set before any reads, so a getter that re-enters InternalLoad during a
            // read finds it already true and does not recurse.
            if(!m_loaded)
            {
                // Set flag immediately to 'true' to prevent subsequence lazy load calls.
                m_loaded = true;
                
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // These locals are never used. The calls exist only to fill the cache that the
                // getters read later.
                var prop_Value = XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "Value", true);
                var prop_Name = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                var prop_State = XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                var prop_UserData = XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // The factory supplies an empty property collection bound to this object when the
                // snapshot holds none.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => {return new SqlPropertyCollection(this, null);});
            }
            
            return true;
        }
        #endregion Internal Methods
    }
}

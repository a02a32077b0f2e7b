using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents an Data Type
    /// </summary>
    public class DataType : PropertyGrabber<Microsoft.SqlServer.Management.Smo.DataType>
    {
        #region Constructor & Destructor

        /// <summary>
        /// Represents an Data Type
        /// </summary>
        internal DataType(Microsoft.SqlServer.Management.Smo.DataType OriginalObject, SqlObjectBase Parent)
            :base(OriginalObject, Parent)
        {
            
        }

        /// <summary>
        /// Represents an Data Type
        /// </summary>
        public DataType()
            :base(null, null)
        {
            
        }
        #endregion Constructor & Destructor


        #region Public Properties
		
		/// <summary>
        /// Property exposed in SMO Type: System.Boolean
        /// </summary>
        public bool IsNumericType
        {
           // Once a snapshot reader has been set, this reads only from the snapshot and never
           // touches the live SMO object, even when that object also exists.
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsNumericType", true);
                    
                // Else return current data
                else
		            return GetProperty<System.Boolean>(x => x.IsNumericType);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: System.Boolean
        /// </summary>
        public bool IsStringType
        {
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsStringType", true);
                    
                // Else return current data
                else
		            return GetProperty<System.Boolean>(x => x.IsStringType);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: System.Int32
        /// </summary>
        public int MaximumLength
        {
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaximumLength", true);
                    
                // Else return current data
                else
		            return GetProperty<System.Int32>(x => x.MaximumLength);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: System.String
        /// </summary>
        public string Name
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
		
		/// <summary>
        /// Property exposed in SMO Type: System.Int32
        /// </summary>
        public int NumericPrecision
        {
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumericPrecision", true);
                    
                // Else return current data
                else
		            return GetProperty<System.Int32>(x => x.NumericPrecision);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: System.Int32
        /// </summary>
        public int NumericScale
        {
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumericScale", true);
                    
                // Else return current data
                else
		            return GetProperty<System.Int32>(x => x.NumericScale);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: System.String
        /// </summary>
        public string Schema
        {
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schema", true);
                    
                // Else return current data
                else
		            return GetProperty<System.String>(x => x.Schema);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: Microsoft.SqlServer.Management.Smo.SqlDataType
        /// </summary>
        public SqlDataType SqlDataType
        {
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<SqlDataType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SqlDataType", true);
                    
                // Else return current data
                else
		            return GetProperty<Microsoft.SqlServer.Management.Smo.SqlDataType>(x => x.SqlDataType);
            }
        }		
		
		/// <summary>
        /// Property exposed in SMO Type: Microsoft.SqlServer.Management.Smo.XmlDocumentConstraint
        /// </summary>
        public XmlDocumentConstraint XmlDocumentConstraint
        {
           get 
            {
                // If XML snapshot was loaded, return snapshot info.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<XmlDocumentConstraint>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "XmlDocumentConstraint", true);
                    
                // Else return current data
                else
		            return GetProperty<Microsoft.SqlServer.Management.Smo.XmlDocumentConstraint>(x => x.XmlDocumentConstraint);
            }
        }		
		
		/// <summary>
        /// Returns the name of the XML element associated with this class
        /// </summary>
        public override string XmlElementName
        {
            // Derived from the runtime type name, so a subclass writes its own element name. For
            // this class it gives "DataType", because the unqualified name holds neither spaces
            // nor dots.
            get{return this.GetType().Name.Replace(" ", string.Empty).Replace(".", string.Empty);}
        }
        #endregion Public Properties


        #region Public Methods

        /// <summary>
        /// Loads XML serialization.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Only the reader and parent id are kept here. Reading is deferred until the first
            // property access unless ForceLoad is set.
            m_reader = reader;
            m_parentId = parentId;
            
            // With ForceLoad every cached value is read now. Without it, the first property getter
            // triggers the same load through InternalLoad.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }
		
		/// <summary>
        /// Gets an attribute value and ignores exception if any Name exceptions.
        /// </summary>
        public string GetValueSafe<PropertyType>(Func<PropertyType> func)
        {
            // Any exception thrown while reading the property is swallowed, so one unreadable
            // property cannot abort the serialization of the whole object.
            try
            {
                PropertyType val = func();
                // A null value yields null rather than an encoded string, so the attribute writer
                // receives null for missing reference values.
                if (val == null)
                    return null;
                return XmlSerializationHelper.GetEncodedValue(val);
            }
            catch (Exception)
            {
                    // On failure the type's default is encoded instead. Value types produce their
                    // default (0 for int, false for bool) and reference types produce null.
                    return  (default(PropertyType) == null ?  null : XmlSerializationHelper.GetEncodedValue(default(PropertyType)));
            }
        }
        
        /// <summary>
        /// Returns an object Name.
        /// </summary>
        public override string ToString()
        {
            // Name can be null when neither the snapshot nor the live object supplies it, so
            // ToString can return null.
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
            // When this object type is ignored in the options, nothing is written at all, not even
            // an empty element.
            if (options.IgnoreObjectType[SnapObjectType.DATATYPE])
                return;
            // Attribute order below does not have to match the order used by InternalLoad, because
            // values are read back by attribute name.
            WriteStartElement(w, parentId);
            // The constant true guards let each attribute be switched off individually without
            // changing the call shape.
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "SqlDataType", GetValueSafe(() => SqlDataType));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "Schema", GetValueSafe(() => Schema));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "MaximumLength", GetValueSafe(() => MaximumLength));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "NumericPrecision", GetValueSafe(() => NumericPrecision));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "NumericScale", GetValueSafe(() => NumericScale));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "XmlDocumentConstraint", GetValueSafe(() => XmlDocumentConstraint));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "IsNumericType", GetValueSafe(() => IsNumericType));}
            if (true) {XmlSerializationHelper.WriteAttributeString(w, "IsStringType", GetValueSafe(() => IsStringType));}
            // This closes the element directly on the writer, unlike the scriptable classes that
            // call WriteEndElement(w). DataType writes no script and no child objects.
            w.WriteEndElement();

        }
        #endregion Public Methods

	
    #region Internal Methods
		
		/// <summary>
		/// Returns false only when there is no reader, which tells the getters to fall back to live
		/// data. After that it returns true on every call, whether it loaded just now or earlier.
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
                
                // UniqId is read with the last argument false, unlike the data properties, which
                // pass true.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // These locals are never used. The calls exist only for their effect of filling
                // the per-object cache that the property getters read later.
                var prop_Name = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                var prop_SqlDataType = XmlSerializationHelper.GetPropertyCached<SqlDataType>(reader, this, options, "SqlDataType", true);
                var prop_Schema = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Schema", true);
                var prop_MaximumLength = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MaximumLength", true);
                var prop_NumericPrecision = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "NumericPrecision", true);
                var prop_NumericScale = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "NumericScale", true);
                var prop_XmlDocumentConstraint = XmlSerializationHelper.GetPropertyCached<XmlDocumentConstraint>(reader, this, options, "XmlDocumentConstraint", true);
                var prop_IsNumericType = XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsNumericType", true);
                var prop_IsStringType = XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsStringType", true);
            }
            
            return true;
        }
        #endregion Internal Methods
    }
}

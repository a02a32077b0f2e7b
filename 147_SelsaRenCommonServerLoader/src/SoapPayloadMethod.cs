/*
 * Describes one SOAP method mapping (the SQL method it calls, its login type, its XSD schema
 * option and its result format) and carries it between a live SMO object, an XML snapshot and XML
 * output. Getters go through InternalLoad. With a reader from FromXml, they return values from a
 * cache that InternalLoad fills once; without one, they read the wrapped SMO object through
 * GetProperty. ToXml writes the getters as attributes and skips system objects when asked. Name
 * differs from the other getters: it falls back to a fixed value instead of a live one.
 */
using System.Xml;


#region

using System;
using System.Linq.Expressions;
using SelsaRen.Common.Shared.Serialization;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.Shared.Snap;
using SelsaRen.Common.Shared.Exceptions;
using SelsaRen.Common.Shared.Extensions;

#endregion


namespace SelsaRen.Common.ServerLoader
{
    [SqlObject]
    [DoNotRetrieveProperties("Name")]
    public class SoapPayloadMethod : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.SoapPayloadMethod>, ISqlObject
    {
        #region Constructors
	
        internal SoapPayloadMethod(Microsoft.SqlServer.Management.Smo.SoapPayloadMethod OriginalObject, SqlObjectBase Parent) : 
                base(OriginalObject, Parent) {
        }
	
        public SoapPayloadMethod()
        {
        }
	
        #endregion
    
        #region Properties
		/// <summary>
		/// ToXml reads this to decide whether to write this method at all.
		/// </summary>
		public bool IsSystemObject {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
                return GetProperty(x => x.IsSystemObject);
            }
        }
        
		public MethodLoginType MethodLoginType {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<MethodLoginType>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "MethodLoginType", true);
                return GetProperty(x => x.MethodLoginType);
            }
        }
        
		public MethodXsdSchemaOption MethodXsdSchemaOption {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<MethodXsdSchemaOption>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "MethodXsdSchemaOption", true);
                return GetProperty(x => x.MethodXsdSchemaOption);
            }
        }
        
		public ResultFormat ResultFormat {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<ResultFormat>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "ResultFormat", true);
                return GetProperty(x => x.ResultFormat);
            }
        }
        
		/// <summary>
		/// Comes from the snapshot key "SqlMethod" when a reader exists, otherwise from the live
		/// SMO object.
		/// </summary>
		public string SqlMethod {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "SqlMethod", true);
                return GetProperty(x => x.SqlMethod);
            }
        }
        
		/// <summary>
		/// Overrides the base name. The snapshot supplies the stored "Name", but on the live path
		/// the constant "SoapPayloadMethod" is returned and the SMO object's own name is never
		/// read.
		/// </summary>
		public override string Name {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                return "SoapPayloadMethod";
            }
        }
        
		#endregion
        
        #region Methods
	
        /// <summary>
        /// Stores the reader and parent id for lazy reads. Only options.ForceLoad fills the cache
        /// immediately; otherwise the first getter call does it.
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
        
        
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Returns before anything is written, so an ignored system method leaves no element,
            // Urn or properties behind.
            if (options.IgnoreSystemObject && IsSystemObject == true) return;
            WriteStartElement(w, parentId);
            
			XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", GetValueSafe(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "MethodLoginType", GetValueSafe(() => MethodLoginType));
            XmlSerializationHelper.WriteAttributeString(w, "MethodXsdSchemaOption", GetValueSafe(() => MethodXsdSchemaOption));
            XmlSerializationHelper.WriteAttributeString(w, "ResultFormat", GetValueSafe(() => ResultFormat));
            // Written like any other attribute, so a snapshot taken from a live object records the
            // fixed "SoapPayloadMethod", and later reads on the snapshot path return that same
            // value.
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "SqlMethod", GetValueSafe(() => SqlMethod));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);
            // Urn and properties come after the closed element and are parented by UniqId, not by
            // parentId.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }
        
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) return false;
            if(!m_loaded) 
            {
                // Set before any read, so the block runs once per instance and a throw part-way
                // through is not retried.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<Boolean>(
                    reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.MethodLoginType>(
                    reader, this, options, "MethodLoginType", true);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.MethodXsdSchemaOption>(
                    reader, this, options, "MethodXsdSchemaOption", true);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.ResultFormat>(
                    reader, this, options, "ResultFormat", true);
                // Name is cached here so that the overridden getter can return it on the snapshot
                // path.
                XmlSerializationHelper.GetPropertyCached<System.String>(
                    reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(
                    reader, this, options, "SqlMethod", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(
                    reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<System.Object>(
                    reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
				// The factory supplies a property collection with no live SMO collection behind
				// it, owned by this instance.
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",
                    () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
				}
            // True whenever a reader exists, so getters use the snapshot cache.
            return true;
        }

        #endregion
    }
}

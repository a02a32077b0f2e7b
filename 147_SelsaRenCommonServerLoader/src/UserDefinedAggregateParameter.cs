/*
 * Wraps one parameter of a user-defined aggregate, reading its ID, name and DataType either from a
 * live SMO parameter or from a snapshot XML reader, and writing them back to XML. Getters call
 * InternalLoad first and use the reader-backed cache when a reader exists, otherwise the SMO
 * object. FromXml only stores the reader unless ForceLoad is set, and InternalLoad fills the cache
 * once. ToXml writes four attributes and then the children under UniqId, in the order InternalLoad
 * reads them.
 */
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    public class UserDefinedAggregateParameter : SqlNamedObject<Microsoft.SqlServer.Management.Smo.UserDefinedAggregateParameter>, ISqlObject
    {
        /// <summary>
        /// Wraps a live SMO parameter; while m_reader stays null, the getters read from this object
        /// through GetProperty.
        /// </summary>
        internal UserDefinedAggregateParameter(Microsoft.SqlServer.Management.Smo.UserDefinedAggregateParameter OriginalObject, SqlObjectBase Parent)
        : base(OriginalObject, Parent)
        {}
        
        public UserDefinedAggregateParameter()
        {}
        
        /// <summary>
        /// On the snapshot path no factory is passed here, while InternalLoad, which runs first,
        /// supplies one. On the live path a new DataType wrapper is built on each call.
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

        /// <summary>
        /// This is also what ToString returns, so printing a snapshot-loaded parameter triggers the
        /// one-time load.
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
        /// Defers reading: with ForceLoad false, the first getter call runs InternalLoad, and with
        /// ForceLoad true it runs here instead.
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
            // Unlike the aggregate, no script is written and no child type can be skipped through
            // IgnoreObjectType.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(()=>this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(()=>this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(()=>this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(()=>this.UserData));
            WriteEndElement(w);
            
            
            // Children follow the closed element with UniqId as their parent id, in the same order
            // InternalLoad reads them: Urn, DataType, ExtendedProperties, Properties.
            Urn?.ToXml(w, UniqId, options);
            DataType?.ToXml(w, UniqId, options);
            ExtendedProperties?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

		/// <summary>
		/// A null reader yields false and routes the getters to SMO; any non-null reader yields
		/// true, even after the first load.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                // Set before the reads so the cache is filled at most once; an exception partway
                // through leaves the object marked as loaded.
                m_loaded = true;
                // Read first because ToXml passes UniqId to each child as its parent id.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // Each child except Urn gets a factory building a wrapper with no SMO object,
                // parented to this parameter.
                XmlSerializationHelper.GetPropertyObjectCached<DataType>(reader, this, options, "DataType", ()=>new DataType(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", ()=>new ExtendedPropertyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", ()=>new SqlPropertyCollection(this, null));}

            return true;
        }
    }
}

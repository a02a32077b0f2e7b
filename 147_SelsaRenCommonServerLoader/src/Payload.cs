/*
 * Wraps an SMO payload so it can be read either from a live server object or from an XML snapshot,
 * and written back out as XML. Each child getter first asks InternalLoad. When FromXml has set a
 * snapshot reader, the getter returns the cached child from that reader. Otherwise it wraps the
 * live SMO child through GetProperty. InternalLoad fills the cache once per instance. ToXml writes
 * this object's own element first, then its Urn, the three child payloads and the property
 * collection, each tagged with this object's UniqId as parent.
 */
using System.Xml;


#region

using System;
using System.Linq.Expressions;
using SelsaRen.Common.Shared.Serialization;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Broker;
using SelsaRen.Common.Shared.Snap;
using SelsaRen.Common.Shared.Exceptions;
using SelsaRen.Common.Shared.Extensions;

#endregion


namespace SelsaRen.Common.ServerLoader
{
    [SqlObject]
    
    public class Payload : SqlObjectBase
    {
        #region Constructors
	
        internal Payload(Microsoft.SqlServer.Management.Smo.Payload OriginalObject, SqlObjectBase Parent) : 
                base(Parent, OriginalObject) {
        }
	
        public Payload()
        {
        }
	
        #endregion
    
        #region Properties
		/// <summary>
		/// Returns the snapshot copy when a reader is present, because only then does InternalLoad
		/// answer true. With no reader, every call builds a new wrapper around the live SMO
		/// mirroring payload, so two reads give two different instances.
		/// </summary>
		public DatabaseMirroringPayload DatabaseMirroring {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<DatabaseMirroringPayload>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "DatabaseMirroring");
                return new DatabaseMirroringPayload(GetProperty(x => ((Microsoft.SqlServer.Management.Smo.Payload)x).DatabaseMirroring), this);
            }
        }
        
		/// <summary>
		/// Same two-source lookup as DatabaseMirroring, keyed by "ServiceBroker" in the snapshot.
		/// </summary>
		public ServiceBrokerPayload ServiceBroker {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ServiceBrokerPayload>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "ServiceBroker");
                return new ServiceBrokerPayload(GetProperty(x => ((Microsoft.SqlServer.Management.Smo.Payload)x).ServiceBroker), this);
            }
        }
        
		public SoapPayload Soap {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<SoapPayload>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "Soap");
                return new SoapPayload(GetProperty(x => ((Microsoft.SqlServer.Management.Smo.Payload)x).Soap), this);
            }
        }
        
		#endregion
        
        #region Methods
	
        /// <summary>
        /// Only records where to read from and which parent id this object belongs under. Nothing
        /// is parsed unless options.ForceLoad asks for an eager InternalLoad; otherwise the first
        /// getter call triggers the load with the lazy-load template.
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
            WriteStartElement(w, parentId);
            
			
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);
            // Child records follow the closed element and carry UniqId rather than parentId, so
            // they point at this object and not at its parent.
            Urn?.ToXml(w, UniqId, options);
            
            // Each child payload type can be skipped on its own through IgnoreObjectType, and the
            // null-conditional calls skip a child whose getter returns null.
            if (!options.IgnoreObjectType[SnapObjectType.DATABASEMIRRORINGPAYLOAD]) DatabaseMirroring?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.SERVICEBROKERPAYLOAD]) ServiceBroker?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.SOAPPAYLOAD]) Soap?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }
        
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) return false;
            if(!m_loaded) 
            {
                // The flag is set before any read, so a later or nested call skips this block, and
                // if a read throws, this instance never retries the load.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(
                    reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<System.Object>(
                    reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
				// The factory gives the helper a child wrapper with no live SMO object behind it,
				// parented to this instance.
				XmlSerializationHelper.GetPropertyObjectCached<DatabaseMirroringPayload>(reader, this, options, "DatabaseMirroring",
                    () => new DatabaseMirroringPayload((Microsoft.SqlServer.Management.Smo.DatabaseMirroringPayload)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ServiceBrokerPayload>(reader, this, options, "ServiceBroker",
                    () => new ServiceBrokerPayload((Microsoft.SqlServer.Management.Smo.ServiceBrokerPayload)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SoapPayload>(reader, this, options, "Soap",
                    () => new SoapPayload((Microsoft.SqlServer.Management.Smo.SoapPayload)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",
                    () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
				}
            // True means getters use the snapshot, even when the load ran on an earlier call; only
            // a missing reader sends them to the live object.
            return true;
        }

        #endregion
    }
}

/*
 * Exposes the Service Broker settings of a payload (certificate, authentication order, encryption
 * and message forwarding) from either a live SMO object or an XML snapshot, and writes them back
 * as XML attributes. Each getter calls InternalLoad. When FromXml has set a reader, the value
 * comes from the snapshot cache, which InternalLoad fills in one pass; otherwise it is read from
 * the wrapped SMO object through GetProperty. ToXml turns the same getters into attributes, so
 * writing a live object reads every property through GetProperty, and a system object can be left
 * out entirely.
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
    [DoNotRetrieveProperties("IsSystemObject")]
    public class ServiceBrokerPayload : SqlObject<Microsoft.SqlServer.Management.Smo.ServiceBrokerPayload>, ISqlObject
    {
        #region Constructors
	
        internal ServiceBrokerPayload(Microsoft.SqlServer.Management.Smo.ServiceBrokerPayload OriginalObject, SqlObjectBase Parent) : 
                base(OriginalObject, Parent) {
        }
	
        public ServiceBrokerPayload()
        {
        }
	
        #endregion
    
        #region Properties
		/// <summary>
		/// With a reader present, returns the cached string stored under "Certificate"; otherwise
		/// returns the live SMO value.
		/// </summary>
		public string Certificate {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "Certificate", true);
                return GetProperty(x => x.Certificate);
            }
        }
        
		/// <summary>
		/// The snapshot path returns the cached enum directly, while the live path casts the result
		/// of GetProperty to the enum.
		/// </summary>
		public EndpointAuthenticationOrder EndpointAuthenticationOrder {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<EndpointAuthenticationOrder>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "EndpointAuthenticationOrder", true);
                return (EndpointAuthenticationOrder)GetProperty(x => x.EndpointAuthenticationOrder);
            }
        }
        
		public EndpointEncryption EndpointEncryption {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<EndpointEncryption>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "EndpointEncryption", true);
                return (EndpointEncryption)GetProperty(x => x.EndpointEncryption);
            }
        }
        
		public EndpointEncryptionAlgorithm EndpointEncryptionAlgorithm {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<EndpointEncryptionAlgorithm>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "EndpointEncryptionAlgorithm", true);
                return (EndpointEncryptionAlgorithm)GetProperty(x => x.EndpointEncryptionAlgorithm);
            }
        }
        
		public bool IsMessageForwardingEnabled {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "IsMessageForwardingEnabled", true);
                return GetProperty(x => x.IsMessageForwardingEnabled);
            }
        }
        
		/// <summary>
		/// ToXml also reads this to decide whether to emit the object at all, so reading it there
		/// may trigger the snapshot load.
		/// </summary>
		public bool IsSystemObject {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
                return GetProperty(x => x.IsSystemObject);
            }
        }
        
		/// <summary>
		/// Read as an int from the snapshot key "MessageForwardingSize", or from the live object.
		/// </summary>
		public int MessageForwardingSize {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "MessageForwardingSize", true);
                return GetProperty(x => x.MessageForwardingSize);
            }
        }
        
		/// <summary>
		/// A fixed label rather than a stored value: neither the snapshot nor the SMO object is
		/// consulted, and InternalLoad reads no "Name" key.
		/// </summary>
		public string Name {
            get {
                return "ServiceBrokerPayload";
            }
        }
        
		#endregion
        
        #region Methods
	
        /// <summary>
        /// Keeps the reader and parent id for later lazy reads. options.ForceLoad makes the whole
        /// cache load now instead of on the first getter call.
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
            // With IgnoreSystemObject set, a system object writes nothing at all, not even its Urn
            // or its property collection.
            if (options.IgnoreSystemObject && IsSystemObject == true) return;
            WriteStartElement(w, parentId);
            
			// These attribute names are the keys InternalLoad reads back, so renaming one on
			// either side breaks the round trip for that property.
			XmlSerializationHelper.WriteAttributeString(w, "Certificate", GetValueSafe(() => Certificate));
            XmlSerializationHelper.WriteAttributeString(w, "EndpointAuthenticationOrder", GetValueSafe(() => EndpointAuthenticationOrder));
            XmlSerializationHelper.WriteAttributeString(w, "EndpointEncryption", GetValueSafe(() => EndpointEncryption));
            XmlSerializationHelper.WriteAttributeString(w, "EndpointEncryptionAlgorithm", GetValueSafe(() => EndpointEncryptionAlgorithm));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", GetValueSafe(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "IsMessageForwardingEnabled", GetValueSafe(() => IsMessageForwardingEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "MessageForwardingSize", GetValueSafe(() => MessageForwardingSize));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);
            // Urn and properties follow the closed element and are parented by UniqId.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }
        
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) return false;
            if(!m_loaded) 
            {
                // Marked loaded before reading, so the block runs once per instance. A throw
                // part-way through leaves the remaining keys unread, and the load is not retried.
                m_loaded = true;
                // UniqId is the only value assigned here. The results of the other calls are
                // discarded, and the getters later look up the same keys again.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<System.String>(
                    reader, this, options, "Certificate", true);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.EndpointAuthenticationOrder>(
                    reader, this, options, "EndpointAuthenticationOrder", true);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.EndpointEncryption>(
                    reader, this, options, "EndpointEncryption", true);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.EndpointEncryptionAlgorithm>(
                    reader, this, options, "EndpointEncryptionAlgorithm", true);
                XmlSerializationHelper.GetPropertyCached<Boolean>(
                    reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<Boolean>(
                    reader, this, options, "IsMessageForwardingEnabled", true);
                XmlSerializationHelper.GetPropertyCached<Int32>(
                    reader, this, options, "MessageForwardingSize", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(
                    reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<System.Object>(
                    reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
				// Only the Urn and the property collection follow; this type loads no child
				// payloads.
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",
                    () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
				}
            // True for any non-null reader, which sends getters to the snapshot.
            return true;
        }

        #endregion
    }
}

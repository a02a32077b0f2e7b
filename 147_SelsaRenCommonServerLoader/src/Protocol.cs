/*
 * Wraps an SMO protocol object with an HTTP child and a TCP child, readable from a live server or
 * from an XML snapshot and writable as XML. Getters ask InternalLoad first. With a snapshot
 * reader, InternalLoad fills the cache once and the value comes from there; without one, the live
 * SMO child is wrapped through GetProperty. ToXml writes this element, then the Urn, the children
 * that are not ignored and the property collection, all parented by this object's UniqId.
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
    
    public class Protocol : SqlObjectBase
    {
        #region Constructors
	
        internal Protocol(Microsoft.SqlServer.Management.Smo.Protocol OriginalObject, SqlObjectBase Parent) : 
                base(Parent, OriginalObject) {
        }
	
        public Protocol()
        {
        }
	
        #endregion
    
        #region Properties
		/// <summary>
		/// Returns the snapshot value when a reader exists; otherwise every call returns a fresh
		/// HttpProtocol around the live SMO child.
		/// </summary>
		public HttpProtocol Http {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<HttpProtocol>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "Http");
                return new HttpProtocol(GetProperty(x => ((Microsoft.SqlServer.Management.Smo.Protocol)x).Http), this);
            }
        }
        
		/// <summary>
		/// Same lookup as Http, keyed by "Tcp".
		/// </summary>
		public TcpProtocol Tcp {
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<TcpProtocol>(m_reader, this, 
                        SnapOptions.OptionsTemplateLazyLoad, "Tcp");
                return new TcpProtocol(GetProperty(x => ((Microsoft.SqlServer.Management.Smo.Protocol)x).Tcp), this);
            }
        }
        
		#endregion
        
        #region Methods
	
        /// <summary>
        /// Stores only the reader and the parent id. Parsing waits for the first getter unless
        /// options.ForceLoad requests it now.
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
            // Written after the element is closed and keyed by UniqId, so these records point at
            // this object rather than at parentId.
            Urn?.ToXml(w, UniqId, options);
            
            // The HTTP and TCP children can each be left out through IgnoreObjectType.
            if (!options.IgnoreObjectType[SnapObjectType.HTTPPROTOCOL]) Http?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.TCPPROTOCOL]) Tcp?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }
        
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) return false;
            if(!m_loaded) 
            {
                // Set before reading, so the block runs at most once per instance, even if a read
                // inside it throws or a nested call arrives.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(
                    reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<System.Object>(
                    reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
				XmlSerializationHelper.GetPropertyObjectCached<HttpProtocol>(reader, this, options, "Http",
                    () => new HttpProtocol((Microsoft.SqlServer.Management.Smo.HttpProtocol)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<TcpProtocol>(reader, this, options, "Tcp",
                    () => new TcpProtocol((Microsoft.SqlServer.Management.Smo.TcpProtocol)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",
                    () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
				}
            // Any non-null reader yields true, whether the load happened now or earlier.
            return true;
        }

        #endregion
    }
}

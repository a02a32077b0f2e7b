/*
 * Wraps a SQL Server endpoint and its HTTP protocol settings so each value can come either from a
 * live SMO object or from a saved XML snapshot. Every property getter first calls InternalLoad
 * with the lazy-load options. When FromXml has attached a snapshot reader, that call fills the
 * cache on first use and the getter reads the cached value; without a reader, InternalLoad returns
 * false and the getter reads the wrapped SMO object instead. ToXml works in the opposite
 * direction: it writes the values as attributes of one element, then writes child objects tagged
 * with this object's UniqId.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.Shared;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents a SQL Server Endpoint
    /// </summary>
    public class Endpoint : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Endpoint>,ISqlObject, ISqlScriptableObject
    {
    
        /// <summary>
        /// Live-mode constructor: wraps an existing SMO endpoint and records its parent wrapper, so
        /// getters can fall back to the SMO object.
        /// </summary>
        internal Endpoint(Microsoft.SqlServer.Management.Smo.Endpoint OriginalObject, SqlObjectBase Parent): base(OriginalObject,Parent)
        {
            
        }

        /// <summary>
        /// Creates an instance with no SMO object passed in; its values are expected to come from a
        /// snapshot reader supplied through FromXml.
        /// </summary>
        public Endpoint()
        {
        }
    
        public EndpointState EndpointState
        {
            get
            {
                // InternalLoad returns true only when a snapshot reader is attached, and on its
                // first call it caches every endpoint value; afterwards it just returns true. This
                // same two-way pattern is repeated in every getter below.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Reads the value from the snapshot cache that the InternalLoad call in the
                    // condition has already filled.
                    return XmlSerializationHelper.GetPropertyCached<EndpointState>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EndpointState", true);
                }
                
                // No reader is attached, so the value comes from the wrapped SMO endpoint.
                return GetProperty(x => x.EndpointState);
            }
        }
        public EndpointType EndpointType
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<EndpointType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EndpointType", true);
                }
                
                return GetProperty(x => x.EndpointType);
            }
        }
        public int ID
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                }
                
                return GetProperty<int>(X => X.ID);
            }
        }
        public bool IsAdminEndpoint
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsAdminEndpoint", true);
                }
                
                return GetProperty<bool>(X => X.IsAdminEndpoint);
            }
        }
        public bool IsSystemObject
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
                }
                
                return GetProperty<bool>(X => X.IsSystemObject);
            }
        }
        public string Owner
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
                }
                
                return GetProperty<string>(X => X.Owner);
            }
        }
        /// <summary>
        /// The associated payload object.
        /// </summary>
        public Payload Payload
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // No factory is passed here because InternalLoad, run by the condition above,
                    // has already created the cached Payload entry with its own factory.
                    return XmlSerializationHelper.GetPropertyObjectCached<Payload>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Payload", null);
                }
                
                // In live mode a new Payload wrapper is built on every read, with this endpoint as
                // its parent, so two reads return two distinct wrapper objects.
                return new Payload(GetProperty<Microsoft.SqlServer.Management.Smo.Payload>(X => X.Payload), this);
            }
        }
        /// <summary>
        /// The associated protocol object.
        /// </summary>
        public Protocol Protocol
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Like Payload, this relies on the Protocol entry that InternalLoad created
                    // and cached when the condition ran.
                    return XmlSerializationHelper.GetPropertyObjectCached<Protocol>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Protocol", null);
                }
                
                // Builds a fresh Protocol wrapper around the live SMO protocol on every read.
                return new Protocol(GetProperty<Microsoft.SqlServer.Management.Smo.Protocol>(X => X.Protocol), this);
            }
        }
        public ProtocolType ProtocolType
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<ProtocolType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProtocolType", true);
                }
                
                return GetProperty(X => X.ProtocolType);
            }
        }
        /// <summary>
        /// Gets the name of this object.
        /// </summary>
        public override string Name
        {
            get
            {
                // Overrides the base Name so that, in snapshot mode, the name comes from the
                // cached "Name" attribute.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                
                return GetProperty(x => x.Name);
            }
        }
        
        /// <summary>
        /// Represents the script for this object.
        /// </summary>
        public System.Collections.Specialized.StringCollection Script()
        {
            // Delegates to the base GenerateScript with its default options; ToXml calls this
            // overload when IncludeScript is set.
            return GenerateScript();
        }
        
        /// <summary>
        /// Represents the script for this object.
        /// </summary>
        /// <param name="Options">Script generator options.</param>
        public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
        {
            // Same as the overload above, but passes the caller's ScriptGeneratorOptions on to
            // GenerateScript.
            return GenerateScript(Options);
        }
        
        
        
        /// <summary>
        /// Stores the reader and the parent id; nothing is read from the reader yet unless
        /// ForceLoad is set.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, Int32 parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // ForceLoad reads all values now, using the caller's options, instead of waiting for
            // the first getter. Either way InternalLoad loads only once, because of the m_loaded
            // flag.
            if(options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override string ToString()
        {
            // Goes through the Name getter, so in snapshot mode calling ToString can trigger the
            // one-time load.
            return Name;
        }

        
        public override void ToXml(XmlWriter w, Int32 parentId, SnapOptions options)
        {
            // A system endpoint is skipped entirely when IgnoreSystemObject is set, including its
            // script, Urn, Protocol, Payload and Properties. Reading IsSystemObject here can
            // itself trigger the lazy load.
            if (options.IgnoreSystemObject && IsSystemObject) return;
            
            // The start element carries parentId, which links this endpoint to the object that
            // wrote it.
            WriteStartElement(w, parentId);
            
            // Each value is read through GetValueSafe around its getter. The attributes follow the
            // same order as the reads in InternalLoad, with State and UserData from the base class
            // at the end.
            XmlSerializationHelper.WriteAttributeString(w, "EndpointState", GetValueSafe(() => EndpointState));
            XmlSerializationHelper.WriteAttributeString(w, "EndpointType", GetValueSafe(() => EndpointType));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsAdminEndpoint", GetValueSafe(() => IsAdminEndpoint));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", GetValueSafe(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", GetValueSafe(() => Owner));
            XmlSerializationHelper.WriteAttributeString(w, "ProtocolType", GetValueSafe(() => ProtocolType));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);

            // When IncludeScript is set, the script lines are written as a string collection under
            // the "AxScript" name and tagged with this object's UniqId.
            if(options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            // Child objects are written after the element is closed, so they are XML siblings.
            // Each child carries UniqId as its parent id, which is how the nesting is recorded.
            Urn?.ToXml(w, UniqId, options);
            // IgnoreObjectType is indexed by object type, so Protocol and Payload can each be left
            // out of the snapshot on their own.
            if (!options.IgnoreObjectType[SnapObjectType.PROTOCOL])
                Protocol?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.PAYLOAD])
                Payload?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }
        
        /// <summary>
        /// Returns false when there is no reader, and that is the only case in which getters use
        /// the live SMO object. Any non-null reader returns true, whether the values were just
        /// loaded or loaded earlier.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            
            if(!m_loaded)
            {
                // The flag is set before any read. If a read calls back into a getter,
                // InternalLoad returns true straight away instead of recursing, and if a read
                // throws, the load is not tried again.
                m_loaded = true;
                
                // UniqId is read first and stored directly, because ToXml uses it as the parent id
                // for every child object.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<EndpointState>(reader, this, options, "EndpointState", true);
                XmlSerializationHelper.GetPropertyCached<EndpointType>(reader, this, options, "EndpointType", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsAdminEndpoint", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
                XmlSerializationHelper.GetPropertyCached<ProtocolType>(reader, this, options, "ProtocolType", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // Urn is requested with no factory, unlike Protocol, Payload and Properties below,
                // which each get one.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // The factory builds an empty Protocol with a null SMO object and this endpoint as
                // parent. Because the getters then find a reader attached, its values come from
                // the snapshot.
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Protocol", () => new Protocol((Microsoft.SqlServer.Management.Smo.Protocol)null, this));
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Payload", () => new Payload((Microsoft.SqlServer.Management.Smo.Payload)null, this));
                // Properties gets an empty collection tied to this endpoint in the same way; ToXml
                // writes it last.
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
            }
            // Returns true even when the values were already loaded by an earlier call, so getters
            // keep reading from the cache.
            return true;
        }
    }
    
    /// <summary>
    /// http protocol configuration
    /// </summary>
    public class HttpProtocol : SqlObject<Microsoft.SqlServer.Management.Smo.HttpProtocol>,ISqlObject
    {
    
        /// <summary>
        /// Live-mode constructor: wraps the SMO HTTP protocol settings under a parent wrapper,
        /// which for an endpoint is the Protocol object.
        /// </summary>
        internal HttpProtocol(Microsoft.SqlServer.Management.Smo.HttpProtocol OriginalObject, SqlObjectBase Parent): base(OriginalObject,Parent)
        {
            
        }

        /// <summary>
        /// Used when the settings come from a snapshot through FromXml rather than from a live SMO
        /// object.
        /// </summary>
        public HttpProtocol()
        {
        }
    
        public string AuthenticationRealm
        {
            get
            {
                // This follows the same two-way pattern as Endpoint: snapshot values when a reader
                // is attached, otherwise the live SMO HttpProtocol.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AuthenticationRealm", true);
                }
                
                return GetProperty(x => x.AuthenticationRealm);
            }
        }
        public int ClearPort
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // ClearPort is cached as an int and read back with the same type it was loaded
                    // with in InternalLoad.
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ClearPort", true);
                }
                
                return GetProperty(x => x.ClearPort);
            }
        }
        public string DefaultLogonDomain
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultLogonDomain", true);
                }
                
                return GetProperty(x => x.DefaultLogonDomain);
            }
        }
        public HttpAuthenticationModes HttpAuthenticationModes
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // The enum value is cached under the same attribute name that ToXml writes, so
                    // a saved snapshot reads back into the same property.
                    return XmlSerializationHelper.GetPropertyCached<HttpAuthenticationModes>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HttpAuthenticationModes", true);
                }
                
                return GetProperty(x => x.HttpAuthenticationModes);
            }
        }
        public HttpPortTypes HttpPortTypes
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<HttpPortTypes>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HttpPortTypes", true);
                }
                
                return GetProperty(x => x.HttpPortTypes);
            }
        }
        public bool IsCompressionEnabled
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsCompressionEnabled", true);
                }
                
                return GetProperty<bool>(x => x.IsCompressionEnabled);
            }
        }
        public bool IsSystemObject
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
                }
                
                return GetProperty<bool>(x => x.IsSystemObject);
            }
        }
        public int SslPort
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SslPort", true);
                }
                
                return GetProperty<int>(x => x.SslPort);
            }
        }
        public string WebSite
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "WebSite", true);
                }
                
                return GetProperty(x => x.WebSite);
            }
        }
        public string WebSiteUrlPath
        {
            get
            {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "WebSiteUrlPath", true);
                }
                
                return GetProperty(x => x.WebSiteUrlPath);
            }
        }
        /// <summary>
        /// The short friendly name for this protocol.
        /// </summary>
        public string Name
        {
            get
            {
                // A fixed string that does not depend on snapshot or live data, so it never
                // triggers InternalLoad. Unlike Endpoint.Name, it is not an override.
                return "HttpProtocol";
            }
        }
        
        /// <summary>
        /// Same contract as Endpoint.FromXml: it keeps the reader and parent id, and loads right
        /// away only under ForceLoad.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, Int32 parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if(options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        
        public override void ToXml(XmlWriter w, Int32 parentId, SnapOptions options)
        {
            // A system protocol object is skipped entirely when IgnoreSystemObject is set,
            // including its Urn and Properties.
            if (options.IgnoreSystemObject && IsSystemObject) return;
            
            WriteStartElement(w, parentId);
            
            // Attributes are written in the same order as the reads in InternalLoad, ending with
            // the base State and UserData.
            XmlSerializationHelper.WriteAttributeString(w, "AuthenticationRealm", GetValueSafe(() => AuthenticationRealm));
            XmlSerializationHelper.WriteAttributeString(w, "ClearPort", GetValueSafe(() => ClearPort));
            XmlSerializationHelper.WriteAttributeString(w, "DefaultLogonDomain", GetValueSafe(() => DefaultLogonDomain));
            XmlSerializationHelper.WriteAttributeString(w, "HttpAuthenticationModes", GetValueSafe(() => HttpAuthenticationModes));
            XmlSerializationHelper.WriteAttributeString(w, "HttpPortTypes", GetValueSafe(() => HttpPortTypes));
            XmlSerializationHelper.WriteAttributeString(w, "IsCompressionEnabled", GetValueSafe(() => IsCompressionEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", GetValueSafe(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "SslPort", GetValueSafe(() => SslPort));
            XmlSerializationHelper.WriteAttributeString(w, "WebSite", GetValueSafe(() => WebSite));
            XmlSerializationHelper.WriteAttributeString(w, "WebSiteUrlPath", GetValueSafe(() => WebSiteUrlPath));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);

            // Unlike Endpoint, nothing is scripted here and there are no typed child objects; only
            // the Urn and the property collection follow, tagged with UniqId.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }
        
        /// <summary>
        /// Mirrors Endpoint.InternalLoad: false without a reader, a one-time load guarded by
        /// m_loaded, then true.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            
            if(!m_loaded)
            {
                // Set before the reads so that nested getter calls during loading, or a failed
                // read, do not start the load again.
                m_loaded = true;
                
                // UniqId is loaded first because ToXml passes it as the parent id for the Urn and
                // Properties children.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AuthenticationRealm", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ClearPort", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultLogonDomain", true);
                XmlSerializationHelper.GetPropertyCached<HttpAuthenticationModes>(reader, this, options, "HttpAuthenticationModes", true);
                XmlSerializationHelper.GetPropertyCached<HttpPortTypes>(reader, this, options, "HttpPortTypes", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsCompressionEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "SslPort", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "WebSite", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "WebSiteUrlPath", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // The factory creates an empty property collection owned by this object, which is
                // then filled from the snapshot.
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
            }
            // Returns true on every call with a reader, so getters switch to cached values for the
            // lifetime of this instance.
            return true;
        }
    }
}

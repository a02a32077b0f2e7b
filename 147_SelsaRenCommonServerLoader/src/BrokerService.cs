/*
 * Wraps a Service Broker service from SQL Server Management Objects so that its values can come
 * either from a live SMO object or from a saved XML snapshot, and writes it back out to that
 * snapshot. Every getter first calls InternalLoad with the lazy-load options: when FromXml has
 * attached a reader, the value comes from the reader's cache, otherwise from the wrapped SMO
 * object. ToXml writes the attributes as one element, then writes the script, URN and child
 * collections as separate entries tied back by UniqId. m_loaded makes InternalLoad read the
 * snapshot at most once per instance.
 */
using System.Collections.Specialized;
using System.Xml;
using AxLib = SelsaRen.Common.ServerLoader;
using SmoObj = Microsoft.SqlServer.Management.Smo.Broker.BrokerService;
using Microsoft.SqlServer.Management.Smo.Broker;

namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
    ///OBJ_BROKER_SERVICE	Service Broker service
    /// </summary>
    public class BrokerService: SqlScriptableObject<SmoObj> 
    {
        /// <summary>
        /// Wraps a live SMO service; while no snapshot reader is attached, every getter reads from
        /// this object.
        /// </summary>
        internal BrokerService(SmoObj OriginalObject,SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Builds an instance with no SMO object behind it; its values come from a snapshot once
        /// FromXml attaches a reader.
        /// </summary>
        public BrokerService()
            : base() {}
		/// <summary>
	    /// Gets the value of the ExtendedProperties property
	    /// </summary><returns>Value of the ExtendedProperties property</returns>
	    public ExtendedPropertyCollection ExtendedProperties 
	    {
		    get 
            {
                // InternalLoad returns true only when a reader is attached, loading every snapshot
                // field on the first such call; false sends the read to the SMO object below.
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    // InternalLoad, run just above, has registered this key with a factory for an
                    // empty collection; this read of the same key passes none.
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                }
                // Each call wraps the SMO collection in a new ExtendedPropertyCollection owned by
                // this object, so callers get a different wrapper on every access.
                return new ExtendedPropertyCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection>(x => x.ExtendedProperties), this);
            }
        }
	    /// <summary>
	    /// Gets the value of the ID property
	    /// </summary><returns>Value of the ID property</returns>
	    public int ID 
	    {
		    get 
            {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    // The key "ID" must match the one InternalLoad reads and the attribute name
                    // ToXml writes, or the snapshot round trip loses the value.
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                }
                return this.GetProperty<int>(x => x.ID);
            }
        }
	    /// <summary>
	    /// Gets the value of the IsSystemObject property
	    /// </summary><returns>Value of the IsSystemObject property</returns>
	    public bool IsSystemObject 
	    {
		    get 
            {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    // ToXml also reads this value to decide whether the whole object is skipped.
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
                }
                return this.GetProperty<bool>(x => x.IsSystemObject);
            }
        }
	    /// <summary>
	    /// Gets the value of the Owner property
	    /// </summary><returns>Value of the Owner property</returns>
	    public string Owner 
	    {
		    get 
            {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
                }
                return this.GetProperty<string>(x => x.Owner);
            }
        }
	    /// <summary>
	    /// Gets the value of the QueueName property
	    /// </summary><returns>Value of the QueueName property</returns>
	    public string QueueName 
	    {
		    get 
            {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QueueName", true);
                }
                return this.GetProperty<string>(x => x.QueueName);
            }
        }
	    /// <summary>
	    /// Gets the value of the QueueSchema property
	    /// </summary><returns>Value of the QueueSchema property</returns>
	    public string QueueSchema 
	    {
		    get 
            {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QueueSchema", true);
                }
                return this.GetProperty<string>(x => x.QueueSchema);
            }
        }
	    /// <summary>
	    /// Gets the value of the ServiceContractMappings property
	    /// </summary><returns>Value of the ServiceContractMappings property</returns>
	    public ServiceContractMappingCollection ServiceContractMappings 
	    {
		    get 
            {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    // Like ExtendedProperties, snapshot mode returns the collection InternalLoad
                    // cached under this key.
                    return XmlSerializationHelper.GetPropertyObjectCached<ServiceContractMappingCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServiceContractMappings", null);
                }
                // A new wrapper around the SMO mapping collection is built on every access.
                return new ServiceContractMappingCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.Broker.ServiceContractMappingCollection>(x => x.ServiceContractMappings), this);
            }
        }
	    /// <summary>
	    /// Gets the value of the Name property
	    /// </summary><returns>Value of the Name property</returns>
	    public override string Name 
	    {
		    get 
            {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    // ToString returns this value, so printing a snapshot-backed object runs the
                    // full lazy load.
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                return this.GetProperty<string>(x => x.Name);
            }
        }
       

        /// <summary>
        /// Uses the default generator options; ToXml calls this overload when IncludeScript is set.
        /// </summary>
        public StringCollection Script()
        {
            return this.GenerateScript();
        }
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return this.GenerateScript(Options);
        }
        /// <summary>
        /// Only records the reader and parent id; the snapshot is read on first property access
        /// unless ForceLoad asks for it now.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
            {
                // Loads with the caller's options rather than the lazy-load template, and since
                // InternalLoad loads only once, these options govern every later read.
                this.InternalLoad(m_reader, options);
            }
        }
        public override string ToString()
        {
            return this.Name;
        }
          public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            // Checked before anything is written, so an ignored system object leaves no element,
            // script or child entries.
            if( options.IgnoreSystemObject && IsSystemObject ) { return; }
            WriteStartElement(w, parentId);
            // Attribute names must match the keys InternalLoad reads back; each value passes
            // through GetValueSafe.
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe<int>(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", this.GetValueSafe<bool>(() => this.IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe<string>(() => this.Owner));
            XmlSerializationHelper.WriteAttributeString(w, "QueueName", this.GetValueSafe<string>(() => this.QueueName));
            XmlSerializationHelper.WriteAttributeString(w, "QueueSchema", this.GetValueSafe<string>(() => this.QueueSchema));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => this.UserData));
            // Children are written after the element is closed, as separate entries whose parentId
            // is this object's UniqId rather than nested elements.
            WriteEndElement(w);
            if (options.IncludeScript)
            {
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
            }
            this.Urn?.ToXml(w, this.UniqId, options);
            // Only the contract mappings can be switched off by object type; extended properties
            // and the property bag are always written when not null.
            if (!options.IgnoreObjectType[SnapObjectType.SERVICECONTRACTMAPPING])
            {
                this.ServiceContractMappings?.ToXml(w, this.UniqId, options);
            }
            this.ExtendedProperties?.ToXml(w, this.UniqId, options);
            this.Properties?.ToXml(w, this.UniqId, options);
        }
        
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // With no reader there is nothing to load; false makes each getter fall back to the
            // SMO object.
            if (reader == null) { return false; }
            if (!this.m_loaded)
            {
                // Set before reading, so an InternalLoad call made during loading, or any later
                // one, returns true without reading again; if a read throws, the flag stays set
                // and the load is not retried.
                this.m_loaded = true;
                // UniqId is the only value assigned here and the only one read with false as the
                // last argument; ToXml uses it as the parentId of the child entries.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "QueueName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "QueueSchema", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // Urn gets no factory; each collection below gets one that builds an empty
                // collection owned by this object.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<ServiceContractMappingCollection>(reader, this, options, "ServiceContractMappings", () => new ServiceContractMappingCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            // Returns true on every call that has a reader, whether or not this call did the
            // loading.
            return true;
        }
	}
}

/*
 * Wraps a Service Broker message type from SQL Server Management Objects, serving its values from
 * either a live SMO object or a saved XML snapshot and writing them to that snapshot. Each getter
 * calls InternalLoad with the lazy-load options; a reader attached by FromXml makes it answer from
 * the reader's cache, and without one it asks the SMO object. The first InternalLoad with a reader
 * caches every field, including the validation settings, the URN and two collections, and sets
 * m_loaded so later calls skip the work. ToXml writes an attribute element followed by the script,
 * URN and collections as separate entries keyed by UniqId.
 */
using System.Collections.Specialized;
using System.Xml;
using AxLib = SelsaRen.Common.ServerLoader;
using SmoObj = Microsoft.SqlServer.Management.Smo.Broker.MessageType;
using Microsoft.SqlServer.Management.Smo.Broker;

namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
    ///OBJ_BROKER_MESSAGE_TYPE	Service Broker message type
    /// </summary>
    public class MessageType: SqlScriptableObject<SmoObj> 
    {
        /// <summary>
        /// Wraps a live SMO message type; getters read from it for as long as m_reader stays null.
        /// </summary>
        internal MessageType(SmoObj OriginalObject,SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Creates an instance without an SMO object; a snapshot reader supplied by FromXml is its
        /// source of values.
        /// </summary>
        public MessageType()
            : base() {}
		/// <summary>
	    /// Gets the value of the ExtendedProperties property
	    /// </summary><returns>Value of the ExtendedProperties property</returns>
	    public ExtendedPropertyCollection ExtendedProperties 
	    {
		    get 
            {
                // True means a reader is attached and the snapshot fields are already cached;
                // false means the SMO object below answers.
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    // The key "ExtendedProperties" was cached by InternalLoad with an
                    // empty-collection factory, so no factory is given here.
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                }
                // A fresh wrapper around the SMO collection is created on each access, owned by
                // this message type.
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
                    // "ID" must be spelled the same here, in InternalLoad and in ToXml, or the
                    // value is lost between writing and reading a snapshot.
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
                    // Besides answering callers, this value decides in ToXml whether the message
                    // type is left out when IgnoreSystemObject is set.
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
                }
                return this.GetProperty<bool>(x => x.IsSystemObject);
            }
        }
	    /// <summary>
	    /// Gets the value of the MessageTypeValidation property
	    /// </summary><returns>Value of the MessageTypeValidation property</returns>
	    public MessageTypeValidation MessageTypeValidation 
	    {
		    get 
            {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    // The enum value is cached and read by the name "MessageTypeValidation", the
                    // same name ToXml uses for its attribute.
                    return XmlSerializationHelper.GetPropertyCached<MessageTypeValidation>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MessageTypeValidation", true);
                }
                return this.GetProperty<MessageTypeValidation>(x => x.MessageTypeValidation);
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
	    /// Gets the value of the ValidationXmlSchemaCollection property
	    /// </summary><returns>Value of the ValidationXmlSchemaCollection property</returns>
	    public string ValidationXmlSchemaCollection 
	    {
		    get 
            {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    // The validating schema collection name and its schema are stored as two
                    // separate string keys, each read back independently.
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ValidationXmlSchemaCollection", true);
                }
                return this.GetProperty<string>(x => x.ValidationXmlSchemaCollection);
            }
        }
	    /// <summary>
	    /// Gets the value of the ValidationXmlSchemaCollectionSchema property
	    /// </summary><returns>Value of the ValidationXmlSchemaCollectionSchema property</returns>
	    public string ValidationXmlSchemaCollectionSchema 
	    {
		    get 
            {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ValidationXmlSchemaCollectionSchema", true);
                }
                return this.GetProperty<string>(x => x.ValidationXmlSchemaCollectionSchema);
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
                    // ToString returns this, so even printing a snapshot-backed message type runs
                    // the whole lazy load.
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                return this.GetProperty<string>(x => x.Name);
            }
        }
       

        /// <summary>
        /// Scripts with default options; this is the overload ToXml uses for the "AxScript"
        /// entries.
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
        /// Stores the reader and parent id; reading is deferred to the first property access unless
        /// ForceLoad is set.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
            {
                // Forced loading uses the caller's options, and as InternalLoad runs once, the
                // lazy-load template passed by getters later has no effect on what was cached.
                this.InternalLoad(m_reader, options);
            }
        }
        public override string ToString()
        {
            return this.Name;
        }
          public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            // Returning here before WriteStartElement means a skipped system object leaves nothing
            // behind, children included.
            if( options.IgnoreSystemObject && IsSystemObject ) { return; }
            WriteStartElement(w, parentId);
            // Attributes follow the same names InternalLoad reads; each value goes through
            // GetValueSafe.
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe<int>(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", this.GetValueSafe<bool>(() => this.IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "MessageTypeValidation", this.GetValueSafe<MessageTypeValidation>(() => this.MessageTypeValidation));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe<string>(() => this.Owner));
            XmlSerializationHelper.WriteAttributeString(w, "ValidationXmlSchemaCollection", this.GetValueSafe<string>(() => this.ValidationXmlSchemaCollection));
            XmlSerializationHelper.WriteAttributeString(w, "ValidationXmlSchemaCollectionSchema", this.GetValueSafe<string>(() => this.ValidationXmlSchemaCollectionSchema));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => this.UserData));
            // The element closes before any child is written; children are linked by passing this
            // object's UniqId as their parentId.
            WriteEndElement(w);
            if (options.IncludeScript)
            {
                // Script lines are written only when IncludeScript is set, keyed by UniqId.
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
            }
            // The URN, extended properties and property bag are each written only when not null,
            // with no per-type switch for any of them.
            this.Urn?.ToXml(w, this.UniqId, options);
            this.ExtendedProperties?.ToXml(w, this.UniqId, options);
            this.Properties?.ToXml(w, this.UniqId, options);
        }

        /// <summary>
        /// Reads the whole snapshot record in one pass and reports whether a reader is in use.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // No reader means live mode; getters take the false result as a signal to use the SMO
            // object.
            if (reader == null) { return false; }
            if (!this.m_loaded)
            {
                // The flag goes up before the reads, so a nested call during loading returns true
                // at once, and a failed read is never retried.
                this.m_loaded = true;
                // Only UniqId is stored directly, and only it is read with false as the last
                // argument; ToXml hands it to the child entries as their parentId.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                // The enum is cached as MessageTypeValidation, so reading it back depends on the
                // stored attribute converting to that type.
                XmlSerializationHelper.GetPropertyCached<MessageTypeValidation>(reader, this, options, "MessageTypeValidation", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ValidationXmlSchemaCollection", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ValidationXmlSchemaCollectionSchema", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // Urn is read with no factory, while the two collections below get one building an
                // empty collection owned by this object.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            // True for every call with a reader, including calls after the first load.
            return true;
        }
	}
}

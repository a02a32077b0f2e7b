/*
 * Wraps a Service Broker contract so that its ID, owner, name, system flag, message type mappings
 * and extended properties can be read from a live SMO object or from an XML snapshot. Each getter
 * calls InternalLoad, which reports whether FromXml attached a snapshot reader and fills the cache
 * on first use. The getter then reads either the cache or the wrapped SMO contract. ToXml can skip
 * system contracts entirely; otherwise it writes attributes, optional script text and child
 * objects, all tagged with UniqId.
 */
using Microsoft.SqlServer.Management.Broker;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Microsoft.SqlServer.Management.Smo.Broker;
using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Scriptable wrapper whose data source is the snapshot when m_reader is set and the wrapped
    /// SMO contract otherwise.
    /// </summary>
    public class ServiceContract : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Broker.ServiceContract>, ISqlObject, ISqlScriptableObject
    {
        #region Constructors

        internal ServiceContract(Microsoft.SqlServer.Management.Smo.Broker.ServiceContract OriginalObject, SqlObjectBase Parent) :
            base(OriginalObject, Parent)
        {
        }

        public ServiceContract() : base()
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// Live mode wraps the SMO collection in a new ExtendedPropertyCollection on each access,
        /// with this contract as parent.
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                }
                else
                {
                    return new ExtendedPropertyCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection>(x => x.ExtendedProperties), this);
                }
            }
        }

        public int ID
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID");
                }
                else
                {
                    return this.GetProperty<int>(x => x.ID);
                }
            }
        }

        /// <summary>
        /// ToXml reads this before writing anything, so in snapshot mode its first use can be what
        /// triggers the cache load.
        /// </summary>
        public bool IsSystemObject
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject");
                }
                else
                {
                    return this.GetProperty<bool>(x => x.IsSystemObject);
                }
            }
        }

        /// <summary>
        /// Snapshot mode returns the cached mapping collection; live mode wraps the SMO mappings
        /// anew on each access.
        /// </summary>
        public MessageTypeMappingCollection MessageTypeMappings
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<MessageTypeMappingCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MessageTypeMappings", null);
                }
                else
                {
                    return new MessageTypeMappingCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMappingCollection>(x => x.MessageTypeMappings), this);
                }
            }
        }

        public string Owner
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner");
                }
                else
                {
                    return this.GetProperty<string>(x => x.Owner);
                }
            }
        }

        /// <summary>
        /// Overrides the base Name so ToString and the Name attribute work in both modes.
        /// </summary>
        public override string Name
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
                }
                else
                {
                    return this.GetProperty<string>(x => x.Name);
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Delegates to the base GenerateScript; ToXml calls this overload when
        /// options.IncludeScript is set.
        /// </summary>
        public System.Collections.Specialized.StringCollection Script()
        {
            return this.GenerateScript();
        }

        public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
        {
            return this.GenerateScript(Options);
        }

        /// <summary>
        /// Stores the reader and parent id only; loading is deferred to the first getter call
        /// unless ForceLoad is set, in which case the caller's options fill the cache.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;
            if (options.ForceLoad)
            {
                this.InternalLoad(this.m_reader, options);
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Child objects are written after WriteEndElement and each receives UniqId as its parent
        /// id.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // When both conditions hold nothing is written, not even the URN or the mappings. For
            // example, with IgnoreSystemObject true, a contract whose IsSystemObject is true
            // returns here; one whose flag is false is written in full.
            if (options.IgnoreSystemObject && this.IsSystemObject)
            {
                return;
            }
            this.WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", this.GetValueSafe(() => this.IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe(() => this.Owner));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
            this.WriteEndElement(w);
            if (options.IncludeScript)
            {
                // The script lines are stored as an AxScript collection linked to this contract by
                // UniqId.
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
            }
            this.Urn?.ToXml(w, this.UniqId, options);
            // A true entry for MESSAGETYPEMAPPING omits the mappings without calling their getter;
            // the URN, extended properties and properties are still written.
            if (!options.IgnoreObjectType[SnapObjectType.MESSAGETYPEMAPPING])
            {
                this.MessageTypeMappings?.ToXml(w, this.UniqId, options);
            }
            this.ExtendedProperties?.ToXml(w, this.UniqId, options);
            this.Properties?.ToXml(w, this.UniqId, options);
        }

        /// <summary>
        /// Returns false only without a reader, which sends getters to the SMO contract. With a
        /// reader it returns true and fills the cache once, since m_loaded is set before any read.
        /// Later calls, whatever their options, do not re-read.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }
            if (!this.m_loaded)
            {
                this.m_loaded = true;
                // UniqId is assigned to the object because ToXml uses it as the parent link for
                // the script and child objects.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // Each collection gets a factory that builds a collection with no SMO source and
                // this contract as parent; Urn gets none.
                XmlSerializationHelper.GetPropertyObjectCached<MessageTypeMappingCollection>(reader, this, options, "MessageTypeMappings", () => new MessageTypeMappingCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            return true;
        }
        #endregion
        // End of generated codes fro ServiceContract class
    }
}

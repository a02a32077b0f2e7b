/*
 * Wraps a Service Broker remote service binding from SQL Server Management Objects so it can be
 * read either from a live SMO object or from a stored XML snapshot. Every property getter first
 * calls InternalLoad with the lazy-load option template. When FromXml has attached a SnapReader,
 * the value comes from the snapshot cache under the property's name; otherwise it is read from the
 * wrapped SMO object. ToXml writes the same values back as attributes, optionally adds the script,
 * and then writes the URN, extended properties and property collection, each given this object's
 * UniqId as its parent id.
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
    /// Scriptable wrapper around the SMO RemoteServiceBinding; whether its data comes from the
    /// wrapped object or from the snapshot depends only on whether m_reader is set.
    /// </summary>
    public class RemoteServiceBinding : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBinding>, ISqlObject, ISqlScriptableObject
    {
        #region Constructors

        /// <summary>
        /// The SMO binding is the source for every getter as long as no reader is attached.
        /// </summary>
        internal RemoteServiceBinding(Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBinding OriginalObject, SqlObjectBase Parent) :
            base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Creates an instance with no wrapped SMO object; FromXml is what attaches a reader so
        /// getters can answer from the snapshot.
        /// </summary>
        public RemoteServiceBinding() : base()
        {
        }

        #endregion

        #region Properties
        public string CertificateUser
        {
            get
            {
                // InternalLoad returns true exactly when m_reader is set, so this check picks
                // snapshot mode; the first such call fills the whole cache using the lazy-load
                // template options.
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CertificateUser");
                }
                else
                {
                    return this.GetProperty<string>(x => x.CertificateUser);
                }
            }
        }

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
                    // In live mode a new wrapper around the SMO collection is built on every
                    // access, so two reads return different wrapper instances.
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
                    // The cache key must match the attribute name ToXml writes ("ID" here), or the
                    // snapshot value is not found under it.
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID");
                }
                else
                {
                    return this.GetProperty<int>(x => x.ID);
                }
            }
        }

        public bool IsAnonymous
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsAnonymous");
                }
                else
                {
                    return this.GetProperty<bool>(x => x.IsAnonymous);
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

        public string RemoteService
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RemoteService");
                }
                else
                {
                    return this.GetProperty<string>(x => x.RemoteService);
                }
            }
        }

        /// <summary>
        /// Overrides the base Name so both snapshot and live instances answer; ToString and the
        /// Name attribute in ToXml read it through here.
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
        /// Both overloads delegate to the base GenerateScript; ToXml uses this default form when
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
        /// Only stores the reader and parent id, so loading is deferred to the first getter call.
        /// With ForceLoad set, InternalLoad runs at once with the caller's options rather than the
        /// lazy-load template that the getters pass.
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
        /// Attribute values go through GetValueSafe. Child objects are written after
        /// WriteEndElement and each receives UniqId as its parent id, which is how they are tied
        /// back to this binding.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            this.WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "CertificateUser", this.GetValueSafe(() => this.CertificateUser));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsAnonymous", this.GetValueSafe(() => this.IsAnonymous));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe(() => this.Owner));
            XmlSerializationHelper.WriteAttributeString(w, "RemoteService", this.GetValueSafe(() => this.RemoteService));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => this.Name));
            // State and UserData are inherited members, but they are written here and cached in
            // InternalLoad under these same names.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
            this.WriteEndElement(w);
            if (options.IncludeScript)
            {
                // The script lines are stored as an AxScript collection linked to this object by
                // UniqId.
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
            }
            // The null-conditional calls skip any child that is null.
            this.Urn?.ToXml(w, this.UniqId, options);
            this.ExtendedProperties?.ToXml(w, this.UniqId, options);
            this.Properties?.ToXml(w, this.UniqId, options);
        }

        /// <summary>
        /// Returns false only when no reader is attached, which getters treat as the signal to use
        /// the live SMO object. With a reader it returns true and fills the cache on the first call
        /// only. Later calls do not re-read, so the options of the first call fill the cache:
        /// ForceLoad options from FromXml, or the lazy-load template from a getter.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }
            if (!this.m_loaded)
            {
                // The flag is set before any value is read, so this block runs at most once per
                // instance.
                this.m_loaded = true;
                // UniqId is stored on the object itself, not only in the cache, because ToXml
                // passes it as the parent id of every child.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "CertificateUser");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsAnonymous");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "RemoteService");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");
                // Urn gets no factory. Each collection below gets one that builds a collection
                // with no SMO source and this object as its parent.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            return true;
        }
        #endregion
        // End of generated codes fro RemoteServiceBinding class
    }
}

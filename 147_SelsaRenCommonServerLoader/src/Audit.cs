/*
 * Wraps an SMO server audit so that its settings can be read either live from the wrapped SMO
 * object or from an XML snapshot written earlier. Every property getter first calls InternalLoad.
 * When FromXml has supplied a reader, the first such call pulls the snapshot attributes and child
 * objects into the cache once, and the getter returns the cached value; otherwise the getter reads
 * the SMO object. ToXml writes the same keys that InternalLoad reads, then writes the script, URN,
 * linked server audit specification and property collection as separate elements tied to this
 * object's UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
namespace SelsaRen.Common.ServerLoader
{
    public class Audit : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Audit>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// Parent goes to the base class. The live path of ServerAuditSpecification depends on the
        /// parent chain ending at an object whose OriginalObject is an SMO Server.
        /// </summary>
        internal Audit(Microsoft.SqlServer.Management.Smo.Audit OriginalObject, SqlObjectBase Parent) : base(OriginalObject,Parent)
        { }

        /// <summary>
        /// Creates a wrapper with no SMO object behind it; its values come from a snapshot once
        /// FromXml has given it a reader.
        /// </summary>
        public Audit() : base()
        { }

        public System.DateTime CreateDate
        {
            get
            {
                // InternalLoad returns false only when no reader is set, so a live wrapper drops
                // to the SMO read below. With a reader, the first call fills the cache and returns
                // true, and the value comes from the cached "CreateDate" entry. Every getter in
                // this class repeats this two-branch pattern, and each string key must match the
                // attribute name that ToXml writes.
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<System.DateTime>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
                // Live path: the lambda selects the SMO property and GetProperty reads it from the
                // wrapped object.
                return this.GetProperty<System.DateTime>(x => x.CreateDate);
            }
        }

        public System.DateTime DateLastModified
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<System.DateTime>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
                return this.GetProperty<System.DateTime>(x => x.DateLastModified);
            }
        }

        public AuditDestinationType DestinationType
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<AuditDestinationType>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DestinationType", true);
                // The SMO enum value is cast to this property's declared AuditDestinationType; the
                // snapshot branch reads the declared type directly.
                return (AuditDestinationType)this.GetProperty<Microsoft.SqlServer.Management.Smo.AuditDestinationType>(x => x.DestinationType);
            }
        }

        public bool Enabled
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<bool>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Enabled", true);
                return this.GetProperty<bool>(x => x.Enabled);
            }
        }

        public string FileName
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<string>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileName", true);
                return this.GetProperty<string>(x => x.FileName);
            }
        }

        public string FilePath
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<string>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FilePath", true);
                return this.GetProperty<string>(x => x.FilePath);
            }
        }

        public string Filter
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<string>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Filter", true);
                return this.GetProperty<string>(x => x.Filter);
            }
        }

        public System.Guid Guid
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<System.Guid>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Guid", true);
                return this.GetProperty<System.Guid>(x => x.Guid);
            }
        }

        public int ID
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<int>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                return this.GetProperty<int>(x => x.ID);
            }
        }

        public int MaximumFiles
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<int>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaximumFiles", true);
                return this.GetProperty<int>(x => x.MaximumFiles);
            }
        }

        public int MaximumFileSize
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<int>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaximumFileSize", true);
                return this.GetProperty<int>(x => x.MaximumFileSize);
            }
        }

        public AuditFileSizeUnit MaximumFileSizeUnit
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<AuditFileSizeUnit>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaximumFileSizeUnit", true);
                // As with DestinationType, the SMO enum value is cast to the declared return type;
                // the cached branch already yields that type.
                return (AuditFileSizeUnit)this.GetProperty<Microsoft.SqlServer.Management.Smo.AuditFileSizeUnit>(x => x.MaximumFileSizeUnit);
            }
        }

        public long MaximumRolloverFiles
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<long>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaximumRolloverFiles", true);
                return this.GetProperty<long>(x => x.MaximumRolloverFiles);
            }
        }

        public OnFailureAction OnFailure
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<OnFailureAction>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OnFailure", true);
                return this.GetProperty<Microsoft.SqlServer.Management.Smo.OnFailureAction>(x => x.OnFailure);
            }
        }

        public int QueueDelay
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<int>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QueueDelay", true);
                return this.GetProperty<int>(x => x.QueueDelay);
            }
        }

        public bool ReserveDiskSpace
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<bool>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReserveDiskSpace", true);
                return this.GetProperty<bool>(x => x.ReserveDiskSpace);
            }
        }

        public ServerAuditSpecification ServerAuditSpecification
        {
            get
            {
                // Snapshot path: the specification is cached as a child object rather than an
                // attribute. Here no factory is passed, while InternalLoad supplies one when it
                // first fills the cache.
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyObjectCached<ServerAuditSpecification>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServerAuditSpecification", null);

                // Live path: the specification is found by name, so an audit whose name is null,
                // empty or whitespace yields null and no lookup is made.
                var name = this.ServerAuditSpecificationName;
                // The name is looked up in the ServerAuditSpecifications collection of the SMO
                // Server at the top of the parent chain, and each call builds a new wrapper with
                // this audit as parent. For example, the name "SpecA" returns a wrapper around
                // that server's "SpecA" entry.
                return string.IsNullOrWhiteSpace(name) ? null : new ServerAuditSpecification((this.GetTopLevelParent().OriginalObject as Microsoft.SqlServer.Management.Smo.Server).ServerAuditSpecifications[name], this);
            }
        }

        public string ServerAuditSpecificationName
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<string>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServerAuditSpecificationName", true);
                // The live value comes from the SMO method EnumServerAuditSpecification rather
                // than from a property; ServerAuditSpecification uses this name for its lookup.
                return this.GetProperty<string>(x => x.EnumServerAuditSpecification());
            }
        }

        /// <summary>
        /// Overrides the base Name so that a snapshot-backed instance reports the stored name;
        /// ToString and ToXml both read it.
        /// </summary>
        public override string Name
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<string>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                return this.GetProperty<string>(x => x.Name);
            }
        }

        /// <summary>
        /// Both overloads defer to the base GenerateScript; ToXml calls this parameterless one when
        /// IncludeScript is set.
        /// </summary>
        public System.Collections.Specialized.StringCollection Script()
        {
            return base.GenerateScript();
        }

        public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
        {
            return base.GenerateScript(Options);
        }

        /// <summary>
        /// Only records the reader and the parent id, so nothing is read yet unless ForceLoad is
        /// set.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;
            // InternalLoad fills the cache only once. When ForceLoad is off, the first getter
            // loads with the lazy-load template instead of the options passed here, so whichever
            // call comes first fixes the options for the whole fill.
            if(options.ForceLoad)
                this.InternalLoad(this.m_reader, options);
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            // The element records parentId. The child elements below are written after it closes
            // and pass this.UniqId as their own parent id, so the nesting is kept by ids rather
            // than by XML containment.
            this.WriteStartElement(w, parentId);
            // Each value is read through GetValueSafe under the key the getters and InternalLoad
            // look up; a renamed key on either side would no longer be found on reload.
            XmlSerializationHelper.WriteAttributeString(w, "ServerAuditSpecificationName", this.GetValueSafe(() => this.ServerAuditSpecificationName));
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe(() => this.CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe(() => this.DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "DestinationType", this.GetValueSafe(() => this.DestinationType));
            XmlSerializationHelper.WriteAttributeString(w, "Enabled", this.GetValueSafe(() => this.Enabled));
            XmlSerializationHelper.WriteAttributeString(w, "FileName", this.GetValueSafe(() => this.FileName));
            XmlSerializationHelper.WriteAttributeString(w, "FilePath", this.GetValueSafe(() => this.FilePath));
            XmlSerializationHelper.WriteAttributeString(w, "Filter", this.GetValueSafe(() => this.Filter));
            XmlSerializationHelper.WriteAttributeString(w, "Guid", this.GetValueSafe(() => this.Guid));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "MaximumFiles", this.GetValueSafe(() => this.MaximumFiles));
            XmlSerializationHelper.WriteAttributeString(w, "MaximumFileSize", this.GetValueSafe(() => this.MaximumFileSize));
            XmlSerializationHelper.WriteAttributeString(w, "MaximumFileSizeUnit", this.GetValueSafe(() => this.MaximumFileSizeUnit));
            XmlSerializationHelper.WriteAttributeString(w, "MaximumRolloverFiles", this.GetValueSafe(() => this.MaximumRolloverFiles));
            XmlSerializationHelper.WriteAttributeString(w, "OnFailure", this.GetValueSafe(() => this.OnFailure));
            XmlSerializationHelper.WriteAttributeString(w, "QueueDelay", this.GetValueSafe(() => this.QueueDelay));
            XmlSerializationHelper.WriteAttributeString(w, "ReserveDiskSpace", this.GetValueSafe(() => this.ReserveDiskSpace));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => this.Name));
            // State and UserData come from the base class and are stored alongside the audit's own
            // settings.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
            this.WriteEndElement(w);
            // The script is generated and written only when requested, as an AxScript element
            // keyed to UniqId.
            if(options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
            this.Urn?.ToXml(w, this.UniqId, options);
            // On a live wrapper this getter builds a fresh specification wrapper, which serialises
            // itself under this audit; when there is no specification, the null-conditional skips
            // it.
            this.ServerAuditSpecification?.ToXml(w, this.UniqId, options);
            this.Properties?.ToXml(w, this.UniqId, options);
        }

        /// <summary>
        /// Fills this object's snapshot cache at most once and reports whether a reader exists;
        /// every getter calls it before choosing between cached and live values.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // No reader means a live wrapper, so returning false sends each getter to the SMO
            // object.
            if(reader == null)
                return false;
            if(!this.m_loaded)
            {
                // The flag is set before any reads, so every later call skips the fill and only
                // returns true.
                this.m_loaded = true;
                // UniqId is the id that ToXml gave the child elements as their parent, so it is
                // restored onto the object here, and it is the one result of these reads that is
                // kept.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // The remaining reads only prime the cache: their results are discarded, and the
                // getters fetch them again by key.
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ServerAuditSpecificationName", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<AuditDestinationType>(reader, this, options, "DestinationType", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Enabled", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FilePath", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Filter", true);
                XmlSerializationHelper.GetPropertyCached<System.Guid>(reader, this, options, "Guid", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MaximumFiles", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MaximumFileSize", true);
                XmlSerializationHelper.GetPropertyCached<AuditFileSizeUnit>(reader, this, options, "MaximumFileSizeUnit", true);
                XmlSerializationHelper.GetPropertyCached<long>(reader, this, options, "MaximumRolloverFiles", true);
                XmlSerializationHelper.GetPropertyCached<OnFailureAction>(reader, this, options, "OnFailure", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "QueueDelay", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ReserveDiskSpace", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // Child objects go into the object cache. Urn gets no factory, while the
                // specification and the property collection get factories that build wrappers with
                // no SMO object behind them, parented to this audit.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<ServerAuditSpecification>(reader, this, options, "ServerAuditSpecification", () =>  new ServerAuditSpecification((Microsoft.SqlServer.Management.Smo.ServerAuditSpecification)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () =>  new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
            }
            // Returns true whenever a reader exists, including when the cache was filled by an
            // earlier call.
            return true;
        }
    }
}

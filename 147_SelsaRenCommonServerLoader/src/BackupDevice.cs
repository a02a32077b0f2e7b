/*
 * Wraps an SMO backup device so that its settings come either from the wrapped SMO object or from
 * an XML snapshot. Each getter first calls InternalLoad, which fills a cache from the reader once
 * and lets the getter return the cached value, or returns false when there is no reader so the
 * getter reads the SMO property instead. FromXml only stores the reader and parent id unless
 * ForceLoad is set, and ToXml writes the attributes, an optional script, the URN and the property
 * collection under the keys that InternalLoad reads back.
 */
namespace SelsaRen.Common.ServerLoader
{
    public class BackupDevice : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.BackupDevice>, ISqlObject, ISqlScriptableObject
    {
        internal BackupDevice(Microsoft.SqlServer.Management.Smo.BackupDevice OriginalObject, SqlObjectBase Parent) : base(OriginalObject,Parent)
        { }

        /// <summary>
        /// Passes null for both the SMO object and the parent; values come from a snapshot once
        /// FromXml supplies a reader.
        /// </summary>
        public BackupDevice() : base(null, null)
        { }

        public BackupDeviceType BackupDeviceType
        {
            get
            {
                // The cached key "BackupDeviceType" must match the attribute name ToXml writes;
                // without a reader the getter falls through to the SMO property. The other getters
                // follow the same pattern.
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<BackupDeviceType>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BackupDeviceType", true);
                // The SMO enum value is cast to this property's declared BackupDeviceType.
                return (BackupDeviceType)this.GetProperty<Microsoft.SqlServer.Management.Smo.BackupDeviceType>(x => x.BackupDeviceType);
            }
        }

        public string PhysicalLocation
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<string>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PhysicalLocation", true);
                return this.GetProperty<string>(x => x.PhysicalLocation);
            }
        }

        public bool SkipTapeLabel
        {
            get
            {
                if(this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return
                        XmlSerializationHelper.GetPropertyCached<bool>(
                        this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SkipTapeLabel", true);
                return this.GetProperty<bool>(x => x.SkipTapeLabel);
            }
        }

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

        public System.Collections.Specialized.StringCollection Script()
        {
            return base.GenerateScript();
        }

        public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
        {
            return base.GenerateScript(Options);
        }

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;
            // Loading here uses the caller's options. Otherwise the first getter loads with the
            // lazy-load template, and the once-only guard in InternalLoad keeps whichever came
            // first.
            if(options.ForceLoad)
                this.InternalLoad(this.m_reader, options);
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            // Child elements written after the end element carry UniqId as their parent id instead
            // of being nested inside this element.
            this.WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "BackupDeviceType", this.GetValueSafe(() => this.BackupDeviceType));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "PhysicalLocation", this.GetValueSafe(() => this.PhysicalLocation));
            XmlSerializationHelper.WriteAttributeString(w, "SkipTapeLabel", this.GetValueSafe(() => this.SkipTapeLabel));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
            this.WriteEndElement(w);
            // The script is produced and written only when IncludeScript is set.
            if(options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
            this.Urn?.ToXml(w, this.UniqId, options);
            this.Properties?.ToXml(w, this.UniqId, options);
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // Without a reader this is a live wrapper, and false sends the getters to the SMO
            // object.
            if(reader == null)
                return false;
            if(!this.m_loaded)
            {
                // Set before reading, so every later getter call reuses the cache instead of
                // reloading.
                this.m_loaded = true;
                // UniqId is restored onto the object because the children were written with it as
                // their parent id.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // These reads only prime the cache; the getters fetch the values again by key.
                XmlSerializationHelper.GetPropertyCached<BackupDeviceType>(reader, this, options, "BackupDeviceType", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "PhysicalLocation", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "SkipTapeLabel", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // The factory builds a property collection with no SMO collection behind it, owned
                // by this device.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () =>  new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
            }
            return true;
        }
    }
}

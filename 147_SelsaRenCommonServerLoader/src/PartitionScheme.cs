/*
 * Wraps an SMO partition scheme so that its properties come either from a live SMO object or from
 * an XML snapshot reader. Each getter first calls InternalLoad with the lazy-load template. If
 * FromXml attached a reader, the value comes from the reader through XmlSerializationHelper.
 * Otherwise it is read from the wrapped object through GetProperty. InternalLoad requests every
 * cached property once per instance, and ToXml writes those property names back out as attributes
 * and child elements keyed by UniqId.
 */
namespace SelsaRen.Common.ServerLoader
{
    public class PartitionScheme : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.PartitionScheme>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// The SMO object and parent go to the base; with no reader attached, every getter takes
        /// the GetProperty branch.
        /// </summary>
        internal PartitionScheme(Microsoft.SqlServer.Management.Smo.PartitionScheme OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// No SMO object is passed in here; the getters take the snapshot branch once FromXml has
        /// set a reader.
        /// </summary>
        public PartitionScheme()
        {
        }

        public SelsaRen.Common.ServerLoader.ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                // InternalLoad returns true only when m_reader is set, and the first such call
                // also runs the one-time property requests.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // No factory is passed here; InternalLoad, which has just run, asked for the
                    // same key with a factory that builds an empty collection over a null SMO
                    // collection.
                    return XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                }
                // On the live path a new wrapper around the SMO collection is built on every
                // access.
                return new ExtendedPropertyCollection(GetProperty((x) => x.ExtendedProperties), this);
            }
        }

        public System.Collections.Specialized.StringCollection FileGroups
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // FileGroups is not among the values InternalLoad requests; it is read by
                    // UniqId, which InternalLoad has just assigned, under the "FileGroups" name
                    // that ToXml writes last.
                    return XmlSerializationHelper.FromXmlStringCollection(m_reader, this, UniqId, "FileGroups");
                }
                return GetProperty((x) => x.FileGroups);
            }
        }

        public int ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                }
                return GetProperty((x) => x.ID);
            }
        }

        public string NextUsedFileGroup
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NextUsedFileGroup", true);
                }
                return GetProperty((x) => x.NextUsedFileGroup);
            }
        }

        public string PartitionFunction
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PartitionFunction", true);
                }
                return GetProperty((x) => x.PartitionFunction);
            }
        }

        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                return GetProperty((x) => x.Name);
            }
        }

        public System.Collections.Specialized.StringCollection Script()
        {
            return GenerateScript();
        }

        public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        public override void FromXml(SelsaRen.Common.ServerLoader.SnapReader reader, SnapOptions options, int parentId)
        {
            // Only the reader and parent id are stored; no property is read yet.
            m_reader = reader;
            m_parentId = parentId;
            // With ForceLoad the requests run now with the caller's options; otherwise they wait
            // for the first getter, which passes the lazy-load template. Since m_loaded stops a
            // second pass, whichever call comes first decides the options.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override string ToString()
        {
            // Goes through the Name getter, so with a reader attached this can trigger the
            // one-time load.
            return Name;
        }
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            // Attribute values are read through the public getters inside GetValueSafe, so the
            // same code serializes a live or a snapshot-backed object; State and UserData are
            // inherited.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(()=>this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "NextUsedFileGroup", GetValueSafe(()=>this.NextUsedFileGroup));
            XmlSerializationHelper.WriteAttributeString(w, "PartitionFunction", GetValueSafe(()=>this.PartitionFunction));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(()=>this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(()=>this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(()=>this.UserData));
            WriteEndElement(w);
            // Script output is written as an "AxScript" collection only when IncludeScript is set.
            if (options.IncludeScript)
            {
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            }
            // Child elements receive this object's UniqId as their parent id; the null-conditional
            // calls skip a null Urn, ExtendedProperties or Properties.
            Urn?.ToXml(w, UniqId, options);
            ExtendedProperties?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            XmlSerializationHelper.ToXmlStringCollection(w, this.FileGroups, "FileGroups", UniqId);
        }

        protected override bool InternalLoad(SelsaRen.Common.ServerLoader.SnapReader reader, SnapOptions options)
        {
            // A missing reader returns false, which sends every getter to the live SMO path.
            if (reader == null)
            {
                return false;
            }
            if (!m_loaded)
            {
                // The flag is set before the reads, so a nested call made while they run returns
                // true without repeating them.
                m_loaded = true;
                // Only the UniqId result is kept; the other results are discarded and matter only
                // through what GetPropertyCached does with the reader.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "NextUsedFileGroup", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "PartitionFunction", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // These two factories, passed only here, build empty collections over a null SMO
                // collection.
                XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new SelsaRen.Common.ServerLoader.ExtendedPropertyCollection((Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
            }
            return true;
        }
    }
}

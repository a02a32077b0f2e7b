/*
 * Wraps an SMO plan guide so that its hints, statement, parameters and scope settings come either
 * from a live SMO object or from an XML snapshot reader. Every getter calls InternalLoad with the
 * lazy-load template, then reads through XmlSerializationHelper when a reader is attached, or
 * through GetProperty otherwise. FromXml only attaches the reader and parent id, and the first
 * later load requests all cached properties once. ToXml writes the same names out as attributes,
 * then an optional script and the Urn, ExtendedProperties and Properties child elements under this
 * object's UniqId.
 */
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class PlanGuide : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.PlanGuide>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// The SMO plan guide and parent are passed to the base; with no reader attached, the
        /// getters read from this object through GetProperty.
        /// </summary>
        internal PlanGuide(Microsoft.SqlServer.Management.Smo.PlanGuide OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// No SMO object is passed here; getters use the snapshot branch once FromXml has supplied
        /// a reader.
        /// </summary>
        public PlanGuide()
        {
        }

        public SelsaRen.Common.ServerLoader.ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                // InternalLoad returns false only when m_reader is null; the first true call also
                // runs the one-time requests for every property below.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // No factory here; the InternalLoad that just ran already asked for this key
                    // with a factory building an empty collection over a null SMO collection.
                    return XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                }
                // The live path creates a fresh wrapper around the SMO collection on each access
                // rather than reusing one.
                return new ExtendedPropertyCollection(GetProperty((x) => x.ExtendedProperties), this);
            }
        }

        public string Hints
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // The key "Hints" matches both the attribute ToXml writes and the request
                    // InternalLoad makes, so renaming one side without the others changes what a
                    // snapshot returns.
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Hints", true);
                }
                return GetProperty((x) => x.Hints);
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

        public bool IsDisabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Requested as bool on the snapshot path, the same type InternalLoad uses for
                    // this key.
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDisabled", true);
                }
                return GetProperty((x) => x.IsDisabled);
            }
        }

        public string Parameters
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Parameters", true);
                }
                return GetProperty((x) => x.Parameters);
            }
        }

        public string ScopeBatch
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ScopeBatch", true);
                }
                return GetProperty((x) => x.ScopeBatch);
            }
        }

        public string ScopeObjectName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ScopeObjectName", true);
                }
                return GetProperty((x) => x.ScopeObjectName);
            }
        }

        public string ScopeSchemaName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ScopeSchemaName", true);
                }
                return GetProperty((x) => x.ScopeSchemaName);
            }
        }

        public Microsoft.SqlServer.Management.Smo.PlanGuideType ScopeType
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Requested with the SMO PlanGuideType enum as its type, the same type
                    // InternalLoad uses for "ScopeType".
                    return XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.PlanGuideType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ScopeType", true);
                }
                return GetProperty((x) => x.ScopeType);
            }
        }

        public string Statement
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Statement", true);
                }
                return GetProperty((x) => x.Statement);
            }
        }

        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Name overrides the base property; ToString and ToXml both go through it, so
                    // either can start the one-time load when a reader is attached.
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                return GetProperty((x) => x.Name);
            }
        }

        /// <summary>
        /// Both overloads hand off to the base GenerateScript; ToXml calls only this parameterless
        /// one.
        /// </summary>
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
            // Storing the reader is enough to switch every getter to the snapshot branch on their
            // next call.
            m_reader = reader;
            m_parentId = parentId;
            // With ForceLoad the requests run now with the caller's options; otherwise the first
            // getter runs them with the lazy-load template. Since m_loaded blocks a second pass,
            // the first caller's options are the ones used.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override string ToString()
        {
            // Returns the Name getter's value, snapshot or live, whichever is active.
            return Name;
        }
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            // Each attribute is read through its public getter inside GetValueSafe, so this works
            // for a live or a snapshot-backed instance; State and UserData are inherited members.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "Hints", GetValueSafe(()=>this.Hints));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(()=>this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsDisabled", GetValueSafe(()=>this.IsDisabled));
            XmlSerializationHelper.WriteAttributeString(w, "Parameters", GetValueSafe(()=>this.Parameters));
            XmlSerializationHelper.WriteAttributeString(w, "ScopeBatch", GetValueSafe(()=>this.ScopeBatch));
            XmlSerializationHelper.WriteAttributeString(w, "ScopeObjectName", GetValueSafe(()=>this.ScopeObjectName));
            XmlSerializationHelper.WriteAttributeString(w, "ScopeSchemaName", GetValueSafe(()=>this.ScopeSchemaName));
            XmlSerializationHelper.WriteAttributeString(w, "ScopeType", GetValueSafe(()=>this.ScopeType));
            XmlSerializationHelper.WriteAttributeString(w, "Statement", GetValueSafe(()=>this.Statement));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(()=>this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(()=>this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(()=>this.UserData));
            WriteEndElement(w);
            // The generated script is added as an "AxScript" collection only when IncludeScript is
            // set.
            if (options.IncludeScript)
            {
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            }
            // Child elements use UniqId as their parent id; a null Urn, ExtendedProperties or
            // Properties is skipped by the null-conditional call.
            Urn?.ToXml(w, UniqId, options);
            ExtendedProperties?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

        protected override bool InternalLoad(SelsaRen.Common.ServerLoader.SnapReader reader, SnapOptions options)
        {
            // A null reader returns false, which sends every getter to the live GetProperty
            // branch.
            if (reader == null)
            {
                return false;
            }
            if (!m_loaded)
            {
                // The flag is set before any read, so a nested InternalLoad call made while the
                // reads run returns true without repeating them.
                m_loaded = true;
                // Only the UniqId result is stored; every other call's result is discarded and
                // matters only through what GetPropertyCached does with the reader.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Hints", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDisabled", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Parameters", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ScopeBatch", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ScopeObjectName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ScopeSchemaName", true);
                // The enum is requested with its SMO type, matching the ScopeType getter.
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.PlanGuideType>(reader, this, options, "ScopeType", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Statement", true);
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

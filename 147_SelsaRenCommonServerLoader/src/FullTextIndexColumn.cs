/*
 * Wraps one column of a SQL Server full-text index so that its language, statistical semantics,
 * type column and name can be read from a live SMO object or from a saved snapshot. Each getter
 * calls InternalLoad with the lazy-load options. Once FromXml has attached a reader, the first
 * call caches every value and the getter returns the cached one; otherwise the getter reads the
 * wrapped object. ToXml writes the same names that InternalLoad reads, followed by the optional
 * script, the Urn and the property collection, each tagged with UniqId as its parent id.
 */
using System.Collections.Specialized;
using System.Xml;
using System.Data.Common;
using SelsaRen.Common.Shared;

namespace SelsaRen.Common.ServerLoader
{
    public class FullTextIndexColumn : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.FullTextIndexColumn>
    {
        
        #region Public Members

        /// <summary>
        /// Wraps a live column. No reader is attached, so getters read this object until FromXml is
        /// called.
        /// </summary>
        internal FullTextIndexColumn(Microsoft.SqlServer.Management.Smo.FullTextIndexColumn OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent){}

        public FullTextIndexColumn():base(){}

        public string Language
        {
            get
            {
                // True only with a reader attached. The first true call fills the cache for all
                // four properties and the rest of the record.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Language", true);
                }
                else
                {
                    return GetProperty(a => a.Language);
                }
            }
        }

        public int StatisticalSemantics
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "StatisticalSemantics", true);
                }
                else
                {
                    return GetProperty(a => a.StatisticalSemantics);
                }
            }
        }

        public string TypeColumnName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TypeColumnName", true);
                }
                else
                {
                    return GetProperty(a => a.TypeColumnName);
                }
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
                else
                {
                    // Unlike the parent index, the live name here comes from the wrapped column
                    // itself.
                    return GetProperty(a => a.Name);
                }
            }
        }

        public StringCollection Script()
        {
            return GenerateScript();
        }

        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        /// <summary>
        /// Loading waits for the first property access unless ForceLoad is set. Because m_loaded
        /// stays set after a load, a second call does not reload.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(this.m_reader, options);
        }

        /// <summary>
        /// Returns Name, so it follows the same snapshot-or-live choice.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            // These attribute names must stay in step with the keys read in InternalLoad and in
            // the getters.
            XmlSerializationHelper.WriteAttributeString(w, "Language", (this.GetValueSafe(() => this.Language)));
            XmlSerializationHelper.WriteAttributeString(w, "StatisticalSemantics", (this.GetValueSafe(() => this.StatisticalSemantics)));
            XmlSerializationHelper.WriteAttributeString(w, "TypeColumnName", (this.GetValueSafe(() => this.TypeColumnName)));
            XmlSerializationHelper.WriteAttributeString(w, "Name", (this.GetValueSafe(() => this.Name)));
            XmlSerializationHelper.WriteAttributeString(w, "State", (this.GetValueSafe(() => this.State)));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
            WriteEndElement(w);
            // The script is written only when requested, under AxScript keyed by UniqId, and
            // before the Urn and the properties.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", this.UniqId);
            if (this.Urn != null)
                this.Urn.ToXml(w, UniqId, options);


            if (this.Properties != null)
                this.Properties.ToXml(w, UniqId, options);
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                // Set before reading, so a nested property access during loading does not restart
                // the load.
                m_loaded = true;
                // UniqId is kept because ToXml tags each child record with it.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Language", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "StatisticalSemantics", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TypeColumnName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                // Urn gets no factory. Properties gets one that builds a collection owned by this
                // column.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SqlPropertyCollection(this, null); });
            }
            return true;
        }
        #endregion
    }
}

/*
 * Exposes a SQL Server full-text service's settings and language lists, taken either from a live
 * SMO object or from an XML snapshot written earlier. Each property calls InternalLoad first. When
 * a snapshot reader is set, the first call loads every stored value and the property then reads
 * the cached value; without a reader, the value comes from the wrapped SMO object through
 * GetProperty. FromXml only records the reader and parent id, so loading waits for the first
 * property access unless ForceLoad is set. ToXml writes the scalar attributes as one element, then
 * writes the Urn, language lists, system language collections and properties as separate records
 * tied to this object's UniqId.
 */
using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Whether m_reader is null decides the mode for every member below: InternalLoad returns true
    /// only when a reader exists.
    /// </summary>
    public class FullTextService : SqlObject<Microsoft.SqlServer.Management.Smo.FullTextService>, ISqlObject
    {
        /// <summary>
        /// Filled only by InternalLoad from the stored Languages and SemanticLanguages records, and
        /// returned only by the snapshot branch of the two list getters; both stay null until that
        /// load has run.
        /// </summary>
        private List<LanguageInfo> m_snapLanguages;
        private List<LanguageInfo> m_snapSemanticLanguages;
        /// <summary>
        /// Wraps a live SMO full-text service together with its parent wrapper.
        /// </summary>
        internal FullTextService(Microsoft.SqlServer.Management.Smo.FullTextService OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }
        
        /// <summary>
        /// Creates an instance with no SMO object; FromXml gives it a snapshot reader afterwards.
        /// </summary>
        public FullTextService()
        {
        }

        /// <summary>
        /// Every scalar property follows this pattern: snapshot mode reads GetPropertyCached under
        /// an attribute name, and live mode reads the SMO property. The same name and type argument
        /// must appear here, in ToXml and in InternalLoad, or the stored value will not be found.
        /// </summary>
        public bool AllowUnsignedBinaries => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AllowUnsignedBinaries", true) : GetProperty((Microsoft.SqlServer.Management.Smo.FullTextService x) => x.AllowUnsignedBinaries);

        public FullTextCatalogUpgradeOption CatalogUpgradeOption => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<FullTextCatalogUpgradeOption>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CatalogUpgradeOption", true) : GetProperty((Microsoft.SqlServer.Management.Smo.FullTextService x) => x.CatalogUpgradeOption);

        public TimeSpan ConnectTimeout => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<TimeSpan>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ConnectTimeout", true) : GetProperty((Microsoft.SqlServer.Management.Smo.FullTextService x) => x.ConnectTimeout);

        public TimeSpan DataTimeout => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<TimeSpan>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DataTimeout", true) : GetProperty((Microsoft.SqlServer.Management.Smo.FullTextService x) => x.DataTimeout);

        public string DefaultPath => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultPath", true) : GetProperty((Microsoft.SqlServer.Management.Smo.FullTextService x) => x.DefaultPath);

        public IEnumerable<LanguageInfo> Languages
        {
            get
            {
                // In snapshot mode this returns the list that InternalLoad built from the
                // Languages records whose parent is this object's UniqId.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapLanguages;
                // EnumLanguages runs as soon as the getter is called, but rows are converted only
                // as the caller enumerates the result, and each enumeration creates new
                // LanguageInfo objects.
                DataTable LanguagesTable = GetProperty((Microsoft.SqlServer.Management.Smo.FullTextService x) => (x.EnumLanguages()));
                return TableToLanguageInfoList(LanguagesTable);
            }
        }

        public bool LoadOSResourcesEnabled => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LoadOSResourcesEnabled", true) : GetProperty((Microsoft.SqlServer.Management.Smo.FullTextService x) => x.LoadOSResourcesEnabled);

        public ResourceUsage ResourceUsage => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<ResourceUsage>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ResourceUsage", true) : GetProperty((Microsoft.SqlServer.Management.Smo.FullTextService x) => x.ResourceUsage);

        public IEnumerable<LanguageInfo> SemanticLanguages
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapSemanticLanguages;
                // Same two paths as Languages, using the SemanticLanguages records or
                // EnumSemanticLanguages.
                DataTable LanguagesTable = GetProperty((Microsoft.SqlServer.Management.Smo.FullTextService x) => (x.EnumSemanticLanguages()));
                return TableToLanguageInfoList(LanguagesTable);
            }
        }

        /// <summary>
        /// The live path builds a new LanguageCollection over the EnumLanguages table on every
        /// access, so two reads give two separate collections and two GetProperty calls.
        /// </summary>
        public LanguageCollection SystemLanguages => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyObjectCached<LanguageCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SystemLanguages") : new LanguageCollection(GetProperty((Microsoft.SqlServer.Management.Smo.FullTextService x) => x.EnumLanguages()), this);

        public LanguageCollection SystemSemanticLanguages => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyObjectCached<LanguageCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SystemSemanticLanguages") : new LanguageCollection(GetProperty((Microsoft.SqlServer.Management.Smo.FullTextService x) => x.EnumSemanticLanguages()), this);

        public string Name => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true) : GetProperty((Microsoft.SqlServer.Management.Smo.FullTextService x) => x.Name);

        /// <summary>
        /// create object from snapshot
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Only the reader and parent id are kept. The options passed here matter only for a
            // forced load, because later lazy loads from the getters use
            // SnapOptions.OptionsTemplateLazyLoad.
            this.m_reader = reader;
            this.m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(this.m_reader, options);
        }

        /// <summary>
        /// serialize object
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);

            // In snapshot mode each getter here reads from the cache, so a snapshot written back
            // out keeps the values it was loaded with.
            XmlSerializationHelper.WriteAttributeString(w, "AllowUnsignedBinaries", GetValueSafe(() => this.AllowUnsignedBinaries));
            XmlSerializationHelper.WriteAttributeString(w, "CatalogUpgradeOption", GetValueSafe(() => this.CatalogUpgradeOption));
            XmlSerializationHelper.WriteAttributeString(w, "ConnectTimeout", GetValueSafe(() => this.ConnectTimeout));
            XmlSerializationHelper.WriteAttributeString(w, "DataTimeout", GetValueSafe(() => this.DataTimeout));
            XmlSerializationHelper.WriteAttributeString(w, "DefaultPath", GetValueSafe(() => this.DefaultPath));
            XmlSerializationHelper.WriteAttributeString(w, "LoadOSResourcesEnabled", GetValueSafe(() => this.LoadOSResourcesEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "ResourceUsage", GetValueSafe(() => this.ResourceUsage));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));
            this.WriteEndElement(w);

            // The child records are written after WriteEndElement. They are tied to this object
            // only through this.UniqId, which is passed as their parent id.
            this.Urn?.ToXml(w, this.UniqId, options);
            XmlSerializationHelper.ToXmlLaguageInfo(w, this.Languages, "Languages", this.UniqId);
            XmlSerializationHelper.ToXmlLaguageInfo(w, this.SemanticLanguages, "SemanticLanguages", this.UniqId);
            // The live getter always constructs a new collection, so this check can fail only in
            // snapshot mode. Each mention of SystemLanguages runs the getter again.
            if (this.SystemLanguages != null)
                SystemLanguages.ToXml(w, this.UniqId, options);
            if (this.SystemSemanticLanguages != null)
                this.SystemSemanticLanguages.ToXml(w, this.UniqId, options);
            if (this.Properties != null)
                this.Properties.ToXml(w, this.UniqId, options);
        }

        /// <summary>
        /// Returns false when there is no reader, which sends every getter to the SMO path. With a
        /// reader it loads at most once and returns true on every call.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is set before anything is read. A read that throws is therefore not
                // retried on a later call, and any nested InternalLoad call during this block
                // returns true at once.
                m_loaded = true;
                // UniqId must be read first, because the two language list lookups below use it as
                // the parent id.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                // The return values are discarded. The getters call GetPropertyCached again with
                // these same names and types when they are read.
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AllowUnsignedBinaries", true);
                XmlSerializationHelper.GetPropertyCached<FullTextCatalogUpgradeOption>(reader, this, options, "CatalogUpgradeOption", true);
                XmlSerializationHelper.GetPropertyCached<TimeSpan>(reader, this, options, "ConnectTimeout", true);
                XmlSerializationHelper.GetPropertyCached<TimeSpan>(reader, this, options, "DataTimeout", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultPath", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "LoadOSResourcesEnabled", true);
                XmlSerializationHelper.GetPropertyCached<ResourceUsage>(reader, this, options, "ResourceUsage", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                m_snapLanguages = XmlSerializationHelper.FromXmlLaguageInfo(reader, this, this.UniqId, "Languages");
                m_snapSemanticLanguages = XmlSerializationHelper.FromXmlLaguageInfo(reader, this, this.UniqId, "SemanticLanguages");
                // The factory builds a LanguageCollection with a null SMO collection and this
                // object as its parent.
                XmlSerializationHelper.GetPropertyObjectCached<LanguageCollection>(reader, this, options, "SystemLanguages", () => new LanguageCollection(default(Microsoft.SqlServer.Management.Smo.LanguageCollection), this));
                XmlSerializationHelper.GetPropertyObjectCached<LanguageCollection>(reader, this, options, "SystemSemanticLanguages", () => new LanguageCollection(default(Microsoft.SqlServer.Management.Smo.LanguageCollection), this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            return true;
        }

        /// <summary>
        /// Turns a language table into LanguageInfo items one at a time; a null table gives an
        /// empty sequence. For example, a row with Lcid 1033 and Name "English" becomes a
        /// LanguageInfo with Lcid 1033 and Name "English".
        /// </summary>
        private IEnumerable<LanguageInfo> TableToLanguageInfoList(DataTable LanguagesTable)
        {
            if (LanguagesTable == null)
                yield break;

            foreach (DataRow row in LanguagesTable.Rows)
            {
                LanguageInfo info = new LanguageInfo();
                // Each row needs Lcid and Name columns. Convert.ToInt32 throws on a DBNull Lcid,
                // and that exception surfaces while the caller enumerates, not when the getter
                // returns.
                info.Lcid = Convert.ToInt32(row["Lcid"]);
                info.Name = row["Name"].ToString();
                yield return info;
            }
        }
    }
}

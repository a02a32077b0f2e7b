/*
 * Wraps a SQL Server full-text catalog so that its settings can be read either from a live SMO
 * object or from an XML snapshot, and can be written back to XML. Every property getter first
 * calls InternalLoad. Once FromXml has supplied a SnapReader, that call succeeds and the value
 * comes from the snapshot cache. Otherwise the value is read from the wrapped SMO object. ToXml
 * reads each property through those same getters, so a snapshot-backed instance writes back what
 * it loaded.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Xml;
using System;
using System.Collections.Specialized;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Exposes the catalog's sizes, flags, owner, paths and population status as read-only
    /// properties. It adds scripting plus XML save and load on top of the shared
    /// SqlScriptableObject base.
    /// </summary>
    public class FullTextCatalog : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.FullTextCatalog>
    {
        /// <summary>
        /// Wraps an existing SMO catalog under the given parent. Property reads fall through to
        /// this object for as long as no snapshot reader has been set.
        /// </summary>
        internal FullTextCatalog(Microsoft.SqlServer.Management.Smo.FullTextCatalog OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// No SMO object is passed to the base here, so this instance's values are expected to come
        /// from a snapshot supplied through FromXml.
        /// </summary>
        public FullTextCatalog()
        {
        }

        public int ErrorLogSize
        {
			get
			{
                // InternalLoad returns true only when m_reader is non-null. The first true call
                // caches every attribute at once, and each later call returns true without
                // rereading. With no reader, the getter falls back to the live SMO value. The same
                // two-way pattern is repeated in every getter below.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ErrorLogSize", true);
                else
				    return GetProperty<int>(x => x.ErrorLogSize);
			}
        }


        public string FileGroup
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileGroup", true);
                else
				    return GetProperty<string>(x => x.FileGroup);
			}
        }


        public int FullTextIndexSize
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FullTextIndexSize", true);
                else
				    return GetProperty<int>(x => x.FullTextIndexSize);
			}
        }


        public bool HasFullTextIndexedTables
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasFullTextIndexedTables", true);
                else
				    return GetProperty<bool>(x => x.HasFullTextIndexedTables);
			}
        }


        public int ID
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                else
				    return GetProperty<int>(x => x.ID);
			}
        }


        public bool IsAccentSensitive
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsAccentSensitive", true);
                else
				    return GetProperty<bool>(x => x.IsAccentSensitive);
			}
        }


        public bool IsDefault
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDefault", true);
                else
				    return GetProperty<bool>(x => x.IsDefault);
			}
        }


        public int ItemCount
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ItemCount", true);
                else
				    return GetProperty<int>(x => x.ItemCount);
			}
        }


        public string Owner
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
                else
				    return GetProperty<string>(x => x.Owner);
			}
        }


        public TimeSpan PopulationCompletionAge
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<TimeSpan>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PopulationCompletionAge", true);
                else
				    return GetProperty<TimeSpan>(x => x.PopulationCompletionAge);
			}
        }


        public DateTime PopulationCompletionDate
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PopulationCompletionDate", true);
                else
				    return GetProperty<DateTime>(x => x.PopulationCompletionDate);
			}
        }


        public CatalogPopulationStatus PopulationStatus
        {
			get
			{
                // Unlike the other fallbacks, this one calls GetProperty without a type argument
                // and casts the result to the enum.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<CatalogPopulationStatus>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PopulationStatus", true);
                else
				    return (CatalogPopulationStatus)GetProperty(x => x.PopulationStatus);
			}
        }


        public string RootPath
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RootPath", true);
                else
				    return GetProperty<string>(x => x.RootPath);
			}
        }


        public int UniqueKeyCount
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UniqueKeyCount", true);
                else
				    return GetProperty<int>(x => x.UniqueKeyCount);
			}
        }

        /// <summary>
        /// Overrides the base Name so the snapshot value is used when a reader is present.
        /// </summary>
        public override string Name
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                else
				    return GetProperty<string>(x => x.Name);
			}
        }
		
        /// <summary>
        /// Both overloads hand straight off to the base GenerateScript. ToXml calls this one with
        /// no options when a script is requested.
        /// </summary>
        public StringCollection Script()
        {
            return GenerateScript();
        }

        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        /// <summary>
        /// Only stores the reader and the parent id. Loading stays lazy and happens at the first
        /// property read, unless ForceLoad asks for it now.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // An eager load fills the cache up front, including UniqId, rather than waiting for
            // the first getter to run.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Reading Name can itself trigger the full snapshot load when a reader is set.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }




        /// <summary>
        /// Writes one element holding all the catalog attributes. Then, as needed, it writes the
        /// script, the Urn and the Properties children, each linked back to this object through
        /// UniqId.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);

            // Each getter runs inside a lambda passed to GetValueSafe, not before the call. The
            // attribute names and their order match the keys that InternalLoad reads back.
            XmlSerializationHelper.WriteAttributeString(w, "ErrorLogSize", GetValueSafe(() => this.ErrorLogSize));
            XmlSerializationHelper.WriteAttributeString(w, "FileGroup", GetValueSafe(() => this.FileGroup));
            XmlSerializationHelper.WriteAttributeString(w, "FullTextIndexSize", GetValueSafe(() => this.FullTextIndexSize));
            XmlSerializationHelper.WriteAttributeString(w, "HasFullTextIndexedTables", GetValueSafe(() => this.HasFullTextIndexedTables));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsAccentSensitive", GetValueSafe(() => this.IsAccentSensitive));
            XmlSerializationHelper.WriteAttributeString(w, "IsDefault", GetValueSafe(() => this.IsDefault));
            XmlSerializationHelper.WriteAttributeString(w, "ItemCount", GetValueSafe(() => this.ItemCount));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", GetValueSafe(() => this.Owner));
            XmlSerializationHelper.WriteAttributeString(w, "PopulationCompletionAge", GetValueSafe(() => this.PopulationCompletionAge));
            XmlSerializationHelper.WriteAttributeString(w, "PopulationCompletionDate", GetValueSafe(() => this.PopulationCompletionDate));
            XmlSerializationHelper.WriteAttributeString(w, "PopulationStatus", GetValueSafe(() => this.PopulationStatus));
            XmlSerializationHelper.WriteAttributeString(w, "RootPath", GetValueSafe(() => this.RootPath));
            XmlSerializationHelper.WriteAttributeString(w, "UniqueKeyCount", GetValueSafe(() => this.UniqueKeyCount));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => this.Name));
            // State and UserData come from the base class but are still saved and restored
            // alongside the catalog's own fields.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));
            WriteEndElement(w);

            // Script() generates the script from this object at save time, not from stored text.
            if(options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);

            // The null-conditional calls skip either child when it was never set.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);


        }

        /// <summary>
        /// Returns false only when there is no reader, which sends callers to the SMO path.
        /// Otherwise it returns true, whether or not this call did the loading.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
			if(reader == null)
				return false;

            if (!m_loaded)
            {
                // The flag is set before any read, so every later call skips this block, even one
                // made while these reads are running. It also means a read that throws here is not
                // retried.
                m_loaded = true;
                // UniqId is assigned directly because ToXml and the child elements use it as their
                // parent key.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                // These results are discarded. The calls are made to fill the cache that the
                // getters later read with the same keys.
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ErrorLogSize", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileGroup", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "FullTextIndexSize", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasFullTextIndexedTables", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsAccentSensitive", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDefault", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ItemCount", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
                XmlSerializationHelper.GetPropertyCached<TimeSpan>(reader, this, options, "PopulationCompletionAge", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "PopulationCompletionDate", true);
                XmlSerializationHelper.GetPropertyCached<CatalogPopulationStatus>(reader, this, options, "PopulationStatus", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "RootPath", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqueKeyCount", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // The factory builds an empty collection with no SMO source, for use when the
                // snapshot needs one.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));

            }

            return true;
        }


	}
}

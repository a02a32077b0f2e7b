/*
 * Wraps a SQL Server Management Objects full-text index so that its settings and statistics can be
 * read either from a live server object or from a saved snapshot. Every property getter first
 * calls InternalLoad with the lazy-load options. When FromXml has attached a snapshot reader, that
 * call fills the cached values once and the getter returns the cached value. Otherwise the getter
 * reads the wrapped object through GetProperty. ToXml writes the same property names as
 * attributes, then the optional script, the Urn, the indexed columns and the property collection,
 * so a snapshot written here can be read back through FromXml and InternalLoad.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Xml;
using System.Data.Common;
using SelsaRen.Common.Shared;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// The reader (m_reader), the parent id and the m_loaded flag decide, for every getter, whether
    /// values come from the snapshot or from the wrapped live index.
    /// </summary>
    public class FullTextIndex : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.FullTextIndex>
    {

        

        #region Public Members

        /// <summary>
        /// Wraps a live index. No reader is attached yet, so InternalLoad returns false and each
        /// getter answers from this object until FromXml supplies a reader.
        /// </summary>
        internal FullTextIndex(Microsoft.SqlServer.Management.Smo.FullTextIndex OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent){}

        public FullTextIndex():base(){}

        public string CatalogName
        {
            get
            {
                // InternalLoad is true only when a reader is attached. The first such call also
                // loads every cached value, so later getters only read the cache.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // The key string must match the attribute name written in ToXml and read in
                    // InternalLoad, or the snapshot value is not found under it.
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CatalogName", true);
                }
                else
                {
                    // Live path: the lambda picks the value from the wrapped SMO index.
                    return GetProperty(a => a.CatalogName);
                }
            }
        }

        public Microsoft.SqlServer.Management.Smo.ChangeTracking ChangeTracking
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.ChangeTracking>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ChangeTracking", true);
                }
                else
                {
                    return GetProperty(a => a.ChangeTracking);
                }
            }
        }

        public int DocumentsProcessed
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DocumentsProcessed", true);
                }
                else
                {
                    return GetProperty(a => a.DocumentsProcessed);
                }
            }
        }

        public string FilegroupName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FilegroupName", true);
                }
                else
                {
                    return GetProperty(a => a.FilegroupName);
                }
            }
        }

        public FullTextIndexColumnCollection IndexedColumns
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // The collection comes from the object cache filled in InternalLoad. No
                    // factory is passed here, unlike the load step, which supplies one.
                    return XmlSerializationHelper.GetPropertyObjectCached<FullTextIndexColumnCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IndexedColumns", null);
                }
                else
                {
                    // Each live call builds a new wrapper around the SMO column collection with
                    // this index as parent, so two calls do not return the same instance. ToXml
                    // reads this property twice, once for the null check and once to write it.
                    return new FullTextIndexColumnCollection(GetProperty(a => a.IndexedColumns), this);
                }
            }
        }

        public bool IsEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEnabled", true);
                }
                else
                {
                    return GetProperty(a => a.IsEnabled);
                }
            }
        }

        public int ItemCount
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ItemCount", true);
                }
                else
                {
                    return GetProperty(a => a.ItemCount);
                }
            }
        }

        public int NumberOfFailures
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumberOfFailures", true);
                }
                else
                {
                    return GetProperty(a => a.NumberOfFailures);
                }
            }
        }

        public int PendingChanges
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PendingChanges", true);
                }
                else
                {
                    return GetProperty(a => a.PendingChanges);
                }
            }
        }

        public Microsoft.SqlServer.Management.Smo.IndexPopulationStatus PopulationStatus
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.IndexPopulationStatus>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PopulationStatus", true);
                }
                else
                {
                    return GetProperty(a => a.PopulationStatus);
                }
            }
        }

        public string SearchPropertyListName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SearchPropertyListName", true);
                }
                else
                {
                    return GetProperty(a => a.SearchPropertyListName);
                }
            }
        }

        public int Size
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Size", true);
                }
                else
                {
                    // The live path sums the used column of sysindexes over the rows whose id
                    // equals the parent object's ID property. It then parses the scalar's text as
                    // an int. For example, rows with used values 8 and 16 give the text 24 and a
                    // Size of 24.
                    return int.Parse(GetProperty(a => a.ExecutionManager.ConnectionContext.ExecuteScalar(
                                        string.Format("select sum(used) from sysindexes where id = {0}", Convert.ToInt32(OriginalObject.Parent.Properties["ID"].Value))).ToString()));
                }
            }
        }

        public string StopListName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "StopListName", true);
                }
                else
                {
                    return GetProperty(a => a.StopListName);
                }
            }
        }

        public Microsoft.SqlServer.Management.Smo.StopListOption StopListOption
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.StopListOption>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "StopListOption", true);
                }
                else
                {
                    return GetProperty(a => a.StopListOption);
                }
            }
        }

        public string UniqueIndexName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UniqueIndexName", true);
                }
                else
                {
                    return GetProperty(a => a.UniqueIndexName);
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
                    // Without a snapshot the name is the fixed text FullTextIndex, not a value
                    // read from the wrapped object.
                    return "FullTextIndex";
                }
            }
        }

        /// <summary>
        /// Both overloads hand off to the base GenerateScript. ToXml uses this parameterless one
        /// when the options ask for scripts.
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
        /// Only attaches the reader and the parent id. Values are read on the first property access
        /// unless ForceLoad asks for loading now. Once a reader is attached, every getter answers
        /// from the snapshot instead of the live object. After one load m_loaded stays set, so a
        /// later FromXml call does not reload.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(this.m_reader, options);
        }

        /// <summary>
        /// Children are written after the element is closed and carry UniqId as their parent id.
        /// Nesting in the snapshot therefore goes by id, not by XML containment.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            // These attribute names are the keys InternalLoad reads back. Adding or renaming a
            // property needs the same change here, in InternalLoad and in its getter.
            XmlSerializationHelper.WriteAttributeString(w, "CatalogName", (this.GetValueSafe(() => this.CatalogName)));
            XmlSerializationHelper.WriteAttributeString(w, "ChangeTracking", (this.GetValueSafe(() => this.ChangeTracking)));
            XmlSerializationHelper.WriteAttributeString(w, "DocumentsProcessed", (this.GetValueSafe(() => this.DocumentsProcessed)));
            XmlSerializationHelper.WriteAttributeString(w, "FilegroupName", (this.GetValueSafe(() => this.FilegroupName)));
            XmlSerializationHelper.WriteAttributeString(w, "IsEnabled", (this.GetValueSafe(() => this.IsEnabled)));
            XmlSerializationHelper.WriteAttributeString(w, "ItemCount", (this.GetValueSafe(() => this.ItemCount)));
            XmlSerializationHelper.WriteAttributeString(w, "NumberOfFailures", (this.GetValueSafe(() => this.NumberOfFailures)));
            XmlSerializationHelper.WriteAttributeString(w, "PendingChanges", (this.GetValueSafe(() => this.PendingChanges)));
            XmlSerializationHelper.WriteAttributeString(w, "PopulationStatus", (this.GetValueSafe(() => this.PopulationStatus)));
            XmlSerializationHelper.WriteAttributeString(w, "SearchPropertyListName", (this.GetValueSafe(() => this.SearchPropertyListName)));
            XmlSerializationHelper.WriteAttributeString(w, "StopListName", (this.GetValueSafe(() => this.StopListName)));
            XmlSerializationHelper.WriteAttributeString(w, "StopListOption", (this.GetValueSafe(() => this.StopListOption)));
            XmlSerializationHelper.WriteAttributeString(w, "UniqueIndexName", (this.GetValueSafe(() => this.UniqueIndexName)));
            // In live mode reading Size runs a database query, so writing a live index contacts
            // the server.
            XmlSerializationHelper.WriteAttributeString(w, "Size", (this.GetValueSafe(() => this.Size)));
            XmlSerializationHelper.WriteAttributeString(w, "Name", (this.GetValueSafe(() => this.Name)));
            XmlSerializationHelper.WriteAttributeString(w, "State", (this.GetValueSafe(() => this.State)));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
            WriteEndElement(w);
            // The script is stored under the AxScript name, keyed by UniqId.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", this.UniqId);
            if (this.Urn != null)
                this.Urn.ToXml(w, UniqId, options);

            // Indexed columns are left out when the options ignore the full-text index column
            // object type.
            if (!options.IgnoreObjectType[SnapObjectType.FULLTEXTINDEXCOLUMN])
                if (this.IndexedColumns != null)
                    this.IndexedColumns.ToXml(w, UniqId, options);


            if (this.Properties != null)
                this.Properties.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Returns false only when no reader is attached, which sends getters to the live object.
        /// Otherwise it returns true, and it reads from the reader only on the first call.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                // The flag is set before any read, so a property access made while the cache is
                // being filled sees a loaded object and does not start the load again.
                m_loaded = true;
                // UniqId is stored in the field because ToXml uses it as the parent id of the
                // child records.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "CatalogName", true);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.ChangeTracking>(reader, this, options, "ChangeTracking", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "DocumentsProcessed", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FilegroupName", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ItemCount", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "NumberOfFailures", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "PendingChanges", true);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.IndexPopulationStatus>(reader, this, options, "PopulationStatus", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "SearchPropertyListName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "StopListName", true);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.StopListOption>(reader, this, options, "StopListOption", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "UniqueIndexName", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Size", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                // Urn is read without a factory. The column and property collections get factories
                // that build collections with no live source and this index as owner.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<FullTextIndexColumnCollection>(reader, this, options, "IndexedColumns", () => { return new FullTextIndexColumnCollection(null, this); });

                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SqlPropertyCollection(this, null); });
            }
            return true;
        }
        #endregion
    }
}

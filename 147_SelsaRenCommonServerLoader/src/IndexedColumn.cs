/*
 * Wraps one column of an ordinary index, exposing its sort direction, ID, computed and included
 * flags and name, either from a live SMO object or from a saved snapshot. Each getter calls
 * InternalLoad with the lazy-load options. Once FromXml has attached a reader, the first call
 * fills the cache and the getter returns the cached value; otherwise it reads the wrapped column.
 * ToXml writes the same names InternalLoad reads, then the Urn and the property collection, both
 * tagged with UniqId as their parent id.
 */
using System.Xml;
using System.Data.Common;
using SelsaRen.Common.Shared;


namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Derives from SqlNamedObject instead of the scriptable base, so there is no Script method and
    /// ToXml writes no script.
    /// </summary>
    public class IndexedColumn : SqlNamedObject<Microsoft.SqlServer.Management.Smo.IndexedColumn>
    {
        
        #region Public Members

        /// <summary>
        /// Wraps a live column. Getters read this object until FromXml attaches a reader.
        /// </summary>
        internal IndexedColumn(Microsoft.SqlServer.Management.Smo.IndexedColumn OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent){}

        public IndexedColumn():base(){}

        public bool Descending
        {
            get
            {
                // True only with a reader attached. The first true call loads every cached value,
                // so later getters only read the cache.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // The key must match the attribute name ToXml writes, or the snapshot value is
                    // not found.
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Descending", true);
                }
                else
                {
                    return GetProperty(a => a.Descending);
                }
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
                else
                {
                    return GetProperty(a => a.ID);
                }
            }
        }

        public bool IsComputed
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsComputed", true);
                }
                else
                {
                    return GetProperty(a => a.IsComputed);
                }
            }
        }

        public bool IsIncluded
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsIncluded", true);
                }
                else
                {
                    return GetProperty(a => a.IsIncluded);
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
                    // Live name comes straight from the wrapped column.
                    return GetProperty(a => a.Name);
                }
            }
        }

        /// <summary>
        /// Loading is put off until the first property access unless ForceLoad is set. A second
        /// call after a load does not reload, because m_loaded stays set.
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

        /// <summary>
        /// Child records go after the closed element, linked to it by UniqId, not nested inside it.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            // Attribute names here must stay in step with the keys InternalLoad reads and with the
            // getters.
            XmlSerializationHelper.WriteAttributeString(w, "Descending", (this.GetValueSafe(() => this.Descending)));
            XmlSerializationHelper.WriteAttributeString(w, "ID", (this.GetValueSafe(() => this.ID)));
            XmlSerializationHelper.WriteAttributeString(w, "IsComputed", (this.GetValueSafe(() => this.IsComputed)));
            XmlSerializationHelper.WriteAttributeString(w, "IsIncluded", (this.GetValueSafe(() => this.IsIncluded)));
            XmlSerializationHelper.WriteAttributeString(w, "Name", (this.GetValueSafe(() => this.Name)));
            XmlSerializationHelper.WriteAttributeString(w, "State", (this.GetValueSafe(() => this.State)));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
            WriteEndElement(w);
            if (this.Urn != null)
                this.Urn.ToXml(w, UniqId, options);


            if (this.Properties != null)
                this.Properties.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Returns false only when no reader is attached. Otherwise it returns true, reading from
        /// the reader on the first call only.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                // Set before reading, so a property access made during loading does not start the
                // load again.
                m_loaded = true;
                // UniqId is stored because ToXml passes it as the parent id of the Urn and
                // property records.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Descending", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsComputed", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsIncluded", true);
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

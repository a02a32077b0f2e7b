/*
 * Wraps an SMO credential so its properties can come either from a live server object or from a
 * saved XML snapshot. FromXml only stores the snapshot reader and parent id. Every property getter
 * then calls InternalLoad, which on its first run with a reader pulls UniqId and every named value
 * into the cache, and the getter reads its value from that cache by name. When no reader is
 * stored, the getter falls back to the wrapped SMO object. ToXml writes the same names back as
 * attributes, then writes the Urn and the property collection under this object's UniqId.
 */
using System;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents a Credential on an instance of SQL Server.
    /// </summary>
    /// <filterpriority>1</filterpriority>
    public class Credential : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Credential>, ISqlObject
    {
        /// <summary>
        /// Sets no snapshot reader itself, so getters keep reading the wrapped SMO object through
        /// GetProperty until FromXml stores a reader.
        /// </summary>
        internal Credential(Microsoft.SqlServer.Management.Smo.Credential OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Builds an instance without a wrapped object given here; its getters take values from a
        /// snapshot once FromXml has stored a reader.
        /// </summary>
        public Credential()
        {

        }

        #region Propreties

        /// <summary>
        /// All getters share one pattern. InternalLoad returns true only when a reader is stored,
        /// filling the cache on its first call, and the value is then read under the same name that
        /// InternalLoad and ToXml use. With no reader it returns false, and the lambda selects the
        /// property from the wrapped SMO object.
        /// </summary>
        public System.DateTime CreateDate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (System.DateTime)XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
                else
                    return (System.DateTime)GetProperty<System.DateTime>(x => x.CreateDate);
            }
        }

        /// <summary>
        /// The lazy-load template is passed both to InternalLoad and to the cached read. Whichever
        /// getter is touched first loads every property, and later getters only look the value up.
        /// </summary>
        public System.DateTime DateLastModified
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (System.DateTime)XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
                else
                    return (System.DateTime)GetProperty<System.DateTime>(x => x.DateLastModified);
            }
        }

        public Int32 ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (Int32)XmlSerializationHelper.GetPropertyCached<Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                else
                    return (Int32)GetProperty<Int32>(x => x.ID);
            }
        }

        public string Identity
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (string)XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Identity", true);
                else
                    return (string)GetProperty<string>(x => x.Identity);
            }
        }

        /// <summary>
        /// The attribute name here must match the one in InternalLoad and ToXml, so a snapshot
        /// written by ToXml is read back under the same key.
        /// </summary>
        public MappedClassType MappedClassType
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (MappedClassType)XmlSerializationHelper.GetPropertyCached<MappedClassType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MappedClassType", true);
                else
                    return (MappedClassType)GetProperty<Microsoft.SqlServer.Management.Smo.MappedClassType>(x => x.MappedClassType);
            }
        }

        public string ProviderName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (string)XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProviderName", true);
                else
                    return (string)GetProperty<string>(x => x.ProviderName);
            }
        }

        /// <summary>
        /// Overriding Name lets ToString and the Name attribute in ToXml follow the same
        /// snapshot-or-live rule as the other properties.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (string)XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                else
                    return (string)GetProperty<string>(x => x.Name);
            }
        }

        #endregion

        #region "Interface implementation"

        /// <summary>
        /// Stores the reader and parent id without reading anything. With ForceLoad the whole cache
        /// is filled now; otherwise the first property access fills it with the lazy-load template.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                this.InternalLoad(m_reader, options);
        }

        #region "Overridden"

        /// <summary>
        /// Goes through the Name getter, so it may trigger the one-time snapshot load, and it
        /// returns null whenever Name does.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        #endregion
        /// <summary>
        /// Opens the element for parentId, then writes one attribute per property in a fixed order.
        /// Each value passes through GetValueSafe, so this method calls no getter directly.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe(() => this.CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe(() => this.DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "Identity", this.GetValueSafe(() => this.Identity));
            XmlSerializationHelper.WriteAttributeString(w, "MappedClassType", this.GetValueSafe(() => this.MappedClassType));
            XmlSerializationHelper.WriteAttributeString(w, "ProviderName", this.GetValueSafe(() => this.ProviderName));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
            WriteEndElement(w);
            // The Urn and the property collection are written after the element closes, with this
            // object's UniqId as their parent id; each is skipped when null.
            if (Urn != null) Urn.ToXml(w, this.UniqId, options);
            if (Properties != null) Properties.ToXml(w, this.UniqId, options);
        }

        /// <summary>
        /// Returns false only for a null reader, which sends getters to the live object. m_loaded
        /// is set before any read, so the block runs at most once per instance.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                m_loaded = true;
                // UniqId is kept in its own member because ToXml later uses it as the parent id
                // for the Urn and property children.
                UniqId = (int)XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Identity", true);
                XmlSerializationHelper.GetPropertyCached<MappedClassType>(reader, this, options, "MappedClassType", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ProviderName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // Urn and Properties are loaded as objects rather than attribute values.
                // Properties supplies a factory for a collection owned by this instance, while Urn
                // passes null.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this));
            }
            return true;
        }
        #endregion

    }
}

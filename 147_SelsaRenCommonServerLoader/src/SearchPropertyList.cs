/*
 * Wraps a server search property list so its dates, id, owner, name and nested search properties
 * can be read live from the wrapped object or from an XML snapshot, and written back to XML. Each
 * getter calls InternalLoad first. With a reader set by FromXml, the getter returns the cached
 * snapshot value; without one, it calls GetProperty on the server object. InternalLoad reads all
 * attributes plus the Urn, SearchProperties and Properties children once per instance. ToXml
 * mirrors those names and writes the nested search properties only when their object type is not
 * ignored in the options.
 */
namespace SelsaRen.Common.ServerLoader
{
    using SelsaRen.Common.Shared;
    using Microsoft.SqlServer.Management.Smo.Agent;
    using System;
    using System.Collections.Specialized;
    using System.Xml;
    using FromServer = Microsoft.SqlServer.Management;
    #region SearchPropertyList
    /// <summary>
    /// SearchPropertyList
    /// </summary>
    public class SearchPropertyList : SqlScriptableObject<FromServer.Smo.SearchPropertyList>
    {
        #region Constructor
        /// <summary>
        /// Internal ctor
        /// </summary>
        /// <param name="OriginalObject"></param>
        /// <param name="Parent"></param>
        internal SearchPropertyList(FromServer.Smo.SearchPropertyList OriginalObject, SqlObjectBase Parent) :
            base(OriginalObject, Parent)
        {

        }

        /// <summary>
        /// Default ctor
        /// </summary>
        public SearchPropertyList()
        {

        }

        #endregion
        #region FIELDS

        #region DateCreated
        /// <summary>
        /// SearchPropertyList property DateCreated.
        /// </summary>
        public System.DateTime DateCreated
        {
            // DateCreated uses this name in the snapshot, unlike the CreateDate name used by Rule;
            // ToXml and InternalLoad agree on it.
            get
            {
                // True whenever a reader is attached, so a snapshot-backed instance always reads
                // from the cache and never from the server object.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateCreated", true);
                else
                    return GetProperty(t => t.DateCreated);
            }
        }
        #endregion

        #region DateLastModified
        /// <summary>
        /// SearchPropertyList property DateLastModified.
        /// </summary>
        public System.DateTime DateLastModified
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
                else
                    return GetProperty(t => t.DateLastModified);
            }
        }
        #endregion

        #region ID
        /// <summary>
        /// SearchPropertyList property ID.
        /// </summary>
        public System.Int32 ID
        {
            get
            {
                // Same snapshot-or-server rule as the date properties.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                else
                    return GetProperty(t => t.ID);
            }
        }
        #endregion

        #region Owner
        /// <summary>
        /// SearchPropertyList property Owner.
        /// </summary>
        public System.String Owner
        {
            get
            {
                // Owner is a string attribute stored under this exact name.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
                else
                    return GetProperty(t => t.Owner);
            }
        }
        #endregion

        #region SearchProperties
        /// <summary>
        /// SearchPropertyList property SearchProperties.
        /// </summary>
        public SearchPropertyCollection SearchProperties
        {
            get
            {
                // InternalLoad, which runs first in this condition, supplies the factory for this
                // collection; this lookup passes null as the factory.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<SearchPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SearchProperties", null);
                else
                    return new SearchPropertyCollection(GetProperty(t => t.SearchProperties), this);
            }
        }
        #endregion

        #region Name
        /// <summary>
        /// SearchPropertyList property Name.
        /// </summary>

        public override string Name
        {
            get
            {
                // The overridden Name follows the same two-source rule and backs ToString.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                else
                    return GetProperty<System.String>(t => t.Name);
            }
        }
        #endregion

        #endregion
        #region METHODS
        /// <summary>
        /// Script SearchPropertyList
        /// </summary>
        public StringCollection Script()
        {
            // Script text comes from the base GenerateScript; ToXml calls this when IncludeScript
            // is set.
            return GenerateScript();
        }

        /// <summary>
        /// Script SearchPropertyList with Options
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            // Forwards the caller's scripting options unchanged.
            return GenerateScript(Options);
        }

        /// <summary>
        /// FromXml
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Stores the reader and parent id; without ForceLoad the snapshot is read on the first
            // property access with the lazy-load template.
            m_reader = reader;
            m_parentId = parentId;
            // ForceLoad loads immediately with the caller's options, and m_loaded stops the lazy
            // path from loading again.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Returns the Text value of the instance
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns Name, which can start the lazy load on a snapshot-backed instance.
            return this.Name;
        }

        /// <summary>
        /// ToXml
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Attributes go between the start and end calls; the script and children follow and
            // point back through UniqId.
            WriteStartElement(w, parentId);

            // Values come through the getters, so serialising a snapshot-backed instance loads it
            // first; each name must match the one InternalLoad reads.
            XmlSerializationHelper.WriteAttributeString(w, "DateCreated", this.GetValueSafe<System.DateTime>(() => this.DateCreated));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe<System.DateTime>(() => this.DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe<System.Int32>(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe<System.String>(() => this.Owner));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<System.String>(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SelsaRen.Common.ServerLoader.SQLState>(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<System.Object>(() => this.UserData));
            WriteEndElement(w);

            // The script is written only when requested, under the name AxScript.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
            this.Urn?.ToXml(w, this.UniqId, options);
            // When the options mark SEARCHPROPERTY as ignored, the nested search properties are
            // left out of the XML, although InternalLoad still reads a SearchProperties entry if
            // one exists.
            if (!(options.IgnoreObjectType[SnapObjectType.SEARCHPROPERTY]))
                this.SearchProperties?.ToXml(w, this.UniqId, options);
            // The property collection is written last and skipped when null.
            this.Properties?.ToXml(w, this.UniqId, options);
        }

        /// <summary>
        /// Internal Load
        /// </summary>
        /// <returns></returns>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // Without a reader every getter falls back to the wrapped server object.
            if (reader == null)
                return false;

            // The flag is set before the reads, so a nested call during them returns true at once
            // and later calls skip them.
            if (m_loaded == false)
            {
                m_loaded = true;

                // UniqId is restored here and reused by ToXml as the parent id for children.
                UniqId = XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "UniqId", false);
                // These results are discarded; the getters fetch the values by calling the same
                // helper with the same names.
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateCreated", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Owner", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // Both collection factories wrap a null server collection with this object as
                // parent, so neither needs a live server connection.
                XmlSerializationHelper.GetPropertyObjectCached<SearchPropertyCollection>(reader, this, options, "SearchProperties", () => new SearchPropertyCollection((FromServer.Smo.SearchPropertyCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (FromServer.Smo.SqlPropertyCollection)null));
            }
            // True for any instance with a reader, whether loaded on this call or an earlier one.
            return true;
        }
        #endregion
    }
    #endregion
}

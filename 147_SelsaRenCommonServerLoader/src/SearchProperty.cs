/*
 * Wraps a server search property so its description, ids, property-set GUID and name can be read
 * live from the wrapped object or from an XML snapshot, and serialised back to XML. Each getter
 * calls InternalLoad first: with a reader attached by FromXml it reads the cached snapshot value,
 * otherwise it calls GetProperty on the server object. InternalLoad reads every attribute plus the
 * Urn and property collection once, guarded by m_loaded. ToXml writes the same attribute names,
 * then the optional script and child objects keyed by UniqId.
 */
namespace SelsaRen.Common.ServerLoader
{
    using SelsaRen.Common.Shared;
    using Microsoft.SqlServer.Management.Smo.Agent;
    using System;
    using System.Collections.Specialized;
    using System.Xml;
    using FromServer = Microsoft.SqlServer.Management;
    #region SearchProperty
    /// <summary>
    /// SearchProperty
    /// </summary>
    public class SearchProperty : SqlScriptableObject<FromServer.Smo.SearchProperty>
    {
        #region Constructor
        /// <summary>
        /// Internal ctor
        /// </summary>
        /// <param name="OriginalObject"></param>
        /// <param name="Parent"></param>
        internal SearchProperty(FromServer.Smo.SearchProperty OriginalObject, SqlObjectBase Parent) :
            base(OriginalObject, Parent)
        {

        }

        /// <summary>
        /// Default ctor
        /// </summary>
        public SearchProperty()
        {

        }

        #endregion
        #region FIELDS
        #region Description
        /// <summary>
        /// SearchProperty property Description.
        /// </summary>
        public System.String Description
        {
            // Reading Description on a snapshot-backed instance starts the full load using the
            // lazy-load option template.
            get
            {
                // The condition stays true for any instance with a reader, so once a snapshot is
                // attached the server object is never consulted by this getter.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Description", true);
                else
                    return GetProperty(t => t.Description);
            }
        }
        #endregion

        #region ID
        /// <summary>
        /// SearchProperty property ID.
        /// </summary>
        public System.Int32 ID
        {
            get
            {
                // ID and IntID are separate Int32 attributes and must keep distinct snapshot
                // names.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                else
                    return GetProperty(t => t.ID);
            }
        }
        #endregion

        #region IntID
        /// <summary>
        /// SearchProperty property IntID.
        /// </summary>
        public System.Int32 IntID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IntID", true);
                else
                    return GetProperty(t => t.IntID);
            }
        }
        #endregion

        #region PropertySetGuid
        /// <summary>
        /// SearchProperty property PropertySetGuid.
        /// </summary>
        public System.Guid PropertySetGuid
        {
            get
            {
                // A Guid attribute; the snapshot name must match the one ToXml writes.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PropertySetGuid", true);
                else
                    return GetProperty(t => t.PropertySetGuid);
            }
        }
        #endregion

        #region Name
        /// <summary>
        /// SearchProperty property Name.
        /// </summary>

        public override string Name
        {
            get
            {
                // The overridden Name follows the same rule and is what ToString returns.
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
        /// Script SearchProperty
        /// </summary>
        public StringCollection Script()
        {
            // Script text is produced by the base GenerateScript and is included in ToXml only
            // when the options ask for it.
            return GenerateScript();
        }

        /// <summary>
        /// Script SearchProperty with Options
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            // Forwards the caller's scripting options unchanged to the base generator.
            return GenerateScript(Options);
        }

        /// <summary>
        /// FromXml
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Stores the reader and parent id; without ForceLoad the snapshot is read lazily on
            // the first property access.
            m_reader = reader;
            m_parentId = parentId;
            // ForceLoad reads everything now with the caller's options, and m_loaded prevents a
            // second load later.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Returns the Text value of the instance
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns Name, which may trigger the lazy snapshot load.
            return this.Name;
        }

        /// <summary>
        /// ToXml
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Attributes are written between the start and end calls, and child objects follow,
            // referencing this object through UniqId.
            WriteStartElement(w, parentId);

            // Values are read through the getters, so serialising a snapshot-backed instance loads
            // it first; names here must match those read in InternalLoad.
            XmlSerializationHelper.WriteAttributeString(w, "Description", this.GetValueSafe<System.String>(() => this.Description));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe<System.Int32>(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "IntID", this.GetValueSafe<System.Int32>(() => this.IntID));
            XmlSerializationHelper.WriteAttributeString(w, "PropertySetGuid", this.GetValueSafe<System.Guid>(() => this.PropertySetGuid));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<System.String>(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SelsaRen.Common.ServerLoader.SQLState>(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<System.Object>(() => this.UserData));
            WriteEndElement(w);

            // The script is written only when IncludeScript is set, under the name AxScript.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
            // Null children are skipped by the null-conditional calls; unlike Rule, no extended
            // properties are written.
            this.Urn?.ToXml(w, this.UniqId, options);

            this.Properties?.ToXml(w, this.UniqId, options);
        }

        /// <summary>
        /// Internal Load
        /// </summary>
        /// <returns></returns>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // Without a reader the getters fall back to the wrapped server object.
            if (reader == null)
                return false;

            // The flag is set before reading, so a nested call during the reads returns true
            // without repeating them.
            if (m_loaded == false)
            {
                m_loaded = true;

                // UniqId comes from the snapshot and becomes the parent id used by ToXml for
                // children.
                UniqId = XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "UniqId", false);
                // Return values are dropped; the getters later call the same helper with the same
                // names to get the values.
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Description", true);
                XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "IntID", true);
                XmlSerializationHelper.GetPropertyCached<System.Guid>(reader, this, options, "PropertySetGuid", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // The Properties factory wraps a null server collection with this object as owner.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (FromServer.Smo.SqlPropertyCollection)null));
            }
            // True for any instance with a reader, loaded now or earlier.
            return true;
        }
        #endregion
    }
    #endregion
}

/*
 * Wraps a server rule object so its properties can be read either live from the wrapped server
 * object or from an XML snapshot, and writes the same properties back out as XML. Every property
 * getter first calls InternalLoad. When FromXml has attached a snapshot reader, that call returns
 * true and the value comes from XmlSerializationHelper's cached read. Otherwise the getter falls
 * back to GetProperty on the wrapped object. InternalLoad reads all snapshot attributes and child
 * collections in one pass, guarded by m_loaded so the reads happen once per instance. ToXml emits
 * the attributes, an optional script, then the Urn, extended property and property children, each
 * keyed by UniqId.
 */
namespace SelsaRen.Common.ServerLoader
{
    using SelsaRen.Common.Shared;
    using Microsoft.SqlServer.Management.Smo.Agent;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Xml;
    using FromServer = Microsoft.SqlServer.Management;
    #region Rule
    /// <summary>
    /// Rule
    /// </summary>
    public class Rule : SqlScriptableObject<FromServer.Smo.Rule>
    {
        #region Constructor
        /// <summary>
        /// Internal ctor
        /// </summary>
        /// <param name="OriginalObject"></param>
        /// <param name="Parent"></param>
        internal Rule(FromServer.Smo.Rule OriginalObject, SqlObjectBase Parent) :
            base(OriginalObject, Parent)
        {

        }

        /// <summary>
        /// Default ctor
        /// </summary>
        public Rule()
        {

        }

        #endregion
        #region FIELDS

        #region CreateDate
        /// <summary>
        /// Rule property CreateDate.
        /// </summary>
        public System.DateTime CreateDate
        {
            // Reading this property can start the full snapshot load in InternalLoad, and the
            // getter always passes the lazy-load option template rather than the options given to
            // FromXml.
            get
            {
                // The condition is true whenever a snapshot reader is present, even after the
                // first load, so a snapshot-backed instance never reaches the server-object
                // branch; with no reader the value comes from the wrapped server object.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
                else
                    return GetProperty(t => t.CreateDate);
            }
        }
        #endregion

        #region DateLastModified
        /// <summary>
        /// Rule property DateLastModified.
        /// </summary>
        public System.DateTime DateLastModified
        {
            get
            {
                // Same two-source rule as CreateDate: snapshot value when a reader exists, server
                // value otherwise.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
                else
                    return GetProperty(t => t.DateLastModified);
            }
        }
        #endregion

        #region ExtendedProperties
        /// <summary>
        /// Rule property ExtendedProperties.
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                // InternalLoad runs first in this condition and is the call that supplies a
                // factory for the collection; this lookup passes null as the factory. On the
                // server branch a new ExtendedPropertyCollection wrapper is built on every read,
                // so two reads return different wrapper instances.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                else
                    return new ExtendedPropertyCollection(GetProperty(t => t.ExtendedProperties), this);
            }
        }
        #endregion

        #region ID
        /// <summary>
        /// Rule property ID.
        /// </summary>
        public System.Int32 ID
        {
            get
            {
                // The ID value follows the same snapshot-or-server choice; the snapshot attribute
                // name must stay "ID" to match InternalLoad and ToXml.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                else
                    return GetProperty(t => t.ID);
            }
        }
        #endregion

        #region Schema
        /// <summary>
        /// Rule property Schema.
        /// </summary>
        public System.String Schema
        {
            get
            {
                // Schema is written after TextMode in ToXml and read back in that same position by
                // InternalLoad.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schema", true);
                else
                    return GetProperty(t => t.Schema);
            }
        }
        #endregion

        #region TextBody
        /// <summary>
        /// Rule property TextBody.
        /// </summary>
        public System.String TextBody
        {
            get
            {
                // TextBody and TextHeader are plain string attributes in the snapshot, read under
                // exactly these names.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextBody", true);
                else
                    return GetProperty(t => t.TextBody);
            }
        }
        #endregion

        #region TextHeader
        /// <summary>
        /// Rule property TextHeader.
        /// </summary>
        public System.String TextHeader
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextHeader", true);
                else
                    return GetProperty(t => t.TextHeader);
            }
        }
        #endregion

        #region TextMode
        /// <summary>
        /// Rule property TextMode.
        /// </summary>
        public System.Boolean TextMode
        {
            get
            {
                // A Boolean attribute; its snapshot name must match the one ToXml writes.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextMode", true);
                else
                    return GetProperty(t => t.TextMode);
            }
        }
        #endregion

        #region Name
        /// <summary>
        /// Rule property Name.
        /// </summary>

        public override string Name
        {
            get
            {
                // Overrides the base Name so it obeys the same snapshot-or-server rule; ToString
                // and the Name attribute in ToXml both read through here.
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
        /// Script Rule
        /// </summary>
        public StringCollection Script()
        {
            // Script text comes from the base GenerateScript; ToXml calls this overload when the
            // options ask for scripts.
            return GenerateScript();
        }

        /// <summary>
        /// Script Rule with Options
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            // Passes the caller's scripting options unchanged to the base generator.
            return GenerateScript(Options);
        }

        /// <summary>
        /// FromXml
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Only the reader and parent id are stored here; unless ForceLoad is set, nothing is
            // read until the first property access.
            m_reader = reader;
            m_parentId = parentId;
            // ForceLoad reads everything now with the caller's options; because InternalLoad
            // performs its reads only once, later getters do not reload with the lazy template.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// GetBoundColumns
        /// </summary>
        /// <returns></returns>
        public List<FromServer.Smo.Column> GetBoundColumns()
        {
            // Always asks the wrapped server object, even for a snapshot-backed instance, since
            // bound columns are neither read in InternalLoad nor written in ToXml.
            var columns = GetProperty(x => x.EnumBoundColumns());
            List<FromServer.Smo.Column> list = new List<FromServer.Smo.Column>();
            // The 'as' cast stores null for any item that is not a Column instead of throwing; an
            // empty enumeration yields an empty list.
            foreach (var c in columns)
                list.Add(c as FromServer.Smo.Column);

            return list;
        }

        /// <summary>
        /// Returns the Text value of the instance
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns Name, so calling it on a snapshot-backed instance can trigger the lazy load.
            return this.Name;
        }

        /// <summary>
        /// ToXml
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Attributes go between WriteStartElement and WriteEndElement; the script and child
            // objects follow and point back to this object through UniqId.
            WriteStartElement(w, parentId);

            // Each value is read through its getter, so serialising a snapshot-backed instance
            // triggers its load; every attribute name here must match the name InternalLoad reads
            // back.
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe<System.DateTime>(() => this.CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe<System.DateTime>(() => this.DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe<System.Int32>(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "TextBody", this.GetValueSafe<System.String>(() => this.TextBody));
            XmlSerializationHelper.WriteAttributeString(w, "TextHeader", this.GetValueSafe<System.String>(() => this.TextHeader));
            XmlSerializationHelper.WriteAttributeString(w, "TextMode", this.GetValueSafe<System.Boolean>(() => this.TextMode));
            XmlSerializationHelper.WriteAttributeString(w, "Schema", this.GetValueSafe<System.String>(() => this.Schema));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<System.String>(() => Name));
            // State and UserData come from the base object and are restored by InternalLoad under
            // the same names.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SelsaRen.Common.ServerLoader.SQLState>(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<System.Object>(() => this.UserData));
            WriteEndElement(w);

            // The script is emitted only when requested, stored under the name AxScript and keyed
            // by UniqId.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
            // The null-conditional calls skip any child that is absent, such as a missing Urn or
            // property collection.
            this.Urn?.ToXml(w, this.UniqId, options);

            this.ExtendedProperties?.ToXml(w, this.UniqId, options);
            this.Properties?.ToXml(w, this.UniqId, options);
        }

        /// <summary>
        /// Internal Load
        /// </summary>
        /// <returns></returns>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // With no reader this returns false, which sends every getter to the wrapped server
            // object.
            if (reader == null)
                return false;

            // The flag is set before any read, so a nested InternalLoad call during the reads
            // returns true at once instead of restarting the block; later calls skip the reads
            // entirely.
            if (m_loaded == false)
            {
                m_loaded = true;

                // UniqId is assigned from the snapshot here; ToXml then uses it as the parent id
                // for the script and the child objects.
                UniqId = XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "UniqId", false);
                // The results of these scalar reads are discarded; the getters call the same
                // helper with the same reader, object and names to obtain the values.
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "TextBody", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "TextHeader", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "TextMode", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Schema", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData", true);
                // Urn gets no factory, while the two collections get factories that build wrappers
                // around a null server collection with this object as parent.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection((FromServer.Smo.ExtendedPropertyCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (FromServer.Smo.SqlPropertyCollection)null));
            }
            // Reports true whenever a reader exists, whether the reads happened now or on an
            // earlier call.
            return true;
        }
        #endregion
    }
    #endregion
}

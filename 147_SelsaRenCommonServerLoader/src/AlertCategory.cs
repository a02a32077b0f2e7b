using System.Collections.Specialized;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Agent = Microsoft.SqlServer.Management.Smo.Agent;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// This class is a wrapper for Agent.AlertCategory object
    /// </summary>
    public class AlertCategory : SqlScriptableObject<Agent.AlertCategory>, ISqlScriptableObject
    {

        internal AlertCategory(Agent.AlertCategory OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public AlertCategory()
        {
        }

        /// <summary>
        /// The ID of the category.
        /// </summary>
        public int ID
        {
            get
            {
                // As in Alert, a reader set by FromXml makes the snapshot the only source; the
                // live SMO category is used only when no reader was given.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                }
                return GetProperty(x => x.ID) ;
            }
        }

        /// <summary>
        /// The name cannot contain the characters \, /, :, *, ?, ", <, and >. The name cannot contain only periods or spaces.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                return GetProperty(x => x.Name) ;
            }
        }

        /// <summary>
        /// Script the object to string
        /// </summary>
        public StringCollection Script()
        {
            return GenerateScript();

        }

        /// <summary>
        /// Script the object to string
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        /// <summary>
        /// Load object from xml reader
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Storing the reader alone does no reading; values load on first access unless
            // ForceLoad is set.
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Name of the object, valid from SSMS
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Writes object to xml serializer
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {

            WriteStartElement(w, parentId);
            // The attribute names must match those read in InternalLoad for the values to
            // round-trip through the snapshot.
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => this.ID));

            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));
            // Children are written after the element closes and are tied back through UniqId,
            // which must already be set at this point.
            WriteEndElement(w);
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId); // IXmlSerializable object has has to be written with GetSchema / ReadXML, workaround is to write each of these objects script
            if (Urn != null) Urn.ToXml(w, UniqId, options);
            if (Properties != null) Properties.ToXml(w, UniqId, options);

        }

        /// <summary>
        /// Loads the object from the snapshot reader, lite XML version
        /// </summary>
        /// <returns>boolean</returns>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {


            // A null reader marks a wrapper over a live object, so false sends the getters to
            // GetProperty.
            if (reader == null) return false;

            if (!m_loaded)
            {
                // The flag is set first, so a failed read is not retried on later property access.
                m_loaded = true;
                // UniqId is needed before the children written by ToXml can be matched to this
                // category on reload.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);

                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SqlPropertyCollection(this, null); });
            }

            return true;
        }


    }
}

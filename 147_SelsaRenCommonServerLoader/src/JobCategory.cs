/*
 * Wraps a SQL Server Agent job category so its CategoryType, ID and Name can be read from a live
 * SMO object or from a saved XML snapshot, and written back to XML. An instance made with the
 * internal constructor reads each value through GetProperty on the wrapped SMO object. An instance
 * filled by FromXml keeps the SnapReader, and InternalLoad loads every value once, either at once
 * under ForceLoad or on first access. Each getter calls InternalLoad first, and a false result (no
 * reader held) sends it to the live object. ToXml writes attributes under the names InternalLoad
 * reads, then the optional script, Urn and Properties keyed by UniqId.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Specialized;

using SelsaRen.SchemaLoaderCommon;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;



namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents a job category defined on an instance of SQL Server running on the server.
    /// </summary>
    public class JobCategory : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Agent.JobCategory>, ISqlScriptableObject
    {
        #region Interface definition

        /// <summary>
        /// Live mode: the SMO category and its parent go to the base class, and no reader is set,
        /// so every getter falls through to GetProperty.
        /// </summary>
        internal JobCategory(Microsoft.SqlServer.Management.Smo.Agent.JobCategory OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent) { }


        /// <summary>
        /// Initializes a new instance of the SchemaLoader.JobCategory class:
        /// 		JobCategory () 
        /// </summary>
        public JobCategory() { }

        /// <summary>
        /// Property CategoryType : Microsoft.SqlServer.Management.Smo.Agent.CategoryType
        /// </summary>
        public Microsoft.SqlServer.Management.Smo.Agent.CategoryType CategoryType
        {
            get
            {
                // With a reader, the first access of any property loads all values, and later
                // accesses skip straight to the cached read. The lazy-load template options are
                // used here, not the options given to FromXml.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.Agent.CategoryType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CategoryType", true);

                return GetProperty(x => x.CategoryType);
            }
        }
        /// <summary>
        /// Property ID : System.Int32
        /// </summary>
        public System.Int32 ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);

                return GetProperty(x => x.ID);
            }
        }
        /// <summary>
        /// Property Name : System.String
        /// </summary>
        public override System.String Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);

                return GetProperty(x => x.Name);
            }
        }


        /// <summary>
        /// Method Script gets default script for the object
        /// </summary>
        public StringCollection Script()
        {
            return GenerateScript();
        }

        /// <summary>
        /// Method Script gets the script for the object with the specified options
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }


        /// <summary>
        /// Method FromXml reads current object from SnapReader
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Only stores the reader and parent id; unless ForceLoad is set, nothing is read until
            // a property or ToString is used.
            m_reader = reader; //save reader for lazy load
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Return string representation of the object.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }


        /// <summary>
        /// Method ToXml put current object to XmlWriter
        /// </summary>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            this.WriteStartElement(w, parentId);

            // Each value goes through GetValueSafe and is written under the same attribute name
            // that InternalLoad reads back, so the names must stay in step.
            XmlSerializationHelper.WriteAttributeString(w, "CategoryType", this.GetValueSafe(()=>CategoryType));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(()=>ID));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(()=>Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(()=>State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(()=>UserData));

            this.WriteEndElement(w);
            if (options.IncludeScript)
            {
                // Script lines are written after WriteEndElement, as a separate string collection
                // tagged with this object's UniqId.
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
            }
            if (this.Urn != null)
                this.Urn.ToXml(w, this.UniqId,options);

            if (this.Properties != null)
                this.Properties.ToXml(w, this.UniqId, options);

        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) return false;
            // m_loaded is set before any read, so a call that re-enters InternalLoad while values
            // are still loading returns true at once instead of starting over.
            if (!m_loaded)
            {
                m_loaded = true;
                // Only the UniqId result is kept in a field; the other results are discarded, and
                // the getters fetch them again through the same helper.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.Agent.CategoryType>(reader, this, options, "CategoryType", true);
                XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", ()=>new SqlPropertyCollection(this, null));
            }
            return true;
        }
        #endregion


    }
}

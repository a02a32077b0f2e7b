/*
 * Wraps an SMO Agent target server group, exposing its ID and Name either from the live SMO object
 * or from an XML snap. Getters call InternalLoad first and read the cached attribute when a snap
 * reader is attached, falling back to GetProperty otherwise. ToXml and InternalLoad handle the
 * same attribute names, plus Urn and property collection children written after the element.
 */
using System;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class TargetServerGroup : SqlNamedObject<Microsoft.SqlServer.Management.Smo.Agent.TargetServerGroup>
    {
        
        internal TargetServerGroup(Microsoft.SqlServer.Management.Smo.Agent.TargetServerGroup OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }
        
        public TargetServerGroup()
        {
        }
        
        public int ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID");
                }
                return GetProperty<int>(x => x.ID);
            }

        }
        
        /// <summary>
        /// Overrides the base name so that a snapped group reports the stored Name attribute
        /// instead of asking SMO.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
                }
                return GetProperty<string>(x => x.Name);
            }

        }
        
        /// <summary>
        /// Without ForceLoad nothing is read here; the first property access then performs the
        /// load.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;
            if (options.ForceLoad == true)
            {
                InternalLoad(m_reader, options);
            }
        }
        
        public override string ToString()
        {
            // Goes through the Name getter, so calling ToString on a snapped object triggers the
            // full load.
            return this.Name;
        }
        
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            // The names written here are the names InternalLoad reads back; renaming one side
            // alone breaks the round trip.
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<System.Object>(() => this.UserData));
            WriteEndElement(w);
            if (this.Urn != null)
            {
                Urn.ToXml(w, this.UniqId, options);
            }
            if (this.Properties != null)
            {
                Properties.ToXml(w, this.UniqId, options);
            }
        }
        
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // No reader means the object is live, and the getters then read from SMO.
            if (reader == null)
            {
                return false;
            }
            // cant load anything if nothing was serilized
            if (m_loaded == false)
            {
                // The object is marked loaded before reading, so the read runs once per instance
                // and repeated calls simply return true.
                this.m_loaded = true;
                #region Property/Object Deserialization
                // UniqId is assigned directly because ToXml uses it as the parent id of the Urn
                // and property children.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData");
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",
                    ()=>new SqlPropertyCollection(this)); 
                #endregion Property/Object Deserialization
            }
            return true;
        }
    }
}

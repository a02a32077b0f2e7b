/*
 * Wraps an SMO statistic column so that its ID and Name come either from the live SMO object or
 * from a snapshot read through a SnapReader. Each property getter first calls InternalLoad on the
 * stored reader. If FromXml has set a reader, values come from the XML cache; if not, they come
 * from the SMO object via GetProperty. ToXml writes the attributes and then the Urn and Properties
 * entries, keyed by the object's UniqId.
 */
using System;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents a StatisticColumn 
    /// </summary>
    public class StatisticColumn : SqlNamedObject<Microsoft.SqlServer.Management.Smo.StatisticColumn>, ISqlObject
    {
        /// <summary>
        /// Instantiates a new StatisticColumn object linked to SMO object
        /// </summary>
        /// <param name="OriginalObject">Associated SMO object</param>
        /// <param name="Parent">Reference to parent object</param>
        internal StatisticColumn(Microsoft.SqlServer.Management.Smo.StatisticColumn OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        { }
        
        /// <summary>
        /// Instantiates a new StatisticColumn object
        /// </summary>
        public StatisticColumn() : base() { }
        

		/// <summary>
		/// Public field ID
		/// </summary>
        public int ID
        {
            get 
            {
                // InternalLoad returns false only when m_reader is null, meaning FromXml never
                // ran, so an object built from SMO falls through to GetProperty.
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                }
                return GetProperty<int>((Microsoft.SqlServer.Management.Smo.StatisticColumn x) => x.ID);   
            }
     
        }

		/// <summary>
		/// Public field Name
		/// </summary>
        public override string Name
        {
            get 
            {
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                return GetProperty<string>((Microsoft.SqlServer.Management.Smo.StatisticColumn x) => x.Name);   
            }
     
        }

        /// <summary>
        /// Load from xml
        /// </summary>
        /// <param name="reader">SnapReader object</param>
        /// <param name="options">SnapOptions object</param>
        /// <param name="parentId">Nearest xml parent id</param>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // The reader and parent id are kept so that later property reads can load from the
            // snapshot on demand.
            m_reader = reader;
            m_parentId = parentId;

            // Without ForceLoad, nothing is read here; the first property getter or InternalLoad
            // call does the reading instead.
            if (options.ForceLoad)
            {
                this.InternalLoad(this.m_reader, options);
            }
        }
        
        ///<summary>
        /// Returns a string that represents the current object.
        ///</summary>
        public override string ToString()
        {
            // This goes through the Name getter, so calling ToString on a snapshot object can
            // trigger its lazy load.
            return Name;
        }
        
        /// <summary>
        /// Serialize
        /// </summary>
        /// <param name="w">XmlWriter</param>
        /// <param name="parentId">Nearest xml parent id</param>
        /// <param name="options">SnapOptions object</param>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId); 
            // Each value is read through its public getter, so a snapshot object writes its cached
            // values and an SMO-backed object writes its live ones.
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<String>(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<object>(() => this.UserData));

            // The element is closed before Urn and Properties are written, and both receive UniqId
            // as their parent id.
            WriteEndElement(w);
          
            // The null-conditional calls skip Urn or Properties when either is not set.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }
        
        /// <summary>
        /// LazyLoad object from reader
        /// </summary>
        /// <param name="reader">SnapReader object</param>
        /// <param name="options">SnapOptions object</param>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // With no reader there is no snapshot, and returning false sends the getters to the
            // SMO object.
            if (reader == null) { return false; }
            if (!m_loaded)
            {
                int id;          
                string name;     
                SQLState state;     
                object userData;

                // The flag is set before the reads, so every later call skips them and returns
                // true at once.
                m_loaded = true; 

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // Each value is fetched with this object and a fixed key, the same keys the
                // getters use later.
                id = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                name = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                state = XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                userData = XmlSerializationHelper.GetPropertyCached<Object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

                // Unlike Urn, Properties is given a factory that builds a SqlPropertyCollection
                // with this object as its parent.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            // Once a reader is set, this always returns true, so the getters never use the SMO
            // object again.
            return true;
        }
    }    
}

/*
 * Wraps one column entry of an SMO foreign key, exposing its ID, the referenced column name and
 * its own name, either from a snapshot reader or from the wrapped SMO column. FromXml attaches the
 * reader. InternalLoad then reads the attributes, State, UserData, Urn and Properties on first
 * use, and each getter returns the value for its key. Without a reader, the getters call
 * GetProperty. ToXml writes these values as attributes of one element, then writes the Urn and
 * Properties with UniqId as their parent id.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class ForeignKeyColumn : SqlNamedObject<Microsoft.SqlServer.Management.Smo.ForeignKeyColumn>, ISqlObject
    {
        internal ForeignKeyColumn(Microsoft.SqlServer.Management.Smo.ForeignKeyColumn OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }

        public ForeignKeyColumn()
        {
        }

        public int ID
        {
            get
            {
                // As in ForeignKey, a reader, once attached, takes precedence over the SMO object.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKeyColumn x) => x.ID);
            }
        }


        public string ReferencedColumn
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReferencedColumn", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKeyColumn x) => x.ReferencedColumn);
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
                return GetProperty(x => x.Name);
            }
        }


        /// <summary>
        /// With ForceLoad, the load uses the given options; otherwise it waits for the first getter
        /// and the lazy-load template options.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // WriteStartElement stamps the UniqId that is passed to the Urn and Properties writes
            // below.
            WriteStartElement(w, parentId);
            // GetValueSafe turns a throwing getter into an encoded default, for example 0 for ID
            // and null for ReferencedColumn.
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "ReferencedColumn", GetValueSafe(() => ReferencedColumn));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);
            // Urn and Properties are written as separate elements after this one is closed, and
            // only when non-null.
            if (this.Urn != null)
            {
                this.Urn.ToXml(w, UniqId, options);
            }
            if (Properties != null)
            {
                Properties.ToXml(w, UniqId, options);
            }
        }

        /// <summary>
        /// Unlike ForeignKey, no column or extended-property collections are read, which matches
        /// what ToXml writes for a column.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }
            if (m_loaded == false)
            {
                m_loaded = true;
                // Only UniqId is assigned; the remaining calls fill the entries the getters then
                // read by the same keys.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ReferencedColumn", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
            }
            return true;
        }
    }
}

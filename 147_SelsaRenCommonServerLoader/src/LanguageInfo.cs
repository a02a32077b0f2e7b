/*
 * Holds one language entry, an LCID and a name, and reads or writes it as a single flat XML record
 * tied to its owner by parent id. Unlike the SQL object wrappers, FromXml reads both values at
 * once instead of waiting for a later load. ToXml assigns a new UniqId on each write and writes
 * Lcid and Name through GetValueSafe.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace SelsaRen.Common.ServerLoader
{

    public class LanguageInfo : IXmlSerializable
    {                
        protected bool m_loaded = false;
        protected int m_parentId = 0;
        protected SnapReader m_reader = null;
        protected SnapOptions m_snapOptions = null;
        public int Lcid { get; set; }        
        public string Name { get; set; }
        public virtual void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;
            // Both values are read here, so Lcid and Name are set as soon as FromXml returns.
            this.Lcid = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Lcid", true);
            this.Name = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
        }

        public int ParentId
        {
            get { return m_parentId; }
            set { m_parentId = value; }
        }
        
        public virtual void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "Lcid", GetValueSafe(() => this.Lcid));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => this.Name));
            WriteEndElement(w);
        }
        public int UniqId { get; set; }
        public virtual string XmlElementName
        {
            // The element name is the runtime type name with spaces and dots removed. A
            // LanguageInfo writes a LanguageInfo element, and a subclass writes its own type name.
            get { return this.GetType().Name.Replace(" ", string.Empty).Replace(".", string.Empty); }
        }        
        public int XmlItemIndex { get; set; }
        /// <summary>
        /// If the getter throws, the encoded default is written instead: 0 for Lcid and null for
        /// Name.
        /// </summary>
        public string GetValueSafe<PropertyType>(Func<PropertyType> func)
        {
            try
            {
                return XmlSerializationHelper.GetEncodedValue(func());
            }
            catch (Exception)
            {
                return XmlSerializationHelper.GetEncodedValue(default(PropertyType));
            }
        }

        public override string ToString()
        {
            // Gives the name followed by the LCID, for example "English (1033)".
            return Name + " (" + this.Lcid + ")";
        }
        
        public virtual void WriteEndElement(XmlWriter w)
        {
            w.WriteEndElement();
        }

        public virtual void WriteStartElement(XmlWriter w, int parentId)
        {
            // UniqId is replaced with GetUniId's result on every write, so the value read after
            // ToXml belongs to the most recent write.
            UniqId = XmlSerializationHelper.GetUniId();
            w.WriteStartElement(this.XmlElementName);
            XmlSerializationHelper.WriteAttributeString(w, "UniqId", UniqId.ToString());
            XmlSerializationHelper.WriteAttributeString(w, "ParentId", parentId.ToString());
        }
    }
}

/*
 * Object collection keyed by each object's Key, so objects sharing class, owner and name share one
 * slot; an optional class value is written as an XML attribute.
 */
using System.Xml;

namespace SelsaRen.Common.Scripting
{
	public class SqlObjectsCollection : ObjectsCollection
	{
	    private ulong objClass;
       
        public ulong ObjClass
        {
            get { return objClass; }
            set { objClass = value; }
        }

        internal SqlObjectsCollection() : base("Objects") {}
        internal SqlObjectsCollection(int capacity) : base("Objects", capacity) {}
        internal SqlObjectsCollection(string caption) : base(caption) {}

        public void Add(ISqlObject obj)
        {
            Add(obj.Key, obj);
        }

        public void Remove(ISqlObject obj)
        {
            Remove(obj.Key);
        }

        public ISqlObject this[string key]
        {
            get { return objects[key] as ISqlObject; }
            set { objects[key] = value; }
        }

        /// <summary>Serializes the collection to the given XML writer, using the caption when no element name is given</summary>
        public override void ToXml(XmlWriter xmlWriter, string xmlElementName)
        {
            // A non-empty explicit name wins, otherwise the caption is used; spaces are removed
            // either way, so caption "Stored Procedures" becomes "StoredProcedures".
            string elementName = (xmlElementName != null && xmlElementName.Length > 0) ? xmlElementName : this.Caption.Replace(" ", string.Empty);
            elementName = elementName.Replace(" ", string.Empty);
            xmlWriter.WriteStartElement(elementName);
            // The class attribute is written only when ObjClass is non-zero.
            if (objClass != 0)
                xmlWriter.WriteAttributeString("class", objClass.ToString());
            foreach (IXmlSerializable item in this)
                item.ToXml(xmlWriter);
            xmlWriter.WriteEndElement();
        }        
	}
}

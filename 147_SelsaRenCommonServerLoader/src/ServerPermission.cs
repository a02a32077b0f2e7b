/*
 * Holds one server permission entry as four plain strings and moves it to and from the snapshot
 * XML format, with no SMO object behind it. Unlike the lazily loaded wrappers, FromXml reads Name,
 * Type, State and StateDescription at once into auto-properties. ToXml writes them back as
 * attributes of a single element whose name comes from the runtime type. WriteStartElement hands
 * out a fresh UniqId and records the caller's parent id, which is how the snapshot links this
 * entry to its owner.
 */
using System;
using System.Xml;
namespace SelsaRen.Common.ServerLoader
{   
    public class ServerPermission : IXmlSerializable
    {
        protected bool m_loaded;
        protected int m_parentId;
        protected SnapReader m_reader;
        protected SnapOptions m_snapOptions;

        public string Name
        {
            get;
            set;
        }

        public string State
        {
            get;
            set;
        }

        public string StateDescription
        {
            get;
            set;
        }

        public string Type
        {
            get;
            set;
        }

        public virtual void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;
            // Each value is read at once with the options passed in, so these four properties
            // don't depend on the stored reader afterwards.
            this.Name = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
            this.Type = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Type", true);
            this.State = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "State", true);
            this.StateDescription = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "StateDescription", true);
        }

        public int ParentId
        {
            get
            {
                return this.m_parentId;
            }
            set
            {
                this.m_parentId = value;
            }
        }

        public virtual void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            this.WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "Type", this.GetValueSafe<string>(() => Type));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<string>(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "StateDescription", this.GetValueSafe<string>(() => StateDescription));
            this.WriteEndElement(w);
        }

        public int UniqId
        {
            get;
            set;
        }

        public virtual System.String XmlElementName
        {
            get
            {
                // The name uses the runtime type, so a subclass writes under its own name; for
                // this class the element is ServerPermission.
                return this.GetType().Name.Replace(" ", string.Empty).Replace(".", string.Empty);
            }
        }

        public int XmlItemIndex
        {
            get;
            set;
        }

        public string GetValueSafe<PropertyType>(System.Func<PropertyType> func)
        {
            // Any exception from the getter is swallowed, and the encoded default of PropertyType
            // is written instead, for example null for string, 0 for int or false for bool.
            try
            {
                return XmlSerializationHelper.GetEncodedValue(func.Invoke());
            }
            catch (Exception)
            {
                return XmlSerializationHelper.GetEncodedValue(default(PropertyType));
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        public virtual void WriteEndElement(XmlWriter w)
        {
            w.WriteEndElement();
        }

        public virtual void WriteStartElement(XmlWriter w, int parentId)
        {
            // A new id is drawn on every call, so writing the same object twice gives it two
            // different UniqId values. The attributes must follow WriteStartElement before any
            // child content is written.
            this.UniqId = XmlSerializationHelper.GetUniId();
            w.WriteStartElement(XmlElementName);
            XmlSerializationHelper.WriteAttributeString(w, "UniqId", this.UniqId.ToString());
            XmlSerializationHelper.WriteAttributeString(w, "ParentId", parentId.ToString());
        }
    }
}

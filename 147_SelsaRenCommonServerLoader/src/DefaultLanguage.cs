/*
 * Wraps an SMO default-language object so its Lcid and Name can be snapshotted to XML and read
 * back. Once FromXml attaches a SnapReader, each getter calls InternalLoad. On first use that
 * reads UniqId, Lcid and Name through XmlSerializationHelper, and the getter then returns the
 * value for its own key. With no reader, the getters read the wrapped SMO object, or return a
 * default when there is none. Writing goes through the ToXml overload that takes a property name:
 * it opens an element, stamps a fresh UniqId and the parent id, writes both properties through
 * GetValueSafe and closes the element.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class DefaultLanguage : IXmlSerializable
    {
        /// <summary>
        /// Set by the first InternalLoad that has a reader, so the attribute reads happen once per
        /// instance.
        /// </summary>
        protected bool m_loaded;

        /// <summary>
        /// Null for instances made with the parameterless constructor; getters then return defaults
        /// when no reader is attached either.
        /// </summary>
        private Microsoft.SqlServer.Management.Smo.DefaultLanguage m_OriginalObject;

        protected SnapReader m_reader;

        protected SnapOptions m_snapOptions;

        /// <summary>
        /// Appended to the type name in XmlElementName; empty unless internal code sets it.
        /// </summary>
        internal string PropertyName { get; set; } = string.Empty;

        /// <summary>
        /// The Parent argument is not stored by this class.
        /// </summary>
        internal DefaultLanguage(Microsoft.SqlServer.Management.Smo.DefaultLanguage OriginalObject, SqlObjectBase Parent)
        {
            m_OriginalObject = OriginalObject;
        }

        public DefaultLanguage()
        {
        }

        public int Lcid
        {
            get
            {
                // True whenever a reader is attached, so snapshot data takes precedence over the
                // SMO object even if both are present.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Lcid", true);
                }
                if (m_OriginalObject == null)
                {
                    // No reader and no SMO object yields 0; Name yields null in the same case.
                    return default(int);
                }
                return m_OriginalObject.Lcid;
            }
        }


        public string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                if (m_OriginalObject == null)
                {
                    return null;
                }
                return m_OriginalObject.Name;
            }
        }


        /// <summary>
        /// Only records the reader and parent id unless options.ForceLoad is set. Otherwise loading
        /// waits for the first getter, which passes the lazy-load template options rather than
        /// these.
        /// </summary>
        public virtual void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            ParentId = parentId;
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public int ParentId { get; set; }

        /// <summary>
        /// Always throws, so this type has to be written through the overload that takes propName.
        /// </summary>
        public virtual void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            throw new InvalidOperationException();
        }

        public int UniqId { get; set; }

        public virtual string XmlElementName
        {
            get
            {
                // For an instance of this class with PropertyName "X", GetType().Name is
                // "DefaultLanguage", nothing is stripped, and the result is "DefaultLanguageX".
                return GetType().Name.Replace(" ", string.Empty).Replace(".", string.Empty) + PropertyName;
            }
        }


        public int XmlItemIndex { get; set; }

        /// <summary>
        /// Turns a getter into encoded text without letting exceptions escape. A null result gives
        /// null. A throwing getter gives the encoded default of its type, so a failing Lcid is
        /// written as the encoding of 0 while a failing Name is written as null.
        /// </summary>
        public string GetValueSafe<PropertyType>(Func<PropertyType> func)
        {
            try
            {
                PropertyType val = func();
                if (val == null)
                {
                    return null;
                }
                return XmlSerializationHelper.GetEncodedValue(val);
            }
            catch (Exception)
            {
                if (default(PropertyType) == null)
                {
                    return null;
                }
                return XmlSerializationHelper.GetEncodedValue(default(PropertyType));
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public virtual void ToXml(XmlWriter w, int parentId, SnapOptions options, string propName)
        {
            // A new id is drawn on every write, so the same instance gets a different UniqId each
            // time it is serialized.
            UniqId = XmlSerializationHelper.GetUniId();
            // The element name is XmlElementName followed by propName; with PropertyName empty and
            // propName "Y" it is "DefaultLanguageY".
            w.WriteStartElement(XmlElementName + propName);
            XmlSerializationHelper.WriteAttributeString(w, "UniqId", UniqId.ToString());
            XmlSerializationHelper.WriteAttributeString(w, "ParentId", parentId.ToString());
            XmlSerializationHelper.WriteAttributeString(w, "Lcid", GetValueSafe(() => Lcid));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            WriteEndElement(w);
        }

        public virtual void WriteEndElement(XmlWriter w)
        {
            w.WriteEndElement();
        }

        public virtual void WriteStartElement(XmlWriter w, int parentId)
        {
            UniqId = XmlSerializationHelper.GetUniId();
            w.WriteStartElement(XmlElementName);
            XmlSerializationHelper.WriteAttributeString(w, "UniqId", UniqId.ToString());
            XmlSerializationHelper.WriteAttributeString(w, "ParentId", parentId.ToString());
        }

        protected virtual bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // A false result tells the getter to fall back to the SMO object.
            if (reader == null)
            {
                return false;
            }
            if (m_loaded == false)
            {
                // The flag is set before the reads, so any later call returns true without reading
                // again.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Lcid", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
            }
            return true;
        }
    }
}

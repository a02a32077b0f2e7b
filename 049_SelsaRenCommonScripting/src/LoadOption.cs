using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Text;
using System.Runtime.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Load options
    /// </summary>
    [Serializable]
    public class LoadOption : ISerializable, System.Xml.Serialization.IXmlSerializable, IDeserializationCallback, IEquatable<LoadOption>
    {
        /// <summary>
        /// Every serialized and XML form holds only the classes that are checked, never the
        /// unchecked ones.
        /// </summary>
        private const string VALUE_NAME = "LoadedTypes";

        /// <summary>
        /// Maps each object class to whether it is loaded. A missing class reads as false.
        /// </summary>
        [NonSerialized]
        private readonly Dictionary<SqlObjClass, bool> m_options = new Dictionary<SqlObjClass, bool>();
        
        [NonSerialized]
        private SerializationInfo m_siInfo;

        /// <summary>
        /// Create a new instance of LoadOption
        /// </summary>
        public LoadOption()
        {
        }

        /// <summary>
        /// Create a new instance of LoadOption
        /// </summary>
        /// <param name="info">SerializationInfo containing all required data</param>
        /// <param name="context">StreamingContext which helps to decide how to deserialize the object</param>
        public LoadOption(SerializationInfo info, StreamingContext context)
        {
            // The data is held until OnDeserialization, which applies it once the object graph is
            // complete.
            m_siInfo = info;
        }

        /// <summary>
        /// Name
        /// </summary>
        public virtual string Name
        {
            get
            {
                return "OptionGroup";
            }
        }

        /// <summary>
        /// Whole content in Xml
        /// </summary>
        public virtual string AsXml
        {
            get
            {
                StringBuilder bl = new StringBuilder();
                // The id attribute holds the runtime type name. The setter does not check it.
                bl.AppendFormat("\t<{0} id=\"{1}\">\r\n", Name, GetType().Name);
                foreach (KeyValuePair<SqlObjClass, bool> pair in m_options)
                {
                    bl.AppendFormat("\t\t{0}\r\n", SaveValueToXml(pair));
                }
                bl.AppendFormat("\t</{0}>\r\n", Name);

                return bl.ToString();
            }

            set
            {
                XmlDocument doc = new XmlDocument();
                // Only classes already in the dictionary are read back. Elements with unknown ids
                // are ignored, and no new classes are added.
                doc.LoadXml(value);

                List<SqlObjClass> keys = new List<SqlObjClass>(m_options.Keys);

                if(doc.DocumentElement != null)
                {
                    // Can this XML accepted
                    if(doc.DocumentElement.Name == Name)
                    {
                        // Each child must be an element; a comment or text node here fails the
                        // cast.
                        foreach(XmlElement element in doc.DocumentElement.ChildNodes)
                        {
                            foreach(SqlObjClass key in keys)
                            {
                                LoadValueFromXmlCreateXml(key, element.OuterXml);
                            }
                        }
                    }
                    else
                    {
                        // not accepted, search for the node with my name
                        foreach(XmlElement rootElement in doc.DocumentElement.SelectNodes("./" + Name))
                        {
                            foreach(XmlElement element in rootElement.ChildNodes)
                            {
                                foreach(SqlObjClass key in keys)
                                {
                                    LoadValueFromXmlCreateXml(key, element.OuterXml);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set must have value for specific class
        /// </summary>
        /// <param name="objectClass">object class</param>
        /// <returns>true if this is must have otherwise false</returns>
        public virtual bool this[SqlObjClass objectClass]
        {
            get
            {
                if(!m_options.ContainsKey(objectClass))
                {
                    return false;
                }

                return m_options[objectClass];
            }
            set
            {
                // Setting an unknown class adds it rather than failing.
                if(!m_options.ContainsKey(objectClass))
                {
                    Add(objectClass, value);
                    return;
                }

                m_options[objectClass] = value;
            }
        }

        #region ISerializable Members

        /// <summary>
        /// Finishes the deserialization process
        /// </summary>
        /// <param name="sender">object</param>
        public virtual void OnDeserialization(object sender)
        {
            if(m_siInfo != null)
            {
                // A missing or wrongly typed value gives null, and SetCheckedTypes then fails on
                // the null array.
                SqlObjClass[] checkedTypes = m_siInfo.GetValue(VALUE_NAME, typeof(SqlObjClass[])) as SqlObjClass[];
                SetCheckedTypes(checkedTypes);

                // The data is cleared so a second callback does not apply it again.
                m_siInfo = null;
            }
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            List<SqlObjClass> types = GetCheckedTypes();
            info.AddValue(VALUE_NAME, types.ToArray(), typeof(SqlObjClass[]));
        }

        #endregion

        #region Members

        /// <summary>
        /// Add new option in collection
        /// </summary>
        /// <param name="objectClass">object class</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="objectClass"/> is null</exception>
        public virtual void Add(SqlObjClass objectClass)
        {
            Add(objectClass, true);
        }

        /// <summary>
        /// Add new option in collection
        /// </summary>
        /// <param name="objectClass">object class</param>
        /// <param name="initialValue">initial value</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="objectClass"/> is null</exception>
        public virtual void Add(SqlObjClass objectClass, bool initialValue)
        {
            if(m_options.ContainsKey(objectClass))
            {
                m_options[objectClass] = initialValue;
                return;
            }

            m_options.Add(objectClass, initialValue);
        }

        /// <summary>
        /// Remove option from collection
        /// </summary>
        /// <param name="objectClass">object class</param>
        public virtual void Remove(SqlObjClass objectClass)
        {
            if(m_options.ContainsKey(objectClass))
            {
                m_options.Remove(objectClass);
            }
        }

        /// <summary>
        /// Copy options to specific instance
        /// </summary>
        /// <param name="destination">destination instance</param>
        public virtual void CopyTo(LoadOption destination)
        {
            // The destination is cleared first, so it ends up an exact copy, unchecked entries
            // included.
            destination.Clear();

            List<SqlObjClass> list = new List<SqlObjClass>(m_options.Keys);
            foreach(SqlObjClass classType in list)
            {
                destination.Add(classType, m_options[classType]);
            }
        }

        /// <summary>
        /// Copy options from source instance
        /// </summary>
        /// <param name="destination">source instance</param>
        public virtual void CopyFrom(LoadOption destination)
        {
            // The parameter is the source here; this instance is cleared and then refilled from
            // it.
            Clear();

            List<SqlObjClass> list = new List<SqlObjClass>(destination.m_options.Keys);
            foreach(SqlObjClass classType in list)
            {
                this.Add(classType, destination.m_options[classType]);
            }
        }

        /// <summary>
        /// Clear collection
        /// </summary>
        public virtual void Clear()
        {
            m_options.Clear();
        }

        /// <summary>
        /// Check all options
        /// </summary>
        public virtual void CheckAll()
        {
            // The keys are copied first, because changing values while enumerating the dictionary
            // itself would fail.
            List<SqlObjClass> list = new List<SqlObjClass>(m_options.Keys);
            foreach(SqlObjClass classType in list)
            {
                Add(classType, true);
            }
        }

        /// <summary>
        /// Uncheck all options
        /// </summary>
        public virtual void UncheckAll()
        {
            List<SqlObjClass> list = new List<SqlObjClass>(m_options.Keys);
            foreach(SqlObjClass classType in list)
            {
                m_options[classType] = false;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Generates portable representation of given option
        /// </summary>
        /// <param name="pair">option pair</param>
        /// <returns>representation of option pair</returns>
        private static string SaveValueToXml(KeyValuePair<SqlObjClass, bool> pair)
        {
            // bool is written as "True" or "False". The reader also accepts "1".
            return string.Format(CultureInfo.InvariantCulture, "<Option id=\"{0}\" val=\"{1}\"/>", pair.Key, pair.Value);
        }

        /// <summary>
        /// Set option value from XML
        /// </summary>
        /// <param name="objClass">object class</param>
        /// <param name="xmlString">portable XML state</param>
        private void LoadValueFromXmlCreateXml(SqlObjClass objClass, string xmlString)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlString);
            // Only the element whose id matches this class's name is applied. Any value other than
            // "1" or "true", ignoring case, becomes false.
            if(doc.DocumentElement != null && string.Format(CultureInfo.InvariantCulture, "{0}", objClass) == doc.DocumentElement.GetAttribute("id"))
            {
                string val = doc.DocumentElement.GetAttribute("val");
                m_options[objClass] = val == "1" || string.Equals(val, bool.TrueString, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Only sets flags to true. Classes already checked but absent from the array stay as they
        /// are.
        /// </summary>
        private void SetCheckedTypes(SqlObjClass[] checkedTypes)
        {
            foreach (SqlObjClass classType in checkedTypes)
            {
                m_options[classType] = true;
            }
        }

        private List<SqlObjClass> GetCheckedTypes()
        {
            List<SqlObjClass> items = new List<SqlObjClass>();

            foreach (KeyValuePair<SqlObjClass, bool> pair in m_options)
            {
                if (pair.Value)
                {
                    items.Add(pair.Key);
                }
            }

            return items;
        }

        #endregion
        #region IXmlSerializable Members

        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should return null from this method, and instead, if specifying a custom schema is required, apply the XmlSchemaProviderAttribute to the class.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The XmlReader stream from which the object is deserialized</param>
        public void ReadXml(XmlReader reader)
        {
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty)
            {
                return;
            }
            XmlSerializer s = new XmlSerializer(typeof(SqlObjClass[]));
            // A null array makes SetCheckedTypes throw.
            SqlObjClass[] checkedTypes = s.Deserialize(reader) as SqlObjClass[];
            SetCheckedTypes(checkedTypes);
            reader.ReadEndElement();
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The XmlWriter stream to which the object is serialized. </param>
        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer s = new XmlSerializer(typeof(SqlObjClass[]));
            // The checked classes are written as an array, as the serializer expects.
            s.Serialize(writer, GetCheckedTypes().ToArray());
        }

        #endregion

        #region Overriden from IEquatable

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        ///                 </returns>
        public bool Equals(LoadOption other)
        {
            // Compares only the checked classes as multisets, so order does not matter. A null
            // other throws.
            List<SqlObjClass> thisTypes = GetCheckedTypes();
            List<SqlObjClass> otherTypes = other.GetCheckedTypes();

            // i moves forward only when no match is removed, because RemoveAt shifts the next item
            // into slot i.
            for (int i = 0; i < thisTypes.Count; )
            {
                int thisIndex = otherTypes.IndexOf(thisTypes[i]);
                if (thisIndex >= 0)
                {
                    thisTypes.RemoveAt(i);
                    otherTypes.RemoveAt(thisIndex);
                }
                else
                {
                    i++;
                }
            }

            return thisTypes.Count == 0 && otherTypes.Count == 0;
        }

        #endregion
    }
}

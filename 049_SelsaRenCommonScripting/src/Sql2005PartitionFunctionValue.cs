using System;
using System.Xml;

namespace SelsaRen.Common.Scripting {
    /// <summary> The definition of the partition parameter for SQL 2005 </summary>
    public class Sql2005PartitionFunctionValue : IColumn, IXmlSerializable {
        #region Constructors

        /// <summary>
        /// Internal constructor for sql 2005 range values
        /// </summary>
        internal Sql2005PartitionFunctionValue () { }

        #endregion

        #region Private members

        private int m_boundaryId;
        private int m_parameterId;
        private object m_boundaryValue;
        private string m_boundaryType = string.Empty;
        private IScriptFormatProvider m_formater;
        private string m_name = string.Empty;

        #endregion
        #region Public properties

        /// <summary>
        /// The Boundary ID
        /// </summary>
        [XmlSerializable]
        public int BoundaryId {
            get {
                return m_boundaryId;
            }
            set {
                m_boundaryId = value;
            }
        }

        /// <summary>
        /// The Parameter ID
        /// </summary>
        [XmlSerializable]
        public int ParameterId {
            get {
                return m_parameterId;
            }
            set {
                m_parameterId = value;
            }
        }

        /// <summary>
        /// The Boundary Value
        /// </summary>
        [XmlSerializable]
        public object BoundaryValue {
            get {
                return m_boundaryValue;
            }
            set {
                m_boundaryValue = value;
            }
        }

        /// <summary>
        /// The Boundary type
        /// </summary>
        [XmlSerializable]
        public string BoundaryType {
            get {
                // With no explicit type, the runtime type of the value is used; a null
                // BoundaryValue throws here.
                return m_boundaryType.Length > 0 ? m_boundaryType : BoundaryValue.GetType().AssemblyQualifiedName;
            }
            set {
                m_boundaryType = value;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Applies the type of the parameter on boundary value
        /// </summary>
        public void ApplyType () {
            // Only string values, such as those read from XML, are converted to the stored type.
            if (BoundaryValue != null && BoundaryType.Length > 0) {
                if (BoundaryValue.GetType() == typeof(string)) {
                    object value;
                    try {
                        // Type.GetType with throwOnError set to true raises an error for unknown
                        // types. Those errors, and any conversion errors that are caught, keep the
                        // original string value.
                        value = XmlSerializationHelper.GetAppropriateValue(Type.GetType(BoundaryType, true), (string)BoundaryValue);
                    } catch (ArgumentException) {
                        value = null;
                    } catch (FormatException) {
                        value = null;
                    } catch (NotSupportedException) {
                        value = null;
                    } catch (OverflowException) {
                        value = null;
                    } catch (ApplicationException) {
                        value = null;
                    }
                    if (value != null)
                        BoundaryValue = value;
                }
            }
        }
        #endregion

        #region IColumn implementation

        /// <summary>
        /// The column definition
        /// </summary>
        public string Definition {
            get {
                // The formater's trailing whitespace is trimmed so the values can be joined into a
                // list.
                return Formater.GetFormatedValue(BoundaryValue).TrimEnd();
            }
        }

        /// <summary>
        /// The object's formater
        /// </summary>
        public IScriptFormatProvider Formater {
            get {
                return m_formater;
            }
            set {
                m_formater = value;
            }
        }

        /// <summary>
        /// Returns the name of column
        /// </summary>
        [XmlSerializable]
        public string Name {
            get {
                return m_name;
            }
            set {
                m_name = value;
            }
        }
        #endregion

        #region Xml serialization

        /// <summary>
        /// Returns the xml element name
        /// </summary>
        public string XmlElementName {
            get {
                return "BoundaryValue";
            }
        }
        
        /// <summary>
        /// Serialization
        /// </summary>
        /// <param name="xmlWriter"> XmlWriter </param>
        public void ToXml (XmlWriter xmlWriter) {
            ToXml(xmlWriter, XmlElementName);
        }

        /// <summary>
        /// Serialization
        /// </summary>
        /// <param name="xmlWriter"> XmlWriter to populate</param>
        /// <param name="xmlElementName">The xmlElementName</param>
        public void ToXml (XmlWriter xmlWriter, string xmlElementName) {
            XmlSerializationHelper.ObjectToXml(xmlWriter, this, xmlElementName);
        }

        /// <summary>
        /// Reading the data from the start node of this object
        /// </summary>
        /// <param name="xmlReader">Xml reader</param>
        public void FromXml (XmlReader xmlReader) {
            XmlSerializationHelper.ObjectFromXml(this, xmlReader);
        }
        #endregion
    }
}

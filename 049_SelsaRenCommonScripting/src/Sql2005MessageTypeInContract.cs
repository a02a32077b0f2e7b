using System;
using System.Globalization;
using System.Xml;

namespace SelsaRen.Common.Scripting {
    /// <summary> Sql2005MessageTypeInContract </summary>
    public class Sql2005MessageTypeInContract : IColumn, IXmlSerializable {
        #region Constructors

        /// <summary>
        /// Internal constructor for sql 2005 messages
        /// </summary>
        internal Sql2005MessageTypeInContract () {
        }
        #endregion

        #region Private members

        private int messageTypeId;
        private Sql2005MessageType messageType;
        /// <summary>
        /// The raw name is serialized from this field so it still round-trips when no MessageType
        /// object is linked.
        /// </summary>
        [XmlSerializable]
        private string messageTypeName;
        private bool isSentByInitiator;
        private bool isSentByTarget;
        private IScriptFormatProvider formater;
        private string name = string.Empty;

        #endregion
        #region Public Properties

        /// <summary>
        /// Message Type ID
        /// </summary>
        [XmlSerializable]
        public int MessageTypeId {
            get {
                return messageTypeId;
            }
            set {
                messageTypeId = value;
            }
        }

        /// <summary>
        /// Message type object
        /// </summary>
        public Sql2005MessageType MessageType {
            get {
                return messageType;
            }
            set {
                messageType = value;
            }
        }

        /// <summary>
        /// Message type name
        /// </summary>
        public string MessageTypeName {
            get {
                // A linked MessageType is always the source of the name; the stored name is only a
                // fallback, and never returns null.
                return MessageType == null ? messageTypeName ?? string.Empty : MessageType.Name;
            }
            set {
                // The setter is ignored while a MessageType is linked, so it cannot contradict the
                // linked object's name.
                if (MessageType == null) {
                    messageTypeName = value;
                }
            }
        }

        /// <summary>
        /// Determines if is sent by Initiator
        /// </summary>
        [XmlSerializable]
        public bool IsSentByInitiator {
            get {
                return isSentByInitiator;
            }
            set {
                isSentByInitiator = value;
            }
        }

        /// <summary>
        /// Determines if is sent by Target
        /// </summary>
        [XmlSerializable]
        public bool IsSentByTarget {
            get {
                return isSentByTarget;
            }
            set {
                isSentByTarget = value;
            }
        }


        /// <summary>
        /// fce the "SENT BY ..." fragment of T-SQL statement
        /// </summary>
        public string SentByStatement {
            get {
                // Initiator plus target gives ANY, initiator alone gives INITIATOR, and everything
                // else gives TARGET, including when neither flag is set.
                return string.Format(CultureInfo.InvariantCulture, " SENT BY {0}", IsSentByInitiator ? (IsSentByTarget ? "ANY" : "INITIATOR") : "TARGET");
            }
        }


        /// <summary>
        /// Returns the name of column
        /// </summary>
        [XmlSerializable]
        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }



        /// <summary>
        /// Returns the xml element name
        /// </summary>
        public string XmlElementName {
            get {
                return "MessageTypeInContract";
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
            // Serialization uses the XmlSerializable attributes, so MessageType and Formater are
            // not written.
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

        #region IColumn implementation

        /// <summary>
        /// The column definition
        /// </summary>
        public string Definition {
            get {
                // Formater must be assigned before Definition is read. Example: name X sent by
                // both gives "[X] SENT BY ANY".
                return string.Format(CultureInfo.InvariantCulture, "{0}{1}", Formater.SquareQuoted(Name), SentByStatement);
            }
        }

        /// <summary>
        /// The object's formater
        /// </summary>
        public IScriptFormatProvider Formater {
            get {
                return formater;
            }
            set {
                formater = value;
            }
        }
        #endregion
        
    }
}

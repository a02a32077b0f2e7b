/*
 * Stores one index column with SQL 2005 extras, partition ordinal and the included-column flag,
 * and converts it to and from a flat XML element of attributes. ToXml writes every field as an
 * attribute. FromXml reads them back, requiring ColumnId and KeyNo and treating the newer
 * attributes as optional.
 */
using System.Xml;


namespace SelsaRen.Common.Scripting {
    /// <summary> Class with the data specific to sql 2005 </summary>
    public class Sql2005IndexColumn : SqlIndexColumn, ISql2005IndexColumn {

        #region Private members

        /// <summary>
        /// The XML attribute for this field is "PartitionOrdinal", which differs from the
        /// property's spelling.
        /// </summary>
        private int partittionOrdinal;
        private bool isIncludedColumn;

        #endregion
        #region Public Properties
        /// <summary>
        /// PartittionOrdinal
        /// </summary>
        [XmlSerializable]
        public int PartittionOrdinal {
            get {
                return partittionOrdinal;
            }
            set {
                partittionOrdinal = value;
            }
        }

        /// <summary>
        /// Is included column
        /// </summary>
        [XmlSerializable]
        public bool IsIncludedColumn {
            get {
                return isIncludedColumn;
            }
            set {
                isIncludedColumn = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Serialize index column to xml
        /// </summary>
        /// <param name="xmlWriter"></param>
        /// <param name="xmlElementName"></param>
        public override void ToXml (XmlWriter xmlWriter, string xmlElementName) {
            xmlWriter.WriteStartElement(xmlElementName);
            // Numbers are written with ToString and booleans as "1" or "0", the forms FromXml
            // parses back.
            xmlWriter.WriteAttributeString("ColumnId", ColumnId.ToString());
            xmlWriter.WriteAttributeString("Name", Name);
            xmlWriter.WriteAttributeString("KeyNo", KeyNo.ToString());
            xmlWriter.WriteAttributeString("IncludedColumnId", IncludedColumnId.ToString());
            xmlWriter.WriteAttributeString("IsDescending", IsDescending ? "1" : "0");
            xmlWriter.WriteAttributeString("IsIncludedColumn", IsIncludedColumn ? "1" : "0");
            xmlWriter.WriteAttributeString("PartitionOrdinal", PartittionOrdinal.ToString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Deserialize index column from xml
        /// </summary>
        /// <param name="xmlReader"></param>
        public override void FromXml (XmlReader xmlReader) {
            // ColumnId and KeyNo are required: int.Parse throws when the attribute is missing or
            // not a number.
            ColumnId = int.Parse(xmlReader.GetAttribute("ColumnId"));
            Name = xmlReader.GetAttribute("Name");
            KeyNo = int.Parse(xmlReader.GetAttribute("KeyNo"));
            // The optional attributes are read only when present, so XML without them keeps the
            // current values, not zeros.
            if (xmlReader.GetAttribute("IncludedColumnId") != null) {
                IncludedColumnId = int.Parse(xmlReader.GetAttribute("IncludedColumnId"));
            }
            // Any IsDescending value other than "1", including a missing attribute, reads as
            // false.
            IsDescending = xmlReader.GetAttribute("IsDescending") == "1";
            if (xmlReader.GetAttribute("PartitionOrdinal") != null) {
                PartittionOrdinal = int.Parse(xmlReader.GetAttribute("PartitionOrdinal"));
            }
            if (xmlReader.GetAttribute("IsIncludedColumn") != null) {
                IsIncludedColumn = xmlReader.GetAttribute("IsIncludedColumn") == "1";
            }

            // Advances the reader past this element so the caller's read loop moves on to the next
            // node.
            xmlReader.Read ();
        }
        #endregion
    }
}

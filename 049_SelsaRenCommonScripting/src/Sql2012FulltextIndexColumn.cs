/*
 * Adds a statistical-semantics flag to a fulltext index column. The flag changes the column's
 * scripted definition and is carried through XML round-trips. Definition appends
 * STATISTICAL_SEMANTICS only when script compatibility is at least 110 and the flag is set. ToXml
 * writes the same eight attributes that FromXml reads, storing booleans as "1" or "0".
 */
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represents column in MSSQL database fulltext index definition
    /// </summary>
    public class Sql2012FulltextIndexColumn : Sql2008FulltextIndexColumn
    {
        /// <summary>
        /// Defaults to false, so a column gets no STATISTICAL_SEMANTICS suffix unless the flag is
        /// set.
        /// </summary>
        private bool statisticalSemantics;

        /// <summary>
        /// Prevent constructing this instance outside the assembly
        /// </summary>
        internal Sql2012FulltextIndexColumn()
        {
        }

        /// <summary>
        /// Indicates whether statistical semantics should be indexed
        /// </summary>
        [XmlSerializableAttribute()] 
        public bool StatisticalSemantics
        {
            get { return statisticalSemantics; }
            set { statisticalSemantics = value; }
        }

        /// <summary>
        /// Column definition in the fulltext index
        /// </summary>
        public override string Definition
        {
            get 
            { 
                // Any compatibility value below 110 falls back to the base text. For example, 100
                // with the flag set yields only base.Definition, while 110 yields the base text
                // followed by " STATISTICAL_SEMANTICS".
                if((int)Formater.Options.ScriptCompatibility < 110 || !StatisticalSemantics)
                    return base.Definition;
                else
                    return string.Format(CultureInfo.InvariantCulture, "{0} STATISTICAL_SEMANTICS", base.Definition);
            }
        }

        /// <summary>
        /// Serialize to xmlwriter
        /// </summary>
        public override void ToXml(XmlWriter xmlWriter, string xmlElementName)
        {
            xmlWriter.WriteStartElement(xmlElementName);
            xmlWriter.WriteAttributeString("ColumnId", ColumnId.ToString());
            xmlWriter.WriteAttributeString("Name", Name);
            xmlWriter.WriteAttributeString("KeyNo", KeyNo.ToString());
            xmlWriter.WriteAttributeString("IsDescending", IsDescending ? "1" : "0");
            xmlWriter.WriteAttributeString("TypeColumnId", TypeColumnId.ToString());
            xmlWriter.WriteAttributeString("LanguageId", LanguageId.ToString());
            xmlWriter.WriteAttributeString("TypeColumnName", TypeColumnName);

            // Stored as "1" or "0" because FromXml compares the attribute against "1".
            xmlWriter.WriteAttributeString("StatisticalSemantics", StatisticalSemantics ? "1" : "0");

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Initialize from xmlwriter
        /// </summary>
        public override void FromXml(XmlReader xmlReader)
        {
            // ColumnId and KeyNo are required: int.Parse throws on a missing or non-numeric
            // attribute. The optional attributes below keep their current values when absent.
            ColumnId = int.Parse(xmlReader.GetAttribute("ColumnId"));
            Name = xmlReader.GetAttribute("Name");
            KeyNo = int.Parse(xmlReader.GetAttribute("KeyNo"));
            IsDescending = xmlReader.GetAttribute("IsDescending") == "1";
            string readValue = xmlReader.GetAttribute("TypeColumnId");
            if (readValue != null)
                TypeColumnId = int.Parse(readValue);
            readValue = xmlReader.GetAttribute("LanguageId");
            if (readValue != null)
                LanguageId = int.Parse(readValue);
            readValue = xmlReader.GetAttribute("TypeColumnName");
            if (readValue != null)
                TypeColumnName = readValue;

            // If the attribute is missing, StatisticalSemantics keeps its current value.
            string statisticalSemanticsValue = xmlReader.GetAttribute("StatisticalSemantics");
            if (statisticalSemanticsValue != null)
                StatisticalSemantics = statisticalSemanticsValue == "1";

            // Advances the reader past this element so that reading continues at the next node.
            xmlReader.Read();
        }
    }
}

/*
 * Keeps the schema dump choices as a SchemaOptionTypes flags value and converts them to and from
 * XML. Four booleans, Properties, Permissions, Objects and ExtendedProperties, each read and write
 * one bit of Options and raise a property change when set. Only Options is serialized by
 * XmlSerializer, as an attribute. ExportToXml writes the four flags in a fixed order as 0 or 1
 * inside an Options element with id Schema. ImportFromXml accepts Option elements in any order and
 * routes each one by id to the matching boolean.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    #region Declarations

    /// <summary>Schema dump options</summary>
    [Serializable, XmlRoot("SchemaOptions")] 
    public class DumpSchemaOptions : PropertyChangedBase, IBaseOperations
    {
        /// <summary>Get or set schema extended properties flag</summary>
        [XmlIgnore]
        public bool ExtendedProperties
        {
            // True when the ExtendedProperties bit is present in Options, regardless of the other
            // three flags.
            get { return (((Options & SchemaOptionTypes.ExtendedProperties) != 0)); }
            set
            {
                // OR adds the bit and AND with its complement removes it, so Properties,
                // Permissions and Objects stay as they were.
                if (value) { Options |= SchemaOptionTypes.ExtendedProperties; }
                else { Options &= (~SchemaOptionTypes.ExtendedProperties); }
                // Raised on each assignment, including ones that leave the bit unchanged; writing
                // Options directly sends no notification.
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        /// <summary>Get or set schema objects flag</summary>
        [XmlIgnore]
        public bool Objects
        {
            // Objects follows the same pattern on its own bit, so it can be on while the other
            // flags are off.
            get { return (((Options & SchemaOptionTypes.Objects) != 0)); }
            set
            {
                if (value) { Options |= SchemaOptionTypes.Objects; }
                else { Options &= (~SchemaOptionTypes.Objects); }
                OnPropertyChanged(this, "Objects");
            }
        }

        /// <summary>Get or set schema options flag</summary>
        [XmlAttribute("SchemaOptionTypes")]
        public SchemaOptionTypes Options { get; set; }

        /// <summary>Get or set schema permissions flag</summary>
        [XmlIgnore]
        public bool Permissions
        {
            get { return (((Options & SchemaOptionTypes.Permissions) != 0)); }
            set
            {
                if (value) { Options |= SchemaOptionTypes.Permissions; }
                else { Options &= (~SchemaOptionTypes.Permissions); }
                OnPropertyChanged(this, "Permissions");
            }
        }

        /// <summary>Get or set schema properties flag</summary>
        [XmlIgnore]
        public bool Properties
        {
            get { return (((Options & SchemaOptionTypes.Properties) != 0)); }
            set
            {
                if (value) { Options |= SchemaOptionTypes.Properties; }
                else { Options &= (~SchemaOptionTypes.Properties); }
                OnPropertyChanged(this, "Properties");
            }
        }

        #region IBaseOperations Members

        /// <summary>Export schema options to XML</summary>
        public void ExportToXml(StringBuilder xml)
        {
            // Line remains empty throughout, so the Append(Line) calls between options write
            // nothing.
            string Line = string.Empty;

            // Add options
            xml.Append(String.Format(System.Globalization.CultureInfo.InvariantCulture, 
                "<Options id=\"{0}\" >", StrUtils.XmlEncode("Schema")));
            xml.Append(Line);
            // Each flag is written as Convert.ToInt16 of the boolean, 1 or 0, in the invariant
            // culture; for example Properties true and Permissions false give 1 and 0 under their
            // ids. The order here is Properties, Permissions, Objects, ExtendedProperties, but
            // import does not rely on that order.
            xml.Append(DocCommon.FormatXmlOption("SchemaProperties", 
                Convert.ToInt16(Properties,
                System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(Line);
            xml.Append(DocCommon.FormatXmlOption("SchemaPermissions", 
                Convert.ToInt16(Permissions, 
                System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(Line);
            // The SchemaObjects id must match its case label in ImportFromXml, like the other
            // three ids, or Objects will not be read back.
            xml.Append(DocCommon.FormatXmlOption("SchemaObjects", 
                Convert.ToInt16(Objects, 
                System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(Line);
            xml.Append(DocCommon.FormatXmlOption("SchemaExtendedProperties", 
                Convert.ToInt16(ExtendedProperties, 
                System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            // Close options
            xml.Append("</Options>");
        }

        /// <summary>Import schema options from XMl</summary>
        public void ImportFromXml(XmlNode node)
        {
            // Only direct Option children of node are visited, so the caller passes the Options
            // element. Each Option needs an id and a val attribute.
            IEnumerator NodesEnum = node.SelectNodes("Option").GetEnumerator();
            while (NodesEnum.MoveNext())
            {
                XmlNode OptionNode = NodesEnum.Current as XmlNode;
                XmlAttribute OptionID = OptionNode.Attributes["id"];
                XmlAttribute OptionVal = OptionNode.Attributes["val"];

                // Set options
                switch (OptionID.Value)
                {
                    // val is parsed as a short and converted to a boolean, so "0" gives false and
                    // any nonzero value such as "3" gives true. A val that is not a number throws
                    // a FormatException.
                    case "SchemaProperties":
                        Properties = 
                            Convert.ToBoolean(short.Parse(OptionVal.Value, System.Globalization.CultureInfo.InvariantCulture), 
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SchemaPermissions":
                        Permissions = 
                            Convert.ToBoolean(short.Parse(OptionVal.Value, System.Globalization.CultureInfo.InvariantCulture), 
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    // Assigning through Objects updates only the Objects bit and raises its change
                    // notification.
                    case "SchemaObjects":
                        Objects = 
                            Convert.ToBoolean(short.Parse(OptionVal.Value, System.Globalization.CultureInfo.InvariantCulture), 
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SchemaExtendedProperties":
                        ExtendedProperties = 
                            Convert.ToBoolean(short.Parse(OptionVal.Value, System.Globalization.CultureInfo.InvariantCulture), 
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    // Unrecognised ids fall through. Flags missing from the XML are not reset, and
                    // a repeated id keeps the last value parsed.
                    default: break;
                }
            }
        }

        #endregion
    }

	#endregion

}

/*
 * Holds the partition scheme dump choices as bits of a PartitionSchemeOptionTypes value and
 * carries them to and from XML. There are only two flags here, Properties and ExtendedProperties,
 * and each one reads or writes its own bit of Options and raises a property change on set. Options
 * alone is serialized as an attribute. ExportToXml writes both flags as 0 or 1 inside an Options
 * element with id PartitionScheme, and ImportFromXml sets them back from Option elements with
 * matching ids.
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

    /// <summary>Partition scheme dump options</summary>
    [Serializable, XmlRoot("PartitionSchemeOptions")] 
    public class DumpPartitionSchemeOptions : PropertyChangedBase, IBaseOperations
    {
        /// <summary>Get or set partition scheme extended properties flag</summary>
        [XmlIgnore]
        public bool ExtendedProperties
        {
            // A nonzero AND with the ExtendedProperties bit means the flag is on.
            get { return (((Options & PartitionSchemeOptionTypes.ExtendedProperties) != 0)); }
            set
            {
                // Sets or clears only this bit of Options and leaves the other bit untouched.
                if (value) { Options |= PartitionSchemeOptionTypes.ExtendedProperties; }
                else { Options &= (~PartitionSchemeOptionTypes.ExtendedProperties); }
                // Notification follows every set, whether or not the bit changed.
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        /// <summary>Get or set partition scheme options flag</summary>
        [XmlAttribute("PartitionSchemeOptionTypes")]
        public PartitionSchemeOptionTypes Options { get; set; }

        /// <summary>Get or set partition scheme properties flag</summary>
        [XmlIgnore]
        public bool Properties
        {
            get { return (((Options & PartitionSchemeOptionTypes.Properties) != 0)); }
            set
            {
                if (value) { Options |= PartitionSchemeOptionTypes.Properties; }
                else { Options &= (~PartitionSchemeOptionTypes.Properties); }
                OnPropertyChanged(this, "Properties");
            }
        }

        #region IBaseOperations Members

        /// <summary>Export partition scheme options to XML</summary>
        public void ExportToXml(StringBuilder xml)
        {
            // Line is empty, so appending it has no effect on the output.
            string Line = string.Empty;

            // Add options
            xml.Append(String.Format(System.Globalization.CultureInfo.InvariantCulture, 
                "<Options id=\"{0}\"  >", StrUtils.XmlEncode("PartitionScheme")));
            xml.Append(Line);
            // Convert.ToInt16 maps true to 1 and false to 0; for example Properties false writes 0
            // under id PartitionSchemeProperties. This id and PartitionSchemeExtendedProperties
            // must match the case labels in ImportFromXml.
            xml.Append(DocCommon.FormatXmlOption("PartitionSchemeProperties", 
                Convert.ToInt16(Properties, 
                System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(Line);
            xml.Append(DocCommon.FormatXmlOption("PartitionSchemeExtendedProperties", 
                Convert.ToInt16(ExtendedProperties, 
                System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            // Close options
            xml.Append("</Options>");
        }

        /// <summary>Import partition scheme options from XMl</summary>
        public void ImportFromXml(XmlNode node)
        {
            // Reads the Option children of the given Options element; each one is expected to have
            // an id and a val attribute.
            IEnumerator NodesEnum = node.SelectNodes("Option").GetEnumerator();
            while (NodesEnum.MoveNext())
            {
                XmlNode OptionNode = NodesEnum.Current as XmlNode;
                XmlAttribute OptionID = OptionNode.Attributes["id"];
                XmlAttribute OptionVal = OptionNode.Attributes["val"];

                // Set options
                switch (OptionID.Value)
                {
                    // A nonzero short in val sets the flag and 0 clears it, for example "1" gives
                    // true. Text that is not a number throws from short.Parse.
                    case "PartitionSchemeProperties":
                        Properties = 
                            Convert.ToBoolean(short.Parse(OptionVal.Value, System.Globalization.CultureInfo.InvariantCulture), 
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "PartitionSchemeExtendedProperties":
                        ExtendedProperties = 
                            Convert.ToBoolean(short.Parse(OptionVal.Value, System.Globalization.CultureInfo.InvariantCulture), 
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    // Other ids are ignored. A flag with no matching Option keeps its earlier
                    // value, and a repeated id leaves the last value read.
                    default: break;
                }
            }
        }

        #endregion
    }

	#endregion

}

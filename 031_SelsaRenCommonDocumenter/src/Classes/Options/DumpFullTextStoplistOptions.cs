/*
 * Stores the dump choices for a fulltext search stoplist as bits of a single
 * FullTextStoplistOptionTypes value and converts them to and from XML. Properties, Permissions and
 * ExtendedProperties are bit views over Options, and each one raises a property change when set.
 * Options is the only member serialized as an XML attribute. ExportToXml emits one option per
 * flag, valued 0 or 1, inside an Options element with id FullTextStoplist. ImportFromXml walks
 * Option elements, matches their ids to the same names and assigns the booleans, which rewrites
 * the bits.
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

    /// <summary>Fulltext search stoplist dump options</summary>
    [Serializable, XmlRoot("FullTextStoplistOptions")] 
    public class DumpFullTextStoplistOptions : PropertyChangedBase, IBaseOperations
    {
        /// <summary>Get or set fulltext search stoplist extended properties flag</summary>
        [XmlIgnore]
        public bool ExtendedProperties
        {
            // Masks Options with the ExtendedProperties bit; any nonzero result means the flag is
            // on.
            get { return (((Options & FullTextStoplistOptionTypes.ExtendedProperties) != 0)); }
            set
            {
                // Only this bit changes; OR sets it and AND with its complement clears it, and
                // every other stoplist flag is left as it was.
                if (value) { Options |= FullTextStoplistOptionTypes.ExtendedProperties; }
                else { Options &= (~FullTextStoplistOptionTypes.ExtendedProperties); }
                // Raised unconditionally after the bit update, so listeners see the new Options
                // value and are notified even when nothing changed.
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        /// <summary>Get or set fulltext search stoplist options flag</summary>
        [XmlAttribute("FullTextStoplistOptionTypes")]
        public FullTextStoplistOptionTypes Options { get; set; }

        /// <summary>Get or set fulltext search stoplist permissions flag</summary>
        [XmlIgnore]
        public bool Permissions
        {
            get { return (((Options & FullTextStoplistOptionTypes.Permissions) != 0)); }
            set
            {
                if (value) { Options |= FullTextStoplistOptionTypes.Permissions; }
                else { Options &= (~FullTextStoplistOptionTypes.Permissions); }
                OnPropertyChanged(this, "Permissions");
            }
        }

        /// <summary>Get or set fulltext search stoplist properties flag</summary>
        [XmlIgnore]
        public bool Properties
        {
            get { return (((Options & FullTextStoplistOptionTypes.Properties) != 0)); }
            set
            {
                if (value) { Options |= FullTextStoplistOptionTypes.Properties; }
                else { Options &= (~FullTextStoplistOptionTypes.Properties); }
                OnPropertyChanged(this, "Properties");
            }
        }

        #region IBaseOperations Members

        /// <summary>Export fulltext search stoplist options to XML</summary>
        public void ExportToXml(StringBuilder xml)
        {
            // Line is an empty string, so appending it between options leaves the XML unchanged.
            string Line = string.Empty;

            // Add options
            xml.Append(String.Format(System.Globalization.CultureInfo.InvariantCulture, 
                "<Options id=\"{0}\" >", StrUtils.XmlEncode("FullTextStoplist")));
            xml.Append(Line);
            // A flag becomes 1 when true and 0 when false through Convert.ToInt16, written in the
            // invariant culture. The option id strings must stay identical to the case labels in
            // ImportFromXml or the value will not round-trip.
            xml.Append(DocCommon.FormatXmlOption("FullTextStoplistProperties", 
                Convert.ToInt16(Properties, 
                System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(Line);
            xml.Append(DocCommon.FormatXmlOption("FullTextStoplistPermissions", 
                Convert.ToInt16(Permissions,
                System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(Line);
            xml.Append(DocCommon.FormatXmlOption("FullTextStoplistExtendedProperties", 
                Convert.ToInt16(ExtendedProperties, 
                System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(Line);
            // Close options
            xml.Append("</Options>");
        }

        /// <summary>Import fulltext search stoplist options from XMl</summary>
        public void ImportFromXml(XmlNode node)
        {
            // SelectNodes("Option") only looks at children of node, so node must be the Options
            // element. Every matched Option needs both an id and a val attribute.
            IEnumerator NodesEnum = node.SelectNodes("Option").GetEnumerator();
            while (NodesEnum.MoveNext())
            {
                XmlNode OptionNode = NodesEnum.Current as XmlNode;
                XmlAttribute OptionID = OptionNode.Attributes["id"];
                XmlAttribute OptionVal = OptionNode.Attributes["val"];

                // Set options
                switch (OptionID.Value)
                {
                    // The val text goes through short.Parse and then Convert.ToBoolean, so "0"
                    // gives false and any other number, for example "5", gives true. Text that is
                    // not a number throws a FormatException, and a number outside the short range
                    // throws an OverflowException.
                    case "FullTextStoplistProperties":
                        Properties = 
                            Convert.ToBoolean(short.Parse(OptionVal.Value, System.Globalization.CultureInfo.InvariantCulture), 
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "FullTextStoplistPermissions":
                        Permissions =
                            Convert.ToBoolean(short.Parse(OptionVal.Value, System.Globalization.CultureInfo.InvariantCulture),
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "FullTextStoplistExtendedProperties":
                        ExtendedProperties = 
                            Convert.ToBoolean(short.Parse(OptionVal.Value, System.Globalization.CultureInfo.InvariantCulture), 
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    // An id that names no stoplist option is ignored. Flags absent from the XML
                    // keep the values they had before the call, and when an id repeats, the last
                    // occurrence decides.
                    default: break;
                }
            }
        }

        #endregion
    }

	#endregion

}

/*
 * Keeps the choice of which parts of a fulltext catalog to dump as one flags value, Options, and
 * moves that choice to and from XML. The three boolean properties each read and write one bit of
 * Options, so setting one changes Options in place and raises a property change. For XmlSerializer
 * only Options counts, since the booleans are marked XmlIgnore. ExportToXml writes each flag as 0
 * or 1 inside an Options element with id FullTextCatalog, and ImportFromXml reads Option children
 * back by id and sets the same bits through the booleans.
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

    /// <summary>Fulltext catalog dump options</summary>
    [Serializable, XmlRoot("FullTextCatalogOptions")] 
    public class DumpFullTextCatalogOptions : PropertyChangedBase, IBaseOperations
    {
        /// <summary>Get or set fulltext catalog extended properties flag</summary>
        [XmlIgnore]
        public bool ExtendedProperties
        {
            // True when the ExtendedProperties bit is set in Options, whatever the other bits
            // hold.
            get { return (((Options & FullTextCatalogOptionTypes.ExtendedProperties) != 0)); }
            set
            {
                // OR sets the bit and AND with its complement clears it, so the other flags in
                // Options keep their values.
                if (value) { Options |= FullTextCatalogOptionTypes.ExtendedProperties; }
                else { Options &= (~FullTextCatalogOptionTypes.ExtendedProperties); }
                // The change is raised on every set, even when the bit already had that value;
                // assigning Options directly raises nothing.
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        /// <summary>Get or set fulltext catalog options flag</summary>
        [XmlAttribute("FullTextCatalogOptionTypes")]
        public FullTextCatalogOptionTypes Options { get; set; }

        /// <summary>Get or set fulltext catalog permissions flag</summary>
        [XmlIgnore]
        public bool Permissions
        {
            get { return (((Options & FullTextCatalogOptionTypes.Permissions) != 0)); }
            set
            {
                if (value) { Options |= FullTextCatalogOptionTypes.Permissions; }
                else { Options &= (~FullTextCatalogOptionTypes.Permissions); }
                OnPropertyChanged(this, "Permissions");
            }
        }

        /// <summary>Get or set fulltext catalog properties flag</summary>
        [XmlIgnore]
        public bool Properties
        {
            get { return (((Options & FullTextCatalogOptionTypes.Properties) != 0)); }
            set
            {
                if (value) { Options |= FullTextCatalogOptionTypes.Properties; }
                else { Options &= (~FullTextCatalogOptionTypes.Properties); }
                OnPropertyChanged(this, "Properties");
            }
        }

        #region IBaseOperations Members

        /// <summary>Export fulltext catalog options to XML</summary>
        public void ExportToXml(StringBuilder xml)
        {
            // Line stays empty, so each Append(Line) below adds nothing to the output.
            string Line = string.Empty;

            // Add options
            xml.Append(String.Format(System.Globalization.CultureInfo.InvariantCulture, 
                "<Options id=\"{0}\" >", StrUtils.XmlEncode("FullTextCatalog")));
            xml.Append(Line);
            // Convert.ToInt16 turns the flag into 1 or 0, written with the invariant culture; for
            // example Properties true gives 1 under id FullTextCatalogProperties. The ids written
            // here must match the case labels in ImportFromXml.
            xml.Append(DocCommon.FormatXmlOption("FullTextCatalogProperties", 
                Convert.ToInt16(Properties,
                System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(Line);
            xml.Append(DocCommon.FormatXmlOption("FullTextCatalogPermissions", 
                Convert.ToInt16(Permissions, 
                System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(Line);
            xml.Append(DocCommon.FormatXmlOption("FullTextCatalogExtendedProperties", 
                Convert.ToInt16(ExtendedProperties, 
                System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(Line);
            // Close options
            xml.Append("</Options>");
        }

        /// <summary>Import fulltext catalog options from XMl</summary>
        public void ImportFromXml(XmlNode node)
        {
            // Only direct Option children of the given node are read, so the caller passes the
            // Options element itself, and each Option is expected to carry both an id and a val
            // attribute.
            IEnumerator NodesEnum = node.SelectNodes("Option").GetEnumerator();
            while (NodesEnum.MoveNext())
            {
                XmlNode OptionNode = NodesEnum.Current as XmlNode;
                XmlAttribute OptionID = OptionNode.Attributes["id"];
                XmlAttribute OptionVal = OptionNode.Attributes["val"];

                // Set options
                switch (OptionID.Value)
                {
                    // val is parsed as a short and any nonzero number becomes true: "1" or "2" set
                    // the bit and "0" clears it. A val that is not a number makes short.Parse
                    // throw a FormatException.
                    case "FullTextCatalogProperties":
                        Properties = 
                            Convert.ToBoolean(short.Parse(OptionVal.Value, System.Globalization.CultureInfo.InvariantCulture), 
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "FullTextCatalogPermissions":
                        Permissions = 
                            Convert.ToBoolean(short.Parse(OptionVal.Value, System.Globalization.CultureInfo.InvariantCulture),
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "FullTextCatalogExtendedProperties":
                        ExtendedProperties = 
                            Convert.ToBoolean(short.Parse(OptionVal.Value, System.Globalization.CultureInfo.InvariantCulture), 
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    // Unknown ids are skipped. Flags with no Option keep their current value
                    // because nothing is reset first, and if an id appears twice the last one
                    // wins.
                    default: break;
                }
            }
        }

        #endregion
    }

	#endregion

}

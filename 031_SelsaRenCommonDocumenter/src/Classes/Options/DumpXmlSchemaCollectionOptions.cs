/*
 * Tracks which parts of an XML schema collection get documented, packing them as bits in one
 * XmlSchemaCollectionOptionTypes value, Options, which XmlSerializer writes as the
 * XMLSchemaCollectionOptionTypes attribute. ExtendedProperties, Permissions and Properties are
 * XmlIgnore boolean views: each getter masks out its bit, and each setter ORs it in or ANDs it
 * out, then raises a change notification. ExportToXml appends an Options element with id
 * XMLSchemaCollection containing the three flags as 1 or 0. ImportFromXml applies Option child
 * elements through those setters.
 */
using SelsaRen.Common.Misc;
using System;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// Contains boolean properties for all aspects of xml schema collections documenting
    /// </summary>
    [Serializable]
    [XmlRoot("XmlSchemaCollectionOptions")]
    public class DumpXmlSchemaCollectionOptions : PropertyChangedBase, IBaseOperations
    {
        #region Public properties

        /// <summary>
        /// If set to true documents the extended properties of an object
        /// </summary>
        [XmlIgnore]
        public bool ExtendedProperties
        {
            get
            {
                return (Options & XmlSchemaCollectionOptionTypes.ExtendedProperties) != 0;
            }
            set
            {
                if (value)
                {
                    Options = Options | XmlSchemaCollectionOptionTypes.ExtendedProperties;
                }
                else
                {
                    Options = Options & ~XmlSchemaCollectionOptionTypes.ExtendedProperties;
                }
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        /// <summary>
        /// Holds all enabled/disabled options
        /// </summary>
        [XmlAttribute("XMLSchemaCollectionOptionTypes")]
        public XmlSchemaCollectionOptionTypes Options { get; set; }

        /// <summary>
        /// If set to true documents the permissions assigned on an object
        /// </summary>
        [XmlIgnore]
        public bool Permissions
        {
            get
            {
                // Set when Options contains the Permissions bit; the other two bits play no part.
                return (Options & XmlSchemaCollectionOptionTypes.Permissions) != 0;
            }
            set
            {
                if (value)
                {
                    // ORs in the Permissions bit, so Options of Properties becomes Properties |
                    // Permissions.
                    Options = Options | XmlSchemaCollectionOptionTypes.Permissions;
                }
                else
                {
                    // Clearing through the complement keeps Properties and ExtendedProperties
                    // exactly as they were.
                    Options = Options & ~XmlSchemaCollectionOptionTypes.Permissions;
                }
                OnPropertyChanged(this, "Permissions");
            }
        }

        /// <summary>
        /// If set to true documents the properties of an object
        /// </summary>
        [XmlIgnore]
        public bool Properties
        {
            get
            {
                return (Options & XmlSchemaCollectionOptionTypes.Properties) != 0;
            }
            set
            {
                if (value)
                {
                    Options = Options | XmlSchemaCollectionOptionTypes.Properties;
                }
                else
                {
                    Options = Options & ~XmlSchemaCollectionOptionTypes.Properties;
                }
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        #region Public methods


        /// <summary>
        /// Prepares the xml that represents xml schema collection options to be written into the file
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            const string nl = "";
            // The id literal is passed through StrUtils.XmlEncode before being placed in the
            // attribute; the element is closed after the third option.
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("XMLSchemaCollection")));
            xml.Append(nl);
            xml.Append(DocCommon.FormatXmlOption("XMLSchemaCollectionProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(nl);
            // true becomes 1 and false 0 through Convert.ToInt16, formatted with the invariant
            // culture so the digits do not vary by locale.
            xml.Append(DocCommon.FormatXmlOption("XMLSchemaCollectionPermissions", Convert.ToInt16(Permissions, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(nl);
            xml.Append(DocCommon.FormatXmlOption("XMLSchemaCollectionExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append("</Options>");
        }

        /// <summary>
        /// Reads the specified Xml node and applies the options it holds.
        /// </summary>
        public void ImportFromXml(XmlNode node)
        {
            // Direct Option children are processed in order. Flags without one keep their values,
            // and when an id repeats, the last occurrence decides.
            var enumerator = node.SelectNodes("Option").GetEnumerator();
            while (enumerator.MoveNext())
            {
                var currNode = (XmlNode)enumerator.Current;
                var attID = currNode.Attributes["id"];
                // Null when absent; it is read only inside a matching case below, whereas a
                // missing id throws for any element when the switch reads its Value.
                var attValue = currNode.Attributes["val"];

                // Ids are compared case-sensitively, so they must be spelled exactly as
                // ExportToXml writes them; anything else is ignored.
                switch (attID.Value)
                {
                    case "XMLSchemaCollectionProperties":
                        // Parses val as a short and maps nonzero to true, so "1" or "3" enables
                        // the option and "0" disables it; a value outside the Int16 range or not
                        // an integer throws.
                        Properties = Convert.ToBoolean(Int16.Parse(attValue.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "XMLSchemaCollectionPermissions":
                        Permissions = Convert.ToBoolean(Int16.Parse(attValue.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "XMLSchemaCollectionExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(Int16.Parse(attValue.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
        #endregion
    }
}

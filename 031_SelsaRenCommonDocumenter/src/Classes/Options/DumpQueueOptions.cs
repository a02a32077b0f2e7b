/*
 * Records the queue documenting choices as bits of one QueueOptionTypes value, Options, which
 * XmlSerializer persists as the QueueOptionTypes attribute. ExtendedProperties, Permissions and
 * Properties are XmlIgnore boolean views over it. Each view reads its bit with a mask and writes
 * it by OR or AND-NOT, then raises a property change notification. ExportToXml appends the flags
 * to the caller's StringBuilder inside an Options element with id Queue, and ImportFromXml reads
 * Option children and sets the matching views.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// Contains boolean properties for all aspects of queue documenting
    /// </summary>
    [Serializable]
    [XmlRoot("QueueOptions")]
    public class DumpQueueOptions : PropertyChangedBase, IBaseOperations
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
                return (Options & QueueOptionTypes.ExtendedProperties) != 0;
            }
            set
            {
                if (value)
                {
                    Options = Options | QueueOptionTypes.ExtendedProperties;
                }
                else
                {
                    Options = Options & ~QueueOptionTypes.ExtendedProperties;
                }
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        /// <summary>
        /// Holds all enabled/disabled options
        /// </summary>
        [XmlAttribute("QueueOptionTypes")]
        public QueueOptionTypes Options { get; set; }

        /// <summary>
        /// If set to true documents the permissions assigned on an object
        /// </summary>
        [XmlIgnore]
        public bool Permissions
        {
            get
            {
                return (Options & QueueOptionTypes.Permissions) != 0;
            }
            set
            {
                if (value)
                {
                    Options = Options | QueueOptionTypes.Permissions;
                }
                else
                {
                    Options = Options & ~QueueOptionTypes.Permissions;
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
                // Reads only the Properties bit; Options may hold other bits at the same time.
                return (Options & QueueOptionTypes.Properties) != 0;
            }
            set
            {
                if (value)
                {
                    // OR keeps existing bits, so Options of Permissions becomes Permissions |
                    // Properties.
                    Options = Options | QueueOptionTypes.Properties;
                }
                else
                {
                    // Masking with ~Properties drops just this bit, leaving Permissions and
                    // ExtendedProperties intact.
                    Options = Options & ~QueueOptionTypes.Properties;
                }
                // Raised after every assignment, also when the value is unchanged.
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        #region Public methods


        /// <summary>
        /// Prepares the xml that represents queue options to be written into the file
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            const string nl = "";
            // Opens the wrapping element; the closing tag appended last makes the three options
            // its children.
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Queue")));
            xml.Append(nl);
            // Booleans are turned into 1 or 0 with Convert.ToInt16 and written in invariant form,
            // so Properties on gives 1.
            xml.Append(DocCommon.FormatXmlOption("QueueProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(nl);
            xml.Append(DocCommon.FormatXmlOption("QueuePermissions", Convert.ToInt16(Permissions, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(nl);
            xml.Append(DocCommon.FormatXmlOption("QueueExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append("</Options>");
        }

        /// <summary>
        /// Reads the specified Xml node and applies the options it holds.
        /// </summary>
        public void ImportFromXml(XmlNode node)
        {
            // Child elements named Option are read in document order. Any flag without an Option
            // child keeps its value, and a later duplicate id overrides an earlier one.
            var enumerator = node.SelectNodes("Option").GetEnumerator();
            while (enumerator.MoveNext())
            {
                var currNode = (XmlNode)enumerator.Current;
                // Absent attributes come back null. A null id throws in the switch, and a null val
                // throws only in a matching case.
                var attID = currNode.Attributes["id"];
                var attValue = currNode.Attributes["val"];

                switch (attID.Value)
                {
                    case "QueueProperties":
                        // Any integer in the Int16 range is accepted and nonzero means true, so
                        // "1" and "-1" both enable the option; non-numeric or out-of-range text
                        // throws.
                        Properties = Convert.ToBoolean(Int16.Parse(attValue.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "QueuePermissions":
                        Permissions = Convert.ToBoolean(Int16.Parse(attValue.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "QueueExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(Int16.Parse(attValue.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
        #endregion
    }
}

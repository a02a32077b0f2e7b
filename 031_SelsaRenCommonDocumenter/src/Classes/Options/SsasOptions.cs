/*
 * Holds a set of SSAS documentation choices as one flags value and moves it to and from XML. Each
 * boolean property reads or changes one member of the private SsasOptionTypes field, so the
 * booleans, the Options property and both XML methods all share that one field. ExportToXml
 * appends an Options element with id SSAS that holds one entry per flag, written as 0 or 1.
 * ImportFromXml walks Option child elements and sets the matching flag from each val attribute.
 * For XmlSerializer, the whole value travels through the Options attribute, because most of the
 * booleans are hidden from it with XmlIgnore.
 */
using System;
using System.Text;
using System.Globalization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// XmlSerializer uses SsasOptions as the root element name when this object is serialized by
    /// itself.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlRoot("SsasOptions")]
    public class SsasOptions : IBaseOperations
    {
        /// <summary>
        /// This is the only state in the class. Every boolean property below is a view over one
        /// member of it, so setting a property and then reading Options gives back the combined
        /// value.
        /// </summary>
        private SsasOptionTypes m_options;

        [System.Xml.Serialization.XmlIgnore()]
        public bool Connections
        {
            get
            {
                // A flag reads true when any bit of the member is set in m_options. A zero result
                // means the member is absent.
                return (this.m_options & SsasOptionTypes.Connections) != 0;
            }
            set
            {
                // Setting ORs the member in, and clearing ANDs with its complement, so other
                // members are left alone. For example, if m_options holds Connections and Tables
                // and this is set to false, only the Connections bits are removed and Tables still
                // reads true.
                if (value == true)
                    this.m_options |= SsasOptionTypes.Connections;
                else
                    this.m_options &= ~SsasOptionTypes.Connections;
            }
        }

        /// <summary>
        /// Unlike most of the flags, Cubes carries no XmlIgnore. XmlSerializer therefore also
        /// writes it as its own element next to the SSASOptionsInfo attribute, and its setter
        /// writes into the same m_options.
        /// </summary>
        public bool Cubes
        {
            get
            {
                return (this.m_options & SsasOptionTypes.Cubes) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsasOptionTypes.Cubes;
                else
                    this.m_options &= ~SsasOptionTypes.Cubes;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool DataSources
        {
            get
            {
                return (this.m_options & SsasOptionTypes.DataSources) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsasOptionTypes.DataSources;
                else
                    this.m_options &= ~SsasOptionTypes.DataSources;
            }
        }

        /// <summary>
        /// Like Cubes, DataSourceViews has no XmlIgnore, so XmlSerializer emits and reads it as an
        /// element as well as through the Options attribute.
        /// </summary>
        public bool DataSourceViews
        {
            get
            {
                return (this.m_options & SsasOptionTypes.DataSourceViews) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsasOptionTypes.DataSourceViews;
                else
                    this.m_options &= ~SsasOptionTypes.DataSourceViews;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool Dimensions
        {
            get
            {
                return (this.m_options & SsasOptionTypes.Dimensions) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsasOptionTypes.Dimensions;
                else
                    this.m_options &= ~SsasOptionTypes.Dimensions;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool MiningStructures
        {
            get
            {
                return (this.m_options & SsasOptionTypes.MiningStructures) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsasOptionTypes.MiningStructures;
                else
                    this.m_options &= ~SsasOptionTypes.MiningStructures;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool MultidimensionalRoles
        {
            get
            {
                return (this.m_options & SsasOptionTypes.MultidimensionalRoles) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsasOptionTypes.MultidimensionalRoles;
                else
                    this.m_options &= ~SsasOptionTypes.MultidimensionalRoles;
            }
        }

        /// <summary>
        /// This is the raw combined value. With XmlSerializer it is written as the SSASOptionsInfo
        /// attribute on the root. Assigning it replaces every flag at once, which makes all the
        /// boolean properties change together.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("SSASOptionsInfo")]
        public SsasOptionTypes Options
        {
            get
            {
                return this.m_options;
            }
            set
            {
                this.m_options = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool Perspectives
        {
            get
            {
                return (this.m_options & SsasOptionTypes.Perspectives) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsasOptionTypes.Perspectives;
                else
                    this.m_options &= ~SsasOptionTypes.Perspectives;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool Roles
        {
            get
            {
                return (this.m_options & SsasOptionTypes.Roles) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsasOptionTypes.Roles;
                else
                    this.m_options &= ~SsasOptionTypes.Roles;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool Tables
        {
            get
            {
                return (this.m_options & SsasOptionTypes.Tables) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsasOptionTypes.Tables;
                else
                    this.m_options &= ~SsasOptionTypes.Tables;
            }
        }

        /// <summary>
        /// Appends to the caller's builder and adds no wrapper or declaration. The output is one
        /// Options element whose entries follow a fixed order: DataSources first,
        /// MultidimensionalRoles last.
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            // Both strings are empty, so every Append of them adds nothing. The result is one
            // unbroken line with no indentation or line breaks.
            string xmlIdent = string.Empty;
            string xmlNewLine = string.Empty;

            xml.Append(xmlNewLine);
            // Only one string argument is formatted, so the CurrentCulture given here cannot
            // change the text.
            xml.Append(string.Format(CultureInfo.CurrentCulture, "<Options id=\"{0}\">", StrUtils.XmlEncode("SSAS")));
            xml.Append(xmlIdent);
            // Convert.ToInt16 on a bool gives 1 for true and 0 for false, so each option value is
            // written as the text "1" or "0".
            xml.Append(DocCommon.FormatXmlOption("DataSources", System.Convert.ToInt16(this.DataSources, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("DataSourceViews", System.Convert.ToInt16(this.DataSourceViews, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("Cubes", System.Convert.ToInt16(this.Cubes, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("Dimensions", System.Convert.ToInt16(this.Dimensions, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("MiningStructures", System.Convert.ToInt16(this.MiningStructures, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)   ));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("Connections", System.Convert.ToInt16( this.Connections, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture )));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("Tables", System.Convert.ToInt16(  this.Tables, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("Perspectives", System.Convert.ToInt16(this.Perspectives, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("Roles", System.Convert.ToInt16(this.Roles, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("MultidimensionalRoles", System.Convert.ToInt16(this.MultidimensionalRoles, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlNewLine);
            // The closing tag matches the Options element opened above. Each call therefore adds
            // one complete element to the builder.
            xml.Append("</Options>");
        }

        /// <summary>
        /// Sets flags from the Option children of node. Flags that have no Option element keep
        /// whatever value they already had, because m_options is never reset here.
        /// </summary>
        public void ImportFromXml(System.Xml.XmlNode node)
        {
            // This is a relative path, so only direct Option children of node are visited. Deeper
            // elements are skipped, and with no Option children the loop does nothing.
            System.Xml.XmlNodeList xmlNodeList = node.SelectNodes("Option");

            foreach (System.Xml.XmlNode xmlNode in xmlNodeList)
            {
                // Attributes returns null for a missing name. An Option element without id
                // therefore throws NullReferenceException at the switch, and a known id without
                // val throws when its value is read.
                System.Xml.XmlAttribute xmlIdAttribute =  xmlNode.Attributes["id"];
                System.Xml.XmlAttribute xmlValAttribute = xmlNode.Attributes["val"];

                // The id strings match the names ExportToXml passes to DocCommon.FormatXmlOption.
                // An unknown id falls through without effect. If an id is repeated, the later
                // element wins, since each case simply overwrites its flag.
                switch (xmlIdAttribute.Value)
                {
                    case "DataSources":
                        // val is parsed as a 16-bit integer, and any nonzero number becomes true.
                        // For example, "1", "2" and "-1" all set the flag and "0" clears it.
                        // "true" throws FormatException, and "40000" throws OverflowException.
                        this.DataSources = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "DataSourceViews":
                        this.DataSourceViews = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Cubes":
                        this.Cubes = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Dimensions":
                        this.Dimensions = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "MiningStructures":
                        this.MiningStructures = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Connections":
                        this.Connections = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Tables":
                        this.Tables = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Perspectives":
                        this.Perspectives = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value,CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Roles":
                        this.Roles = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value,CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "MultidimensionalRoles":
                        this.MultidimensionalRoles = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value,CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }

            }
        }
    }
}

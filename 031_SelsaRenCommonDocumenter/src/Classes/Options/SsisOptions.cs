/*
 * Keeps a set of SSIS documentation choices in one SsisOptionTypes flags field and copies it to
 * and from XML. Each of the 14 boolean properties tests, sets or clears one member of that field.
 * The Options property exposes the whole value at once, and XmlSerializer stores it as the
 * SSISOptionsInfo attribute, because most of the booleans are hidden with XmlIgnore. ExportToXml
 * appends an Options element with id SSIS that holds all 14 flags as 0 or 1 entries. ImportFromXml
 * reads Option children by id and val and sets each named flag through its property, which leaves
 * unnamed flags unchanged.
 */
using System;
using System.Text;
using System.Globalization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// XmlSerializer uses SsisOptions as the root element name when this type is serialized at the
    /// top level.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlRoot("SsisOptions")]
    public class SsisOptions : IBaseOperations
    {
        /// <summary>
        /// This is the single store for every SSIS choice. The properties below and the Options
        /// accessor all read and write this field, so there is no second copy to keep in sync.
        /// </summary>
        private SsisOptionTypes m_options;

        [System.Xml.Serialization.XmlIgnore()]
        public bool ConfigurationSettings
        {
            get
            {
                // A nonzero AND means the member's bits are present in m_options, and the flag
                // reads true. Every other getter in the class uses the same test with its own
                // member.
                return (this.m_options & SsisOptionTypes.ConfigurationSettings) != 0;
            }
            set
            {
                // OR adds the member and AND with its complement removes it, without touching
                // other members. For example, with ConfigurationSettings and Variables set,
                // assigning false here leaves only Variables.
                if (value == true)
                    this.m_options |= SsisOptionTypes.ConfigurationSettings;
                else
                    this.m_options &= ~SsisOptionTypes.ConfigurationSettings;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool ConnectionManagers
        {
            get
            {
                return (this.m_options & SsisOptionTypes.ConnectionManagers) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsisOptionTypes.ConnectionManagers;
                else
                    this.m_options &= ~SsisOptionTypes.ConnectionManagers;
            }
        }

        /// <summary>
        /// This property has no XmlIgnore, so XmlSerializer writes it as a separate element in
        /// addition to the SSISOptionsInfo attribute. Reading it back goes through this setter into
        /// m_options.
        /// </summary>
        public bool ControlFlowDiagrams
        {
            get
            {
                return (this.m_options & SsisOptionTypes.ControlFlowDiagrams) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsisOptionTypes.ControlFlowDiagrams;
                else
                    this.m_options &= ~SsisOptionTypes.ControlFlowDiagrams;
            }
        }

        /// <summary>
        /// Like ControlFlowDiagrams, this flag has no XmlIgnore and is also written and read by
        /// XmlSerializer as its own element.
        /// </summary>
        public bool DataFlowDiagrams
        {
            get
            {
                return (this.m_options & SsisOptionTypes.DataFlowDiagrams) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsisOptionTypes.DataFlowDiagrams;
                else
                    this.m_options &= ~SsisOptionTypes.DataFlowDiagrams;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool EventHandlers
        {
            get
            {
                return (this.m_options & SsisOptionTypes.EventHandlers) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsisOptionTypes.EventHandlers;
                else
                    this.m_options &= ~SsisOptionTypes.EventHandlers;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool Executables
        {
            get
            {
                return (this.m_options & SsisOptionTypes.Executables) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsisOptionTypes.Executables;
                else
                    this.m_options &= ~SsisOptionTypes.Executables;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool ExtendedProperties
        {
            get
            {
                return (this.m_options & SsisOptionTypes.ExtendedProperties) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsisOptionTypes.ExtendedProperties;
                else
                    this.m_options &= ~SsisOptionTypes.ExtendedProperties;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool IncludePackageSource
        {
            get
            {
                return (this.m_options & SsisOptionTypes.IncludePackageSource) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsisOptionTypes.IncludePackageSource;
                else
                    this.m_options &= ~SsisOptionTypes.IncludePackageSource;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool LogEntryInformation
        {
            get
            {
                return (this.m_options & SsisOptionTypes.LogEntryInformation) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsisOptionTypes.LogEntryInformation;
                else
                    this.m_options &= ~SsisOptionTypes.LogEntryInformation;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool LogProviders
        {
            get
            {
                return (this.m_options & SsisOptionTypes.LogProviders) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsisOptionTypes.LogProviders;
                else
                    this.m_options &= ~SsisOptionTypes.LogProviders;
            }
        }

        /// <summary>
        /// This is the full flag value, written by XmlSerializer as the SSISOptionsInfo attribute.
        /// Setting it overwrites every flag together, so it can restore all 14 booleans in one
        /// assignment.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("SSISOptionsInfo")]
        public SsisOptionTypes Options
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
        public bool PrecedenceConstraints
        {
            get
            {
                return (this.m_options & SsisOptionTypes.PrecedenceConstraints) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsisOptionTypes.PrecedenceConstraints;
                else
                    this.m_options &= ~SsisOptionTypes.PrecedenceConstraints;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool ProjectParameters
        {
            get
            {
                return (this.m_options & SsisOptionTypes.ProjectParameters) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsisOptionTypes.ProjectParameters;
                else
                    this.m_options &= ~SsisOptionTypes.ProjectParameters;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool SystemVariables
        {
            get
            {
                return (this.m_options & SsisOptionTypes.SystemVariables) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsisOptionTypes.SystemVariables;
                else
                    this.m_options &= ~SsisOptionTypes.SystemVariables;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool Variables
        {
            get
            {
                return (this.m_options & SsisOptionTypes.Variables) != 0;
            }
            set
            {
                if (value == true)
                    this.m_options |= SsisOptionTypes.Variables;
                else
                    this.m_options &= ~SsisOptionTypes.Variables;
            }
        }

        /// <summary>
        /// Appends one Options element to the caller's builder. The element has an entry for each
        /// of the 14 flags in a fixed order, from ConnectionManagers to ProjectParameters. This
        /// order differs from the order of the properties in the class, and nothing is returned.
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            // Both strings stay empty, so the Appends that use them add no text. All entries end
            // up on a single line.
            string xmlIdent = string.Empty;
            string xmlNewLine = string.Empty;

            xml.Append(xmlNewLine);
            // The format has one plain string argument, so the CurrentCulture passed in has no
            // effect on the result.
            xml.Append(string.Format(CultureInfo.CurrentCulture, "<Options id=\"{0}\">", StrUtils.XmlEncode("SSIS")));
            xml.Append(xmlIdent);
            // A true flag becomes Int16 1 and false becomes 0. These are printed with the
            // invariant culture, so the value text is always "1" or "0".
            xml.Append(DocCommon.FormatXmlOption("ConnectionManagers", System.Convert.ToInt16(this.ConnectionManagers, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("ControlFlowDiagrams", System.Convert.ToInt16(this.ControlFlowDiagrams, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("DataFlowDiagrams", System.Convert.ToInt16(this.DataFlowDiagrams, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("EventHandlers", System.Convert.ToInt16(this.EventHandlers, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("Executables", System.Convert.ToInt16(this.Executables, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("LogProviders", System.Convert.ToInt16(this.LogProviders, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("PrecedenceConstraints", System.Convert.ToInt16(this.PrecedenceConstraints, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("Variables", System.Convert.ToInt16(this.Variables, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("SystemVariables", System.Convert.ToInt16(this.SystemVariables, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("IncludePackageSource", System.Convert.ToInt16(this.IncludePackageSource, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("ConfigurationSettings", System.Convert.ToInt16(this.ConfigurationSettings, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("ExtendedProperties", System.Convert.ToInt16(this.ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            xml.Append(DocCommon.FormatXmlOption("LogEntryInformation", System.Convert.ToInt16(this.LogEntryInformation, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlIdent);
            // ProjectParameters is the last entry, and no separator follows it before the closing
            // tag.
            xml.Append(DocCommon.FormatXmlOption("ProjectParameters", System.Convert.ToInt16(this.ProjectParameters, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(xmlNewLine);
            // The closing tag completes the Options element begun above, so the builder gets a
            // whole element per call.
            xml.Append("</Options>");
        }

        /// <summary>
        /// Applies the Option children of node to the existing flags. Nothing is cleared first, so
        /// importing an empty node leaves every flag as it was before the call.
        /// </summary>
        public void ImportFromXml(System.Xml.XmlNode node)
        {
            // The relative path selects only direct children named Option. If there are none, the
            // loop runs zero times.
            System.Xml.XmlNodeList xmlNodeList = node.SelectNodes("Option");

            foreach (System.Xml.XmlNode xmlNode in xmlNodeList)
            {
                // A missing attribute comes back null. A missing id fails with
                // NullReferenceException at the switch. A missing val fails only when the id
                // matches a case and its value is read.
                System.Xml.XmlAttribute xmlIdAttribute =  xmlNode.Attributes["id"];
                System.Xml.XmlAttribute xmlValAttribute = xmlNode.Attributes["val"];

                // The ids are the same 14 names ExportToXml writes. An id with no case, such as a
                // misspelled name, is skipped. A repeated id leaves the value from the last
                // occurrence.
                switch (xmlIdAttribute.Value)
                {
                    case "ConnectionManagers":
                        // short.Parse makes any integer text from -32768 to 32767 a number, and
                        // Convert.ToBoolean turns every nonzero number into true. So "1" and "5"
                        // set the flag and "0" clears it. Text that is not an integer throws
                        // FormatException, and a number out of range throws OverflowException.
                        this.ConnectionManagers = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ControlFlowDiagrams":
                        this.ControlFlowDiagrams = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "DataFlowDiagrams":
                        this.DataFlowDiagrams = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;                        
                    case "EventHandlers":
                        this.EventHandlers = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Executables":
                        this.Executables = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "LogProviders":
                        this.LogProviders = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "PrecedenceConstraints":
                        this.PrecedenceConstraints = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Variables":
                        this.Variables = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "SystemVariables":
                        this.SystemVariables = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "IncludePackageSource":
                        // Goes through the IncludePackageSource setter, so only that member of
                        // m_options changes. Flags already read from earlier Option elements keep
                        // their values.
                        this.IncludePackageSource = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ConfigurationSettings":
                        this.ConfigurationSettings = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ExtendedProperties":
                        this.ExtendedProperties = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "LogEntryInformation":
                        this.LogEntryInformation = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ProjectParameters":
                        // This is the last case. Like every branch before it, it writes through
                        // the property setter rather than to m_options directly, so the same
                        // bitwise set or clear applies.
                        this.ProjectParameters = System.Convert.ToBoolean(short.Parse(xmlValAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
                    
            }
        }
    }
}

using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Documenter.Classes;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// Rule dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("RuleOptions")]
    public class DumpRuleOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Columns
        {
            // True when the Columns bit is set in Options.
            get { return (Options & RuleOptionTypes.Columns) != 0; }
            // Setting changes only the Columns bit and leaves the other rule flags as they were.
            set
            {
                if (value)
                    Options |= RuleOptionTypes.Columns;
                else
                    Options &= ~RuleOptionTypes.Columns;
                // Raised on every assignment, even when the bit did not change.
                OnPropertyChanged(this, "Columns");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & RuleOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= RuleOptionTypes.ExtendedProperties;
                else
                    Options &= ~RuleOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        /// <summary>
        /// This rule property option is stored as an attribute.
        /// Property "Options" perform the binary bitwise (OR) operation with the given enums. Before dump events are executed
        /// the property will be fully populated with the specific dump selections. 
        /// </summary>
        [XmlAttribute("RuleOptionTypes")]
        public RuleOptionTypes Options { get; set; }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & RuleOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= RuleOptionTypes.Properties;
                else
                    Options &= ~RuleOptionTypes.Properties;
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            // Empty delimiter, so the three option elements are written back to back.
            string szXmlDelimiter = String.Empty;
            
            // Opens the section with id "Rule". ImportFromXml receives this element and reads its
            // child Option elements.
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Rule")));
            xml.Append(szXmlDelimiter);

            // Each flag is written as "0" or "1" through Convert.ToInt16.
            xml.Append(DocCommon.FormatXmlOption("RuleProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("RuleColumns", Convert.ToInt16(Columns, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("RuleExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            
            // Closes the element opened above.
            xml.Append("</Options>");
        }
        
        /// <summary>
        /// <see cref="IBaseOperations.ImportFromXml"/>
        /// </summary>
        public void ImportFromXml(XmlNode node)
        {
            // Only direct Option children are read. Flags with no matching element keep their
            // current values.
            IEnumerator enumerator = node.SelectNodes("Option").GetEnumerator();
            while (enumerator.MoveNext())
            {
                XmlNode nd = (enumerator.Current as XmlNode);

                // A child Option without an id attribute throws NullReferenceException when
                // id.Value is read.
                XmlAttribute id = nd.Attributes["id"];
                XmlAttribute val = nd.Attributes["val"];
                // Unknown ids are ignored. If an id repeats, the later value wins.
                switch (id.Value)
                {
                    case "RuleProperties":
                        // A non-numeric val throws FormatException. Any nonzero number means true,
                        // and only "0" means false.
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "RuleColumns":
                        Columns = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "RuleExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

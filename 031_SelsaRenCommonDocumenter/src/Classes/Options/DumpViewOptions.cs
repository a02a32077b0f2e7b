using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// View dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("ViewOptions")]
    public class DumpViewOptions : PropertyChangedBase, IBaseOperations
    {
        /// <summary>
        /// Starts as a fresh instance, so OptionsIndex is not null unless a caller assigns null.
        /// </summary>
        private DumpIndexOptions m_optionsIndex = new DumpIndexOptions();

        #region Custom properties

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Columns
        {
            // True when the Columns bit is set in Options, whatever other bits are also set.
            get { return (Options & ViewOptionTypes.Columns) != 0; }
            // Setting changes only the Columns bit and leaves every other flag as it was.
            set
            {
                if (value)
                    Options |= ViewOptionTypes.Columns;
                else
                    Options &= ~ViewOptionTypes.Columns;
                // Raised on every assignment, even when the bit already had the requested value.
                OnPropertyChanged(this, "Columns");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool ExplicitIndexes
        {
            // True when the ExplicitIndexes bit is set, independent of the Indexes bit.
            get { return (Options & ViewOptionTypes.ExplicitIndexes) != 0; }
            // Only the ExplicitIndexes bit changes. Turning it on does not turn Indexes on.
            set
            {
                if (value)
                    Options |= ViewOptionTypes.ExplicitIndexes;
                else
                    Options &= ~ViewOptionTypes.ExplicitIndexes;
                OnPropertyChanged(this, "ExplicitIndexes");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool ExplicitStatistics
        {
            // True when the ExplicitStatistics bit is set, independent of the Statistics bit.
            get { return (Options & ViewOptionTypes.ExplicitStatistics) != 0; }
            set
            {
                if (value)
                    Options |= ViewOptionTypes.ExplicitStatistics;
                else
                    Options &= ~ViewOptionTypes.ExplicitStatistics;
                OnPropertyChanged(this, "ExplicitStatistics");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool ExplicitTriggers
        {
            // True when the ExplicitTriggers bit is set, independent of the Triggers bit.
            get { return (Options & ViewOptionTypes.ExplicitTriggers) != 0; }
            set
            {
                if (value)
                    Options |= ViewOptionTypes.ExplicitTriggers;
                else
                    Options &= ~ViewOptionTypes.ExplicitTriggers;
                OnPropertyChanged(this, "ExplicitTriggers");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & ViewOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= ViewOptionTypes.ExtendedProperties;
                else
                    Options &= ~ViewOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Indexes
        {
            // Indexes is also the flag that ImportFromXml sets from the nested "Index" options
            // element.
            get { return (Options & ViewOptionTypes.Indexes) != 0; }
            set
            {
                if (value)
                    Options |= ViewOptionTypes.Indexes;
                else
                    Options &= ~ViewOptionTypes.Indexes;
                OnPropertyChanged(this, "Indexes");
            }
        }

        /// <summary>
        /// This view property option is stored as an attribute.
        /// Property "Options" perform the binary bitwise (OR) operation with the given enums. Before dump events are executed
        /// the property will be fully populated with the specific dump selections. 
        /// </summary>
        [XmlAttribute("ViewOptionTypes")]
        public ViewOptionTypes Options { get; set; }

        /// <summary>
        /// View index options.
        /// </summary>
        public DumpIndexOptions OptionsIndex
        {
            // The index options are kept in a separate object and are not packed into the Options
            // bit field.
            get { return m_optionsIndex; }
            set { m_optionsIndex = value; }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool OptionsSection
        {
            // Stored under the XML option id "ViewOptions", not "OptionsSection".
            get { return (Options & ViewOptionTypes.OptionsSection) != 0; }
            set
            {
                if (value)
                    Options |= ViewOptionTypes.OptionsSection;
                else
                    Options &= ~ViewOptionTypes.OptionsSection;
                OnPropertyChanged(this, "OptionsSection");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Permissions
        {
            get { return (Options & ViewOptionTypes.Permissions) != 0; }
            set
            {
                if (value)
                    Options |= ViewOptionTypes.Permissions;
                else
                    Options &= ~ViewOptionTypes.Permissions;
                OnPropertyChanged(this, "Permissions");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & ViewOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= ViewOptionTypes.Properties;
                else
                    Options &= ~ViewOptionTypes.Properties;
                OnPropertyChanged(this, "Properties");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Statistics
        {
            get { return (Options & ViewOptionTypes.Statistics) != 0; }
            set
            {
                if (value)
                    Options |= ViewOptionTypes.Statistics;
                else
                    Options &= ~ViewOptionTypes.Statistics;
                OnPropertyChanged(this, "Statistics");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Triggers
        {
            get { return (Options & ViewOptionTypes.Triggers) != 0; }
            set
            {
                if (value)
                    Options |= ViewOptionTypes.Triggers;
                else
                    Options &= ~ViewOptionTypes.Triggers;
                OnPropertyChanged(this, "Triggers");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            // The delimiter and indent are empty, so all option elements are written back to back
            // on one line.
            string szXmlDelimiter = String.Empty;
            string lXmlTabs = String.Empty;

            xml.Append(lXmlTabs);

            // Opens the section with id "View". ImportFromXml receives this element and reads its
            // child Option elements.
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("View")));
            xml.Append(szXmlDelimiter);

            // Convert.ToInt16 turns the flag into 0 or 1, so every val written here is "0" or "1".
            xml.Append(DocCommon.FormatXmlOption("ViewProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("ViewColumns", Convert.ToInt16(Columns, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("ViewPermissions", Convert.ToInt16(Permissions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("ViewOptions", Convert.ToInt16(OptionsSection, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("ViewStatistics", Convert.ToInt16(Statistics, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("ViewExplicitStatistics", Convert.ToInt16(ExplicitStatistics, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("ViewTriggers", Convert.ToInt16(Triggers, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("ViewExplicitTriggers", Convert.ToInt16(ExplicitTriggers, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("ViewIndexes", Convert.ToInt16(Indexes, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            // The nested index options come straight after ViewExplicitIndexes and before
            // ViewExtendedProperties.
            xml.Append(DocCommon.FormatXmlOption("ViewExplicitIndexes", Convert.ToInt16(ExplicitIndexes, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));

            // export index options
            OptionsIndex.ExportToXml(xml, Convert.ToInt16(Indexes, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture));
            // Passes the Indexes flag as "0" or "1". ImportFromXml reads this value back into
            // Indexes from the nested element.
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("ViewExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));

            // Must close the Options element opened above, or the project XML becomes malformed.
            xml.Append(lXmlTabs);
            xml.Append("</Options>");
        }
        
        /// <summary>
        /// <see cref="IBaseOperations.ImportFromXml"/>
        /// </summary>
        public void ImportFromXml(XmlNode node)
        {
            // Only direct child Option elements are read. Flags with no matching element keep
            // their current values, because nothing is reset first.
            IEnumerator enumerator = node.SelectNodes("Option").GetEnumerator();
            while (enumerator.MoveNext())
            {
                XmlNode nd = (enumerator.Current as XmlNode);

                // A child Option without an id attribute throws NullReferenceException when
                // id.Value is read.
                XmlAttribute id = nd.Attributes["id"];
                // A matched id needs a val attribute that parses as a short. A missing val throws
                // NullReferenceException, and a non-numeric value throws FormatException.
                XmlAttribute val = nd.Attributes["val"];
                // Unknown ids fall through the switch and are ignored. If an id appears twice, the
                // later element wins.
                switch (id.Value)
                {
                    case "ViewProperties":
                        // Any nonzero number counts as true, so "2" or "-1" turn the flag on, and
                        // only "0" turns it off.
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ViewOptions":
                        OptionsSection = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ViewColumns":
                        Columns = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ViewPermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ViewStatistics":
                        Statistics = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ViewExplicitStatistics":
                        ExplicitStatistics = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ViewTriggers":
                        Triggers = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ViewExplicitTriggers":
                        ExplicitTriggers = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ViewIndexes":
                        Indexes = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ViewExplicitIndexes":
                        ExplicitIndexes = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ViewExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }

            // The nested Options elements are processed after all plain Option elements. As a
            // result, an "Index" element's val overrides any earlier ViewIndexes value.
            enumerator = node.SelectNodes("Options").GetEnumerator();
            while (enumerator.MoveNext())
            {
                XmlNode nd = (enumerator.Current as XmlNode);

                XmlAttribute id = nd.Attributes["id"];
                XmlAttribute val = nd.Attributes["val"];

                // The comparison is ordinal and case-sensitive, so only id "Index" is read. Any
                // other nested Options element is skipped.
                if (id.Value.Equals("Index", StringComparison.InvariantCulture))
                {
                    // The nested element's own val attribute sets Indexes before its children are
                    // handed to the index options.
                    Indexes = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                    // The whole nested element is passed on, so the index options read their own
                    // Option children.
                    OptionsIndex.ImportFromXml(nd);
                }
            }
        }
    }
}

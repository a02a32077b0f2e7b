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
    /// Table dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("TableOptions")]
    public class DumpTableOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlIgnore]
        public bool Checks
        {
            get { return (Options & TableOptionTypes.Checks) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.Checks;
                else
                    Options &= ~TableOptionTypes.Checks;
                OnPropertyChanged(this, "Checks");
            }
        }

        [XmlIgnore]
        public bool Collations
        {
            get { return (Options & TableOptionTypes.Collations) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.Collations;
                else
                    Options &= ~TableOptionTypes.Collations;
                OnPropertyChanged(this, "Collations");
            }
        }

        [XmlIgnore]
        public bool Columns
        {
            get { return (Options & TableOptionTypes.Columns) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.Columns;
                else
                    Options &= ~TableOptionTypes.Columns;
                OnPropertyChanged(this, "Columns");
            }
        }

        [XmlIgnore]
        public bool CreationOptions
        {
            get { return (Options & TableOptionTypes.CreationOptions) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.CreationOptions;
                else
                    Options &= ~TableOptionTypes.CreationOptions;
                OnPropertyChanged(this, "CreationOptions");
            }
        }

        [XmlIgnore]
        public bool ExplicitIndexes
        {
            get { return (Options & TableOptionTypes.ExplicitIndexes) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.ExplicitIndexes;
                else
                    Options &= ~TableOptionTypes.ExplicitIndexes;
                OnPropertyChanged(this, "ExplicitIndexes");
            }
        }

        [XmlIgnore]
        public bool ExplicitRelationships
        {
            get { return (Options & TableOptionTypes.ExplicitRelationships) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.ExplicitRelationships;
                else
                    Options &= ~TableOptionTypes.ExplicitRelationships;
                OnPropertyChanged(this, "ExplicitRelationships");
            }
        }

        [XmlIgnore]
        public bool ExplicitStatistics
        {
            get { return (Options & TableOptionTypes.ExplicitStatistics) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.ExplicitStatistics;
                else
                    Options &= ~TableOptionTypes.ExplicitStatistics;
                OnPropertyChanged(this, "ExplicitStatistics");
            }
        }

        [XmlIgnore]
        public bool ExplicitTriggers
        {
            get { return (Options & TableOptionTypes.ExplicitTriggers) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.ExplicitTriggers;
                else
                    Options &= ~TableOptionTypes.ExplicitTriggers;
                OnPropertyChanged(this, "ExplicitTriggers");
            }
        }

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & TableOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.ExtendedProperties;
                else
                    Options &= ~TableOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        [XmlIgnore]
        public bool Identity
        {
            get { return (Options & TableOptionTypes.Identity) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.Identity;
                else
                    Options &= ~TableOptionTypes.Identity;
                OnPropertyChanged(this, "Identity");
            }
        }

        [XmlIgnore]
        public bool Indexes
        {
            get { return (Options & TableOptionTypes.Indexes) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.Indexes;
                else
                    Options &= ~TableOptionTypes.Indexes;
                OnPropertyChanged(this, "Indexes");
            }
        }

        [XmlAttribute("TableOptionTypes")]
        public TableOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool OptionsSection
        {
            get { return (Options & TableOptionTypes.OptionsSection) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.OptionsSection;
                else
                    Options &= ~TableOptionTypes.OptionsSection;
                OnPropertyChanged(this, "OptionsSection");
            }
        }

        [XmlIgnore]
        public bool Permissions
        {
            get { return (Options & TableOptionTypes.Permissions) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.Permissions;
                else
                    Options &= ~TableOptionTypes.Permissions;
                OnPropertyChanged(this, "Permissions");
            }
        }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & TableOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.Properties;
                else
                    Options &= ~TableOptionTypes.Properties;
                OnPropertyChanged(this, "Properties");
            }
        }

        [XmlIgnore]
        public bool Relationships
        {
            get { return (Options & TableOptionTypes.Relationships) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.Relationships;
                else
                    Options &= ~TableOptionTypes.Relationships;
                OnPropertyChanged(this, "Relationships");
            }
        }

        [XmlIgnore]
        public bool StatisticalDataAnalysis
        {
            get { return (Options & TableOptionTypes.StatisticalDataAnalysis) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.StatisticalDataAnalysis;
                else
                    Options &= ~TableOptionTypes.StatisticalDataAnalysis;
                OnPropertyChanged(this, "StatisticalDataAnalysis");
            }
        }

        [XmlIgnore]
        public bool Statistics
        {
            get { return (Options & TableOptionTypes.Statistics) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.Statistics;
                else
                    Options &= ~TableOptionTypes.Statistics;
                OnPropertyChanged(this, "Statistics");
            }
        }

        [XmlIgnore]
        public bool Triggers
        {
            get { return (Options & TableOptionTypes.Triggers) != 0; }
            set
            {
                if (value)
                    Options |= TableOptionTypes.Triggers;
                else
                    Options &= ~TableOptionTypes.Triggers;
                OnPropertyChanged(this, "Triggers");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Table")));
            xml.Append(DocCommon.FormatXmlOption("TableChecks", Convert.ToInt16(Checks, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableCollations", Convert.ToInt16(Collations, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableColumns", Convert.ToInt16(Columns, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableCreationOptions", Convert.ToInt16(CreationOptions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableExplicitIndexes", Convert.ToInt16(ExplicitIndexes, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableExplicitRelationships", Convert.ToInt16(ExplicitRelationships, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableExplicitStatistics", Convert.ToInt16(ExplicitStatistics, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableExplicitTriggers", Convert.ToInt16(ExplicitTriggers, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableIdentity", Convert.ToInt16(Identity, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableIndexes", Convert.ToInt16(Indexes, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableOptionsSection", Convert.ToInt16(OptionsSection, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TablePermissions", Convert.ToInt16(Permissions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableRelationships", Convert.ToInt16(Relationships, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableStatisticalDataAnalysis", Convert.ToInt16(StatisticalDataAnalysis, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableStatistics", Convert.ToInt16(Statistics, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("TableTriggers", Convert.ToInt16(Triggers, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append("</Options>");
        }

        /// <summary>
        /// <see cref="IBaseOperations.ImportFromXml"/>
        /// </summary>
        public void ImportFromXml(XmlNode node)
        {
            IEnumerator enumerator = node.SelectNodes("Option").GetEnumerator();
            while (enumerator.MoveNext())
            {
                XmlNode nd = (enumerator.Current as XmlNode);
                XmlAttribute id = nd.Attributes["id"];
                XmlAttribute val = nd.Attributes["val"];
                switch (id.Value)
                {
                    case "TableChecks":
                        Checks = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableCollations":
                        Collations = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableColumns":
                        Columns = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableCreationOptions":
                        CreationOptions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableExplicitIndexes":
                        ExplicitIndexes = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableExplicitRelationships":
                        ExplicitRelationships = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableExplicitStatistics":
                        ExplicitStatistics = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableExplicitTriggers":
                        ExplicitTriggers = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableIdentity":
                        Identity = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableIndexes":
                        Indexes = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableOptionsSection":
                        OptionsSection = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TablePermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableRelationships":
                        Relationships = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableStatisticalDataAnalysis":
                        StatisticalDataAnalysis = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableStatistics":
                        Statistics = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "TableTriggers":
                        Triggers = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

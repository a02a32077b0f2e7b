/*
 * Keeps ten Tableau documentation switches as bits of one TableauOptionTypes value and converts
 * them to and from XML. Every Boolean property is a view onto one bit of m_options, and Options
 * exposes all the bits at once for XmlSerializer through the TableauOptionTypes attribute.
 * ExportToXml writes an Options element with id Tableau and one Option child per flag.
 * ImportFromXml reads such children back by id and sets only the flags named there, leaving the
 * other bits as they were.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// Tableau options class
    /// </summary>
    [Serializable]
    [XmlRoot("TableauOptions")]
    public class TableauOptions : IBaseOperations
    {
        /// <summary>
        /// Hold the Tableau options
        /// </summary>
        TableauOptionTypes m_options;

        /// <summary>
        /// Represent the Data source
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool DataSources
        {
            // True when the DataSources bit is set, regardless of the other nine. A fresh instance
            // holds the enum's zero value, so every flag reads false until something sets it.
            get { return (m_options & TableauOptionTypes.DataSources) != 0; }
            set
            {
                // OR adds the bit and AND with the complement removes it, so toggling one flag
                // never disturbs another.
                if (value) m_options |= TableauOptionTypes.DataSources;
                else m_options &= ~TableauOptionTypes.DataSources;
            }
        }

        /// <summary>
        /// Represent the Tableau Option
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool DataSourceTableColumns
        {
            // DataSourceTableColumns is its own bit, separate from DataSourceTables. Clearing
            // DataSourceTables leaves the columns flag as it was, and the reverse also holds; the
            // two only move together if a caller sets both.
            get { return (m_options & TableauOptionTypes.DataSourceTableColumns) != 0; }
            set
            {
                if (value) m_options |= TableauOptionTypes.DataSourceTableColumns;
                else m_options &= ~TableauOptionTypes.DataSourceTableColumns;
            }
        }

        /// <summary>
        /// Represent the Tableau option
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool DataSourceTables
        {
            // Example: with DataSourceTables and Views set, assigning false here leaves only Views
            // set.
            get { return (m_options & TableauOptionTypes.DataSourceTables) != 0; }
            set
            {
                if (value) m_options |= TableauOptionTypes.DataSourceTables;
                else m_options &= ~TableauOptionTypes.DataSourceTables;
            }
        }

        /// <summary>
        /// Represenmt the Groups
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool Groups
        {
            get { return (m_options & TableauOptionTypes.Groups) != 0; }
            set
            {
                if (value) m_options |= TableauOptionTypes.Groups;
                else m_options &= ~TableauOptionTypes.Groups;
            }
        }

        /// <summary>
        /// Gets or sets the Tableau options
        /// TableauOptionTypes
        /// </summary>
        [XmlAttribute("TableauOptionTypes")]
        public TableauOptionTypes Options
        {
            // Assigning replaces all ten flags in one step. XmlSerializer uses this setter to
            // restore the value saved in the TableauOptionTypes attribute.
            get { return m_options; }
            set { m_options = value; }
        }

        /// <summary>
        /// Represents the project
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool Projects
        {
            get { return (m_options & TableauOptionTypes.Projects) != 0; }
            set
            {
                if (value) m_options |= TableauOptionTypes.Projects;
                else m_options &= ~TableauOptionTypes.Projects;
            }
        }

        /// <summary>
        /// Represents the Schedules
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool Schedules
        {
            get { return (m_options & TableauOptionTypes.Schedules) != 0; }
            set
            {
                if (value) m_options |= TableauOptionTypes.Schedules;
                else m_options &= ~TableauOptionTypes.Schedules;
            }
        }

        /// <summary>
        /// Represents the subscriptions
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool Subscriptions
        {
            get { return (m_options & TableauOptionTypes.Subscriptions) != 0; }
            set
            {
                if (value) m_options |= TableauOptionTypes.Subscriptions;
                else m_options &= ~TableauOptionTypes.Subscriptions;
            }
        }

        /// <summary>
        /// Represents users
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool Users
        {
            get { return (m_options & TableauOptionTypes.Users) != 0; }
            set
            {
                if (value) m_options |= TableauOptionTypes.Users;
                else m_options &= ~TableauOptionTypes.Users;
            }
        }

        /// <summary>
        /// Represents the Views
        /// Boolean
        /// </summary>
        public bool Views
        {
            // Views and Workbooks lack [XmlIgnore], so XmlSerializer writes them as public
            // properties as well as through Options. Both paths share the same bits of m_options.
            get { return (m_options & TableauOptionTypes.Views) != 0; }
            set
            {
                if (value) m_options |= TableauOptionTypes.Views;
                else m_options &= ~TableauOptionTypes.Views;
            }
        }

        /// <summary>
        /// Represent the workbooks
        /// Boolean
        /// </summary>
        public bool Workbooks
        {
            get { return (m_options & TableauOptionTypes.Workbooks) != 0; }
            set
            {
                if (value) m_options |= TableauOptionTypes.Workbooks;
                else m_options &= ~TableauOptionTypes.Workbooks;
            }
        }

        /// <summary>
        /// Used for new ads SQL Documenter configuration file
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            // Both are empty, so the separators and indentation appended below add no characters
            // to the output.
            string lineEnd = string.Empty;
            string tabs = string.Empty;

            xml.Append(tabs);
            // The id literal Tableau equals XmlNodes.PROFILE_SECTION_TABLEAU_OPTIONS. Keep the two
            // in step so readers that look the section up by that constant find it.
            xml.Append(string.Format(CultureInfo.CurrentCulture, "<Options id=\"{0}\">", StrUtils.XmlEncode("Tableau")));
            xml.Append(lineEnd);

            // Each flag becomes 1 or 0 through Convert.ToInt16 and is written with invariant
            // digits. Example: Projects set gives "1", unset gives "0", which Int16.Parse in
            // ImportFromXml reads back.
            xml.Append(DocCommon.FormatXmlOption("Projects", Convert.ToInt16(Projects, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("DataSources", Convert.ToInt16(DataSources, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("DataSourceTables", Convert.ToInt16(DataSourceTables, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("DataSourceTableColumns", Convert.ToInt16(DataSourceTableColumns, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("Workbooks", Convert.ToInt16(Workbooks, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("Views", Convert.ToInt16(Views, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("Users", Convert.ToInt16(Users, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("Groups", Convert.ToInt16(Groups, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("Schedules", Convert.ToInt16(Schedules, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            // Subscriptions is the tenth and last Option written. The ids here are the same ten
            // strings as the import case labels, so every exported flag can be read back.
            xml.Append(DocCommon.FormatXmlOption("Subscriptions", Convert.ToInt16(Subscriptions, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));

            xml.Append(tabs);
            // Only the closing tag follows, so the block ends directly after the last Option
            // without a separator.
            xml.Append("</Options>");
        }

        /// <summary>
        /// Used for old SQL Documenter profiles
        /// </summary>
        public void ImportFromXml(XmlNode node)
        {
            // Selects only immediate Option children of node. An element with none leaves every
            // flag unchanged.
            XmlNodeList items = node.SelectNodes("Option");
            foreach (XmlNode item in items)
            {
                // A missing id or val attribute gives null here. Reading its Value then throws
                // NullReferenceException, and earlier Options in the loop have already been
                // applied.
                XmlAttribute attrId = item.Attributes["id"];
                XmlAttribute attrVal = item.Attributes["val"];

                // The match is ordinal and case-sensitive, so "projects" matches no label. Unknown
                // ids fall through with no effect.
                switch (attrId.Value)
                {
                    case "Projects":
                        // Any nonzero 16-bit number counts as true. For example, "2" sets Projects
                        // and "0" clears it, while "yes" throws FormatException and "40000" throws
                        // OverflowException.
                        Projects = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "DataSources":
                        DataSources = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "DataSourceTables":
                        DataSourceTables = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "DataSourceTableColumns":
                        DataSourceTableColumns = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Workbooks":
                        Workbooks = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Views":
                        Views = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Users":
                        Users = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Groups":
                        Groups = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Schedules":
                        Schedules = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Subscriptions":
                        // When an id repeats, the last Option processed decides the bit, because
                        // each assignment overwrites it.
                        Subscriptions = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

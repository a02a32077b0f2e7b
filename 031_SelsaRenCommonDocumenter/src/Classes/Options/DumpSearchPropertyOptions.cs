using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// SearchPropertyList dump options: one bit of SearchPropertyOptionTypes per report section; exported to and imported from the
    /// project file's "SearchPropertyList" options section.
    /// </summary>
    [Serializable, XmlRoot("SearchPropertyOptions")]
    public class DumpSearchPropertyOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("SearchPropertyOptionTypes")]
        public SearchPropertyOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & SearchPropertyOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= SearchPropertyOptionTypes.ExtendedProperties;
                else
                    Options &= ~SearchPropertyOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, nameof(ExtendedProperties));
            }
        }

        [XmlIgnore]
        public bool Permissions
        {
            get { return (Options & SearchPropertyOptionTypes.Permissions) != 0; }
            set
            {
                if (value)
                    Options |= SearchPropertyOptionTypes.Permissions;
                else
                    Options &= ~SearchPropertyOptionTypes.Permissions;
                OnPropertyChanged(this, nameof(Permissions));
            }
        }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & SearchPropertyOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= SearchPropertyOptionTypes.Properties;
                else
                    Options &= ~SearchPropertyOptionTypes.Properties;
                OnPropertyChanged(this, nameof(Properties));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("SearchPropertyList")));
            xml.Append(DocCommon.FormatXmlOption("SearchPropertyListExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SearchPropertyListPermissions", Convert.ToInt16(Permissions, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SearchPropertyListProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append("</Options>");
        }

        public void ImportFromXml(XmlNode node)
        {
            foreach (XmlNode nd in node.SelectNodes("Option"))
            {
                XmlAttribute id = nd.Attributes["id"];
                XmlAttribute val = nd.Attributes["val"];
                switch (id.Value)
                {
                    case "SearchPropertyListExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "SearchPropertyListPermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "SearchPropertyListProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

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
    /// Route dump options: one bit of RouteOptionTypes per report section; exported to and imported from the
    /// project file's "Route" options section.
    /// </summary>
    [Serializable, XmlRoot("RouteOptions")]
    public class DumpRouteOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("RouteOptionTypes")]
        public RouteOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & RouteOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= RouteOptionTypes.ExtendedProperties;
                else
                    Options &= ~RouteOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, nameof(ExtendedProperties));
            }
        }

        [XmlIgnore]
        public bool Permissions
        {
            get { return (Options & RouteOptionTypes.Permissions) != 0; }
            set
            {
                if (value)
                    Options |= RouteOptionTypes.Permissions;
                else
                    Options &= ~RouteOptionTypes.Permissions;
                OnPropertyChanged(this, nameof(Permissions));
            }
        }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & RouteOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= RouteOptionTypes.Properties;
                else
                    Options &= ~RouteOptionTypes.Properties;
                OnPropertyChanged(this, nameof(Properties));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Route")));
            xml.Append(DocCommon.FormatXmlOption("RouteExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("RoutePermissions", Convert.ToInt16(Permissions, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("RouteProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "RouteExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "RoutePermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "RouteProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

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
    /// Route dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("RouteOptions")]
    public class DumpRouteOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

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
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        [XmlAttribute("RouteOptionTypes")]
        public RouteOptionTypes Options { get; set; }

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
                OnPropertyChanged(this, "Permissions");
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
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Route")));
            xml.Append(DocCommon.FormatXmlOption("RouteExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("RoutePermissions", Convert.ToInt16(Permissions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("RouteProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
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
                    case "RouteExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "RoutePermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "RouteProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

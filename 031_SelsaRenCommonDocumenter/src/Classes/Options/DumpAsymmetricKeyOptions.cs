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
    /// AsymmetricKey dump options: one bit of AsymmetricKeyOptionTypes per report section; exported to and imported from the
    /// project file's "AsymmetricKey" options section.
    /// </summary>
    [Serializable, XmlRoot("AsymmetricKeyOptions")]
    public class DumpAsymmetricKeyOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("AsymmetricKeyOptionTypes")]
        public AsymmetricKeyOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & AsymmetricKeyOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= AsymmetricKeyOptionTypes.ExtendedProperties;
                else
                    Options &= ~AsymmetricKeyOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, nameof(ExtendedProperties));
            }
        }

        [XmlIgnore]
        public bool Permissions
        {
            get { return (Options & AsymmetricKeyOptionTypes.Permissions) != 0; }
            set
            {
                if (value)
                    Options |= AsymmetricKeyOptionTypes.Permissions;
                else
                    Options &= ~AsymmetricKeyOptionTypes.Permissions;
                OnPropertyChanged(this, nameof(Permissions));
            }
        }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & AsymmetricKeyOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= AsymmetricKeyOptionTypes.Properties;
                else
                    Options &= ~AsymmetricKeyOptionTypes.Properties;
                OnPropertyChanged(this, nameof(Properties));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("AsymmetricKey")));
            xml.Append(DocCommon.FormatXmlOption("AsymmetricKeyExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("AsymmetricKeyPermissions", Convert.ToInt16(Permissions, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("AsymmetricKeyProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "AsymmetricKeyExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "AsymmetricKeyPermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "AsymmetricKeyProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

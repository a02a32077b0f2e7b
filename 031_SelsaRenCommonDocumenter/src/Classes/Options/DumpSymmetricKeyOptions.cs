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
    /// SymmetricKey dump options: one bit of SymmetricKeyOptionTypes per report section; exported to and imported from the
    /// project file's "SymmetricKey" options section.
    /// </summary>
    [Serializable, XmlRoot("SymmetricKeyOptions")]
    public class DumpSymmetricKeyOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("SymmetricKeyOptionTypes")]
        public SymmetricKeyOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & SymmetricKeyOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= SymmetricKeyOptionTypes.ExtendedProperties;
                else
                    Options &= ~SymmetricKeyOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, nameof(ExtendedProperties));
            }
        }

        [XmlIgnore]
        public bool Permissions
        {
            get { return (Options & SymmetricKeyOptionTypes.Permissions) != 0; }
            set
            {
                if (value)
                    Options |= SymmetricKeyOptionTypes.Permissions;
                else
                    Options &= ~SymmetricKeyOptionTypes.Permissions;
                OnPropertyChanged(this, nameof(Permissions));
            }
        }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & SymmetricKeyOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= SymmetricKeyOptionTypes.Properties;
                else
                    Options &= ~SymmetricKeyOptionTypes.Properties;
                OnPropertyChanged(this, nameof(Properties));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("SymmetricKey")));
            xml.Append(DocCommon.FormatXmlOption("SymmetricKeyExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SymmetricKeyPermissions", Convert.ToInt16(Permissions, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SymmetricKeyProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "SymmetricKeyExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "SymmetricKeyPermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "SymmetricKeyProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

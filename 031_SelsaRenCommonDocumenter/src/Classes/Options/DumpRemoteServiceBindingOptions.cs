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
    /// RemoteServiceBinding dump options: one bit of RemoteServiceBindingOptionTypes per report section; exported to and imported from the
    /// project file's "RemoteServiceBinding" options section.
    /// </summary>
    [Serializable, XmlRoot("RemoteServiceBindingOptions")]
    public class DumpRemoteServiceBindingOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("RemoteServiceBindingOptionTypes")]
        public RemoteServiceBindingOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & RemoteServiceBindingOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= RemoteServiceBindingOptionTypes.ExtendedProperties;
                else
                    Options &= ~RemoteServiceBindingOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, nameof(ExtendedProperties));
            }
        }

        [XmlIgnore]
        public bool Permissions
        {
            get { return (Options & RemoteServiceBindingOptionTypes.Permissions) != 0; }
            set
            {
                if (value)
                    Options |= RemoteServiceBindingOptionTypes.Permissions;
                else
                    Options &= ~RemoteServiceBindingOptionTypes.Permissions;
                OnPropertyChanged(this, nameof(Permissions));
            }
        }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & RemoteServiceBindingOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= RemoteServiceBindingOptionTypes.Properties;
                else
                    Options &= ~RemoteServiceBindingOptionTypes.Properties;
                OnPropertyChanged(this, nameof(Properties));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("RemoteServiceBinding")));
            xml.Append(DocCommon.FormatXmlOption("RemoteServiceBindingExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("RemoteServiceBindingPermissions", Convert.ToInt16(Permissions, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("RemoteServiceBindingProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "RemoteServiceBindingExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "RemoteServiceBindingPermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "RemoteServiceBindingProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

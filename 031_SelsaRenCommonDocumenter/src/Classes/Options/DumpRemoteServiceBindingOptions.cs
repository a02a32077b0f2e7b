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
    /// Remote service binding dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("RemoteServiceBindingOptions")]
    public class DumpRemoteServiceBindingOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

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
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        [XmlAttribute("RemoteServiceBindingOptionTypes")]
        public RemoteServiceBindingOptionTypes Options { get; set; }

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
                OnPropertyChanged(this, "Permissions");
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
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("RemoteServiceBinding")));
            xml.Append(DocCommon.FormatXmlOption("RemoteServiceBindingExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("RemoteServiceBindingPermissions", Convert.ToInt16(Permissions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("RemoteServiceBindingProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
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
                    case "RemoteServiceBindingExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "RemoteServiceBindingPermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "RemoteServiceBindingProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

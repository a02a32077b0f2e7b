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
    /// Search property list dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("SearchPropertyOptions")]
    public class DumpSearchPropertyOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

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
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        [XmlAttribute("SearchPropertyOptionTypes")]
        public SearchPropertyOptionTypes Options { get; set; }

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
                OnPropertyChanged(this, "Permissions");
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
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("SearchPropertyList")));
            xml.Append(DocCommon.FormatXmlOption("SearchPropertyListExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SearchPropertyListPermissions", Convert.ToInt16(Permissions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SearchPropertyListProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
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
                    case "SearchPropertyListExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SearchPropertyListPermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SearchPropertyListProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

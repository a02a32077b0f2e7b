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
    /// Default dump options: one bit of DefaultOptionTypes per report section; exported to and imported from the
    /// project file's "Default" options section.
    /// </summary>
    [Serializable, XmlRoot("DefaultOptions")]
    public class DumpDefaultOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("DefaultOptionTypes")]
        public DefaultOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool Columns
        {
            get { return (Options & DefaultOptionTypes.Columns) != 0; }
            set
            {
                if (value)
                    Options |= DefaultOptionTypes.Columns;
                else
                    Options &= ~DefaultOptionTypes.Columns;
                OnPropertyChanged(this, nameof(Columns));
            }
        }

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & DefaultOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= DefaultOptionTypes.ExtendedProperties;
                else
                    Options &= ~DefaultOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, nameof(ExtendedProperties));
            }
        }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & DefaultOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= DefaultOptionTypes.Properties;
                else
                    Options &= ~DefaultOptionTypes.Properties;
                OnPropertyChanged(this, nameof(Properties));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Default")));
            xml.Append(DocCommon.FormatXmlOption("DefaultColumns", Convert.ToInt16(Columns, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DefaultExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DefaultProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "DefaultColumns":
                        Columns = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "DefaultExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "DefaultProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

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
    /// Default dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("DefaultOptions")]
    public class DumpDefaultOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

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
                OnPropertyChanged(this, "Columns");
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
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        [XmlAttribute("DefaultOptionTypes")]
        public DefaultOptionTypes Options { get; set; }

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
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Default")));
            xml.Append(DocCommon.FormatXmlOption("DefaultColumns", Convert.ToInt16(Columns, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DefaultExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DefaultProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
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
                    case "DefaultColumns":
                        Columns = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "DefaultExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "DefaultProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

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
    /// Data type dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("DataTypeOptions")]
    public class DumpDataTypeOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlIgnore]
        public bool Columns
        {
            get { return (Options & DataTypeOptionTypes.Columns) != 0; }
            set
            {
                if (value)
                    Options |= DataTypeOptionTypes.Columns;
                else
                    Options &= ~DataTypeOptionTypes.Columns;
                OnPropertyChanged(this, "Columns");
            }
        }

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & DataTypeOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= DataTypeOptionTypes.ExtendedProperties;
                else
                    Options &= ~DataTypeOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        [XmlAttribute("DataTypeOptionTypes")]
        public DataTypeOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & DataTypeOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= DataTypeOptionTypes.Properties;
                else
                    Options &= ~DataTypeOptionTypes.Properties;
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Datatype")));
            xml.Append(DocCommon.FormatXmlOption("DatatypeColumns", Convert.ToInt16(Columns, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DatatypeExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DatatypeProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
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
                    case "DatatypeColumns":
                        Columns = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "DatatypeExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "DatatypeProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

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
    /// Datatype dump options: one bit of DataTypeOptionTypes per report section; exported to and imported from the
    /// project file's "Datatype" options section.
    /// </summary>
    [Serializable, XmlRoot("DataTypeOptions")]
    public class DumpDataTypeOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("DataTypeOptionTypes")]
        public DataTypeOptionTypes Options { get; set; }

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
                OnPropertyChanged(this, nameof(Columns));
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
                OnPropertyChanged(this, nameof(ExtendedProperties));
            }
        }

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
                OnPropertyChanged(this, nameof(Properties));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Datatype")));
            xml.Append(DocCommon.FormatXmlOption("DatatypeColumns", Convert.ToInt16(Columns, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DatatypeExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DatatypeProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "DatatypeColumns":
                        Columns = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "DatatypeExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "DatatypeProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

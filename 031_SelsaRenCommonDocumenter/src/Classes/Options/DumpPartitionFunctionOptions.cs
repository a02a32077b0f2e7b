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
    /// PartitionFunction dump options: one bit of PartitionFunctionOptionTypes per report section; exported to and imported from the
    /// project file's "PartitionFunction" options section.
    /// </summary>
    [Serializable, XmlRoot("PartitionFunctionOptions")]
    public class DumpPartitionFunctionOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("PartitionFunctionOptionTypes")]
        public PartitionFunctionOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & PartitionFunctionOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= PartitionFunctionOptionTypes.ExtendedProperties;
                else
                    Options &= ~PartitionFunctionOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, nameof(ExtendedProperties));
            }
        }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & PartitionFunctionOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= PartitionFunctionOptionTypes.Properties;
                else
                    Options &= ~PartitionFunctionOptionTypes.Properties;
                OnPropertyChanged(this, nameof(Properties));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("PartitionFunction")));
            xml.Append(DocCommon.FormatXmlOption("PartitionFunctionExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("PartitionFunctionProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "PartitionFunctionExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "PartitionFunctionProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

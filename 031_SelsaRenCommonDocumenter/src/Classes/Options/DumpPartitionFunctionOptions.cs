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
    /// Partition function dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("PartitionFunctionOptions")]
    public class DumpPartitionFunctionOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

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
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        [XmlAttribute("PartitionFunctionOptionTypes")]
        public PartitionFunctionOptionTypes Options { get; set; }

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
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("PartitionFunction")));
            xml.Append(DocCommon.FormatXmlOption("PartitionFunctionExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("PartitionFunctionProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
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
                    case "PartitionFunctionExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "PartitionFunctionProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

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
    /// Sequence dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("SequenceOptions")]
    public class DumpSequenceOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & SequenceOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= SequenceOptionTypes.ExtendedProperties;
                else
                    Options &= ~SequenceOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        [XmlAttribute("SequenceOptionTypes")]
        public SequenceOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool Permissions
        {
            get { return (Options & SequenceOptionTypes.Permissions) != 0; }
            set
            {
                if (value)
                    Options |= SequenceOptionTypes.Permissions;
                else
                    Options &= ~SequenceOptionTypes.Permissions;
                OnPropertyChanged(this, "Permissions");
            }
        }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & SequenceOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= SequenceOptionTypes.Properties;
                else
                    Options &= ~SequenceOptionTypes.Properties;
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Sequence")));
            xml.Append(DocCommon.FormatXmlOption("SequenceExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SequencePermissions", Convert.ToInt16(Permissions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SequenceProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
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
                    case "SequenceExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SequencePermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SequenceProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

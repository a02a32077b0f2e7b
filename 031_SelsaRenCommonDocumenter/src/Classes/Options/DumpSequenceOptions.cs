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
    /// Sequence dump options: one bit of SequenceOptionTypes per report section; exported to and imported from the
    /// project file's "Sequence" options section.
    /// </summary>
    [Serializable, XmlRoot("SequenceOptions")]
    public class DumpSequenceOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("SequenceOptionTypes")]
        public SequenceOptionTypes Options { get; set; }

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
                OnPropertyChanged(this, nameof(ExtendedProperties));
            }
        }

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
                OnPropertyChanged(this, nameof(Permissions));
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
                OnPropertyChanged(this, nameof(Properties));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Sequence")));
            xml.Append(DocCommon.FormatXmlOption("SequenceExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SequencePermissions", Convert.ToInt16(Permissions, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SequenceProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "SequenceExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "SequencePermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "SequenceProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

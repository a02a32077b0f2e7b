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
    /// EventNotification dump options: one bit of EventNotificationOptionTypes per report section; exported to and imported from the
    /// project file's "EventNotification" options section.
    /// </summary>
    [Serializable, XmlRoot("EventNotificationOptions")]
    public class DumpEventNotificationOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("EventNotificationOptionTypes")]
        public EventNotificationOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & EventNotificationOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= EventNotificationOptionTypes.ExtendedProperties;
                else
                    Options &= ~EventNotificationOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, nameof(ExtendedProperties));
            }
        }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & EventNotificationOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= EventNotificationOptionTypes.Properties;
                else
                    Options &= ~EventNotificationOptionTypes.Properties;
                OnPropertyChanged(this, nameof(Properties));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("EventNotification")));
            xml.Append(DocCommon.FormatXmlOption("EventNotificationExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("EventNotificationProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "EventNotificationExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "EventNotificationProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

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
    /// Event notification dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("EventNotificationOptions")]
    public class DumpEventNotificationOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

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
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        [XmlAttribute("EventNotificationOptionTypes")]
        public EventNotificationOptionTypes Options { get; set; }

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
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("EventNotification")));
            xml.Append(DocCommon.FormatXmlOption("EventNotificationExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("EventNotificationProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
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
                    case "EventNotificationExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "EventNotificationProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

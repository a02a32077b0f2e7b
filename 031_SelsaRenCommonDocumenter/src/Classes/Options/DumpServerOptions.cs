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
    /// Server dump options (server properties and objects).
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("ServerOptions")]
    public class DumpServerOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("ServerOptionsInfos")]
        public ServerOptionsInfos Options { get; set; }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & ServerOptionsInfos.Properties) != 0; }
            set
            {
                if (value)
                    Options |= ServerOptionsInfos.Properties;
                else
                    Options &= ~ServerOptionsInfos.Properties;
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Server")));
            xml.Append(DocCommon.FormatXmlOption("ServerProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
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
                    case "ServerProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

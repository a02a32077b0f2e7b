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
    /// Assembly dump options: one bit of AssemblyOptionTypes per report section; exported to and imported from the
    /// project file's "Assembly" options section.
    /// </summary>
    [Serializable, XmlRoot("AssemblyOptions")]
    public class DumpAssemblyOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("AssemblyOptionTypes")]
        public AssemblyOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & AssemblyOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= AssemblyOptionTypes.ExtendedProperties;
                else
                    Options &= ~AssemblyOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, nameof(ExtendedProperties));
            }
        }

        [XmlIgnore]
        public bool Permissions
        {
            get { return (Options & AssemblyOptionTypes.Permissions) != 0; }
            set
            {
                if (value)
                    Options |= AssemblyOptionTypes.Permissions;
                else
                    Options &= ~AssemblyOptionTypes.Permissions;
                OnPropertyChanged(this, nameof(Permissions));
            }
        }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & AssemblyOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= AssemblyOptionTypes.Properties;
                else
                    Options &= ~AssemblyOptionTypes.Properties;
                OnPropertyChanged(this, nameof(Properties));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Assembly")));
            xml.Append(DocCommon.FormatXmlOption("AssemblyExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("AssemblyPermissions", Convert.ToInt16(Permissions, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("AssemblyProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "AssemblyExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "AssemblyPermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "AssemblyProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

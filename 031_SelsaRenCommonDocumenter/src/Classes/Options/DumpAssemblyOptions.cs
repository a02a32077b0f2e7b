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
    /// Assembly dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("AssemblyOptions")]
    public class DumpAssemblyOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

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
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        [XmlAttribute("AssemblyOptionTypes")]
        public AssemblyOptionTypes Options { get; set; }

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
                OnPropertyChanged(this, "Permissions");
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
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Assembly")));
            xml.Append(DocCommon.FormatXmlOption("AssemblyExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("AssemblyPermissions", Convert.ToInt16(Permissions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("AssemblyProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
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
                    case "AssemblyExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "AssemblyPermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "AssemblyProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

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
    /// Procedure dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("ProcedureOptions")]
    public class DumpProcedureOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & ProcedureOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= ProcedureOptionTypes.ExtendedProperties;
                else
                    Options &= ~ProcedureOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        [XmlAttribute("ProcedureOptionTypes")]
        public ProcedureOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool OptionsSection
        {
            get { return (Options & ProcedureOptionTypes.OptionsSection) != 0; }
            set
            {
                if (value)
                    Options |= ProcedureOptionTypes.OptionsSection;
                else
                    Options &= ~ProcedureOptionTypes.OptionsSection;
                OnPropertyChanged(this, "OptionsSection");
            }
        }

        [XmlIgnore]
        public bool Parameters
        {
            get { return (Options & ProcedureOptionTypes.Parameters) != 0; }
            set
            {
                if (value)
                    Options |= ProcedureOptionTypes.Parameters;
                else
                    Options &= ~ProcedureOptionTypes.Parameters;
                OnPropertyChanged(this, "Parameters");
            }
        }

        [XmlIgnore]
        public bool Permissions
        {
            get { return (Options & ProcedureOptionTypes.Permissions) != 0; }
            set
            {
                if (value)
                    Options |= ProcedureOptionTypes.Permissions;
                else
                    Options &= ~ProcedureOptionTypes.Permissions;
                OnPropertyChanged(this, "Permissions");
            }
        }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & ProcedureOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= ProcedureOptionTypes.Properties;
                else
                    Options &= ~ProcedureOptionTypes.Properties;
                OnPropertyChanged(this, "Properties");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Procedure")));
            xml.Append(DocCommon.FormatXmlOption("ProcedureExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ProcedureOptionsSection", Convert.ToInt16(OptionsSection, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ProcedureParameters", Convert.ToInt16(Parameters, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ProcedurePermissions", Convert.ToInt16(Permissions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ProcedureProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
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
                    case "ProcedureExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ProcedureOptionsSection":
                        OptionsSection = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ProcedureParameters":
                        Parameters = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ProcedurePermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ProcedureProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

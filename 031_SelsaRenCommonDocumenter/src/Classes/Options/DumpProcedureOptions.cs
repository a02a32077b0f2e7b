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
    /// Procedure dump options: one bit of ProcedureOptionTypes per report section; exported to and imported from the
    /// project file's "Procedure" options section.
    /// </summary>
    [Serializable, XmlRoot("ProcedureOptions")]
    public class DumpProcedureOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("ProcedureOptionTypes")]
        public ProcedureOptionTypes Options { get; set; }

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
                OnPropertyChanged(this, nameof(ExtendedProperties));
            }
        }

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
                OnPropertyChanged(this, nameof(OptionsSection));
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
                OnPropertyChanged(this, nameof(Parameters));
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
                OnPropertyChanged(this, nameof(Permissions));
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
                OnPropertyChanged(this, nameof(Properties));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Procedure")));
            xml.Append(DocCommon.FormatXmlOption("ProcedureExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ProcedureOptions", Convert.ToInt16(OptionsSection, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ProcedureParameters", Convert.ToInt16(Parameters, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ProcedurePermissions", Convert.ToInt16(Permissions, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ProcedureProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "ProcedureExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ProcedureOptions":
                        OptionsSection = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ProcedureParameters":
                        Parameters = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ProcedurePermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ProcedureProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

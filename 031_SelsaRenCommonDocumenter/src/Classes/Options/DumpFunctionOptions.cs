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
    /// Function dump options: one bit of FunctionOptionTypes per report section; exported to and imported from the
    /// project file's "Function" options section.
    /// </summary>
    [Serializable, XmlRoot("FunctionOptions")]
    public class DumpFunctionOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("FunctionOptionTypes")]
        public FunctionOptionTypes Options { get; set; }

        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & FunctionOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= FunctionOptionTypes.ExtendedProperties;
                else
                    Options &= ~FunctionOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, nameof(ExtendedProperties));
            }
        }

        [XmlIgnore]
        public bool OptionsSection
        {
            get { return (Options & FunctionOptionTypes.OptionsSection) != 0; }
            set
            {
                if (value)
                    Options |= FunctionOptionTypes.OptionsSection;
                else
                    Options &= ~FunctionOptionTypes.OptionsSection;
                OnPropertyChanged(this, nameof(OptionsSection));
            }
        }

        [XmlIgnore]
        public bool Parameters
        {
            get { return (Options & FunctionOptionTypes.Parameters) != 0; }
            set
            {
                if (value)
                    Options |= FunctionOptionTypes.Parameters;
                else
                    Options &= ~FunctionOptionTypes.Parameters;
                OnPropertyChanged(this, nameof(Parameters));
            }
        }

        [XmlIgnore]
        public bool Permissions
        {
            get { return (Options & FunctionOptionTypes.Permissions) != 0; }
            set
            {
                if (value)
                    Options |= FunctionOptionTypes.Permissions;
                else
                    Options &= ~FunctionOptionTypes.Permissions;
                OnPropertyChanged(this, nameof(Permissions));
            }
        }

        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & FunctionOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= FunctionOptionTypes.Properties;
                else
                    Options &= ~FunctionOptionTypes.Properties;
                OnPropertyChanged(this, nameof(Properties));
            }
        }

        [XmlIgnore]
        public bool Recordset
        {
            get { return (Options & FunctionOptionTypes.Recordset) != 0; }
            set
            {
                if (value)
                    Options |= FunctionOptionTypes.Recordset;
                else
                    Options &= ~FunctionOptionTypes.Recordset;
                OnPropertyChanged(this, nameof(Recordset));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Function")));
            xml.Append(DocCommon.FormatXmlOption("FunctionExtendedProperties", Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("FunctionOptions", Convert.ToInt16(OptionsSection, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("FunctionParameters", Convert.ToInt16(Parameters, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("FunctionPermissions", Convert.ToInt16(Permissions, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("FunctionProperties", Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("FunctionRecordset", Convert.ToInt16(Recordset, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "FunctionExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "FunctionOptions":
                        OptionsSection = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "FunctionParameters":
                        Parameters = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "FunctionPermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "FunctionProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "FunctionRecordset":
                        Recordset = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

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
    /// Function dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("FunctionOptions")]
    public class DumpFunctionOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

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
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        [XmlAttribute("FunctionOptionTypes")]
        public FunctionOptionTypes Options { get; set; }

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
                OnPropertyChanged(this, "OptionsSection");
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
                OnPropertyChanged(this, "Parameters");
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
                OnPropertyChanged(this, "Permissions");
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
                OnPropertyChanged(this, "Properties");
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
                OnPropertyChanged(this, "Recordset");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("Function")));
            xml.Append(DocCommon.FormatXmlOption("FunctionExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("FunctionOptionsSection", Convert.ToInt16(OptionsSection, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("FunctionParameters", Convert.ToInt16(Parameters, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("FunctionPermissions", Convert.ToInt16(Permissions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("FunctionProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("FunctionRecordset", Convert.ToInt16(Recordset, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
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
                    case "FunctionExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "FunctionOptionsSection":
                        OptionsSection = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "FunctionParameters":
                        Parameters = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "FunctionPermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "FunctionProperties":
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "FunctionRecordset":
                        Recordset = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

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
    /// OptionalItems dump options: one bit of OptionalItemsOptions per report section; exported to and imported from the
    /// project file's "OptionalItems" options section.
    /// </summary>
    [Serializable, XmlRoot("OptionalItems")]
    public class DumpOptionalItems : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("OptionalItemsOptions")]
        public OptionalItemsOptions Options { get; set; }

        [XmlIgnore]
        public bool ExtProperties
        {
            get { return (Options & OptionalItemsOptions.ExtProperties) != 0; }
            set
            {
                if (value)
                    Options |= OptionalItemsOptions.ExtProperties;
                else
                    Options &= ~OptionalItemsOptions.ExtProperties;
                OnPropertyChanged(this, nameof(ExtProperties));
            }
        }

        [XmlIgnore]
        public bool ResultSet
        {
            get { return (Options & OptionalItemsOptions.ResultSet) != 0; }
            set
            {
                if (value)
                    Options |= OptionalItemsOptions.ResultSet;
                else
                    Options &= ~OptionalItemsOptions.ResultSet;
                OnPropertyChanged(this, nameof(ResultSet));
            }
        }

        [XmlIgnore]
        public bool Glossary
        {
            get { return (Options & OptionalItemsOptions.Glossary) != 0; }
            set
            {
                if (value)
                    Options |= OptionalItemsOptions.Glossary;
                else
                    Options &= ~OptionalItemsOptions.Glossary;
                OnPropertyChanged(this, nameof(Glossary));
            }
        }

        [XmlIgnore]
        public bool ShowDefaultOwner
        {
            get { return (Options & OptionalItemsOptions.ShowDefaultOwner) != 0; }
            set
            {
                if (value)
                    Options |= OptionalItemsOptions.ShowDefaultOwner;
                else
                    Options &= ~OptionalItemsOptions.ShowDefaultOwner;
                OnPropertyChanged(this, nameof(ShowDefaultOwner));
            }
        }

        [XmlIgnore]
        public bool Ddl
        {
            get { return (Options & OptionalItemsOptions.Ddl) != 0; }
            set
            {
                if (value)
                    Options |= OptionalItemsOptions.Ddl;
                else
                    Options &= ~OptionalItemsOptions.Ddl;
                OnPropertyChanged(this, nameof(Ddl));
            }
        }

        [XmlIgnore]
        public bool DataModels
        {
            get { return (Options & OptionalItemsOptions.DataModels) != 0; }
            set
            {
                if (value)
                    Options |= OptionalItemsOptions.DataModels;
                else
                    Options &= ~OptionalItemsOptions.DataModels;
                OnPropertyChanged(this, nameof(DataModels));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("OptionalItems")));
            xml.Append(DocCommon.FormatXmlOption("OptionalItemsExtProperties", Convert.ToInt16(ExtProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("OptionalItemsResultSet", Convert.ToInt16(ResultSet, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("OptionalItemsGlossary", Convert.ToInt16(Glossary, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("OptionalItemsShowDefaultOwner", Convert.ToInt16(ShowDefaultOwner, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("OptionalItemsDdl", Convert.ToInt16(Ddl, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("OptionalItemsDataModels", Convert.ToInt16(DataModels, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "OptionalItemsExtProperties":
                        ExtProperties = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "OptionalItemsResultSet":
                        ResultSet = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "OptionalItemsGlossary":
                        Glossary = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "OptionalItemsShowDefaultOwner":
                        ShowDefaultOwner = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "OptionalItemsDdl":
                        Ddl = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "OptionalItemsDataModels":
                        DataModels = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

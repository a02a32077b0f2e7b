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
    /// AdditionalGroupings dump options: one bit of AdditionalGroupingsOptions per report section; exported to and imported from the
    /// project file's "AdditionalGroupings" options section.
    /// </summary>
    [Serializable, XmlRoot("AdditionalGroupings")]
    public class DumpAdditionalGroupings : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlAttribute("AdditionalGroupingsOptions")]
        public AdditionalGroupingsOptions Options { get; set; }

        [XmlIgnore]
        public bool GroupOwner
        {
            get { return (Options & AdditionalGroupingsOptions.GroupOwner) != 0; }
            set
            {
                if (value)
                    Options |= AdditionalGroupingsOptions.GroupOwner;
                else
                    Options &= ~AdditionalGroupingsOptions.GroupOwner;
                OnPropertyChanged(this, nameof(GroupOwner));
            }
        }

        [XmlIgnore]
        public bool GroupFilegroup
        {
            get { return (Options & AdditionalGroupingsOptions.GroupFilegroup) != 0; }
            set
            {
                if (value)
                    Options |= AdditionalGroupingsOptions.GroupFilegroup;
                else
                    Options &= ~AdditionalGroupingsOptions.GroupFilegroup;
                OnPropertyChanged(this, nameof(GroupFilegroup));
            }
        }

        [XmlIgnore]
        public bool GroupPartitionScheme
        {
            get { return (Options & AdditionalGroupingsOptions.GroupPartitionScheme) != 0; }
            set
            {
                if (value)
                    Options |= AdditionalGroupingsOptions.GroupPartitionScheme;
                else
                    Options &= ~AdditionalGroupingsOptions.GroupPartitionScheme;
                OnPropertyChanged(this, nameof(GroupPartitionScheme));
            }
        }

        [XmlIgnore]
        public bool ShowWordToc
        {
            get { return (Options & AdditionalGroupingsOptions.ShowWordToc) != 0; }
            set
            {
                if (value)
                    Options |= AdditionalGroupingsOptions.ShowWordToc;
                else
                    Options &= ~AdditionalGroupingsOptions.ShowWordToc;
                OnPropertyChanged(this, nameof(ShowWordToc));
            }
        }

        #endregion

        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("AdditionalGroupings")));
            xml.Append(DocCommon.FormatXmlOption("AdditionalGroupingsGroupOwner", Convert.ToInt16(GroupOwner, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("AdditionalGroupingsGroupFilegroup", Convert.ToInt16(GroupFilegroup, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("AdditionalGroupingsGroupPartitionScheme", Convert.ToInt16(GroupPartitionScheme, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("AdditionalGroupingsShowWordToc", Convert.ToInt16(ShowWordToc, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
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
                    case "AdditionalGroupingsGroupOwner":
                        GroupOwner = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "AdditionalGroupingsGroupFilegroup":
                        GroupFilegroup = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "AdditionalGroupingsGroupPartitionScheme":
                        GroupPartitionScheme = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "AdditionalGroupingsShowWordToc":
                        ShowWordToc = Convert.ToBoolean(short.Parse(val.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

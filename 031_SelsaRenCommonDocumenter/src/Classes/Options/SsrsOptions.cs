/*
 * Keeps a set of SSRS documentation switches as bits of one SsrsOptionTypes value and moves that
 * value in and out of XML in two ways. Each Boolean property reads or writes one bit of m_options,
 * so the flag properties and Options are views of the same state. XmlSerializer carries the whole
 * set through Options as the SSRSOptionsInfo attribute. ExportToXml and ImportFromXml instead
 * write and read an Options element holding one Option child per flag, keyed by id. Import only
 * touches the flags it finds, so bits with no matching Option keep whatever value the instance
 * already had.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// SSRS options class
    /// </summary>
    [Serializable]
    [XmlRoot("SsrsOptions")]
    public class SsrsOptions : IBaseOperations
    {
        /// <summary>
        /// Hold the SSRS Options
        /// </summary>
        SsrsOptionTypes m_options;

        /// <summary>
        /// Represents the Datasets
        /// Boolean
        /// </summary>
        public bool Datasets
        {
            // Mask test against the single backing field: true when the Datasets bit is set,
            // whatever the other bits hold. A new instance has m_options at its zero value, so
            // this getter and every other flag getter start out false.
            get { return (m_options & SsrsOptionTypes.Datasets) != 0; }
            set
            {
                // Setting true ORs the bit in, and setting false ANDs with its complement, so only
                // this bit changes. Example: with Datasets and PageBody set, assigning false
                // leaves PageBody set.
                if (value) m_options |= SsrsOptionTypes.Datasets;
                else m_options &= ~SsrsOptionTypes.Datasets;
            }
        }

        /// <summary>
        /// Represents the Data sources
        /// Boolean
        /// </summary>
        public bool DataSources
        {
            // Datasets and DataSources have no [XmlIgnore], so XmlSerializer also writes them as
            // public properties next to the SSRSOptionsInfo attribute. Both routes end in the same
            // bits of m_options.
            get { return (m_options & SsrsOptionTypes.DataSources) != 0; }
            set
            {
                if (value) m_options |= SsrsOptionTypes.DataSources;
                else m_options &= ~SsrsOptionTypes.DataSources;
            }
        }

        /// <summary>
        /// Represents the embed images
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool EmbededImages
        {
            get { return (m_options & SsrsOptionTypes.EmbededImages) != 0; }
            set
            {
                if (value) m_options |= SsrsOptionTypes.EmbededImages;
                else m_options &= ~SsrsOptionTypes.EmbededImages;
            }
        }

        /// <summary>
        /// Get or Set SSRS options
        /// SSRSOptionTypes
        /// </summary>
        [XmlAttribute("SSRSOptionsInfo")]
        public SsrsOptionTypes Options
        {
            // Replaces every bit at once, including the ones the Boolean properties expose. This
            // is the setter XmlSerializer uses to restore the whole set from SSRSOptionsInfo.
            get { return m_options; }
            set { m_options = value; }
        }

        /// <summary>
        /// Represents the page body
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool PageBody
        {
            get { return (m_options & SsrsOptionTypes.PageBody) != 0; }
            set
            {
                if (value) m_options |= SsrsOptionTypes.PageBody;
                else m_options &= ~SsrsOptionTypes.PageBody;
            }
        }

        /// <summary>
        /// Represent the Page footer
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool PageFooter
        {
            get { return (m_options & SsrsOptionTypes.PageFooter) != 0; }
            set
            {
                if (value) m_options |= SsrsOptionTypes.PageFooter;
                else m_options &= ~SsrsOptionTypes.PageFooter;
            }
        }

        /// <summary>
        /// Reports the page header
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool PageHeader
        {
            get { return (m_options & SsrsOptionTypes.PageHeader) != 0; }
            set
            {
                if (value) m_options |= SsrsOptionTypes.PageHeader;
                else m_options &= ~SsrsOptionTypes.PageHeader;
            }
        }

        /// <summary>
        /// Represents the parameters
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool Parametars
        {
            get { return (m_options & SsrsOptionTypes.Parametars) != 0; }
            set
            {
                if (value) m_options |= SsrsOptionTypes.Parametars;
                else m_options &= ~SsrsOptionTypes.Parametars;
            }
        }

        /// <summary>
        /// Shared Data sets
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool SharedDatasets
        {
            get { return (m_options & SsrsOptionTypes.SharedDatasets) != 0; }
            set
            {
                if (value) m_options |= SsrsOptionTypes.SharedDatasets;
                else m_options &= ~SsrsOptionTypes.SharedDatasets;
            }
        }

        /// <summary>
        /// Shared Data sources
        /// Boolean
        /// </summary>
        [XmlIgnore]
        public bool SharedDataSources
        {
            get { return (m_options & SsrsOptionTypes.SharedDataSources) != 0; }
            set
            {
                if (value) m_options |= SsrsOptionTypes.SharedDataSources;
                else m_options &= ~SsrsOptionTypes.SharedDataSources;
            }
        }

        /// <summary>
        /// Used for new ads SQL Documenter configuration file
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            // Both strings are empty, so the Append calls that use them add nothing, and the block
            // comes out on one line without indentation.
            string lineEnd = string.Empty;
            string tabs = string.Empty;

            xml.Append(tabs);
            // The id is the literal SSRS, which matches XmlNodes.PROFILE_SECTION_SSRS_OPTIONS;
            // changing one without the other makes them differ. The format has no numbers, so the
            // current culture does not alter the output.
            xml.Append(string.Format(CultureInfo.CurrentCulture, "<Options id=\"{0}\">", StrUtils.XmlEncode("SSRS")));
            xml.Append(lineEnd);

            // Convert.ToInt16 turns each flag into 1 or 0, and invariant formatting writes "1" or
            // "0", the text ImportFromXml parses back. The ids match the case labels there, though
            // in a different order; import matches by id, so order does not matter.
            xml.Append(DocCommon.FormatXmlOption("Datasets", Convert.ToInt16(Datasets, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("DataSources", Convert.ToInt16(DataSources, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("EmbededImages", Convert.ToInt16(EmbededImages, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("PageBody", Convert.ToInt16(PageBody, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("PageFooter", Convert.ToInt16(PageFooter, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("PageHeader", Convert.ToInt16(PageHeader, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("Parametars", Convert.ToInt16(Parametars, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("SharedDataSources", Convert.ToInt16(SharedDataSources, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(lineEnd);
            xml.Append(DocCommon.FormatXmlOption("SharedDatasets", Convert.ToInt16(SharedDatasets, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(tabs);
            xml.Append("</Options>");
        }

        /// <summary>
        /// Used for old SQL Documenter profiles
        /// </summary>
        public void ImportFromXml(XmlNode node)
        {
            // Only direct Option children of node are selected. If there are none, the loop does
            // nothing and m_options is unchanged.
            XmlNodeList items = node.SelectNodes("Option");
            // Options are applied in document order, so when an id appears twice, the later val
            // wins.
            foreach (XmlNode item in items)
            {
                // Attributes is looked up by name, and a missing id or val yields null. Reading
                // Value from a missing attribute then throws NullReferenceException, and flags set
                // by earlier Option elements stay set.
                XmlAttribute attrId = item.Attributes["id"];
                XmlAttribute attrVal = item.Attributes["val"];

                // A C# string switch is ordinal and case-sensitive, so an id of "datasets" matches
                // no label. Unmatched ids are skipped without error.
                switch (attrId.Value)
                {
                    case "DataSources":
                        // val is parsed as a 16-bit integer, and any nonzero number gives true:
                        // "1" or "-3" sets the bit, "0" clears it. "true" throws FormatException
                        // and "70000" throws OverflowException.
                        DataSources = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Datasets":
                        Datasets = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "EmbededImages":
                        EmbededImages = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "PageBody":
                        PageBody = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "PageFooter":
                        PageFooter = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "PageHeader":
                        PageHeader = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Parametars":
                        Parametars = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "SharedDataSources":
                        SharedDataSources = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "SharedDatasets":
                        SharedDatasets = Convert.ToBoolean(Int16.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}

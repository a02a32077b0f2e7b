/*
 * Wraps one SSRS report parameter definition and renders it as a leaf HTML page in the CHM help
 * output. Document fills the template with the parameter name, a property table and a numbered
 * list of default values, then adds a TOC node under the given parent plus an index entry, and
 * writes the page at the path derived from PageName. The property getters turn metadata values
 * into strings and return an empty string on any exception. Name and the default value list are
 * read without that guard, so a failure there propagates out of Document.
 */
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Options;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using System;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements
{
    public class ReportItemParameter : IDocumentableSsrsItem
    {
        /// <summary>
        /// Cache for PageName; empty means the page name has not been resolved yet.
        /// </summary>
        private string m_pageName = string.Empty;

        /// <summary>
        /// Only stores the references; no metadata is read until a property or Document is used.
        /// </summary>
        public ReportItemParameter(IParameter metadata, ReportItem parent)
        {
            Metadata = metadata;
            ParentReport = parent;
        }

        public string AllowBlank
        {
            get
            {
                // Any exception while reading or converting the value yields an empty string,
                // which shows as a blank row.
                try
                {
                    return Metadata.AllowBlank.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string AllowMultipleValues
        {
            get
            {
                try
                {
                    return Metadata.AllowMultipleValues.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string DataType
        {
            get
            {
                try
                {
                    return Metadata.DataType;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string HasDefaultValue
        {
            get
            {
                try
                {
                    return Metadata.HasDefaultValue.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string Hidden
        {
            get
            {
                try
                {
                    return Metadata.Hidden.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Set only in the constructor; Name and DumpDefaultValues read it directly, without the
        /// try/catch that the string properties use.
        /// </summary>
        private IParameter Metadata { get; }

        public string Nullable
        {
            get
            {
                try
                {
                    return Metadata.Nullable.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public ReportItem ParentReport
        {
            get;
            set;
        }

        public string Prompt
        {
            get
            {
                try
                {
                    return Metadata.Prompt;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string UsedInQuery
        {
            get
            {
                try
                {
                    return Metadata.UsedInQuery.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        #region IDocumentableSsrsItem
        /// <summary>
        /// Includes the parameter name, e.g. parent key "R1" and parameter "StartDate" give
        /// "R1.Parameter.StartDate", so parameters of one report get separate keys as long as their
        /// names differ.
        /// </summary>
        public string DictKey
        {
            get
            {
                return (ParentReport.DictKey + ".Parameter." + Name);
            }
        }

        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder pageContent = new StringBuilder(Templates.Instance["ssrs_report_parameter.htm"]);

            pageContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            pageContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            // The page heading is the parameter's metadata name.
            pageContent.Replace("<!--NAMEHEADER-->", Name);

            // The node gets no children, since a parameter has no sub-items to document.
            ChmTocNode toc = new ChmTocNode(Name, string.Empty) { File = Url };
            index.AddElement(Name, toc.File);
            parentNode.AddChildNode(toc);

            DumpProperties(pageContent);
            DumpDefaultValues(pageContent);

            TopBottomContent topBottomContent = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

            files.WriteResultFile(Path, pageContent.ToString(), topBottomContent);
        }

        public SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums.SsrsItemType ItemType
        {
            get;
            private set;
        }

        public string Name
        {
            get
            {
                return Metadata.Name;
            }
        }

        /// <summary>
        /// Resolved lazily through the owning item's GetObjectPageName and cached; an empty result
        /// is looked up again on the next read.
        /// </summary>
        public string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = ParentReport.ParentSsrsItem.Parent.GetObjectPageName(DictKey, Name);
                }

                return m_pageName;
            }
        }

        public string Path
        {
            get
            {
                return GetRefer(false);
            }
        }

        public string Url
        {
            get
            {
                return GetRefer(true);
            }
        }

        /// <summary>
        /// Delegates to SsrsItemUtil; isUrl chooses between the link form (Url) and the file path
        /// form (Path).
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            return SsrsItemUtil.GetRefer(isUrl, PageName);
        }
        #endregion

        #region Dump methods

        /// <summary>
        /// Emits one two-cell row per default value, with a 1-based label taken from the 0-based
        /// counter. For example, two values give the rows "Item value 1" and "Item value 2", and
        /// TOTAL_DEFAULTVALUES becomes "2".
        /// </summary>
        private void DumpDefaultValues(StringBuilder content)
        {
            int iCounter = 0;
            StringBuilder tableRow = new StringBuilder();

            // A null DefaultValues collection throws here, and the exception passes out of
            // Document.
            foreach (var item in Metadata.DefaultValues)
            {
                StringBuilder line = new StringBuilder();
                line.Append("<TR>\n");

                // default value
                line.Append(HtmlHelper.TableCell(string.Format("Item value {0}", iCounter + 1)));

                // value
                line.Append(HtmlHelper.TableCell(item));
                line.Append("</TR>\n");

                tableRow.Append(line);
                ++iCounter;
            }

            // remove sections
            HtmlHelper.SelectBlock(content, "DEFAULTVALUES", (iCounter == 0));
            // Filled after the block selection; with no default values the list is empty and the
            // total is "0".
            content.Replace("<!--DEFAULTVALUES_LIST-->", tableRow.ToString());
            content.Replace("<!--TOTAL_DEFAULTVALUES-->", iCounter.ToString());
        }

        /// <summary>
        /// The Name row reads Metadata.Name directly, so, unlike the other rows, it is not
        /// protected by a try/catch.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder properties = new StringBuilder();
            properties.Append(HtmlHelper.MakeRow("Allow blank", this.AllowBlank, true));
            properties.Append(HtmlHelper.MakeRow("Allow multiple values", this.AllowMultipleValues, true));
            properties.Append(HtmlHelper.MakeRow("Data type", this.DataType, true));
            properties.Append(HtmlHelper.MakeRow("Has default value", this.HasDefaultValue, true));
            properties.Append(HtmlHelper.MakeRow("Hidden", this.Hidden, true));
            properties.Append(HtmlHelper.MakeRow("Name", this.Name, true));
            properties.Append(HtmlHelper.MakeRow("Nullable", this.Nullable, true));
            properties.Append(HtmlHelper.MakeRow("Prompt", this.Prompt, true));
            properties.Append(HtmlHelper.MakeRow("Used in Query", this.UsedInQuery, true));

            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }
        #endregion
    }
}

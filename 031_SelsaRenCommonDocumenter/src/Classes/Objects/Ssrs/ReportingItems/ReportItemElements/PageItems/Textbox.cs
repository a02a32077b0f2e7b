/*
 * Documents one report textbox as its own HTML page and as table rows listing its text formatting.
 * The metadata may be any of four report definition shapes, so each property tries casts in the
 * order 2005, 2008, 2010, 2016 and reads the first one that matches. Each property returns an
 * empty string when no cast matches or when reading throws. Document loads the textbox template,
 * fills in the property list and the paragraph table, adds a table-of-contents node and an index
 * entry pointing at Url, and writes the page to Path. GetAllParagraphsTableRows is public and
 * takes a name-column flag, which Document leaves off.
 */
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Options;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2008;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2010;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2016;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements.PageItems
{
    public class Textbox : PageItemBase
    {
        public Textbox(ITextbox metadata, ReportItem parentReport, IPageItem parentItem) : base(metadata, parentReport, parentItem)
        {
            // The base constructor runs first, so nothing it does can yet see PageItemType as
            // Textbox.
            PageItemType = PageItemType.Textbox;
        }

        public string ActionType
        {
            get
            {
                // The 2005 shape returns the Label of its Action. The later shapes return
                // ActionInfo.ToString(), whose text depends on that type's ToString. A null Action
                // or ActionInfo throws, and the catch turns that into an empty string.
                try
                {
                    var item2005 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2005;
                    if (item2005 != null) return (item2005.Action.Label);

                    var item2008 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2008;
                    if (item2008 != null) return (item2008.ActionInfo.ToString());

                    var item2010 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2010;
                    if (item2010 != null) return (item2010.ActionInfo.ToString());

                    var item2016 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2016;
                    if (item2016 != null) return (item2016.ActionInfo.ToString());

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string BorderStyleDefault
        {
            get
            {
                // Reads the default style from the textbox-level Border. A missing Border or Style
                // object throws, and the catch turns that into an empty string.
                try
                {
                    var item2005 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2005;
                    if (item2005 != null)
                    {
                        return item2005.Border.Style.Default;
                    }

                    var item2008 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2008;
                    if (item2008 != null)
                    {
                        return item2008.Border.Style.Default;
                    }

                    var item2010 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2010;
                    if (item2010 != null)
                    {
                        return item2010.Border.Style.Default;
                    }

                    var item2016 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2016;
                    if (item2016 != null)
                    {
                        return item2016.Border.Style.Default;
                    }

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string StyleFontColor
        {
            get
            {
                // StyleFontColor and the five font getters below follow one pattern: the
                // textbox-level Style, the first matching shape wins, and any exception gives an
                // empty string. In the 2008 and later shapes they read only the textbox's own
                // Style, not the per-run styles that GetAllParagraphsTableRows lists.
                try
                {
                    var item2005 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2005;
                     if (item2005 != null) return item2005.Style.Color;

                    var item2008 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2008;
                    if (item2008 != null) return item2008.Style.Color;

                    var item2010 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2010;
                    if (item2010 != null) return item2010.Style.Color;

                    var item2016 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2016;
                    if (item2016 != null) return item2016.Style.Color;

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        
        public string StyleFontDecoration
        {
            get
            {
                try
                {
                    var item2005 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2005;
                    if (item2005 != null) return item2005.Style.TextDecoration;

                    var item2008 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2008;
                    if (item2008 != null) return item2008.Style.TextDecoration;

                    var item2010 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2010;
                    if (item2010 != null) return item2010.Style.TextDecoration;

                    var item2016 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2016;
                    if (item2016 != null) return item2016.Style.TextDecoration;

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string StyleFontFamily
        {
            get
            {
                try
                {
                    var item2005 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2005;
                    if (item2005 != null) return item2005.Style.FontFamily;

                    var item2008 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2008;
                    if (item2008 != null) return item2008.Style.FontFamily;

                    var item2010 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2010;
                    if (item2010 != null) return item2010.Style.FontFamily;

                    var item2016 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2016;
                    if (item2016 != null) return item2016.Style.FontFamily;

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string StyleFontSize
        {
            get
            {
                try
                {
                    var item2005 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2005;
                    if (item2005 != null) return item2005.Style.FontSize;

                    var item2008 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2008;
                    if (item2008 != null) return item2008.Style.FontSize;

                    var item2010 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2010;
                    if (item2010 != null) return item2010.Style.FontSize;

                    var item2016 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2016;
                    if (item2016 != null) return item2016.Style.FontSize;

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string StyleFontStyle
        {
            get
            {
                try
                {
                    var item2005 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2005;
                    if (item2005 != null) return item2005.Style.FontStyle;

                    var item2008 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2008;
                    if (item2008 != null) return item2008.Style.FontStyle;

                    var item2010 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2010;
                    if (item2010 != null) return item2010.Style.FontStyle;

                    var item2016 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2016;
                    if (item2016 != null) return item2016.Style.FontStyle;

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string StyleFontWeight
        {
            get
            {
                try
                {
                    var item2005 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2005;
                    if (item2005 != null) return item2005.Style.FontWeight;

                    var item2008 =
                        Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2008;
                    if (item2008 != null) return item2008.Style.FontWeight;

                    var item2010 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2010;
                    if (item2010 != null) return item2010.Style.FontWeight;

                    var item2016 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2016;
                    if (item2016 != null) return item2016.Style.FontWeight;

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string Value
        {
            get
            {
                try
                {
                    // Reads Value through the ITextbox interface, so no check for the four shapes
                    // is needed. If Metadata is not an ITextbox, the cast throws and the catch
                    // returns an empty string.
                    return ((ITextbox)Metadata).Value;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
            ChmTocNode parentNode, ChmIndex index)
        {
            // The image folder and header placeholders are filled here. The property and paragraph
            // placeholders are filled later by the Dump methods, which work on the same builder.
            var content = new StringBuilder(Templates.Instance["ssrs_item_textbox.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The TOC node and the index entry both point at Url, while the file itself is written
            // to Path at the end. Both are read from this item, so they refer to the same page
            // name.
            var node = new ChmTocNode(Name, string.Empty)
            {
                File = Url
            };
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            // Each Dump method replaces only its own placeholders in content, and both must run
            // before content is written out.
            DumpProperties(content);
            DumpParagraphs(content);

            var topBottom = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), topBottom);
        }

        public string GetAllParagraphsTableRows(bool withNameColumn, out int totalParagraphs)
        {
            // All four casts run up front, but only the first non-null one, in the order 2005,
            // 2008, 2010, 2016, is used. If none match, the result is an empty string and
            // totalParagraphs is 0.
            var textbox2005 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2005;
            var textbox2008 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2008;
            var textbox2010 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2010;
            var textbox2016 = Metadata as SSRSLoader.CatalogItemDefinitions.Report.Items.Textbox2016;

            var paragraphsCount = 0;
            var allParagraphsComposetString = new StringBuilder();
            // The 2005 shape is read as exactly one row, built from the textbox-level value and
            // from the style getters, which return empty strings instead of throwing.
            if (textbox2005 != null)
            {
                var paragraph = new StringBuilder();
                paragraph.Append("<TR>\n");
                if (withNameColumn)
                {
                    // The 2005 row uses the metadata's Name as the link text, while the later
                    // branches use this item's Name property.
                    paragraph.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(PageName, textbox2005.Name)));
                }
                paragraph.Append(HtmlHelper.TableCell(textbox2005.Value));
                paragraph.Append(HtmlHelper.TableCell(StyleFontFamily));
                paragraph.Append(HtmlHelper.TableCell(StyleFontSize));
                paragraph.Append(HtmlHelper.TableCell(StyleFontStyle));
                paragraph.Append(HtmlHelper.TableCell(StyleFontWeight));
                paragraph.Append(HtmlHelper.TableCell(StyleFontDecoration));
                paragraph.Append(HtmlHelper.TableCell(StyleFontColor));
                paragraph.Append("</TR>\n");
                allParagraphsComposetString.Append(paragraph);
                paragraphsCount++;
            }
            else if (textbox2008 != null)
            {
                // Flattens every text run of every paragraph, so the rows and the count are per
                // run. Paragraphs with 3 and 1 runs give 4 rows and totalParagraphs 4, and an
                // empty Paragraphs gives no rows. These reads are not inside a try, so a null
                // Paragraphs, TextRuns or Style throws out of this method.
                foreach (var p in textbox2008.Paragraphs.SelectMany(p => p.TextRuns))
                {
                    var paragraph = new StringBuilder();
                    paragraph.Append("<TR>\n");
                    if (withNameColumn)
                    {
                        paragraph.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(PageName, Name)));
                    }
                    // The cell order is value, font family, size, style, weight, decoration,
                    // color. It is the same in every branch, so all rows share one column layout.
                    paragraph.Append(HtmlHelper.TableCell(p.Value));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.FontFamily));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.FontSize));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.FontStyle));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.FontWeight));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.TextDecoration));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.Color));
                    paragraph.Append("</TR>\n");
                    allParagraphsComposetString.Append(paragraph);
                    paragraphsCount++;
                }
            }
            else if (textbox2010 != null)
            {
                // Same row layout as the 2008 branch, read from the 2010 types.
                foreach (var p in textbox2010.Paragraphs.SelectMany(p => p.TextRuns))
                {
                    var paragraph = new StringBuilder();
                    paragraph.Append("<TR>\n");
                    if (withNameColumn)
                    {
                        paragraph.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(PageName, Name)));
                    }
                    paragraph.Append(HtmlHelper.TableCell(p.Value));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.FontFamily));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.FontSize));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.FontStyle));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.FontWeight));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.TextDecoration));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.Color));
                    paragraph.Append("</TR>\n");
                    allParagraphsComposetString.Append(paragraph);
                    paragraphsCount++;
                }
            }
            else if (textbox2016 != null)
            {
                // Same row layout again, read from the 2016 types.
                foreach (var p in textbox2016.Paragraphs.SelectMany(p => p.TextRuns))
                {
                    var paragraph = new StringBuilder();
                    paragraph.Append("<TR>\n");
                    if (withNameColumn)
                    {
                        paragraph.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(PageName, Name)));
                    }
                    paragraph.Append(HtmlHelper.TableCell(p.Value));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.FontFamily));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.FontSize));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.FontStyle));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.FontWeight));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.TextDecoration));
                    paragraph.Append(HtmlHelper.TableCell(p.Style.Color));
                    paragraph.Append("</TR>\n");
                    allParagraphsComposetString.Append(paragraph);
                    paragraphsCount++;
                }
            }
            // The out count always equals the number of rows appended above.
            totalParagraphs = paragraphsCount;
            return allParagraphsComposetString.ToString();
        }

        private void DumpParagraphs(StringBuilder content)
        {
            var paragraphsCount = 0;
            // These rows have no name column; the leading link cell appears only when a caller
            // passes true.
            var allParagrapsString = GetAllParagraphsTableRows(false, out paragraphsCount);

            // SelectBlock receives the PARAGRAPHS block name and true when no rows were built. It
            // runs before the list and total placeholders are replaced.
            HtmlHelper.SelectBlock(content, "PARAGRAPHS", paragraphsCount == 0);

            content.Replace("<!--PARAGRAPHS_LIST-->", allParagrapsString);
            // In the 2008 and later shapes the total shown counts text runs, not paragraphs.
            content.Replace("<!--TOTAL_PARAGRAPHS-->", paragraphsCount.ToString());
        }

        private void DumpProperties(StringBuilder content)
        {
            var properties = new StringBuilder();
            // Only the action type and the border style are listed here; font details appear in
            // the paragraph table instead.
            properties.Append(HtmlHelper.MakeRow("Action type", ActionType, true));
            properties.Append(HtmlHelper.MakeRow("Border style default", BorderStyleDefault, true));

            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }
    }
}

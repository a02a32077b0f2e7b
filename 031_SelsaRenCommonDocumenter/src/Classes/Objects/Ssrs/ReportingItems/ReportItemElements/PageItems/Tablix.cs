/*
 * Turns the metadata of one report tablix, stored as one of three schema versions, into an HTML
 * help page with a table-of-contents entry and an index entry. Each property getter tries the
 * 2008, 2010 and 2016 metadata types in that order and reads the value from the first one that
 * matches. It returns an empty string when none matches or when the read throws. Document fills a
 * page template with these values through DumpProperties, then calls DumpTextboxes, which lists
 * the child textboxes and documents each one under the tablix's node, and finally writes the page
 * to Path. A second method lists rectangle children in the same way.
 */
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Builder;
using SelsaRen.Common.Documenter.Interfaces.Ssrs.ReportingItems.ReportItemElements.PageItems;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using System;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using Tablix2008 = SSRSLoader.CatalogItemDefinitions.Report.Items.Tablix2008;
using Tablix2010 = SSRSLoader.CatalogItemDefinitions.Report.Items.Tablix2010;
using Tablix2016 = SSRSLoader.CatalogItemDefinitions.Report.Items.Tablix2016;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements.PageItems
{
    /// <summary>
    /// Documents a single tablix report item; every getter reads from the Metadata held by the base
    /// class, so the results depend on which concrete schema type was passed to the constructor.
    /// </summary>
    public class Tablix : PageItemBase
    {
        /// <summary>
        /// The metadata arrives typed as ITablix and the getters below downcast it, so an object of
        /// any type other than the three versioned classes makes every property return an empty
        /// string.
        /// </summary>
        public Tablix(ITablix metadata, ReportItem parentReport, IPageItem parentItem)
            : base(metadata, parentReport, parentItem)
        {
           // Marks the item kind; the child-listing methods in this class select children by
           // comparing this same property.
           PageItemType = PageItemType.Tablix;
        }

        #region Properties

        /// <summary>
        /// Reads the default border style through the Border.Style chain; a null anywhere along it
        /// raises NullReferenceException, which the catch turns into an empty string, the same
        /// value returned for an unknown metadata type.
        /// </summary>
        public string BorderStyleDefault
        {
            get
            {
                try
                {
                    // The as casts yield null instead of throwing on a mismatch, so the versions
                    // are probed in the order 2008, 2010, 2016 and the first match wins.
                    var METADATA2008 = Metadata as Tablix2008;
                    if (METADATA2008 != null)
                    {
                        return METADATA2008.Border.Style.Default;
                    }

                    var METADATA2010 = Metadata as Tablix2010;
                    if (METADATA2010 != null)
                    {
                        return METADATA2010.Border.Style.Default;
                    }

                    var METADATA2016 = Metadata as Tablix2016;
                    if (METADATA2016 != null)
                    {
                        return METADATA2016.Border.Style.Default;
                    }


                    // Reached only when Metadata is none of the three versioned types.
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the bound dataset name as stored; only exceptions are replaced by an empty
        /// string, so a null name held in the metadata is returned as null.
        /// </summary>
        public string DatasetName
        {
            get
            {
                try
                {
                    var METADATA2008 = Metadata as Tablix2008;
                    if (METADATA2008 != null)
                    {
                        return METADATA2008.DataSetName;
                    }

                    var METADATA2010 = Metadata as Tablix2010;
                    if (METADATA2010 != null)
                    {
                        return METADATA2010.DataSetName;
                    }

                    var METADATA2016 = Metadata as Tablix2016;
                    if (METADATA2016 != null)
                    {
                        return METADATA2016.DataSetName;
                    }

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Number of filters as text; for example, two filters give "2". A null Filters collection
        /// makes Count() throw, and the catch returns an empty string, so a missing collection
        /// reads as blank rather than "0".
        /// </summary>
        public string FiltersCount
        {
            get
            {
                try
                {
                    var METADATA2008 = Metadata as Tablix2008;
                    if (METADATA2008 != null)
                    {
                        return METADATA2008.Filters.Count().ToString();
                    }

                    var METADATA2010 = Metadata as Tablix2010;
                    if (METADATA2010 != null)
                    {
                        return METADATA2010.Filters.Count().ToString();
                    }

                    var METADATA2016 = Metadata as Tablix2016;
                    if (METADATA2016 != null)
                    {
                        return METADATA2016.Filters.Count().ToString();
                    }

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The text comes from the stored value's own ToString, and any exception during the read
        /// comes back as an empty string.
        /// </summary>
        public string FixedColumnHeaders
        {
            get
            {
                try
                {
                    var METADATA2008 = Metadata as Tablix2008;
                    if (METADATA2008 != null)
                    {
                        return METADATA2008.FixedColumnHeaders.ToString();
                    }

                    var METADATA2010 = Metadata as Tablix2010;
                    if (METADATA2010 != null)
                    {
                        return METADATA2010.FixedColumnHeaders.ToString();
                    }

                    var METADATA2016 = Metadata as Tablix2016;
                    if (METADATA2016 != null)
                    {
                        return METADATA2016.FixedColumnHeaders.ToString();
                    }

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same pattern as FixedColumnHeaders, applied to the row headers.
        /// </summary>
        public string FixedRowHeaders
        {
            get
            {
                try
                {
                    var METADATA2008 = Metadata as Tablix2008;
                    if (METADATA2008 != null)
                    {
                        return METADATA2008.FixedRowHeaders.ToString();
                    }

                    var METADATA2010 = Metadata as Tablix2010;
                    if (METADATA2010 != null)
                    {
                        return METADATA2010.FixedRowHeaders.ToString();
                    }

                    var METADATA2016 = Metadata as Tablix2016;
                    if (METADATA2016 != null)
                    {
                        return METADATA2016.FixedRowHeaders.ToString();
                    }

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returned unchanged, so the text is whatever direction string the metadata holds.
        /// </summary>
        public string LayoutDirection
        {
            get
            {
                try
                {
                    var METADATA2008 = Metadata as Tablix2008;
                    if (METADATA2008 != null)
                    {
                        return METADATA2008.LayoutDirection;
                    }

                    var METADATA2010 = Metadata as Tablix2010;
                    if (METADATA2010 != null)
                    {
                        return METADATA2010.LayoutDirection;
                    }

                    var METADATA2016 = Metadata as Tablix2016;
                    if (METADATA2016 != null)
                    {
                        return METADATA2016.LayoutDirection;
                    }

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Joins Top and Left with a comma and a space, top first, which matches the "Location
        /// (top, left)" label used in DumpProperties.
        /// </summary>
        public string Location
        {
            get
            {
                try
                {
                    var METADATA2008 = Metadata as Tablix2008;
                    if (METADATA2008 != null)
                    {
                        return METADATA2008.Top + ", " + METADATA2008.Left;
                    }

                    var METADATA2010 = Metadata as Tablix2010;
                    if (METADATA2010 != null)
                    {
                        return METADATA2010.Top + ", " + METADATA2010.Left;
                    }

                    var METADATA2016 = Metadata as Tablix2016;
                    if (METADATA2016 != null)
                    {
                        return METADATA2016.Top + ", " + METADATA2016.Left;
                    }

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Formatted through ToString like the fixed-header getters, with an empty string on any
        /// failure.
        /// </summary>
        public string RepeatColumnHeaders
        {
            get
            {
                try
                {
                    var METADATA2008 = Metadata as Tablix2008;
                    if (METADATA2008 != null)
                    {
                        return METADATA2008.RepeatColumnHeaders.ToString();
                    }

                    var METADATA2010 = Metadata as Tablix2010;
                    if (METADATA2010 != null)
                    {
                        return METADATA2010.RepeatColumnHeaders.ToString();
                    }

                    var METADATA2016 = Metadata as Tablix2016;
                    if (METADATA2016 != null)
                    {
                        return METADATA2016.RepeatColumnHeaders.ToString();
                    }

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same pattern as RepeatColumnHeaders, applied to the row headers.
        /// </summary>
        public string RepeatRowHeaders
        {
            get
            {
                try
                {
                    var METADATA2008 = Metadata as Tablix2008;
                    if (METADATA2008 != null)
                    {
                        return METADATA2008.RepeatRowHeaders.ToString();
                    }

                    var METADATA2010 = Metadata as Tablix2010;
                    if (METADATA2010 != null)
                    {
                        return METADATA2010.RepeatRowHeaders.ToString();
                    }

                    var METADATA2016 = Metadata as Tablix2016;
                    if (METADATA2016 != null)
                    {
                        return METADATA2016.RepeatRowHeaders.ToString();
                    }

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Width comes before Height, the order that the "Size (width, height)" row label states.
        /// </summary>
        public string Size
        {
            get
            {
                try
                {
                    var METADATA2008 = Metadata as Tablix2008;
                    if (METADATA2008 != null)
                    {
                        return METADATA2008.Width + ", " + METADATA2008.Height;
                    }

                    var METADATA2010 = Metadata as Tablix2010;
                    if (METADATA2010 != null)
                    {
                        return METADATA2010.Width + ", " + METADATA2010.Height;
                    }

                    var METADATA2016 = Metadata as Tablix2016;
                    if (METADATA2016 != null)
                    {
                        return METADATA2016.Width + ", " + METADATA2016.Height;
                    }

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Counts only the direct TablixMembers of the row and column hierarchies, not members
        /// nested beneath them. For example, three top-level row members and two top-level column
        /// members give "3, 2". If either hierarchy or its member collection is null, the exception
        /// is caught and the result is empty.
        /// </summary>
        public string TablixDimensions
        {
            get
            {
                try
                {
                    var METADATA2008 = Metadata as Tablix2008;
                    if (METADATA2008 != null)
                    {
                        return $"{METADATA2008.TablixRowHierarchy.TablixMembers.Count()}, {METADATA2008.TablixColumnHierarchy.TablixMembers.Count()}";
                    }

                    var METADATA2010 = Metadata as Tablix2010;
                    if (METADATA2010 != null)
                    {
                        return $"{METADATA2010.TablixRowHierarchy.TablixMembers.Count()}, {METADATA2010.TablixColumnHierarchy.TablixMembers.Count()}";
                    }

                    var METADATA2016 = Metadata as Tablix2016;
                    if (METADATA2016 != null)
                    {
                        return $"{METADATA2016.TablixRowHierarchy.TablixMembers.Count()}, {METADATA2016.TablixColumnHierarchy.TablixMembers.Count()}";
                    }

                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the tablix page in this order: load the template, fill in the image directories
        /// and the name, register a TOC node and an index entry, fill the property and textbox
        /// fragments, then write the file. The node must exist before DumpTextboxes runs because
        /// each textbox page is attached beneath it.
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var CONTENT = new StringBuilder(Templates.Instance["ssrs_item_tablix.htm"]);
            CONTENT.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            CONTENT.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            CONTENT.Replace("<!--NAMEHEADER-->", Name);
            // The node's File is the item's Url, and the index entry points at that same file, so
            // both the TOC and the index lead to this page.
            var NODE = new ChmTocNode(Name, string.Empty) { File = Url };
            index.AddElement(Name, NODE.File);
            parentNode.AddChildNode(NODE);

            DumpProperties(CONTENT);
            // Markers that no step replaces stay in the HTML as comments; with no textbox
            // children, the FRAGMENT_TEXTBOXES marker is left as it is in the template.
            DumpTextboxes(CONTENT, files, docOptions, statusReporting, NODE, index);

            var BOTTOM_RELATIVE_URL = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

            // The file is written to Path, while the TOC node and the index refer to Url; both
            // values come from the base class.
            files.WriteResultFile(Path, CONTENT.ToString(), BOTTOM_RELATIVE_URL);
        }

        /// <summary>
        /// Lists rectangle children the same way DumpTextboxes lists textboxes: one table row per
        /// rectangle, each rectangle documented under parentNode, and the fragment inserted at
        /// FRAGMENT_RECTANGLES. With no rectangle children it returns before touching content,
        /// which leaves that marker in place.
        /// </summary>
        public void DumpRectangels(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Filters on the PageItemType tag before casting, and ToList fixes the sequence so
            // that rows appear in ChildrenItems order.
            var RECTANGLELIST = ChildrenItems.Where(childrenItem => childrenItem.PageItemType == PageItemType.Rectangle).Cast<Rectangle>().ToList();
            if (RECTANGLELIST.Count == 0)
            {
                return;
            }

            var SUBCONTENT = new StringBuilder(Templates.Instance["fragment_rectangles.htm"]);
            SUBCONTENT.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            SUBCONTENT.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            var ROWCOUNTER = 0;
            var FRAGMENT = new StringBuilder();

            // Each row is appended before that rectangle's own page is documented, so the listing
            // follows the order of the child items.
            foreach (var RECTANGLE in RECTANGLELIST)
            {
                var FRAGROW = new StringBuilder();

                FRAGROW.Append("<TR>\n");
                // The first cell links to the rectangle's PageName and shows its Name as the link
                // text.
                FRAGROW.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(RECTANGLE.PageName, RECTANGLE.Name)));
                FRAGROW.Append(HtmlHelper.TableCell(RECTANGLE.ChildrenItemsCount));
                FRAGROW.Append(HtmlHelper.TableCell(RECTANGLE.ChildrenItemsCount));
                FRAGROW.Append(HtmlHelper.TableCell(RECTANGLE.KeepTogether));
                FRAGROW.Append("</TR>\n");

                FRAGMENT.Append(FRAGROW);
                ROWCOUNTER++;
                RECTANGLE.Document(files, docOptions, statusReporting, parentNode, index);
            }

            if (ROWCOUNTER == 0)
            {
                return;
            }
            // The early returns guarantee at least one row by this point, so the flag passed to
            // SelectBlock is false here.
            HtmlHelper.SelectBlock(SUBCONTENT, "RECTANGLES", ROWCOUNTER == 0);
            SUBCONTENT.Replace("<!--RECTANGLES_LIST-->", FRAGMENT.ToString());

            // The finished fragment replaces the FRAGMENT_RECTANGLES marker in the caller's
            // content, not in SUBCONTENT.
            content.Replace("<!--FRAGMENT_RECTANGLES-->", SUBCONTENT.ToString());
        }

        /// <summary>
        /// Collects the textbox children, appends each one's paragraph table rows, documents each
        /// textbox under parentNode, and inserts the result at FRAGMENT_TEXTBOXES together with the
        /// textbox count. Returns at once when there are no textboxes.
        /// </summary>
        public void DumpTextboxes(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Filters on the PageItemType tag before casting to Textbox, and ToList keeps the
            // textboxes in ChildrenItems order.
            var TEXTBOXLIST = ChildrenItems.Where(childrenItem => childrenItem.PageItemType == PageItemType.Textbox).Cast<Textbox>().ToList();
            if (TEXTBOXLIST.Count == 0)
            {
                return;
            }

            var SUBCONTENT = new StringBuilder(Templates.Instance["fragment_textboxes.htm"]);
            SUBCONTENT.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            SUBCONTENT.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            var ROWCOUNTER = 0;
            var FRAGMENT = new StringBuilder();

            foreach (var TEXTBOX in TEXTBOXLIST)
            {

                int paragraphsInTable;
                // The rows for this textbox come back as one fragment and are appended whole to
                // FRAGMENT.
                var ROWS = TEXTBOX.GetAllParagraphsTableRows(true,out paragraphsInTable);

                FRAGMENT.Append(ROWS);
                // ROWCOUNTER counts textboxes, not the rows GetAllParagraphsTableRows returns;
                // with three textboxes, TOTAL_TEXTBOXES shows 3 however many rows their fragments
                // hold.
                ROWCOUNTER++;
                // Document passes the tablix's own node as parentNode, so each textbox page sits
                // one level below the tablix in the TOC.
                TEXTBOX.Document(files, docOptions, statusReporting, parentNode, index);
            }

            if (ROWCOUNTER == 0)
            {
                return;
            }
            // At least one textbox was processed by this point, so SelectBlock receives false.
            HtmlHelper.SelectBlock(SUBCONTENT, "TEXTBOXES", ROWCOUNTER == 0);
            SUBCONTENT.Replace("<!--TEXTBOXES_LIST-->", FRAGMENT.ToString());
            SUBCONTENT.Replace("<!--TOTAL_TEXTBOXES-->", ROWCOUNTER.ToString());

            content.Replace("<!--FRAGMENT_TEXTBOXES-->", SUBCONTENT.ToString());
        }

        /// <summary>
        /// Builds one row per property getter in a fixed order and puts them at PROPERTY_LIST. Each
        /// getter returns an empty string rather than throwing, so every row is present even when
        /// the metadata lacks a value.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            var FRAGMENT = new StringBuilder();
            FRAGMENT.Append(HtmlHelper.MakeRow("Border style default", BorderStyleDefault, true));
            FRAGMENT.Append(HtmlHelper.MakeRow("Dataset name", DatasetName, true));
            FRAGMENT.Append(HtmlHelper.MakeRow("Filters count", FiltersCount, true));
            FRAGMENT.Append(HtmlHelper.MakeRow("Fixed column headers", FixedColumnHeaders, true));
            FRAGMENT.Append(HtmlHelper.MakeRow("Fixed row headers", FixedRowHeaders, true));
            FRAGMENT.Append(HtmlHelper.MakeRow("Layout direction", LayoutDirection, true));
            // These labels state the order in which the Location, Size and TablixDimensions
            // getters format their pairs; changing a getter's order means changing its label too.
            FRAGMENT.Append(HtmlHelper.MakeRow("Location (top, left)", Location, true));
            FRAGMENT.Append(HtmlHelper.MakeRow("Repeat column headers", RepeatColumnHeaders, true));
            FRAGMENT.Append(HtmlHelper.MakeRow("Repeat row headers", RepeatRowHeaders, true));
            FRAGMENT.Append(HtmlHelper.MakeRow("Size (width, height)", Size, true));
            FRAGMENT.Append(HtmlHelper.MakeRow("Tablix dimensions (rows, columns)", TablixDimensions, true));            

            content.Replace("<!--PROPERTY_LIST-->", FRAGMENT.ToString());
        }


        #endregion
    }
}

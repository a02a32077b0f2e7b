/*
 * Rebuilds the ContentTablix of an RDL report template from a ReportDefinition's display column
 * groups. Process finds the tablix's column hierarchy, row hierarchy, body columns and body rows,
 * and empties them. It then writes one nested row group for each upper column group, and finally
 * the detail section for the last group. Row hierarchy leaf members and body TablixRows are
 * appended in matching order, and every body row is filled to ColumnCount cells with empty or
 * spanned cells. The detail section adds a conditionally hidden row listing SubDetail columns and
 * a row embedding BeforeAfterSubreport; UpdatePageSize is a separate call that sets the page
 * height.
 */
using SelsaRen.Comply.Reports.Dbml;
using SelsaRen.Comply.Reports.Shared.Columns;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SelsaRen.Comply.Reports.Util;
using System.Xml;
using SelsaRen.Comply.Reports.Util.Rdl;
using System.CodeDom;
using SelsaRen.Comply.Reports.Controls.ReportViewer;
using SelsaRen.Comply.Reports.Util.Ext;
using Microsoft.Reporting.WinForms;

namespace SelsaRen.Comply.Reports.Shared
{
    /// <summary>
    /// The four located tablix elements are held between InitializeElements and the Add methods, so
    /// an instance works on one template. GetColumnWidth must be assigned before Process runs,
    /// since AddOutputRows calls it.
    /// </summary>
    public class TemplateProcessor
    {
        /// <summary>
        /// Tests one field for null or an empty string; the {0} slot appears twice, so one column
        /// name fills both tests.
        /// </summary>
        private const string IsEmptyExpressionFormat = "(IsNothing(Fields!{0}.Value) OR Fields!{0}.Value = \"\")";
        /// <summary>
        /// Wraps a condition so that a Hidden element evaluates to TRUE exactly when the condition
        /// holds.
        /// </summary>
        private const string IifExpressionForHidden = "=Iif({0},TRUE,FALSE)";
        public RdlDocument Template { get; set; }
        public ReportDefinition Definition { get; set; }
        /// <summary>
        /// Page height that UpdatePageSize writes into the template, either replacing the existing
        /// PageHeight element or creating one.
        /// </summary>
        public const string ON_SCREEN_PAGE_HEIGHT = "455in";
        int EmptyTextBoxIndex = 0; // Needed for duplicate empty column name

        /// <summary>
        /// Gets visibility expression for subreport (Cross join comparison data)
        /// </summary>
        private void AddVisibility(XmlElement parent, IEnumerable<OutputColumn> columns)
        {
            // Make expression
            var columnExpression = columns.Select(c => IsEmptyExpressionFormat.With(c.Column.ReportColumnName));
            // For columns A and B this gives =Iif((IsNothing(Fields!A.Value) OR Fields!A.Value =
            // "") AND (the same test for B),TRUE,FALSE), so the member is hidden only when every
            // listed column is empty.
            string expression = IifExpressionForHidden.With(string.Join(" AND ", columnExpression.ToArray()));

            AddVisibility(parent, expression);
        }

        /// <summary>
        /// Gets visibility expression for BeforeAfter subreport
        /// </summary>
        private void AddVisibilityForBeforeAfterSubreport(XmlElement parent)
        {
            // Make expression
            AddVisibility(parent, "=Iif(Fields!EventSource.Value<>{0},TRUE,FALSE)".With((int)EventSource.Insert));
        }

        /// <summary>
        /// Gets visibility expression for subreport (For selected column)
        /// </summary>
        private void AddVisibility(XmlElement parent, OutputColumn column)
        {
            // Same test for a single column: the member is hidden when that column's
            // ReportColumnName field is null or empty.
            string expression = IifExpressionForHidden.With(IsEmptyExpressionFormat.With(column.Column.ReportColumnName));
            AddVisibility(parent, expression);
        }

        /// <summary>
        /// Every visibility overload ends here: it adds a Visibility element with a Hidden child
        /// holding the expression to the given TablixMember.
        /// </summary>
        private void AddVisibility(XmlElement parent, string expression)
        {
            var xmlNode = AddElement(parent, "Visibility", null);
            AddElement(xmlNode, "Hidden", expression);
        }

        /// <summary>
        /// These four point into the template's ContentTablix once InitializeElements has run, and
        /// all Add methods append to them; before that they are null.
        /// </summary>
        private XmlElement ColumnHierarchyMembers { get; set; }
        private XmlElement RowHierarchyMembers { get; set; }
        private  XmlElement BodyColumns { get; set; }
        private XmlElement BodyRows { get; set; }

        /// <summary>
        /// Gets column count (collapsed - not counting SubDetail columns)
        /// </summary>
        private int ColumnCount
        {
            get
            {
                // Counts the non-SubDetail columns in each group and takes the largest, e.g.
                // groups with 1, 2 and 3 such columns give 3. Null or empty DisplayColumns gives
                // 0.
                if (Definition.DisplayColumns != null && Definition.DisplayColumns.Length > 0)
                {
                    return Definition.DisplayColumns.Select(g => g.Where(c => !c.IsSubDetail).Count()).Max();
                }
                return 0;
            }
        }

        public bool IsExport { get; set; }

        public Func<OutputColumn, double> GetColumnWidth { get; set; }

        public TemplateProcessor(RdlDocument template, ReportDefinition definition, bool isExport)
        {
            Template = template;
            Definition = definition;
            IsExport = isExport;
        }

        public void Process()
        {
            // Order matters: the elements must be located before they are cleared, and
            // AddGroupByRows returns the innermost TablixMembers that AddOutputRows nests the
            // detail group under.
            InitializeElements();
            ClearElements();
            XmlElement parent = AddGroupByRows();
            AddOutputRows(parent);
        }


        private XmlElement SelectSingleNode(XmlNode node, string xpath)
        {
            // Throws with the XPath in the message when the node is missing or is not an element,
            // so callers never receive null.
            var xmlNode = node.SelectSingleNodeRdl(xpath) as XmlElement;
            if (xmlNode == null)
            {
                throw new ApplicationException(string.Format("XPath \"{0}\" not found in report definition", xpath));
            }
            return xmlNode;
        }

        private XmlElement AddElement(XmlElement parent, string name, string value)
        {
            // Elements are created in the RDL 2008/01 namespace so they share the template's
            // namespace. A null value leaves the element empty instead of setting InnerText.
            var result = parent.OwnerDocument.CreateElement(name, "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition");
            parent.AppendChild(result);
            if (value != null)
            {
                result.InnerText = value;
            }
            return result;
        }


        private void AddOutputRows(XmlElement rowHierarchyParent)
        {
            // The last group is the bottom, detail-level group; DisplayColumns must hold at least
            // one group here.
            OutputColumn[] bottomColumnGroup = Definition.DisplayColumns.LastOrDefault();
            // SubDetail columns get no column of their own; they are listed together in the
            // changed row further down.
            var deltaColumns = bottomColumnGroup.Where(c => c.IsSubDetail).ToList();

            // Static member for the bottom header row, kept with the detail group that follows it.
            AddElement(AddElement(rowHierarchyParent, "TablixMember", null), "KeepWithGroup", "After");

            // Details2 has no GroupExpressions, so it repeats once per data row. Its child members
            // map in order to the value row, the optional changed row and the subreport row.
            XmlElement details2 = AddElement(rowHierarchyParent, "TablixMember", null);
            var group2 = AddElement(details2, "Group", null);
            group2.SetAttribute("Name", "Details2");
            var members2 = AddElement(details2, "TablixMembers", null);


            // change rows and data
            AddElement(members2, "TablixMember", null);

            // change rows and header row
            if (deltaColumns.Any())
            {
                // Hidden when all SubDetail columns of the row are empty, so the changed row only
                // appears when there is something to show.
                var deltaMemberGroup = AddElement(members2, "TablixMember", null);
                AddVisibility(deltaMemberGroup, deltaColumns);
            }

            // BeforeAfter subreports
            var beforeAfterMemberGroup = AddElement(members2, "TablixMember", null);
            // Hides the subreport row unless the row's EventSource field equals the integer value
            // of EventSource.Insert.
            AddVisibilityForBeforeAfterSubreport(beforeAfterMemberGroup);

            // output matrix row
            XmlElement headerRow5 = AddElement(BodyRows, "TablixRow", null);
            // Body rows are appended in the same order as the leaf members above: header row,
            // value row, optional changed row, subreport row.
            AddElement(headerRow5, "Height", "0.23622in");
            var hedderRowCells5 = AddElement(headerRow5, "TablixCells", null);

            XmlElement attributeRow = AddElement(BodyRows, "TablixRow", null);
            AddElement(attributeRow, "Height", "0.23622in");
            var attributeRowCells = AddElement(attributeRow, "TablixCells", null);

            var outputLen = bottomColumnGroup.Length;
            // Each visible bottom column adds one column member, one body column, one header cell
            // and one value cell, keeping those counts equal.
            for (int columnIndex = 0; columnIndex < outputLen; columnIndex++)
            {
                var outputColumn = bottomColumnGroup[columnIndex];
                if (outputColumn.IsSubDetail) { continue; } // Skip delta columns

                AddElement(ColumnHierarchyMembers, "TablixMember", null);
                // GetColumnWidth gives the width in inches, written with an "in" suffix.
                AddElement(AddElement(BodyColumns, "TablixColumn", null), "Width", string.Format("{0}in", GetColumnWidth(outputColumn)));

                AddCell(hedderRowCells5, outputColumn, true, GetTextBoxName(outputColumn, true), 1, false);
                AddCell(attributeRowCells, outputColumn, false, GetTextBoxName(outputColumn, false), 1, false);
            }

            // An upper group wider than the bottom group's visible columns gets empty body columns,
            // so every row holds ColumnCount cells.
            for (int columnIndex = bottomColumnGroup.Count(c => !c.IsSubDetail); columnIndex < ColumnCount; columnIndex++)
            {
                // Borrows the width from the first group that has a visible column at this index.
                // For example, a bottom group with 2 visible columns and an upper group with 4
                // fills indexes 2 and 3 from that upper group's third and fourth columns. First
                // always finds one, since ColumnCount is the largest visible count.
                var widerColumn = Definition.DisplayColumns.Select(g => g.Where(c => !c.IsSubDetail).ElementAtOrDefault(columnIndex)).First(c => c != null);
                AddElement(ColumnHierarchyMembers, "TablixMember", null);
                AddElement(AddElement(BodyColumns, "TablixColumn", null), "Width", string.Format("{0}in", GetColumnWidth(widerColumn)));

                // A null column gives empty text and an Empty-numbered text box name.
                AddCell(hedderRowCells5, null, true, GetTextBoxName(null, true), 1, false);
                AddCell(attributeRowCells, null, false, GetTextBoxName(null, false), 1, false);
            }

            // changed row
            if (deltaColumns.Any())
            {
                XmlElement changedRow = AddElement(BodyRows, "TablixRow", null);
                AddElement(changedRow, "Height", "0.23622in");
                var changedRowCells = AddElement(changedRow, "TablixCells", null);
                // One cell spans all ColumnCount columns. isCustomCell skips the default
                // paragraph, and the returned Paragraphs element then receives one paragraph per
                // SubDetail column.
                var deltaRowCell = AddCell(changedRowCells, null, false, "SubDetailTextBox", ColumnCount, true);
                foreach (OutputColumn column in deltaColumns)
                {
                    // The Group0_ prefix keeps these names apart from the bottom row's names for
                    // the same column, which have no prefix, and from group rows, which start at
                    // Group1_.
                    AddParagraph(deltaRowCell, column, false, GetTextBoxName(column, false, 0));
                }

                // remained cells for merged column
                for (int i = 0; i < ColumnCount - 1; i++)
                {
                    AddElement(changedRowCells, "TablixCell", null);
                }
            }

            // insert delta subreport row
            XmlElement insertDeltaRow = AddElement(BodyRows, "TablixRow", null);
            AddElement(insertDeltaRow, "Height", "0.23622in");
            XmlElement insertDeltaRowCells = AddElement(insertDeltaRow, "TablixCells", null);
            XmlElement customCell = AddElement(insertDeltaRowCells, "TablixCell", null);
            XmlElement customCellContents = AddElement(customCell, "CellContents", null);
            // ColSpan is written by hand here because this cell holds a Subreport, not the Textbox
            // that AddCell builds.
            AddElement(customCellContents, "ColSpan", ColumnCount.ToString()); // merge colspans with data cell ¯\_(ツ)_/¯
            XmlElement subreport = AddElement(customCellContents, "Subreport", null);
            subreport.SetAttribute("Name", "BeforeAfterSubreport");
            AddElement(subreport, "ReportName", "BeforeAfterSubreport");
            XmlElement parameters = AddElement(subreport, "Parameters", null);
            XmlElement parameter = AddElement(parameters, "Parameter", null);
            // BeforeAfterEventId receives the current row's Id field, so each row's subreport is
            // driven by that row.
            parameter.SetAttribute("Name", "BeforeAfterEventId");
            AddElement(parameter, "Value", "=Fields!Id.Value");
            XmlElement delatCellStyle = AddElement(subreport, "Style", null);
            var border = AddElement(delatCellStyle, "Border", null);
            AddElement(border, "Color", "\u0023262626");
            AddElement(border, "Style", TextBoxBorderStyle.Solid.ToString());
            AddElement(delatCellStyle, "PaddingLeft", "2pt");
            AddElement(delatCellStyle, "PaddingRight", "2pt");
            AddElement(delatCellStyle, "PaddingTop", "2pt");
            AddElement(delatCellStyle, "PaddingBottom", "2pt");

            // remained cells for merged column
            for (int i = 0; i < ColumnCount - 1; i++)
            {
                AddElement(insertDeltaRowCells, "TablixCell", null);
            }
        }

        /// <summary>
        /// Builds one TablixCell with a bordered Textbox; headers get a background color and larger
        /// top padding. It returns the Paragraphs element rather than the cell, so callers can
        /// append more paragraphs. ColSpan is written only when it differs from 1.
        /// </summary>
        private XmlElement AddCell(XmlElement tablixRowHeaderCells, OutputColumn outputColumn, bool isHeader, string textBoxName, int colSpan = 1, bool isCustomCell = false)
        {
            XmlElement tablixCell = AddElement(tablixRowHeaderCells, "TablixCell", null);
            XmlElement cellContents = AddElement(tablixCell, "CellContents", null);
            XmlElement cellContentTextbox = AddElement(cellContents, "Textbox", null);
            cellContentTextbox.SetAttribute("Name", textBoxName);
            AddElement(cellContentTextbox, "CanGrow", "true");
            AddElement(cellContentTextbox, "KeepTogether", "true");

            XmlElement cellContentsParagraphs = AddElement(cellContentTextbox, "Paragraphs", null);
            // Custom cells start with no paragraph, and the caller fills them.
            if (isCustomCell == false)
            {
                AddParagraph(cellContentsParagraphs, outputColumn, isHeader, textBoxName);
            }
            XmlElement cellContentsTextboxStyle = AddElement(cellContentTextbox, "Style", null);
            var border = AddElement(cellContentsTextboxStyle, "Border", null);
            AddElement(border, "Color", "\u0023262626");
            AddElement(border, "Style", TextBoxBorderStyle.Solid.ToString());
            if (isHeader)
            {
                AddElement(cellContentsTextboxStyle, "BackgroundColor", "\u0023F2F2F4");
                AddElement(cellContentsTextboxStyle, "PaddingLeft", "3pt");
                AddElement(cellContentsTextboxStyle, "PaddingRight", "3pt");
                AddElement(cellContentsTextboxStyle, "PaddingTop", "4pt");
                AddElement(cellContentsTextboxStyle, "PaddingBottom", "1pt");
            }
            else
            {
                AddElement(cellContentsTextboxStyle, "PaddingLeft", "2pt");
                AddElement(cellContentsTextboxStyle, "PaddingRight", "2pt");
                AddElement(cellContentsTextboxStyle, "PaddingTop", "3pt");
                AddElement(cellContentsTextboxStyle, "PaddingBottom", "2pt");
            }

            if (colSpan != 1)
            {
                AddElement(cellContents, "ColSpan", colSpan.ToString());
            }
            return cellContentsParagraphs;
        }

        /// <summary>
        /// Adds one paragraph with a single text run, left-aligned for value cells. Headers show
        /// NameForReport, value cells show GetValueCellString(), and a null column gives an empty
        /// Value element.
        /// </summary>
        public XmlElement AddParagraph(XmlElement parent, OutputColumn outputColumn, bool isHeader, string textBoxName)
        {
            var paragraph = AddElement(parent, "Paragraph", null);
            var style = AddElement(paragraph, "Style", null);
            if (!isHeader)
            {
                AddElement(style, "TextAlign", "Left");
            }

            var textRun = AddElement(AddElement(paragraph, "TextRuns", null), "TextRun", null);
            string value = outputColumn == null ? null : (isHeader ? outputColumn.Column.NameForReport : outputColumn.Column.GetValueCellString());
            AddElement(textRun, "Value", value);
            var textRunStyle = AddElement(textRun, "Style", null);

            AddElement(textRunStyle, "FontFamily", "Segoe UI");
            // Export output uses 7pt text, on-screen output uses 9pt.
            if (IsExport)
            {
                AddElement(textRunStyle, "FontSize", "7pt");
            }
            else
            {
                AddElement(textRunStyle, "FontSize", "9pt");
            }

            if (isHeader)
            {
                AddElement(textRunStyle, "Color", "\u0023000000");
            }
            else
            {
                AddElement(textRunStyle, "Color", "\u0023262626");
            }
            return paragraph;
        }

        public void UpdatePageSize()
        {
            // Replaces the PageHeight text, or appends a PageHeight element to Page when it is
            // missing. Without a Page element, SelectSingleNode throws.
            var pageHeightNode = Template.SelectSingleNodeRdl("//x:Page/x:PageHeight") as XmlElement;
            if (pageHeightNode != null)
            {
                pageHeightNode.InnerText = ON_SCREEN_PAGE_HEIGHT;
            }
            else
            {
                AddElement(SelectSingleNode(Template, "//x:Page"), "PageHeight", ON_SCREEN_PAGE_HEIGHT);
            }
        }

        /// <summary>
        /// Builds names such as Group2_AmountHeaderTextBox for a header of column Amount in group
        /// 2, or AmountTextBox for an ungrouped value cell. Null columns take Empty plus the
        /// counter, which grows on each such call: a header call then a value call give
        /// Empty0HeaderTextBox and Empty1TextBox.
        /// </summary>
        private string GetTextBoxName(OutputColumn outputColumn, bool isHeader, int? groupIndex = null)
        {
            string name = outputColumn != null ? outputColumn.Column.Name : "Empty" + EmptyTextBoxIndex++;
            string rowNum = !groupIndex.HasValue ? string.Empty : string.Format("Group{0}_", groupIndex);
            return rowNum + name + (isHeader ? "Header" : string.Empty) + "TextBox";
        }

        private void ClearElements()
        {
            // RemoveAll drops all children and attributes, so the template's existing rows,
            // columns and members are discarded before rebuilding.
            ColumnHierarchyMembers.RemoveAll();
            RowHierarchyMembers.RemoveAll();
            BodyColumns.RemoveAll();
            BodyRows.RemoveAll();
        }

        private void InitializeElements()
        {
            // Any missing element throws through SelectSingleNode, so a template lacking
            // ContentTablix or its hierarchies or body fails before anything is cleared.
            var tablix = SelectSingleNode(Template, "//x:Body/x:ReportItems/x:Tablix[@Name='ContentTablix']");
            ColumnHierarchyMembers = SelectSingleNode(tablix, "x:TablixColumnHierarchy/x:TablixMembers");
            RowHierarchyMembers = SelectSingleNode(tablix, "x:TablixRowHierarchy/x:TablixMembers");
            XmlElement tablixBody = SelectSingleNode(tablix, "x:TablixBody");
            BodyRows = SelectSingleNode(tablixBody, "x:TablixRows");
            BodyColumns = SelectSingleNode(tablixBody, "x:TablixColumns");
        }


        /// <summary>
        /// Each new group is nested inside the previous group's TablixMembers, and the innermost
        /// TablixMembers is returned (RowHierarchyMembers itself when only the bottom group
        /// exists). For example, groups [Customer], [Order, Date] and [Item, Qty, Price] give
        /// Group1 on Customer containing Group2 on Order and Date, and the bottom group is left for
        /// AddOutputRows.
        /// </summary>
        private XmlElement AddGroupByRows()
        {
            XmlElement parent = RowHierarchyMembers;
            int groupIndex = 0;
            var excludedLastGroupColumns = Definition.DisplayColumns.Take(Definition.DisplayColumns.Length - 1); // except bottom master-child columns
            foreach (var columnGroup in excludedLastGroupColumns)
            {
                var candidateMember = AddElement(parent, "TablixMember", null);
                var group = AddElement(candidateMember, "Group", null);
                group.SetAttribute("Name", string.Format("Group{0}", groupIndex + 1));
                XmlElement groupExpressions = AddElement(group, "GroupExpressions", null);
                // Sort order follows the group's column order, with one SortExpression per grouped
                // column.
                XmlElement sortExpressions = AddElement(candidateMember, "SortExpressions", null);

                XmlElement tablixHeaderRow = AddElement(BodyRows, "TablixRow", null);
                AddElement(tablixHeaderRow, "Height", "0.23622in");
                XmlElement tablixRowHeaderCells = AddElement(tablixHeaderRow, "TablixCells", null);

                XmlElement tablixAttributeRow = AddElement(BodyRows, "TablixRow", null);
                AddElement(tablixAttributeRow, "Height", "0.23622in");
                XmlElement tablixAttributeCells = AddElement(tablixAttributeRow, "TablixCells", null);

                // Each group writes a header row and a value row of ColumnCount cells, and
                // positions past the group's length get empty cells. In the example, Customer's
                // rows hold one filled cell and two empty ones.
                for (var columnIndex = 0; columnIndex < ColumnCount; columnIndex++)
                {
                    if (columnIndex < columnGroup.Length)
                    {
                        var column = columnGroup[columnIndex];

                        // Grouping and sorting use Column.Name, while the visibility tests use
                        // ReportColumnName.
                        AddElement(groupExpressions, "GroupExpression", string.Format("=Fields!{0}.Value", column.Column.Name));
                        var sortExpression = AddElement(sortExpressions, "SortExpression", null);

                        AddElement(sortExpression, "Value", string.Format("=Fields!{0}.Value", column.Column.Name));

                        AddCell(tablixRowHeaderCells, column, true, GetTextBoxName(column, true, groupIndex + 1), 1, false);
                        AddCell(tablixAttributeCells, column, false, GetTextBoxName(column, false, groupIndex + 1), 1, false);
                    }
                    else
                    {
                        AddCell(tablixRowHeaderCells, null, true, GetTextBoxName(null, true, groupIndex + 1), 1, false);
                        AddCell(tablixAttributeCells, null, false, GetTextBoxName(null, false, groupIndex + 1), 1, false);
                    }
                }

                XmlElement members = AddElement(candidateMember, "TablixMembers", null);
                // These two static leaf members are kept with the group's contents and pair with
                // the header and value rows just added to BodyRows.
                AddElement(AddElement(members, "TablixMember", null), "KeepWithGroup", "After");
                AddElement(AddElement(members, "TablixMember", null), "KeepWithGroup", "After");
                // The next group, or the detail section, nests here.
                parent = members;
                groupIndex++;
            }
            return parent;
        }
    }
}

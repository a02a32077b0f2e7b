/*
 * A DevExpress WinForms user control that shows one page of audit events from a ReportsViewModel
 * in a grid, with a preview area under each row. The preview shows either the event's text as
 * formatted HTML or a picture of a hidden before/after changes grid. SetReportModel must be called
 * before SetPreviewData or any user action, because every handler reads or writes that model. When
 * the user changes the page, the sort or the column order, the value is written back to the model
 * before PageChanged, SortColumnChanged or ColumnsOrderChanged is raised. The Copy menu puts the
 * selected rows on the clipboard as plain text and as CF_HTML.
 */
using SelsaRen.Audit.Reports.Shared;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Controls.Reports;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Common.UI.Controls;
using DevExpress.Data;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Reports
{
    /// <summary>
    /// Row objects are PreviewGridItemWrapper instances, which cache preview images, sizes and HTML
    /// so measuring and drawing do not rebuild them for every paint.
    /// </summary>
    public class PreviewGrid : XtraUserControl
    {
        /// <summary>
        /// Raised only after the model's Columns, CurrentPage or Columns/OrderByColumn have been
        /// updated, so handlers can read the new values straight from the model.
        /// </summary>
        public event Action ColumnsOrderChanged;
        public event Action PageChanged;
        public event Action SortColumnChanged;

        /// <summary>
        /// If find does not occur, IndexOf returns -1 and Remove throws
        /// ArgumentOutOfRangeException, so callers must pass text that contains find.
        /// </summary>
        private static string ReplaceFirstOccurrence(string input, string find, string replace)
        {
            var index = input.IndexOf(find);
            return input.Remove(index, find.Length).Insert(index, replace);
        }

        /// <summary>
        /// Same as ReplaceFirstOccurrence, but works on the last match, which lets a closing tag
        /// near the end be targeted. A missing find throws in the same way.
        /// </summary>
        private static string ReplaceLastOccurrence(string input, string find, string replace)
        {
            var index = input.LastIndexOf(find);
            return input.Remove(index, find.Length).Insert(index, replace);
        }

        #region Members

        /// <summary>
        /// Hidden grid that is bound to one row's before/after changes at a time, rendered to a
        /// bitmap and copied through the clipboard to get that row's text and HTML.
        /// </summary>
        private DevExpress.XtraGrid.GridControl m_beforeAfterGrid;
        /// <summary>
        /// Padding around the before/after image inside the preview area. Top and left offset the
        /// drawing, and top plus bottom are added to the measured preview height.
        /// </summary>
        private int m_beforeAfterPreviewPaddingBottom;
        private int m_beforeAfterPreviewPaddingLeft = 5;
        private int m_beforeAfterPreviewPaddingTop = 5;

        /// <summary>
        /// Hit information for the right-click that opened the Copy menu.
        /// </summary>
        private GridHitInfo m_copyGridHitInfo;
        /// <summary>
        /// Text drawn in the middle of the grid while it has no rows. It starts as the initial
        /// message, and ClearGridInternal replaces it.
        /// </summary>
        private string m_gridInfoMessage = ReportsString.PreviewGridInitMessage;
        /// <summary>
        /// HTML-format rich text item and its view info, shared by all rows to lay out and paint
        /// the text previews.
        /// </summary>
        private RepositoryItemRichTextEdit m_previewTextRichEdit;
        private RichTextEditViewInfo m_previewTextRichEditViewInfo;
        /// <summary>
        /// Extra pixels added below the measured text height of a text preview.
        /// </summary>
        private const int m_previewTextPaddingBottom = 20;

        /// <summary>
        /// Holds columns, data, sort and paging. It is read and written without null checks, so it
        /// must be set before data is shown or the user interacts.
        /// </summary>
        private ReportsViewModel m_reportsModel;

        /// <summary>
        /// Off-screen SQL editor used only to turn event text into highlighted HTML for the text
        /// preview.
        /// </summary>
        private SqlEditor m_sqlEditor;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl lcMain;
        private DevExpress.XtraLayout.LayoutControlGroup lcgGrid;
        private PagerControl pcPager;
        private DevExpress.XtraLayout.LayoutControlItem lciPagerControl;
        private DevExpress.XtraEditors.LabelControl lblTotalEvents;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraBars.PopupMenu pmPreviewGrid;
        private DevExpress.XtraBars.BarButtonItem bbiCopy;
        private DevExpress.XtraBars.BarManager bmMain;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private PreviewGridControl previewGridControl;
        private PreviewGridView previewGridView;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;

        #endregion Members

        #region Public methods

        /// <summary>
        /// InitializeComponent must run first because InitializePreviewRowControls adds to the
        /// Controls collection it sets up. The global style subscription is removed again in
        /// Dispose.
        /// </summary>
        public PreviewGrid()
        {
            InitializeComponent();
            InitializePreviewRowControls();
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += Default_StyleChanged;
        }

        /// <summary>
        /// Unbinds the grid and shows the initial message instead of rows.
        /// </summary>
        public void ClearGrid()
        {
            ClearGridInternal(ReportsString.PreviewGridInitMessage);
        }

        /// <summary>
        /// Rebuilds all grid columns from the model's checked columns, then binds the current page
        /// of data. With no data it clears the grid and shows the no-events message. With data but
        /// no checked columns it returns after clearing the columns, before binding, paging or
        /// updating the total label.
        /// </summary>
        public void SetPreviewData()
        {
            previewGridView.Columns.Clear();
            // Deferred query: it is enumerated once by Count() and again by the foreach.
            var columns = m_reportsModel.Columns.Where(c => c.Checked);
            var orderByColumn = m_reportsModel.OrderByColumn;
            var dataSource = m_reportsModel.PreviewGridDataSource;

            if (dataSource == null || dataSource.Count == 0)
            {
                ClearGridInternal(ReportsString.NoEventsFound);
            }
            else
            {
                if (columns.Count() == 0)
                {
                    return;
                }

                // Counts only the columns actually added, so skipped text columns leave no gaps.
                // For example, checked [Date, TextData, Server] gives Date index 0 and Server
                // index 1.
                var currentVisibleIndex = 0;
                // One word-wrapping memo editor is shared by every column, so long values wrap
                // inside the 60 to 350 pixel widths.
                RepositoryItemMemoEdit wordWrapMemoEdit = new RepositoryItemMemoEdit()
                {
                    WordWrap = true
                };
                GridColumn currentColumn = null;
                foreach (var column in columns)
                {
                    // TextData columns get no grid column, because that content is shown in the
                    // row preview instead.
                    if (column.Column.ColumnType == ColumnType.TextData)
                    {
                        continue;
                    }
                    // The field path binds into the wrapper's EventView object. Tag keeps the
                    // model column, which the reorder and sort handlers read back to map grid
                    // columns to model columns.
                    currentColumn = new GridColumn()
                    {
                        Caption = column.Column.Column.NameForReport,
                        FieldName = $"EventView.{column.Column.Column.ReportColumnName}",
                        MaxWidth = 350,
                        MinWidth = 60,
                        VisibleIndex = currentVisibleIndex++,
                        Tag = column.Column,
                        ColumnEdit = wordWrapMemoEdit
                    };
                    currentColumn.OptionsFilter.AllowAutoFilter = false;
                    currentColumn.OptionsFilter.AllowFilter = false;

                    // The model's order is matched by column type, so the header shows the current
                    // sort arrow in the model's direction.
                    if (orderByColumn != null && column.Column.ColumnType == orderByColumn.ColumnType)
                    {
                        currentColumn.SortIndex = 1;
                        currentColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
                        currentColumn.SortOrder = orderByColumn.Descending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
                    }

                    previewGridView.Columns.Add(currentColumn);
                }

                // Headers are turned back on here because the empty-grid drawing hides them.
                previewGridView.OptionsView.ShowColumnHeaders = true;
                // Columns are best-fitted after binding so their widths reflect the loaded values.
                // The pager then gets the model's current page and page count.
                SetPreviewGridDataSource(dataSource);
                previewGridView.BestFitColumns(true);
                pcPager.Enabled = true;
                pcPager.SetPagesInfo(m_reportsModel.CurrentPage, m_reportsModel.PageCount);
            }
            // Reached on both the empty and the filled path, so the total always matches the model
            // after a successful call.
            lblTotalEvents.Text = m_reportsModel.TotalRows.ToString();
        }

        /// <summary>
        /// Must be called before SetPreviewData or any grid event, since those dereference the
        /// stored model.
        /// </summary>
        public void SetReportModel(ReportsViewModel reprotModel)
        {
            m_reportsModel = reprotModel;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Only DevExpress mouse arguments carry Handled. Setting it stops the view's own wheel
        /// scrolling so the caller can scroll by pixels itself.
        /// </summary>
        private static void HandleMouseEvent(MouseEventArgs e)
        {
            var myEvent = e as DevExpress.Utils.DXMouseEventArgs;

            if (myEvent == null)
            {
                return;
            }
            myEvent.Handled = true;
        }

        /// <summary>
        /// Adds one cell per string, each with a 1px solid black border. InnerText is encoded when
        /// rendered, so the values appear as literal text in the HTML.
        /// </summary>
        private void AddCells(HtmlTableRow row, params string[] parameters)
        {
            const string borderColorName = "rgb(0, 0, 0)";
            const string BorderStyleName = "solid";
            const string borderWidthValue = "1px";
            foreach (var parameter in parameters)
            {
                var cell = new HtmlTableCell();
                cell.InnerText = parameter;

                cell.Style.Add(HtmlTextWriterStyle.BorderColor, borderColorName);
                cell.Style.Add(HtmlTextWriterStyle.BorderStyle, BorderStyleName);
                cell.Style.Add(HtmlTextWriterStyle.BorderWidth, borderWidthValue);

                row.Cells.Add(cell);
            }
        }

        /// <summary>
        /// The message is stored before the data source is cleared, so the empty-grid drawing that
        /// follows shows the new text. The pager is disabled with 0 of 0 and the total is reset.
        /// Columns are left as they are.
        /// </summary>
        private void ClearGridInternal(string gridInfoMessage)
        {
            m_gridInfoMessage = gridInfoMessage;
            SetPreviewGridDataSource(null);
            pcPager.Enabled = false;
            pcPager.SetPagesInfo(0, 0);
            lblTotalEvents.Text = "0";
        }

        /// <summary>
        /// Builds one data object that holds both a plain-text and an HTML version, so the paste
        /// target can choose. An empty result skips that format. GetSelectedRowsText uses the
        /// clipboard itself, so the final SetDataObject must come last to replace what it left
        /// there.
        /// </summary>
        private void Copy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var dataObject = new DataObject();
            var selectedRowsText = GetSelectedRowsText();

            if (!string.IsNullOrEmpty(selectedRowsText))
            {
                dataObject.SetText(selectedRowsText, TextDataFormat.Text);
            }

            var selectedRowsHtml = GetSelectedRowsHtml();

            if (!string.IsNullOrEmpty(selectedRowsHtml))
            {
                dataObject.SetText(selectedRowsHtml, TextDataFormat.Html);
            }
            Clipboard.SetDataObject(dataObject);
        }

        /// <summary>
        /// Left-pads the number with zeros to ten digits, for example 105 becomes "0000000105".
        /// That matches the ten-zero placeholders, so replacing one never shifts the positions
        /// measured afterwards.
        /// </summary>
        private string CopyHTMLGetByteCountString(int byteCount)
        {
            var hiddenZeros = new string('0', 10 - byteCount.ToString().Length);
            return string.Format($"{ hiddenZeros}{byteCount}");
        }

        /// <summary>
        /// Drops each row's cached images when the look-and-feel style changes. The next
        /// MeasurePreviewHeight finds the before/after image null and rebuilds it in the new style.
        /// </summary>
        private void Default_StyleChanged(object sender, EventArgs e)
        {
            if (previewGridControl.DataSource is PreviewGridDataSource items)
            {
                foreach (PreviewGridItemWrapper item in items)
                {
                    item.PrevewBeforeAfterGridImage = null;
                    item.PrevewHTMLGridImage = null;
                }
            }
        }

        /// <summary>
        /// Binds the row's changes to the hidden grid, sizes that grid to its content and paints it
        /// into a bitmap. Along the way it copies all change rows through the clipboard, which
        /// overwrites the event's TextData and the row's PreviewTextHTML. It returns null for a
        /// null row and a 1x1 bitmap when the computed size is empty, so callers can always read
        /// Height from a non-null result.
        /// </summary>
        private Bitmap GetBeforeAfterGridImage(PreviewGridItemWrapper rowItem)
        {
            if (rowItem == null)
            {
                return null;
            }

            var gridView = m_beforeAfterGrid.MainView as GridView;

            // With no columns, the view builds new ones from the changes list bound below, so each
            // row gets columns matching its own changes.
            gridView.Columns.Clear();
            m_beforeAfterGrid.BindingContext = previewGridControl.BindingContext;
            m_beforeAfterGrid.DataSource = rowItem.EventView.BeforeAfterChanges.GetChanges();
            m_beforeAfterGrid.RefreshDataSource();
            gridView.BestFitColumns();
            var gridViewInfo = gridView.GetViewInfo() as GridViewInfo;
            // Height is the view's full content height calculated within this control's client
            // size. Scrollbars are off, so nothing is hidden behind them.
            m_beforeAfterGrid.Height = gridViewInfo.CalcRealViewHeight(new Rectangle(0, 0, ClientSize.Width, ClientSize.Height), true);
            // Width is the sum of the best widths of the visible columns. For example, best widths
            // 80 and 120 give a 200 pixel bitmap.
            var width = 0;
            foreach (var column in gridView.Columns)
            {
                var gridColumn = column as GridColumn;
                if (gridColumn != null)
                {
                    if (gridColumn.Visible)
                    {
                        width += gridViewInfo.CalcColumnBestWidth(gridColumn);
                    }
                }
            }

            m_beforeAfterGrid.Width = width;

            Bitmap result;
            try
            {
                // The user's clipboard is saved and restored around the copy. If any clipboard
                // call throws, the row's text and HTML stay as they were, and the rest of the
                // method still runs.
                var backup = Clipboard.GetDataObject();
                gridView.SelectAll();
                gridView.CopyToClipboard();

                var data = Clipboard.GetDataObject();
                rowItem.EventView.TextData = data.GetData(DataFormats.Text, true).ToString();
                rowItem.PreviewTextHTML = data.GetData(DataFormats.Html, true).ToString();

                Clipboard.SetDataObject(backup);
            }
            catch
            {
                //Clipboard can fail if other process is locking it, this functionality is not crucial
            }
            // Clears the selection made for the copy so it does not appear highlighted in the
            // bitmap.
            gridView.ClearSelection();

            result = null;
            // A zero width, for example when no column is visible, or a zero height falls back to
            // a 1x1 bitmap instead of an invalid size.
            if (m_beforeAfterGrid.Width > 0 && m_beforeAfterGrid.Height > 0)
            {
                result = new Bitmap(m_beforeAfterGrid.Width, m_beforeAfterGrid.Height);
                m_beforeAfterGrid.DrawToBitmap(result, new Rectangle(0, 0, result.Width, result.Height));
            }
            else
            {
                result = new Bitmap(1, 1);
            }

            return result;
        }

        /// <summary>
        /// Returns the model columns stored in the grid columns' Tag, in on-screen order, or null
        /// when the grid has no columns.
        /// </summary>
        private List<OutputColumn> GetColumnsOrder()
        {
            if (previewGridView.Columns.Count > 0)
            {
                return previewGridView.Columns.OrderBy(c => c.VisibleIndex).Select(col => col.Tag as OutputColumn).ToList();
            }
            return null;
        }

        /// <summary>
        /// Fixed eleven headers, in the same order as the eleven values in GetHtmlRow. They do not
        /// depend on which grid columns are shown. Their count also sets the span of the text rows.
        /// </summary>
        private HtmlTableRow GetHeaderRow()
        {
            HtmlTableRow headerRow = new HtmlTableRow();
            SetDataRowStyle(headerRow);
            var headerParameters = new string[]
            {
                "Date",
                "Server",
                "Database",
                "Login",
                "Application",
                "Client host",
                "Schema",
                "Object",
                "Operation",
                "Access list",
                "State"
            };
            AddCells(headerRow, headerParameters);
            return headerRow;
        }

        /// <summary>
        /// Builds one HTML row from the event's display fields, in the order of GetHeaderRow.
        /// </summary>
        private HtmlTableRow GetHtmlRow(PreviewGridItemWrapper previewRow)
        {
            HtmlTableRow previewValueRow = new HtmlTableRow();
            SetDataRowStyle(previewValueRow);
            var previewRowParameters = new string[]
            {
                previewRow.EventView.StartTimeAsDateTime,
                previewRow.EventView.ServerName,
                previewRow.EventView.DatabaseName,
                previewRow.EventView.LoginName,
                previewRow.EventView.ApplicationName,
                previewRow.EventView.ClientHostName,
                previewRow.EventView.SchemaName,
                previewRow.EventView.ObjectName,
                previewRow.EventView.OperationText,
                previewRow.EventView.AccessedObjectsListText,
                previewRow.EventView.SuccessText
            };
            AddCells(previewValueRow, previewRowParameters);
            return previewValueRow;
        }

        /// <summary>
        /// Takes the first grid column, in collection order, that has a sort index, and turns it
        /// into the model's sort description. It returns null when nothing is sorted or that
        /// column's Tag is not an OutputColumn.
        /// </summary>
        private OrderByColumn GetOrderByColumn()
        {
            OrderByColumn result = null;

            GridColumn sortedColumn = null;

            foreach (GridColumn column in previewGridView.Columns)
            {
                if (column.SortIndex > -1)
                {
                    sortedColumn = column;
                    break;
                }
            }

            if (sortedColumn != null)
            {
                var outputColumn = sortedColumn.Tag as OutputColumn;

                if (outputColumn != null)
                {
                    result = new OrderByColumn
                    {
                        ColumnType = outputColumn.ColumnType,
                        Descending = sortedColumn.SortOrder == ColumnSortOrder.Descending
                    };
                }
            }

            return result;
        }

        /// <summary>
        /// Measures the text with GDI+ in the grid's font and truncates to whole pixels. For
        /// example, 120.7 by 41.9 becomes 120 by 41.
        /// </summary>
        private Size GetPreviewTextSize(string previewText)
        {
            Size size;

            using (var g = previewGridControl.CreateGraphics())
            {
                var textSize = g.MeasureString(previewText, previewGridControl.Font);
                size = new Size
                {
                    Width = (int)textSize.Width,
                    Height = (int)textSize.Height
                };
            }

            return size;
        }

        /// <summary>
        /// Walks row handles from 0 upward, so the result follows display order rather than the
        /// order rows were clicked. Rows that are not PreviewGridItemWrapper are left out.
        /// </summary>
        private List<PreviewGridItemWrapper> GetSelectedRows()
        {
            List<PreviewGridItemWrapper> selectedRows = new List<PreviewGridItemWrapper>();
            for (int rowHandle = 0; rowHandle < previewGridView.RowCount; rowHandle++)
            {
                if (previewGridView.GetSelectedRows().Contains(rowHandle))
                {
                    var previewRow = previewGridView.GetRow(rowHandle) as PreviewGridItemWrapper;
                    if (previewRow != null)
                    {
                        selectedRows.Add(previewRow);
                    }
                }
            }

            return selectedRows;
        }

        /// <summary>
        /// Builds an HTML table with the fixed header row, then one row per selected event. Each
        /// event with text gets a full-width row holding its PreviewTextHTML as raw markup. The
        /// table is wrapped in html, head, title and body tags and passed to MakeCopieble, which
        /// searches for the literal body and html tags written here.
        /// </summary>
        private string GetSelectedRowsHtml()
        {
            var previewRows = GetSelectedRows();
            HtmlTable table = new HtmlTable();
            table.Style.Add(HtmlTextWriterStyle.BorderCollapse, "collapse");
            table.Style.Add(HtmlTextWriterStyle.Width, "100%");
            table.Style.Add(HtmlTextWriterStyle.BorderColor, "rgb(0, 0, 0)");
            table.Style.Add(HtmlTextWriterStyle.BorderStyle, "solid");
            table.Style.Add(HtmlTextWriterStyle.BorderWidth, "1px");

            HtmlTableRow headerRow = GetHeaderRow();
            table.Rows.Add(headerRow);
            foreach (PreviewGridItemWrapper previewRow in previewRows)
            {
                table.Rows.Add(GetHtmlRow(previewRow));
                if (!string.IsNullOrEmpty(previewRow.EventView.TextData))
                {
                    HtmlTableCell cell = new HtmlTableCell();
                    cell.InnerHtml = previewRow.PreviewTextHTML;
                    cell.ColSpan = headerRow.Cells.Count;
                    HtmlTableRow textRow = new HtmlTableRow();
                    textRow.Cells.Add(cell);
                    table.Rows.Add(textRow);
                }
            }

            using (StringWriter sw = new StringWriter())
            {
                HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Html);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Head);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Title);
                htmlWriter.RenderEndTag();
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Body);
                table.RenderControl(htmlWriter);
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
                var html = sw.ToString();
                return MakeCopieble(html);
            }
        }

        /// <summary>
        /// Takes the header and row lines from the grid's own plain-text copy, then builds a block
        /// with a dash line under the header and after every event. Events with text get a labelled
        /// text block. The clipboard is overwritten by the grid copy, and the caller replaces it
        /// afterwards.
        /// </summary>
        private string GetSelectedRowsText()
        {
            previewGridView.CopyToClipboard();
            var data = Clipboard.GetDataObject();
            var clipboardText = data.GetData(DataFormats.Text, true).ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // The separator is as long as the header line. For example, a 40-character header
            // gives 40 dashes.
            var separator = new string('-', clipboardText[0].Count());
            var textEvents = new List<string>();

            textEvents.Add(clipboardText[0]);
            textEvents.Add(separator);
            var previewRows = GetSelectedRows();
            foreach (PreviewGridItemWrapper previewRow in previewRows)
            {
                // Uses the row's position in the selection list to pick its line after the header,
                // which relies on the grid copying rows in the same display order.
                textEvents.Add(clipboardText[previewRows.IndexOf(previewRow) + 1]);
                if (!string.IsNullOrEmpty(previewRow.EventView.TextData))
                {
                    var eventTextHead = previewRow.EventView.IsBeforeAfterDetailsVisible ? "Before after" : "Text";
                    textEvents.Add(eventTextHead + Environment.NewLine + previewRow.EventView.TextData);
                }
                textEvents.Add(separator);
            }
            return string.Join(Environment.NewLine, textEvents);
        }

        /// <summary>
        /// The shown columns are stored back into the model as checked, in their visible order, and
        /// the other columns keep their places, so the next query uses the order the user set.
        /// </summary>
        private void gridViewPreviewMain_ColumnPositionChanged(object sender, EventArgs e)
        {
            var order = GetColumnsOrder();
            var next = 0;
            // Checked columns are replaced in model order by the next column from the grid order,
            // and all other columns stay put. For example, model [A checked, B unchecked, C
            // checked] with C dragged before A gives order [C, A] and result [C, B, A]. TextData
            // columns are not in the grid, so they keep their slots.
            m_reportsModel.Columns = m_reportsModel.Columns.Select(c => order.Contains(c.Column) ? new ColumnWrapper(order[next++], true) : c).ToList();
            ColumnsOrderChanged?.Invoke();
        }

        /// <summary>
        /// Draws the stored message centered in the skin's window-text colour while the view has no
        /// rows, and hides the headers. For example, a view 700 wide and text 200 wide put the text
        /// at x = 250. Any drawing exception is logged and not rethrown.
        /// </summary>
        private void gridViewPreviewMain_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e)
        {
            if (previewGridView.RowCount == 0)
            {
                try
                {
                    var color = CommonSkins.GetSkin(previewGridControl.LookAndFeel).Colors.GetColor(CommonColors.WindowText);
                    SizeF size = e.Graphics.MeasureString(m_gridInfoMessage, previewGridControl.Font);
                    e.Graphics.DrawString(m_gridInfoMessage, previewGridControl.Font, new SolidBrush(color), new PointF((previewGridView.ViewRect.Width - size.Width) / 2, (previewGridView.ViewRect.Height - size.Height) / 2));
                    previewGridView.OptionsView.ShowColumnHeaders = false;
                }
                catch (Exception ex)
                {
                    SelsaRen.Common.Logging.Logger.Exception(ex);
                }
            }
        }

        /// <summary>
        /// Before/after rows draw their cached image offset by the padding. If that image is not
        /// built yet, the event is left unhandled and the grid draws its default preview. Other
        /// rows regenerate their HTML from TextData on every paint, load it into the shared
        /// rich-text view info and paint it over the row background.
        /// </summary>
        private void gridViewPreviewMain_CustomDrawRowPreview(object sender, RowObjectCustomDrawEventArgs e)
        {
            var view = sender as GridView;
            var viewInfo = view.GetViewInfo() as GridViewInfo;

            var rowInfo = viewInfo?.GetGridRowInfo(e.RowHandle);

            if (rowInfo == null)
            {
                return;
            }

            var row = view.GetRow(e.RowHandle) as PreviewGridItemWrapper;

            if (row == null)
            {
                return;
            }

            if (row.EventView.IsBeforeAfterDetailsVisible)
            {
                if (row.PrevewBeforeAfterGridImage != null)
                {
                    int x = e.Bounds.X + m_beforeAfterPreviewPaddingLeft;
                    int y = e.Bounds.Y + m_beforeAfterPreviewPaddingTop;

                    e.Graphics.DrawImage(row.PrevewBeforeAfterGridImage, x, y);
                    e.Handled = true;

                    return;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(row.EventView.TextData))
                {
                    m_sqlEditor.Text = row.EventView.TextData;
                    var htmlText = m_sqlEditor.TextToHtml("Untitled");
                    // Removes each inline background colour up to its first semicolon, so the
                    // filled row colour shows through. For example,
                    // "background-color:#FFF;color:#000" becomes "color:#000".
                    htmlText = Regex.Replace(htmlText, "background-color:.*?;", "");
                    row.PreviewTextHTML = htmlText;
                }

                // Loads PreviewTextHTML even when TextData is empty, so rows whose HTML was set
                // while building the before/after image still show it.
                m_previewTextRichEditViewInfo.LoadText(row.PreviewTextHTML);
                m_previewTextRichEditViewInfo.UpdatePaintAppearance();
                m_previewTextRichEditViewInfo.CalcViewInfo(e.Graphics, MouseButtons.None, new Point(), e.Bounds);
                // Uses the row's own background colour so even-row shading continues into the
                // preview area.
                e.Graphics.FillRectangle(new SolidBrush(rowInfo.Appearance.BackColor), e.Bounds);
                RichTextEditPainter.DrawRTF(m_previewTextRichEditViewInfo, e.Cache);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores the grid's new sort in the model before notifying, so listeners see the updated
        /// order.
        /// </summary>
        private void gridViewPreviewMain_EndSorting(object sender, EventArgs e)
        {
            m_reportsModel.OrderByColumn = GetOrderByColumn();
            SortColumnChanged?.Invoke();
        }

        /// <summary>
        /// A preview height of 0 hides the preview for rows without text. Before/after rows build
        /// their image on first measure and use image height plus padding, for example 80 + 5 + 0 =
        /// 85. Text rows cache the measured text size and add 20, for example 41 + 20 = 61.
        /// </summary>
        private void gridViewPreviewMain_MeasurePreviewHeight(object sender, RowHeightEventArgs e)
        {
            var view = sender as GridView;

            var row = view?.GetRow(e.RowHandle) as PreviewGridItemWrapper;

            if (row == null || string.IsNullOrEmpty(row.EventView.TextData))
            {
                e.RowHeight = 0;
                return;
            }

            if (row.EventView.IsBeforeAfterDetailsVisible)
            {
                if (row.PrevewBeforeAfterGridImage == null)
                {
                    row.PrevewBeforeAfterGridImage = GetBeforeAfterGridImage(row);
                }
                e.RowHeight = row.PrevewBeforeAfterGridImage.Height + m_beforeAfterPreviewPaddingTop + m_beforeAfterPreviewPaddingBottom;
                return;
            }

            if (row.PreviewTextSize == null)
            {
                row.PreviewTextSize = GetPreviewTextSize(row.EventView.TextData);
            }
            e.RowHeight = row.PreviewTextSize.Value.Height + m_previewTextPaddingBottom;
        }

        /// <summary>
        /// Shows the Copy menu at the mouse position only for right-clicks on a row or a cell, and
        /// remembers where the click landed.
        /// </summary>
        private void gridViewPreviewMain_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.HitInfo.InRowCell || e.HitInfo.InRow)
            {
                m_copyGridHitInfo = e.HitInfo;
                pmPreviewGrid.ShowPopup(System.Windows.Forms.Control.MousePosition);
            }
        }

        /// <summary>
        /// Creates the helpers shared by all rows. The hidden changes grid has no scrollbars,
        /// footer, indicator or group panel, so its measured height and bitmap hold only headers
        /// and rows. It allows multi-row selection with text and HTML clipboard formats, so
        /// SelectAll followed by CopyToClipboard copies every change row.
        /// </summary>
        private void InitializePreviewRowControls()
        {
            m_sqlEditor = new SqlEditor()
            {
                LineNumbers = false,
                SqlEditorScrollBarType = SqlEditorScrollBarType.None
            };

            m_previewTextRichEdit = new RepositoryItemRichTextEdit() { DocumentFormat = DevExpress.XtraRichEdit.DocumentFormat.Html };
            m_previewTextRichEditViewInfo = new RichTextEditViewInfo(m_previewTextRichEdit);

            //text changes grid
            m_beforeAfterGrid = new DevExpress.XtraGrid.GridControl();
            var changesGridView = new GridView(m_beforeAfterGrid);
            changesGridView.OptionsView.ColumnAutoWidth = false;
            changesGridView.OptionsView.ShowAutoFilterRow = false;
            changesGridView.OptionsView.ShowFooter = false;
            changesGridView.OptionsView.ShowIndicator = false;
            changesGridView.OptionsView.ShowGroupPanel = false;
            changesGridView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            changesGridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            changesGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            changesGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            changesGridView.OptionsClipboard.AllowHtmlFormat = DevExpress.Utils.DefaultBoolean.True;
            changesGridView.OptionsClipboard.AllowTxtFormat = DevExpress.Utils.DefaultBoolean.True;
            changesGridView.OptionsClipboard.ClipboardMode = DevExpress.Export.ClipboardMode.PlainText;
            changesGridView.OptionsSelection.MultiSelect = true;
            changesGridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.RowSelect;
            m_beforeAfterGrid.MainView = changesGridView;
            m_beforeAfterGrid.Visible = false;
            Controls.Add(m_beforeAfterGrid);
        }

        /// <summary>
        /// Wraps the HTML in the Windows clipboard HTML format: a version line, four offset lines
        /// and fragment markers around the body content. Empty input is returned unchanged. The
        /// input must contain the body opening and closing tags, or the replace helpers throw. Each
        /// offset is a character index into the final string.
        /// </summary>
        private string MakeCopieble(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            // The four offset lines start with zero values of fixed width and are filled in below,
            // once the markers are in place.
            input = "Version:0.9\r\nStartHTML:0000000000\r\nEndHTML:0000000000\r\nStartFragment:0000000000\r\nEndFragment:0000000000\r\n<!DOCTYPE html>\r\n" + input;
            input = ReplaceFirstOccurrence(input, "<body>", "<body>\r\n<!--StartFragment-->");
            input = ReplaceLastOccurrence(input, "</body>", "<!--EndFragment-->\r\n</body>");

            // The header before the DOCTYPE is always 13 + 22 + 20 + 26 + 24 = 105 characters
            // long, so StartHTML is written as "0000000105".
            var temp = input.IndexOf("<!DOCTYPE");
            // The pattern matches the header name and its digits, so its old value is replaced
            // rather than added to.
            input = Regex.Replace(input, $"{"StartHTML:"}[0-9]*", $"{"StartHTML:"}{CopyHTMLGetByteCountString(temp)}");

            // EndHTML points just past the closing html tag, and StartFragment just past its
            // marker, while EndFragment points at the start of its marker.
            temp = input.IndexOf("</html>") + "</html>".Length;
            input = Regex.Replace(input, $"{"EndHTML:"}[0-9]*", $"{"EndHTML:"}{CopyHTMLGetByteCountString(temp)}");

            temp = input.IndexOf("<!--StartFragment-->") + "<!--StartFragment-->".Length;
            input = Regex.Replace(input, $"{"StartFragment:"}[0-9]*", $"{"StartFragment:"}{CopyHTMLGetByteCountString(temp)}");

            temp = input.IndexOf("<!--EndFragment-->");
            input = Regex.Replace(input, $"{"EndFragment:"}[0-9]*", $"{"EndFragment:"}{CopyHTMLGetByteCountString(temp)}");

            return input;
        }

        /// <summary>
        /// Changes only the model's CurrentPage according to the kind of pager action. A typed page
        /// comes from the pager. The grid is not rebound here, and listeners to PageChanged do
        /// that.
        /// </summary>
        private void pcPager_PageChange(PagerControl.PageChangeType obj)
        {
            switch (obj)
            {
                case PagerControl.PageChangeType.FirstPage:
                    m_reportsModel.CurrentPage = 1;
                    break;

                case PagerControl.PageChangeType.LastPage:
                    m_reportsModel.CurrentPage = m_reportsModel.PageCount;
                    break;

                case PagerControl.PageChangeType.NextPage:
                    m_reportsModel.CurrentPage++;
                    break;

                case PagerControl.PageChangeType.PreviousPage:
                    m_reportsModel.CurrentPage--;
                    break;

                case PagerControl.PageChangeType.ManuallyEntered:
                    m_reportsModel.CurrentPage = pcPager.PageIndexManuallyEntered;
                    break;
            }

            PageChanged?.Invoke();
        }

        /// <summary>
        /// Scrolls by pixels using the wheel delta, for example one notch up (delta 120) moves the
        /// top 120 pixels up the content.
        /// </summary>
        private void previewGridView_MouseWheel(object sender, MouseEventArgs e)
        {
            HandleMouseEvent(e);
            previewGridView.TopRowPixel -= e.Delta;
        }

        /// <summary>
        /// Applies the same inline styles to header and data rows. The width 9.0909...% is 100
        /// divided by the eleven columns of the copied table.
        /// </summary>
        private void SetDataRowStyle(HtmlTableRow row)
        {
            const string textAlignName = "left";
            const string verticalAlignName = "middle";
            const string borderColorName = "rgb(0, 0, 0)";
            const string borderStyleName = "solid";
            const string borderWithValue = "1px";
            const string backgroundColorName = "rgb(255, 255, 255)";
            const string colorName = "rgb(64, 64, 64)";
            const string fontStyleName = "normal";
            const string fontWeigthName = "normal";
            const string fontFamilyValue = "Calibri";
            const string fontSizeValue = "11pt";
            const string paddingValue = "0px 7.2px";
            const string widthValue = "9.09090909090909%";
            const string whiteSpaceValue = "nowrap";

            row.Style.Add(HtmlTextWriterStyle.TextAlign, textAlignName);
            row.Style.Add(HtmlTextWriterStyle.VerticalAlign, verticalAlignName);
            row.Style.Add(HtmlTextWriterStyle.BorderColor, borderColorName);
            row.Style.Add(HtmlTextWriterStyle.BorderStyle, borderStyleName);
            row.Style.Add(HtmlTextWriterStyle.BorderWidth, borderWithValue);
            row.Style.Add(HtmlTextWriterStyle.BackgroundColor, backgroundColorName);
            row.Style.Add(HtmlTextWriterStyle.Color, colorName);
            row.Style.Add(HtmlTextWriterStyle.FontStyle, fontStyleName);
            row.Style.Add(HtmlTextWriterStyle.FontWeight, fontWeigthName);
            row.Style.Add(HtmlTextWriterStyle.FontFamily, fontFamilyValue);
            row.Style.Add(HtmlTextWriterStyle.FontSize, fontSizeValue);
            row.Style.Add(HtmlTextWriterStyle.Padding, paddingValue);
            row.Style.Add(HtmlTextWriterStyle.Width, widthValue);
            row.Style.Add(HtmlTextWriterStyle.WhiteSpace, whiteSpaceValue);
        }

        /// <summary>
        /// Assigning null first means that rebinding the same collection still goes through a fresh
        /// bind before the refresh.
        /// </summary>
        private void SetPreviewGridDataSource(object ds)
        {
            previewGridControl.DataSource = null;
            previewGridControl.DataSource = ds;
            previewGridControl.RefreshDataSource();
        }
        #endregion Private methods

        #region Component Designer generated code

        /// <summary>
        /// The style event is static, so it would keep this control referenced after disposal if
        /// the handler were not removed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged -= Default_StyleChanged;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. It turns on the preview area, multi-select and plain-text
        /// clipboard mode that the copy code parses, wires the view, pager and Copy handlers, and
        /// starts the pager disabled until data is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.previewGridControl = new PreviewGridControl();
            this.previewGridView = new PreviewGridView();
            this.bmMain = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.bbiCopy = new DevExpress.XtraBars.BarButtonItem();
            this.lblTotalEvents = new DevExpress.XtraEditors.LabelControl();
            this.pcPager = new PagerControl();
            this.lcgGrid = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciPagerControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.pmPreviewGrid = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.previewGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPagerControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmPreviewGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomization = false;
            this.lcMain.Controls.Add(this.previewGridControl);
            this.lcMain.Controls.Add(this.lblTotalEvents);
            this.lcMain.Controls.Add(this.pcPager);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Margin = new System.Windows.Forms.Padding(0);
            this.lcMain.Name = "lcMain";
            this.lcMain.Root = this.lcgGrid;
            this.lcMain.Size = new System.Drawing.Size(716, 359);
            this.lcMain.TabIndex = 0;
            this.lcMain.Text = "layoutControl1";
            // 
            // previewGridControl
            // 
            this.previewGridControl.Location = new System.Drawing.Point(2, 2);
            this.previewGridControl.MainView = this.previewGridView;
            this.previewGridControl.MenuManager = this.bmMain;
            this.previewGridControl.Name = "previewGridControl";
            this.previewGridControl.Size = new System.Drawing.Size(712, 323);
            this.previewGridControl.TabIndex = 12;
            this.previewGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.previewGridView});
            // 
            // previewGridView
            // 
            this.previewGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.previewGridView.GridControl = this.previewGridControl;
            this.previewGridView.Name = "previewGridView";
            this.previewGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.previewGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.previewGridView.OptionsBehavior.AllowPartialRedrawOnScrolling = false;
            this.previewGridView.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.True;
            this.previewGridView.OptionsBehavior.Editable = false;
            this.previewGridView.OptionsBehavior.ReadOnly = true;
            this.previewGridView.OptionsClipboard.AllowHtmlFormat = DevExpress.Utils.DefaultBoolean.True;
            this.previewGridView.OptionsClipboard.ClipboardMode = DevExpress.Export.ClipboardMode.PlainText;
            this.previewGridView.OptionsDetail.EnableMasterViewMode = false;
            this.previewGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.previewGridView.OptionsFilter.AllowFilterEditor = false;
            this.previewGridView.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.previewGridView.OptionsFilter.AllowMRUFilterList = false;
            this.previewGridView.OptionsFind.AllowFindPanel = false;
            this.previewGridView.OptionsMenu.EnableColumnMenu = false;
            this.previewGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.previewGridView.OptionsSelection.MultiSelect = true;
            this.previewGridView.OptionsView.ColumnAutoWidth = false;
            this.previewGridView.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.False;
            this.previewGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.previewGridView.OptionsView.RowAutoHeight = true;
            this.previewGridView.OptionsView.ShowDetailButtons = false;
            this.previewGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.previewGridView.OptionsView.ShowGroupPanel = false;
            this.previewGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            this.previewGridView.OptionsView.ShowIndicator = false;
            this.previewGridView.OptionsView.ShowPreview = true;
            this.previewGridView.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.True;
            this.previewGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
            this.previewGridView.CustomDrawRowPreview += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gridViewPreviewMain_CustomDrawRowPreview);
            this.previewGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridViewPreviewMain_PopupMenuShowing);
            this.previewGridView.MeasurePreviewHeight += new DevExpress.XtraGrid.Views.Grid.RowHeightEventHandler(this.gridViewPreviewMain_MeasurePreviewHeight);
            this.previewGridView.CustomDrawEmptyForeground += new DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler(this.gridViewPreviewMain_CustomDrawEmptyForeground);
            this.previewGridView.EndSorting += new System.EventHandler(this.gridViewPreviewMain_EndSorting);
            this.previewGridView.ColumnPositionChanged += new System.EventHandler(this.gridViewPreviewMain_ColumnPositionChanged);
            this.previewGridView.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.previewGridView_MouseWheel);
            // 
            // bmMain
            // 
            this.bmMain.AllowCustomization = false;
            this.bmMain.DockControls.Add(this.barDockControlTop);
            this.bmMain.DockControls.Add(this.barDockControlBottom);
            this.bmMain.DockControls.Add(this.barDockControlLeft);
            this.bmMain.DockControls.Add(this.barDockControlRight);
            this.bmMain.Form = this;
            this.bmMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiCopy});
            this.bmMain.MaxItemId = 1;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.bmMain;
            this.barDockControlTop.Size = new System.Drawing.Size(716, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 359);
            this.barDockControlBottom.Manager = this.bmMain;
            this.barDockControlBottom.Size = new System.Drawing.Size(716, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.bmMain;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 359);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(716, 0);
            this.barDockControlRight.Manager = this.bmMain;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 359);
            // 
            // bbiCopy
            // 
            this.bbiCopy.Caption = "Copy";
            this.bbiCopy.Id = 0;
            this.bbiCopy.ImageOptions.Image = Resources.Copy_16;
            this.bbiCopy.Name = "bbiCopy";
            this.bbiCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Copy_ItemClick);
            // 
            // lblTotalEvents
            // 
            this.lblTotalEvents.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTotalEvents.Location = new System.Drawing.Point(72, 336);
            this.lblTotalEvents.Name = "lblTotalEvents";
            this.lblTotalEvents.Size = new System.Drawing.Size(6, 13);
            this.lblTotalEvents.StyleController = this.lcMain;
            this.lblTotalEvents.TabIndex = 11;
            this.lblTotalEvents.Text = "0";
            // 
            // pcPager
            // 
            this.pcPager.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pcPager.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pcPager.Enabled = false;
            this.pcPager.Location = new System.Drawing.Point(248, 330);
            this.pcPager.Margin = new System.Windows.Forms.Padding(0);
            this.pcPager.Name = "pcPager";
            this.pcPager.Size = new System.Drawing.Size(235, 29);
            this.pcPager.TabIndex = 10;
            this.pcPager.PageChange += new System.Action<PagerControl.PageChangeType>(this.pcPager_PageChange);
            // 
            // lcgGrid
            // 
            this.lcgGrid.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgGrid.GroupBordersVisible = false;
            this.lcgGrid.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPagerControl,
            this.layoutControlItem2,
            this.layoutControlItem3});
            this.lcgGrid.Location = new System.Drawing.Point(0, 0);
            this.lcgGrid.Name = "lcgGrid";
            this.lcgGrid.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgGrid.Size = new System.Drawing.Size(716, 359);
            this.lcgGrid.TextVisible = false;
            // 
            // lciPagerControl
            // 
            this.lciPagerControl.Control = this.pcPager;
            this.lciPagerControl.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lciPagerControl.FillControlToClientArea = false;
            this.lciPagerControl.Location = new System.Drawing.Point(80, 327);
            this.lciPagerControl.MaxSize = new System.Drawing.Size(170, 32);
            this.lciPagerControl.MinSize = new System.Drawing.Size(1, 32);
            this.lciPagerControl.Name = "lciPagerControl";
            this.lciPagerControl.Padding = new DevExpress.XtraLayout.Utils.Padding(-65, 0, 0, 0);
            this.lciPagerControl.Size = new System.Drawing.Size(636, 32);
            this.lciPagerControl.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciPagerControl.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 3, 0);
            this.lciPagerControl.TextSize = new System.Drawing.Size(0, 0);
            this.lciPagerControl.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.lblTotalEvents;
            this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.layoutControlItem2.FillControlToClientArea = false;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 327);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(80, 32);
            this.layoutControlItem2.Text = "Total events: ";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(67, 13);
            this.layoutControlItem2.TrimClientAreaToControl = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.previewGridControl;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(716, 327);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // pmPreviewGrid
            // 
            this.pmPreviewGrid.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCopy)});
            this.pmPreviewGrid.Manager = this.bmMain;
            this.pmPreviewGrid.Name = "pmPreviewGrid";
            // 
            // PreviewGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PreviewGrid";
            this.Size = new System.Drawing.Size(716, 359);
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.previewGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.previewGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPagerControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmPreviewGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code
    }
}

/*
 * Provides a docked error-list control. Callers push BaseErrorDescription items through SetErrors,
 * AddError, AddErrors or RemoveErrors; each edits the master list under its lock and then calls
 * UpdateView. UpdateView moves itself onto the UI thread, renumbers the master list, passes a
 * sorted copy into the view list and sets the virtual list size, and RetrieveVirtualItem then
 * builds rows on demand. Column widths are kept filling the client width: the description column
 * is re-fitted on resize and when the scrollbar changes, and user drags are clamped and offset by
 * the next column. The nested list view and header window intercept native messages to draw sort
 * arrows, notice the scrollbar and restrict resizing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Complete.Properties;
using SelsaRen.Complete.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Complete
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ErrorList : UserControl
    {
        /// <summary>
        /// Lets UpdateView pass itself to Control.Invoke when called off the UI thread.
        /// </summary>
        private delegate void UpdateViewDelegate();
        /// <summary>
        /// Signature of the callback run on double-click with the chosen row's error.
        /// </summary>
        public delegate void NavigateToHandler(BaseErrorDescription error);
        internal delegate void VerticalScrollBarVisibleChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Master list, kept in BinarySearch order by the add methods; it is also the lock for
        /// every edit and for UpdateView.
        /// </summary>
        private readonly List<BaseErrorDescription> m_errors = new List<BaseErrorDescription>();
        /// <summary>
        /// Working copy that UpdateView fills from the master list and sorts with the sort helper.
        /// </summary>
        private readonly List<BaseErrorDescription> m_sortedErrors = new List<BaseErrorDescription>();
        /// <summary>
        /// Rows the virtual list view reads; guarded by its own lock so RetrieveVirtualItem never
        /// has to take the master lock.
        /// </summary>
        private readonly List<BaseErrorDescription> m_viewErrors = new List<BaseErrorDescription>();
        private readonly ImageList m_imageList;

        /// <summary>
        /// Column indices; they match the order of the headers added in InitializeComponent.
        /// </summary>
        internal const int ICON = 0;
        internal const int NUMBER = 1;
        internal const int DESCRIPTION = 2;
        internal const int LINE = 3;
        internal const int DISPLAY_COLUMN = 4;
        private const int MINIMUM_COLUMN_WIDTH = 30;
        private const int COLUMN_BORDER_WIDTH = 1;
        private const int NUMBER_COLUMN_SPACING = 16;

        private readonly ListViewSortHelper m_sortHelper = new ListViewSortHelper();

        /// <summary>
        /// Index of the last row selected in the view list, or -1 before any selection.
        /// </summary>
        private int m_selectedItem = -1;
        private NavigateToHandler m_navigateTo;
        /// <summary>
        /// Width clamped in ColumnWidthChanging and reapplied in ColumnWidthChanged; 0 means
        /// nothing is pending.
        /// </summary>
        private int m_lastColumnWidth;
        /// <summary>
        /// Only stored and returned through Window; nothing in this class reads it.
        /// </summary>
        private object m_window;

        private IContainer components;
        private BufferedListView ErrorListView;
        private ColumnHeader columnHeaderDescription;
        private ColumnHeader columnHeaderLine;
        private ColumnHeader columnHeaderColumn;
        private ColumnHeader iconColumn;
        private ColumnHeader numberColumn;
        private Panel panel1;
        private Button closeButton;
        private Label titleLabel;
        private Panel titleImage;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem copyToolStripMenuItem;

        /// <summary>
        /// InitializeComponent must run first because every following line touches controls it
        /// creates.
        /// </summary>
        public ErrorList()
        {
            InitializeComponent();

            titleLabel.Text = GuiStrings.ERROR_LIST_TITLE;

            m_imageList = new ImageList();
            SetIcons();
            ErrorListView.SmallImageList = m_imageList;
            ErrorListView.VerticalScrollBarVisibleChanged += ErrorListViewVerticalScrollBarVisibleChanged;
            // Line and column get fixed widths before the description column is fitted to whatever
            // width remains.
            ErrorListView.Columns[LINE].Width = 80;
            ErrorListView.Columns[DISPLAY_COLUMN].Width = 80;

            AutoSizeColumn(DESCRIPTION);
        }

        /// <summary>
        /// Runs the full parameterless setup, then records the host object.
        /// </summary>
        public ErrorList(object window) : this()
        {
            this.m_window = window;
        }

        /// <summary>
        /// Raised by the close button; the control does not hide or dispose itself.
        /// </summary>
        public event EventHandler Close;

        public NavigateToHandler NavigateTo
        {
            get
            {
                return m_navigateTo;
            }

            set
            {
                m_navigateTo = value;
            }
        }

        public object Window
        {
            get
            {
                return m_window;
            }

            set
            {
                m_window = value;
            }
        }

        /// <summary>
        /// Replaces all errors with a copy of the given list; a null list throws inside the try and
        /// is only logged.
        /// </summary>
        [CLSCompliant(false)]
        public void SetErrors(IList<BaseErrorDescription> syntaxErrors)
        {
            try
            {
                // The copy is made before the lock so enumerating the caller's list does not hold
                // the lock.
                List<BaseErrorDescription> list = new List<BaseErrorDescription>(syntaxErrors);

                lock (m_errors)
                {
                    m_errors.Clear();
                    m_errors.AddRange(list);
                }

                UpdateView();
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Inserts one error in sorted position using the element type's default comparer.
        /// </summary>
        [CLSCompliant(false)]
        public void AddError(BaseErrorDescription error)
        {
            try
            {
                lock (m_errors)
                {
                    int position = m_errors.BinarySearch(error);

                    // A match inserts right after the element BinarySearch found; with duplicates
                    // that may be any of the equal ones.
                    if (position >= 0)
                    {
                        m_errors.Insert(position + 1, error);
                    }
                    else
                    {
                        // A negative result is the complement of the insertion point, e.g. -3
                        // becomes index 2.
                        position = -position - 1;
                        m_errors.Insert(position, error);
                    }
                }

                UpdateView();
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Same insertion as AddError for each item, but with one lock and one view refresh; null
        /// or empty input returns without refreshing.
        /// </summary>
        [CLSCompliant(false)]
        public void AddErrors(IList<BaseErrorDescription> inErrors)
        {
            if (inErrors == null || inErrors.Count < 1)
            {
                return;
            }
            try
            {
                lock (m_errors)
                {
                    foreach (BaseErrorDescription error in inErrors)
                    {
                        int position = m_errors.BinarySearch(error);

                        if (position >= 0)
                        {
                            m_errors.Insert(position + 1, error);
                        }
                        else
                        {
                            position = -position - 1;
                            m_errors.Insert(position, error);
                        }
                    }
                }

                UpdateView();
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Removes entries whose wrapped SyntaxError equals one in the argument, matching by the
        /// list's IndexOf.
        /// </summary>
        public void RemoveErrors(ICollection<SyntaxError> deletedErrors)
        {
            if (deletedErrors == null || deletedErrors.Count < 1)
            {
                return;
            }

            try
            {
                int position = 0;
                // Each match is removed from this copy, so an error given once removes at most one
                // entry and one given twice removes two.
                List<SyntaxError> list = new List<SyntaxError>(deletedErrors);

                lock (m_errors)
                {
                    while (position < m_errors.Count)
                    {
                        int foundIndx = list.IndexOf(m_errors[position].Error);

                        // After RemoveAt the next entry moves into the current position, so the
                        // index is only advanced when nothing was removed.
                        if (foundIndx >= 0)
                        {
                            m_errors.RemoveAt(position);
                            list.RemoveAt(foundIndx);
                        }
                        else
                        {
                            position++;
                        }
                    }
                }

                UpdateView();
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Goes through SetErrors so renumbering, resizing and the virtual size reset happen as for
        /// any other update.
        /// </summary>
        [CLSCompliant(false)]
        public void Clear()
        {
            SetErrors(new List<BaseErrorDescription>());
        }

        /// <summary>
        /// The same small icon is used for the title and as image 0, which every row uses.
        /// </summary>
        private void SetIcons()
        {
            titleImage.BackgroundImage = SelsaRen.Common.UI.IconsExtensions.Small(Icons.ErrorList, Overlays.Complete);
            this.m_imageList.Images.Add(SelsaRen.Common.UI.IconsExtensions.Small(Icons.ErrorList, Overlays.Complete));
        }

        /// <summary>
        /// The client width changes when the scrollbar appears or disappears, so the description
        /// column is refitted with resize handling suppressed.
        /// </summary>
        private void ErrorListViewVerticalScrollBarVisibleChanged(object sender, EventArgs e)
        {
            ErrorListView.SuppressChangeSize = true;
            AutoSizeColumn(DESCRIPTION);
            ErrorListView.SuppressChangeSize = false;
        }
        
        /// <summary>
        /// Rebuilds the displayed rows from the master list; every public edit ends here.
        /// </summary>
        private void UpdateView()
        {
            try
            {
                if (ErrorListView.InvokeRequired)
                {
                    // Invoke runs the same method synchronously on the control's thread, taking
                    // the else branch there.
                    UpdateViewDelegate upd = UpdateView;
                    ErrorListView.Invoke(upd);
                }
                else
                {
                    int visibleItemsCount;

                    lock (m_errors)
                    {
                        // Numbers follow master-list order, 1 to n, before sorting, so a row keeps
                        // its number whatever column sort is active.
                        int i = 1;
                        foreach (BaseErrorDescription error in m_errors)
                        {
                            error.Number = i;
                            i++;
                        }

                        m_sortedErrors.Clear();
                        m_sortedErrors.AddRange(m_errors);
                        m_sortedErrors.Sort(m_sortHelper);

                        ResizeNumberColumn();

                        // The view lock is nested inside the master lock, in that order;
                        // RetrieveVirtualItem takes only the view lock.
                        lock (m_viewErrors)
                        {
                            m_viewErrors.Clear();
                            m_viewErrors.AddRange(m_sortedErrors);
                            ErrorListView.VirtualListSize = m_viewErrors.Count;
                        }
                    }

                    // Adding or removing rows can show or hide the scrollbar; this check may raise
                    // the event that refits the description column.
                    ErrorListView.CheckVerticalScrollBarVisible();
                    visibleItemsCount = ErrorListView.VirtualListSize;

                    if (visibleItemsCount > 0)
                    {
                        ErrorListView.RedrawItems(0, visibleItemsCount - 1, true);
                    }
                }
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Sizes the number column to fit the largest number and takes the difference from the
        /// widest other column so the total width stays the same.
        /// </summary>
        private void ResizeNumberColumn()
        {
            using (Graphics g = ErrorListView.CreateGraphics())
            {
                // The widest number shown equals the count, so its text is measured; e.g. 150
                // errors measuring 18 px gives 34 px with the spacing.
                int newWidth = (int) g.MeasureString(m_errors.Count.ToString(CultureInfo.InvariantCulture), ErrorListView.Font).Width + NUMBER_COLUMN_SPACING;
                int delta = newWidth - ErrorListView.Columns[NUMBER].Width;
                if (delta == 0)
                {
                    return;
                }

                // Both locals start at -1; the loop below picks the widest column other than the
                // number column.
                int columnIndex, columnWidth = columnIndex = -1;
                for (int i = 0; i < ErrorListView.Columns.Count; i++)
                {
                    if (i != NUMBER && columnWidth < ErrorListView.Columns[i].Width)
                    {
                        columnWidth = ErrorListView.Columns[i].Width;
                        columnIndex = i;
                    }
                }

                // The donor column must not drop below the minimum: if it is 60 px and delta is
                // 50, delta is cut to 30, leaving it at 30. A negative delta makes it wider.
                if (columnWidth - delta < MINIMUM_COLUMN_WIDTH)
                {
                    delta = columnWidth - MINIMUM_COLUMN_WIDTH;
                }

                // Suppression stops the width-change handlers and the header notification code
                // from treating these programmatic changes as user drags.
                ErrorListView.SuppressChangeSize = true;

                ErrorListView.Columns[NUMBER].Width = newWidth;
                ErrorListView.Columns[columnIndex].Width = columnWidth - delta;

                ErrorListView.SuppressChangeSize = false;
            }
        }

        /// <summary>
        /// Called by the list view in virtual mode each time it needs row e.ItemIndex.
        /// </summary>
        private void ErrorListViewRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            try
            {
                BaseErrorDescription err = null;

                lock (m_viewErrors)
                {
                    // An index past the current count, possible while the list is shrinking,
                    // produces a blank row instead of throwing.
                    if (e.ItemIndex < m_viewErrors.Count)
                    {
                        err = m_viewErrors[e.ItemIndex];
                    }
                }

                string[] items = err == null
                                     ? new[] {string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}
                                     : new[]
                                           {
                                               string.Empty,
                                               err.Number.ToString(CultureInfo.InvariantCulture), err.Description,
                                               (err.Line + 1).ToString(CultureInfo.InvariantCulture),
                                               err.DisplayColumn.ToString(
                                                   CultureInfo.InvariantCulture)
                                           };
                e.Item = new ListViewItem(items);
                e.Item.Tag = err;
                e.Item.ImageIndex = 0;
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Only selections are recorded; deselecting leaves the index in place, and the
        /// double-click handler bounds-checks it against the current view.
        /// </summary>
        private void ErrorListViewItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                m_selectedItem = e.ItemIndex;
            }
        }

        /// <summary>
        /// Runs the navigation callback for the selected row when both the row and a callback
        /// exist.
        /// </summary>
        private void ErrorListViewDoubleClick(object sender, EventArgs e)
        {
            try
            {
                BaseErrorDescription err = null;

                lock (m_viewErrors)
                {
                    if (m_selectedItem >= 0 && m_selectedItem < m_viewErrors.Count)
                    {
                        err = m_viewErrors[m_selectedItem];
                    }
                }

                if (err != null && m_navigateTo != null)
                {
                    m_navigateTo(err);
                }
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Clicking the icon or number column without Shift clears sorting and with Shift does
        /// nothing; other columns use ChangeSort without Shift and AddSort with Shift.
        /// </summary>
        private void ErrorListViewColumnClick(object sender, ColumnClickEventArgs e)
        {
            List<SortedColumn> columns = null;

            if (e.Column <= NUMBER)
            {
                if ((ModifierKeys & Keys.Shift) != Keys.Shift)
                {
                    columns = m_sortHelper.Clear();
                }
            }
            else
            {
                columns = (ModifierKeys & Keys.Shift) != Keys.Shift
                              ? m_sortHelper.ChangeSort(e.Column)
                              : m_sortHelper.AddSort(e.Column);
            }

            // The arrows are updated and the view re-sorted only if the helper reports affected
            // columns.
            if (columns != null && columns.Count != 0)
            {
                foreach (var column in columns)
                {
                    ErrorListView.SetSortIcon(column.ColumnIndex, column.SortOrder);
                }

                UpdateView();
            }
        }

        /// <summary>
        /// The scrollbar state is refreshed first so ClientWidth is current before the description
        /// column is refitted.
        /// </summary>
        private void ErrorListResize(object sender, EventArgs e)
        {
            ErrorListView.CheckVerticalScrollBarVisible();
            ErrorListView.SuppressChangeSize = true;
            AutoSizeColumn(DESCRIPTION);
            ErrorListView.SuppressChangeSize = false;
        }

        /// <summary>
        /// Limits a user drag so the column stays at least the minimum and leaves the next column
        /// at least the minimum, all within the client width.
        /// </summary>
        private void ErrorListViewColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (ErrorListView.SuppressChangeSize)
            {
                return;
            }

            // The maximum is the client width minus every other column and its border, with the
            // next column counted at the minimum only: client 560 with widths 24, 34, 200, 80, 80
            // and column 2 dragged gives 560-25-35-31-81 = 388.
            int maxWidth = ErrorListView.ClientWidth;

            for (int i = 0; i < ErrorListView.Columns.Count; i++)
            {
                if (i == e.ColumnIndex)
                {
                    continue;
                }

                if (i == e.ColumnIndex + 1)
                {
                    maxWidth -= (MINIMUM_COLUMN_WIDTH + COLUMN_BORDER_WIDTH);
                }
                else
                {
                    maxWidth -= (ErrorListView.Columns[i].Width + COLUMN_BORDER_WIDTH);
                }
            }

            if (e.NewWidth < MINIMUM_COLUMN_WIDTH)
            {
                e.NewWidth = MINIMUM_COLUMN_WIDTH;
                e.Cancel = true;
            }
            else if (e.NewWidth > maxWidth)
            {
                e.NewWidth = maxWidth;
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }

            // Stored so ColumnWidthChanged can reapply the clamped width after the native header
            // has applied its own.
            m_lastColumnWidth = e.NewWidth;
        }

        /// <summary>
        /// Reapplies the width recorded by the last ColumnWidthChanging call, then clears it, under
        /// suppression so this does not recurse.
        /// </summary>
        private void ErrorListViewColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (ErrorListView.SuppressChangeSize)
            {
                return;
            }

            if (m_lastColumnWidth != 0)
            {
                int value = m_lastColumnWidth;
                m_lastColumnWidth = 0;
                ErrorListView.SuppressChangeSize = true;
                ErrorListView.Columns[e.ColumnIndex].Width = value;
                ErrorListView.SuppressChangeSize = false;
            }
        }
        
        /// <summary>
        /// Gives the column all width left after the other columns and one border per column, never
        /// less than the minimum: client 576 with others totalling 218 and 5 columns gives 353.
        /// </summary>
        private void AutoSizeColumn(int columnIndex)
        {
            int autoSizeColumnWidth = GetAutoSizeColumnWidth(columnIndex);

            int width = ErrorListView.ClientWidth - autoSizeColumnWidth - ErrorListView.Columns.Count*COLUMN_BORDER_WIDTH;
            if (width < MINIMUM_COLUMN_WIDTH)
            {
                width = MINIMUM_COLUMN_WIDTH;
            }

            ErrorListView.SuppressChangeSize = true;
            ErrorListView.Columns[columnIndex].Width = width;
            ErrorListView.SuppressChangeSize = false;
        }

        /// <summary>
        /// Sums the widths of all columns other than the given one.
        /// </summary>
        private int GetAutoSizeColumnWidth(int columnIndex)
        {
            int anotherColumnsWidth = 0;
            for (int i = 0; i < ErrorListView.Columns.Count; i++)
            {
                if (i != columnIndex)
                {
                    anotherColumnsWidth += ErrorListView.Columns[i].Width;
                }
            }

            return anotherColumnsWidth;
        }

        private void CloseButtonClick(object sender, EventArgs e)
        {
            if (Close != null)
            {
                Close(this, EventArgs.Empty);
            }
        }

        private void ProcessCopyToolStripClick(object sender, EventArgs e)
        {
            CopyError();
        }

        /// <summary>
        /// Copies the selected rows as tab-separated text, one row per line; each field, including
        /// the last, is followed by a tab.
        /// </summary>
        private void CopyError()
        {
            StringBuilder tempStringBuilder = new StringBuilder();

            foreach (int index in ErrorListView.SelectedIndices)
            {
                // In virtual mode, reading Items asks RetrieveVirtualItem for the row, so the text
                // matches the current view.
                ListViewItem listViewItem = ErrorListView.Items[index];

                // First item is ImageIndex, so we skip that.
                for (int i = 1; i < listViewItem.SubItems.Count; i++)
                {
                    tempStringBuilder.Append(listViewItem.SubItems[i].Text.Trim());
                    tempStringBuilder.Append('\t');
                }

                tempStringBuilder.Append(Environment.NewLine);
            }

            // Only put something on the clipboard if we found something

            if (tempStringBuilder.Length > 0)
            {
                Clipboard.SetText(tempStringBuilder.ToString());
            }
        }

        /// <summary>
        /// Runs each time the context menu opens, so the item reflects the selection at that
        /// moment.
        /// </summary>
        private void ProcessContextMenuStripOpening(object sender, CancelEventArgs e)
        {
            // Disable the copy menu options if an item isn't selected.
            copyToolStripMenuItem.Enabled = ErrorListView.SelectedIndices.Count > 0;
        }

        /// <summary>
        /// Ctrl+C in the list copies the same way as the menu item.
        /// </summary>
        private void ProcessErrorListViewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                CopyError();
            }
        }

        /// <summary>
        /// Disposes designer components such as the context menu; the image list is not in that
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the child controls and wires every event handler; VirtualMode means
        /// rows come only from RetrieveVirtualItem, and the initial column widths are later
        /// overwritten by the constructor and ResizeNumberColumn.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ErrorList));
            this.ErrorListView = new BufferedListView();
            this.iconColumn = new ColumnHeader();
            this.numberColumn = new ColumnHeader();
            this.columnHeaderDescription = new ColumnHeader();
            this.columnHeaderLine = new ColumnHeader();
            this.columnHeaderColumn = new ColumnHeader();
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.panel1 = new Panel();
            this.titleLabel = new Label();
            this.titleImage = new Panel();
            this.closeButton = new Button();
            this.contextMenuStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ErrorListView
            // 
            this.ErrorListView.BorderStyle = BorderStyle.None;
            this.ErrorListView.Columns.AddRange(new ColumnHeader[]
                                                    {
                                                        this.iconColumn,
                                                        this.numberColumn,
                                                        this.columnHeaderDescription,
                                                        this.columnHeaderLine,
                                                        this.columnHeaderColumn
                                                    });
            this.ErrorListView.ContextMenuStrip = this.contextMenuStrip;
            this.ErrorListView.Dock = DockStyle.Fill;
            this.ErrorListView.FullRowSelect = true;
            this.ErrorListView.GridLines = true;
            this.ErrorListView.HideSelection = false;
            this.ErrorListView.Location = new Point(0, 20);
            this.ErrorListView.MultiSelect = false;
            this.ErrorListView.Name = "ErrorListView";
            this.ErrorListView.Size = new Size(576, 228);
            this.ErrorListView.TabIndex = 0;
            this.ErrorListView.UseCompatibleStateImageBehavior = false;
            this.ErrorListView.View = View.Details;
            this.ErrorListView.VirtualMode = true;
            this.ErrorListView.ColumnClick += this.ErrorListViewColumnClick;
            this.ErrorListView.ColumnWidthChanged += this.ErrorListViewColumnWidthChanged;
            this.ErrorListView.ColumnWidthChanging += this.ErrorListViewColumnWidthChanging;
            this.ErrorListView.ItemSelectionChanged += this.ErrorListViewItemSelectionChanged;
            this.ErrorListView.RetrieveVirtualItem += this.ErrorListViewRetrieveVirtualItem;
            this.ErrorListView.DoubleClick += this.ErrorListViewDoubleClick;
            this.ErrorListView.KeyUp += this.ProcessErrorListViewKeyUp;
            // 
            // iconColumn
            // 
            this.iconColumn.Text = "";
            this.iconColumn.Width = 24;
            // 
            // numberColumn
            // 
            this.numberColumn.Text = "";
            this.numberColumn.Width = 312;
            // 
            // columnHeaderDescription
            // 
            this.columnHeaderDescription.Text = "Description";
            this.columnHeaderDescription.Width = 82;
            // 
            // columnHeaderLine
            // 
            this.columnHeaderLine.Text = "Line";
            this.columnHeaderLine.Width = 84;
            // 
            // columnHeaderColumn
            // 
            this.columnHeaderColumn.Text = "Column";
            this.columnHeaderColumn.Width = 70;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {this.copyToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new Size(153, 48);
            this.contextMenuStrip.Opening += this.ProcessContextMenuStripOpening;
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+C";
            this.copyToolStripMenuItem.Size = new Size(152, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += this.ProcessCopyToolStripClick;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(191, 205, 219);
            this.panel1.Controls.Add(this.titleLabel);
            this.panel1.Controls.Add(this.titleImage);
            this.panel1.Controls.Add(this.closeButton);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(2);
            this.panel1.Size = new Size(576, 20);
            this.panel1.TabIndex = 2;
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = Color.Transparent;
            this.titleLabel.Dock = DockStyle.Fill;
            this.titleLabel.Location = new Point(18, 2);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(540, 16);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "SelsaRen Complete Error List";
            this.titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // titleImage
            // 
            this.titleImage.BackColor = Color.Transparent;
            this.titleImage.BackgroundImageLayout = ImageLayout.Center;
            this.titleImage.Dock = DockStyle.Left;
            this.titleImage.Location = new Point(2, 2);
            this.titleImage.Name = "titleImage";
            this.titleImage.Size = new Size(16, 16);
            this.titleImage.TabIndex = 2;
            // 
            // closeButton
            // 
            this.closeButton.BackColor = Color.Transparent;
            this.closeButton.BackgroundImage = (Image) resources.GetObject("closeButton.BackgroundImage");
            this.closeButton.BackgroundImageLayout = ImageLayout.Center;
            this.closeButton.Dock = DockStyle.Right;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.closeButton.FlatAppearance.MouseOverBackColor = Color.FromArgb(153, 180, 209);
            this.closeButton.FlatStyle = FlatStyle.Flat;
            this.closeButton.Location = new Point(558, 2);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(16, 16);
            this.closeButton.TabIndex = 1;
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += this.CloseButtonClick;
            // 
            // ErrorList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.ErrorListView);
            this.Controls.Add(this.panel1);
            this.Name = "ErrorList";
            this.Size = new Size(576, 248);
            this.Resize += this.ErrorListResize;
            this.contextMenuStrip.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// This is a ListView that eliminates flicker by using double-buffering.
        /// It also provides notifications concerning the Vertical ScrollBar having
        /// changed it's visibility.
        /// </summary>
        internal class BufferedListView : ListView
        {
            /// <summary>
            /// Header-control codes used in SendMessage calls and in matching notification codes in
            /// WndProc.
            /// </summary>
            private const int HDI_FORMAT = 0x0004;
            private const int HDM_GETITEMW = 0x120B;
            private const int HDM_SETITEMW = 0x120C;
            private const int HDN_ITEMCHANGEDW = -321;
            private const int HDN_BEGINTRACKW = -326;
            private const int HDN_ENDTRACKW = -327;
            private const int NM_SETCURSOR = -17;

            internal event VerticalScrollBarVisibleChangedHandler VerticalScrollBarVisibleChanged;
            /// <summary>
            /// While true, header notifications and the form's width handlers ignore width changes.
            /// </summary>
            private bool m_suppressChangeSize;
            /// <summary>
            /// Cached scrollbar state, updated only by CheckVerticalScrollBarVisible.
            /// </summary>
            private bool m_verticalScrollBarVisible;
            /// <summary>
            /// Wraps the native header so HeaderWindow can see its messages; attached after
            /// creation and released on message 2.
            /// </summary>
            private HeaderWindow m_header;

            public BufferedListView()
            {
                // Double-buffering reduces flicker; EnableNotifyMessage makes OnNotifyMessage run
                // so it can filter messages.
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.EnableNotifyMessage, true);
            }

            internal bool SuppressChangeSize
            {
                get
                {
                    return m_suppressChangeSize;
                }

                set
                {
                    m_suppressChangeSize = value;
                }
            }

            internal bool VerticalScrollBarVisible
            {
                get
                {
                    return m_verticalScrollBarVisible;
                }
            }

            internal int VerticalscrollBarWidth
            {
                get
                {
                    // Reads the system's vertical scrollbar width on each call.
                    return NativeMethods.GetSystemMetrics(NativeMethods.SM_CXVSCROLL);
                }
            }

            internal int ClientWidth
            {
                get
                {
                    // Uses the cached flag, so it is only as current as the last
                    // CheckVerticalScrollBarVisible call.
                    return Width - (VerticalScrollBarVisible ? VerticalscrollBarWidth : 0);
                }
            }

            /// <summary>
            /// Shows or clears the sort arrow on one header item by reading its format flags,
            /// changing the two sort bits and writing them back, which keeps the other format bits
            /// intact.
            /// </summary>
            internal void SetSortIcon(int columnIndex, SortOrder order)
            {
                IntPtr hHeader = NativeMethods.SendMessage(Handle, NativeMethods.LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);

                IntPtr wpIndx = new IntPtr(columnIndex);
                NativeMethods.LVCOLUMN lvcol = new NativeMethods.LVCOLUMN();
                lvcol.mask = HDI_FORMAT;
                // Get the current fmt
                NativeMethods.SendMessageLVCOLUMN(hHeader, HDM_GETITEMW, wpIndx, ref lvcol);

                // Set new fmt
                switch (order)
                {
                    case SortOrder.Ascending:
                        lvcol.fmt &= ~NativeMethods.HDF_SORTDOWN;
                        lvcol.fmt |= NativeMethods.HDF_SORTUP;
                        break;
                    case SortOrder.Descending:
                        lvcol.fmt &= ~NativeMethods.HDF_SORTUP;
                        lvcol.fmt |= NativeMethods.HDF_SORTDOWN;
                        break;
                    case SortOrder.None:
                        lvcol.fmt &= ~(NativeMethods.HDF_SORTUP | NativeMethods.HDF_SORTDOWN);
                        break;
                }

                NativeMethods.SendMessageLVCOLUMN(hHeader, HDM_SETITEMW, wpIndx, ref lvcol);
            }

           /// <summary>
           /// Reads the window style to learn the real scrollbar state and raises the event only
           /// when that state differs from the cached one.
           /// </summary>
           internal void CheckVerticalScrollBarVisible()
            {
                // Find out if the list has a vertical scrollbar.
                bool vScrollBarVisibleNow = (NativeMethods.GetWindowLong(this.Handle, NativeMethods.GWL_STYLE) &
                                             NativeMethods.WS_VSCROLL) != 0;

                // Only fire the VerticalScrollBarVisibleChanged event the ScrollBarVisible property has changed.

                if (VerticalScrollBarVisible != vScrollBarVisibleNow)
                {
                    m_verticalScrollBarVisible = vScrollBarVisibleNow;
                    OnVerticalScrollBarVisibleChanged(new EventArgs());
                }
            }

            /// <summary>
            /// Intercepts header notifications to block or follow column resizing, then lets the
            /// base class handle the message and reattaches the header after creation.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                switch (m.Msg)
                {
                    // The header wrapper is released and dropped here; a later creation message
                    // attaches a new one.
                    case 2:
                        if (m_header != null)
                        {
                            m_header.ReleaseHandle();
                        }

                        m_header = null;
                        break;
                    // This message carries an NMHDR in LParam; its code picks the header
                    // notification to handle.
                    case 78:
                        switch (((NativeMethods.NMHDR) m.GetLParam(typeof (NativeMethods.NMHDR))).code)
                        {
                            case HDN_ENDTRACKW:
                            case HDN_ITEMCHANGEDW:
                                // Once a drag ends or an item changes, the next column is resized
                                // so the columns still fill the client width.
                                ProcessColumnHeaderChangeSize(m);
                                break;
                            case HDN_BEGINTRACKW:
                                // Drags of items 0 and 1, the icon and number columns, are refused
                                // by returning 1 without calling the base; the other columns drag
                                // normally.
                                if (((NativeMethods.NMHEADER)m.GetLParam(typeof(NativeMethods.NMHEADER))).iItem > 1)
                                {
                                    break;
                                }
                                m.Result = (IntPtr) 1;
                                return;
                            case NM_SETCURSOR:
                                m.Result = (IntPtr) 1;
                                break;
                        }
                        break;
                }

                base.WndProc(ref m);            
                
                // Runs after the base class so the header window already exists when it is looked
                // up.
                ProcessCreateMessage(m);
            }

            protected override void OnNotifyMessage(Message m)
            {
                // Filter out the WM_ERASEBKGND message to eliminate flicker.

                if (m.Msg != 0x14)
                {
                    base.OnNotifyMessage(m);
                }
            }

            /// <summary>
            /// Raises VerticalScrollBarVisibleChanged when a handler is attached.
            /// </summary>
            protected virtual void OnVerticalScrollBarVisibleChanged(EventArgs e)
            {
                if (VerticalScrollBarVisibleChanged != null)
                {
                    VerticalScrollBarVisibleChanged(this, e);
                }
            }

            private void ProcessCreateMessage(Message m)
            {
                if (m.Msg == NativeMethods.WM_CREATE)
                {
                    // The header window is created within this handler (WM_CREATE).
                    // We ask for it's Window Handle, and create a new HeaderWindow
                    // with that handle, allowing us to intercept the window's messages.

                    IntPtr hwndHeader = NativeMethods.SendMessage(Handle, NativeMethods.LVM_GETHEADER, IntPtr.Zero,
                                                                  IntPtr.Zero);

                    // A new wrapper is made only once; after that an existing one is released and
                    // reassigned when the header handle changes.
                    if ((m_header == null) || (m_header.Handle != hwndHeader))
                    {
                        if (m_header != null)
                        {
                            m_header.ReleaseHandle();
                        }
                        else
                        {
                            m_header = new HeaderWindow(this);
                        }

                        m_header.AssignHandle(hwndHeader);
                    }
                }
            }

            /// <summary>
            /// Resizes the column after the one changed so the total equals the client width; the
            /// last column is never the one changed here.
            /// </summary>
            private void ProcessColumnHeaderChangeSize(Message m)
            {
                if (SuppressChangeSize)
                {
                    return;
                }

                // e.g. client 560, widths 24, 34, 250, 80, 80, column 2 changed: the other columns
                // except 3 plus borders sum to 392, so column 3 becomes 168.
                int lastChangedWidthColumnIndex = ((NativeMethods.NMHEADER) m.GetLParam(typeof (NativeMethods.NMHEADER))).iItem;

                if (lastChangedWidthColumnIndex == 4)
                {
                    // The last column can't be changed.
                    return;
                }

                // Set because LVM_SETCOLUMNWIDTH raises more header notifications that would
                // otherwise re-enter this method.
                m_suppressChangeSize = true;

                // Calculate this column width

                int widthColumn = 0;
                for (int i = 0; i <= 4; i++)
                {
                    if (lastChangedWidthColumnIndex + 1 == i)
                    {
                        continue;
                    }

                    widthColumn += ( int ) NativeMethods.SendMessage(
                                                                        Handle,
                                                                        NativeMethods.LVM_GETCOLUMNWIDTH,
                                                                        ( IntPtr ) i,
                                                                        IntPtr.Zero) +
                                   COLUMN_BORDER_WIDTH;
                }

                NativeMethods.SendMessage(
                                             Handle,
                                             NativeMethods.LVM_SETCOLUMNWIDTH, 
                                             ( IntPtr ) (lastChangedWidthColumnIndex + 1), 
                                             ( IntPtr ) (ClientWidth - widthColumn));
                
                m_suppressChangeSize = false;            
            }
        }

        /// <summary>
        /// A window that manages intercepting messages for the header so
        /// that we can tell when it's about to start sizing, and do all
        /// sorts of hacks to get it to resize the way we want it to :)
        /// </summary>
        class HeaderWindow : NativeWindow
        {
            /// <summary>
            /// The list view whose client width and last column bound the area where the header may
            /// change the cursor.
            /// </summary>
            private readonly BufferedListView m_parent;
            /// <summary>
            /// Decided on each mouse move; false keeps the header from changing the cursor.
            /// </summary>
            private bool m_allowedChangeCursor = true;

            internal HeaderWindow(BufferedListView parent)
            {
                m_parent = parent;
            }

            protected override void WndProc(ref Message m)
            {
                switch (m.Msg)
                {
                    // When the cursor is outside the allowed range, 1 is returned without calling
                    // the base, so the header's own cursor handling does not run.
                    case 0x20 /* WM_SETCURSOR */:
                        if (!m_allowedChangeCursor)
                        {
                            m.Result = (IntPtr) 1;
                            return;
                        }

                        break;

                    case 0x200 /* WM_MOUSEMOVE */:
                        // The low 16 bits of LParam hold the client x coordinate; with client 560
                        // and a last column of 80, the cursor may change only for x from 71 to
                        // 489.
                        long xPos = ((long) m.LParam) & 0xFFFF;
                        m_allowedChangeCursor = xPos > 70 &&
                                                xPos < (m_parent.ClientWidth - m_parent.Columns[DISPLAY_COLUMN].Width + 10);
                        break;
                }

                base.WndProc(ref m);
            }
        }
    }
}

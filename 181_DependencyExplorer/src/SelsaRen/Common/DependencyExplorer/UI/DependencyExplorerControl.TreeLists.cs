using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.DependencyExplorer.Controller;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.View;
using SelsaRen.Common.DependencyExplorer.View.UI;
using SelsaRen.Common.Shared.Entities;
using SelsaRen.Common.Shared.Enums;
using SelsaRen.Common.MsSQL.Enums;
using DependencyExplorer;
using DependencyExplorer.Entities;
using DependencyExplorer.Model;
using DependencyExplorer.Model.Exceptions;
using DependencyExplorer.View;
using DependencyExplorer.View.Properties;
using DependencyExplorer.View.Styles.TooltipStyle;
using DependencyExplorer.View.Styles.TreeListStyle;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using yWorks.Controls;
using yWorks.Controls.Input;
using yWorks.Graph;
using yWorks.Layout;
using yWorks.Layout.Grouping;
using yWorks.Layout.Organic;
using yWorks.Layout.Orthogonal;
using yWorks.Utils;
using yWorks.Canvas;
using TreeNodeCheckState = DependencyExplorer.Entities.TreeNodeCheckState;

namespace SelsaRen.Common.DependencyExplorer.UI
{
    /// <summary>
    /// Dependency Explorer control used used to preview dependencies of database objects.
    /// </summary>
    public partial class DependencyExplorerControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Setup tree list style.
        /// </summary>
        private void SetMyGraphics()
        {
            // This replaces a private static field on XPaint through reflection, so it breaks at
            // runtime if the field name changes. Because the field is static, the value passed for
            // the instance argument is ignored and every DevExpress painter in the process picks
            // up TreeListStyle, not just this tree list.
            var f = typeof(XPaint).GetField("graphics",
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            f.SetValue(ObjectBrowsertreeList, new TreeListStyle());
        }

        /// <summary>
        /// Set up tooltip for all UI elements that has attribute IToolTipItem. 
        /// </summary>
        /// <param name="b">Element whose tooltip is being set.</param>
        /// <param name="text">Text that is presented in tooltip.</param>
        private void SetToolTip(BarItem b, string text)
        {
            // A new SuperToolTip with a single text item replaces any tip the element already had.
            SuperToolTip superTip = new SuperToolTip();
            ToolTipItem toolTipRootMenu = new ToolTipItem();
            toolTipRootMenu.Text = text;
            superTip.Items.Add(toolTipRootMenu);
            b.SuperTip = superTip;
        }

        /// <summary>
        /// Set up tooltip for all UI elements that has attribute IToolTipItem. 
        /// </summary>
        /// <param name="b">Element whose tooltip is being set.</param>
        /// <param name="text">Text that is presented in tooltip.</param>
        private void SetToolTip(DevExpress.XtraEditors.SimpleButton b, string text)
        {
            SuperToolTip superTip = new SuperToolTip();
            ToolTipItem toolTipRootMenu = new ToolTipItem();
            toolTipRootMenu.Text = text;
            superTip.Items.Add(toolTipRootMenu);
            b.SuperTip = superTip;
        }

        /// <summary>
        ///  Setup treelist node highlight
        /// </summary>
        /// <param name="treeListObjectBrowser">TreeList controls to style.</param>
        /// <param name="isLostFocus">If tree list doesn't have focus it is true, otherwise  it is false.</param>
        private void SetTreeListNodeHighlight(TreeList treeListObjectBrowser, bool isLostFocus)
        {
            switch (AppSettings.Instance.SelectedTheme)
            {
                case Theme.White:
                    // The focused-cell colour follows the theme. One colour marks the focused tree
                    // and another marks the tree that lost focus. Any unknown theme gets a
                    // transparent colour whether the tree has focus or not.
                    if (!isLostFocus)
                        treeListObjectBrowser.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(0, 122, 204);
                    else
                        treeListObjectBrowser.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(238, 238, 242);
                    break;
                case Theme.Blue:
                    if (!isLostFocus)
                        treeListObjectBrowser.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(253, 244, 191);
                    else
                        treeListObjectBrowser.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(77, 96, 130);
                    break;
                case Theme.Dark:
                    if (!isLostFocus)
                        treeListObjectBrowser.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(0, 122, 204);
                    else
                        treeListObjectBrowser.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(46, 46, 46);
                    break;
                default:
                    treeListObjectBrowser.Appearance.FocusedCell.BackColor = System.Drawing.Color.Transparent;
                    break;
            }
        }

        /// <summary>
        /// Add event handler on the mode that is responsible for controlling tooltip.
        /// </summary>
        /// <param name="mode">Graph editor mode.</param>
        private void SetupToolTips(GraphEditorInputMode mode)
        {
            m_tooltip = new CustomTooltip(Model.TooltipImages);
            // Only nodes and edges raise hover changes, which matches the types TextProvider
            // accepts.
            mode.ItemHoverInputMode = new ItemHoverInputMode {HoverItems = GraphItemTypes.Node | GraphItemTypes.Edge};
            m_mouseHoverMode = new MouseHoverInputMode(m_tooltip, TextProvider);
            mode.MouseHoverInputMode = m_mouseHoverMode;
            // Item is updated on every hover change, before TextProvider runs, so TextProvider
            // decides based on the item currently under the mouse.
            mode.ItemHoverInputMode.HoveredItemChanged += ToolTipEvent;
        }

        /// <summary>
        /// Recursively set all tree list nodes to  selected/unslected
        /// </summary>
        /// <param name="node">Node that its value is passed to following nodes.</param>
        /// <param name="value">value to which is set</param>
        private void SetValueToTreeListNodes(TreeListNode node, bool value)
        {
            node.Checked = value;
            if (node.Nodes.Count > 0)
            {
                // The child list is copied with ToList before recursing, so the collection is not
                // iterated directly while Checked is being set. The recursion covers the whole
                // subtree, so a deep tree means deep recursion.
                foreach (var n in node.Nodes.ToList())
                    SetValueToTreeListNodes(n, value);
            }
        }

        /// <summary>
        /// If layout is not empty it displays groups in designer
        /// </summary>
        private void ShowRibbonGroups()
        {
            // Every ribbon group is made visible together. ShowRibbonGroups has no check for an
            // empty layout, so the caller must make sure there is a layout before calling it.
            SaveButtonVisibility = true;
            EditButtonVisibility = true;
            ExportGroupVisibility = true;
            NavigationGroupVisibility = true;
            DisplayGroupVisibility = true;
            ShowPanelsGroupVisibility = true;
            ViewRibbonVisability = true;
            ActionGroupVisibility = true;
            // This passes null sender and args, so ProjectOpened must not depend on them.
            ProjectOpened(null, null);
        }

        /// <summary>
        /// Event handler for tooltip event. Tooltip is displayed only for nodes and edges.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void TextProvider(object sender, ToolTipQueryEventArgs e)
        {
            // The text is a single space only so that the hover mode shows a tooltip at all. The
            // content is drawn by CustomTooltip from its Item, and an empty or null text would
            // suppress the popup for other items.
            if (m_tooltip.Item is INode || m_tooltip.Item is IEdge)
                e.ToolTip = " ";
        }

        /// <summary>
        /// Set tooltip item to display on which item currently mouse is hovered.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void ToolTipEvent(object sender, HoveredItemChangedEventArgs e)
        {
            m_tooltip.Item = e.Item;
        }

        /// <summary>
        /// Event is triggered when track bar value is changed. If event is triggered by track bar zoom value is changed in zoom textbox otherwise nothing happen.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void trackBarZoom_EditValueChanged(object sender, EventArgs e)
        {
            // The flag is cleared while Zoom is assigned and set again afterwards, so code that
            // checks it can tell this zoom change came from the track bar. Setting it before the
            // assignment would make that handler treat the change as coming from somewhere else.
            m_changeZoom = false;
            // The zoom range is split into TrackBarZoom.Properties.Maximum steps and then halved.
            // For example, with MinimumZoom 0.1, MaximumZoom 4.1, Maximum 200 and Value 100, the
            // zoom is 4.0 / 200 * 100 / 2 = 1.0, so the track bar midpoint maps to half of the
            // zoom span.
            GraphControl.Zoom = (GraphControl.MaximumZoom - GraphControl.MinimumZoom) /
                                TrackBarZoom.Properties.Maximum * TrackBarZoom.Value / 2;
            m_changeZoom = true;
            // The combo box text follows the raw track bar value, not the computed Zoom, so both
            // only agree when the scale above maps the value to a percentage.
            CbZoom.Text = TrackBarZoom.Value + "%";
        }

        /// <summary>
        /// Trigger when tree list loose focus. Event sets up which node its highlited.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListDependencies_AfterFocusNode(object sender, NodeEventArgs e)
        {
            SetTreeListNodeHighlight(DependencyTreeList, false);
        }

        /// <summary>
        /// Trigger when tree list is double clicked. Event sets up focus to graph node representation of node from this tree list.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListDependencies_DoubleClick(object sender, EventArgs e)
        {
            TreeList treeList = sender as TreeList;
            TreeListHitInfo hitInfo = treeList.CalcHitInfo(treeList.PointToClient(Control.MousePosition));
            if (hitInfo.Node != null)
            {
                // Only levels 1, 4, 7, … (one more than a multiple of three) are entries that map
                // to a graph node; the parent's first cell gives the second key. Level 0 and the
                // levels in between are grouping rows and are ignored.
                if (hitInfo.Node.Level > 0 && (hitInfo.Node.Level - 1) % 3 == 0)
                    Controller.FocusGraphNodeFromObjectBrowser(hitInfo.Node.GetValue(0).ToString(), hitInfo.Node.ParentNode.GetValue(0).ToString(), false);
            }
        }

        /// <summary>
        /// Trigger when tree list gets focus. Event sets up which node its highlited.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListDependencies_GotFocusNode(object sender, EventArgs e)
        {
            SetTreeListNodeHighlight(DependencyTreeList, false);
        }

        /// <summary>
        /// Trigger when tree list loose focus. Event sets up which node its highlited.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListDependencies_LostFocusNode(object sender, EventArgs e)
        {
            SetTreeListNodeHighlight(DependencyTreeList, true);
        }

        /// <summary>
        /// Trigger when something changes in tree list. Event sets up which node its highlited.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListDependencies_ParentBackColorChanged(object sender, EventArgs e)
        {
            // A parent back-colour change reapplies the lost-focus colour, so a theme repaint does
            // not leave the focused highlight on a tree that has no focus.
            SetTreeListNodeHighlight(DependencyTreeList, true);
        }

        /// <summary>
        /// Trigger when node is checked or unchecked and then it must be displayed/hidden on graphcontrol.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListObjectBrowser_AfterCheckNode(object sender, NodeEventArgs e)
        {
            Controller.AfterCheckNode(e.Node);
        }

        /// <summary>
        /// Trigger when node is collapsed.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListObjectBrowser_AfterColapse_1(object sender, NodeEventArgs e)
        {
            // AutoWidth must be off before BestFitColumns, otherwise the columns are stretched to
            // the control width and the fitted widths are lost.
            ObjectBrowsertreeList.OptionsView.AutoWidth = false;
            // After a collapse only the visible rows are measured, so columns can shrink to fit
            // what is still shown. Expand measures without this limit.
            ObjectBrowsertreeList.BestFitVisibleOnly = true;
            ObjectBrowsertreeList.BestFitColumns();
        }

        /// <summary>
        /// Trigger when node is extanded.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListObjectBrowser_AfterExpand_1(object sender, NodeEventArgs e)
        {
            ObjectBrowsertreeList.OptionsView.AutoWidth = false;
            ObjectBrowsertreeList.BestFitColumns();
        }

        /// <summary>
        /// Trigger when node in tree list is focused.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListObjectBrowser_AfterFocusNode(object sender, NodeEventArgs e)
        {
            // Rows deeper than level 3 have their focus rectangle turned off, which matches the
            // custom drawing that leaves out a frame.
            ObjectBrowsertreeList.OptionsView.FocusRectStyle =
                e.Node.Level > 3 ? DrawFocusRectStyle.None : DrawFocusRectStyle.RowFocus;
            SetTreeListNodeHighlight(ObjectBrowsertreeList, false);
        }

        /// <summary>
        /// Trigger when tree list images in needs to be drawn.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListObjectBrowser_CustomDrawImage(object sender, CustomDrawNodeImagesEventArgs e)
        {
            try
            {
                // Rows deeper than level 2 always give their children plain two-state check boxes.
                if (e.Node.Level > 2)
                    e.Node.ChildrenCheckBoxStyle = NodeCheckBoxStyle.Check;

                // Every level 4 row draws image 17 no matter what SelectImageIndex holds.
                if (e.Node.Level == 4)
                {
                    e.Graphics.DrawImage(imcObjectFilter.Images[17], e.Bounds.Left, e.Bounds.Top);
                    e.Handled = true;
                }
                else if (e.Node.Level > 4)
                {
                    // Only the image indexes listed here are drawn as themselves. Any other index
                    // at level 5 or deeper falls back to image 11, so a newly added image index
                    // must be added here to show up.
                    if (e.SelectImageIndex == 6)
                        e.Graphics.DrawImage(imcObjectFilter.Images[6], e.Bounds.Left, e.Bounds.Top);
                    else if (e.SelectImageIndex == 22)
                        e.Graphics.DrawImage(imcObjectFilter.Images[22], e.Bounds.Left, e.Bounds.Top);
                    else if (e.SelectImageIndex == 48)
                        e.Graphics.DrawImage(imcObjectFilter.Images[48], e.Bounds.Left, e.Bounds.Top);
                    else if (e.SelectImageIndex == 50)
                        e.Graphics.DrawImage(imcObjectFilter.Images[50], e.Bounds.Left, e.Bounds.Top);
                    else if (e.SelectImageIndex == 47)
                        e.Graphics.DrawImage(imcObjectFilter.Images[47], e.Bounds.Left, e.Bounds.Top);
                    else if (e.SelectImageIndex == 43)
                        e.Graphics.DrawImage(imcObjectFilter.Images[43], e.Bounds.Left, e.Bounds.Top);
                    else if (e.SelectImageIndex == 18)
                        e.Graphics.DrawImage(imcObjectFilter.Images[18], e.Bounds.Left, e.Bounds.Top);
                    else
                        e.Graphics.DrawImage(imcObjectFilter.Images[11], e.Bounds.Left, e.Bounds.Top);
                    // Marking the event handled stops the default image drawing, so the row never
                    // shows two icons.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                // Errors thrown while painting are logged and reported instead of being allowed to
                // escape the paint cycle, which would otherwise repeat on every redraw.
                Controller.LoggException(ex);
                ErrorOccured(ex);
            }
        }

        /// <summary>
        /// Trigger when node in tree list needs to be drawn.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListObjectBrowser_CustomDrawNode(object sender, CustomDrawNodeCellEventArgs e)
        {
            try
            {
                // Rows deeper than level 3 are drawn as plain text on the background brush, with
                // no focus frame. The text is moved down 2 pixels so it lines up with the image.
                if (e.Node.Level > 3)
                {
                    e.Graphics.FillRectangle(e.Appearance.GetBackBrush(e.Cache), e.Bounds);
                    var textRect = e.Graphics.MeasureString(e.CellText, e.Appearance.GetFont());
                    e.Graphics.DrawString(e.CellText, e.Appearance.GetFont(), e.Appearance.GetForeBrush(e.Cache), e.Bounds.Left, e.Bounds.Top + 2);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Controller.LoggException(ex);
                ErrorOccured(ex);
            }
        }

        /// <summary>
        /// Trigger when nodes check box in tree list needs to be drawn.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListObjectBrowser_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            try
            {
                // For rows deeper than level 3 the default check box is hidden: only a transparent
                // fill is painted and the event is marked handled. These rows therefore show no
                // check box of their own.
                if (e.Node.Level > 3)
                {
                    // The line geometry is computed here, but only horizontalRect is filled, and
                    // with a transparent brush.
                    int offset = e.Bounds.Left + ObjectBrowsertreeList.ViewInfo.RC.LevelWidth / 2;
                    int verticalCenter = e.Bounds.Top + e.Bounds.Height / 2;
                    var verticalLineHeight = e.Bounds.Height / 2 + 1;

                    var horizontalRect = new Rectangle(e.Bounds.Left, verticalCenter, e.Bounds.Width, 1);
                    var verticalRect = new Rectangle(offset, verticalCenter, 1, verticalLineHeight);
                    e.Graphics.FillRectangle(Brushes.Transparent, horizontalRect);
                    e.Node.ChildrenCheckBoxStyle = NodeCheckBoxStyle.Check;
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Controller.LoggException(ex);
                ErrorOccured(ex);
            }
        }

        /// <summary>
        /// Trigger when mouse is double clicked on tree list node. Focus is set on graph node.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListObjectBrowser_DoubleClick(object sender, EventArgs e)
        {
            TreeList treeList = sender as TreeList;
            TreeListHitInfo hitInfo = treeList.CalcHitInfo(treeList.PointToClient(Control.MousePosition));
            if (hitInfo.Node != null)
            {
                // Level 3 rows are objects. Their parent's first cell is passed as the second key
                // and the dependency list is rebuilt for the whole object.
                if (hitInfo.Node.Level == 3)
                {
                    // GetValue(0) throws if the cell is null, so every row at these levels must
                    // carry a value in its first column.
                    Controller.FocusGraphNodeFromObjectBrowser(hitInfo.Node.GetValue(0).ToString(), hitInfo.Node.ParentNode.GetValue(0).ToString(), true);
                    Controller.UpdateDependencyTreeList();
                }
                else if (hitInfo.Node.Level == 5 && hitInfo.Node.ParentNode.GetValue(0).ToString().Equals("Columns"))
                {
                    Controller.FocusGraphNodeFromObjectBrowser(hitInfo.Node.ParentNode.ParentNode.GetValue(0).ToString(), null, true);
                    Controller.UpdateDependencyTreeListForColumn(hitInfo.Node.GetValue(0).ToString());
                }
            }
        }

        /// <summary>
        /// Trigger when tree list gets focus. Event sets up which node its highlited.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListObjectBrowser_GotFocusNode(object sender, EventArgs e)
        {
            SetTreeListNodeHighlight(ObjectBrowsertreeList, false);
        }

        /// <summary>
        /// Trigger when tree list loose focus. Event sets up which node its highlited.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListObjectBrowser_LostFocusNode(object sender, EventArgs e)
        {
            SetTreeListNodeHighlight(ObjectBrowsertreeList, true);
        }

        /// <summary>
        /// Trigger when something changes in tree list. Event sets up which node its highlited.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListObjectBrowser_ParentBackColorChanged(object sender, EventArgs e)
        {
            SetTreeListNodeHighlight(ObjectBrowsertreeList, true);
        }

        /// <summary>
        /// Trigger when tree list cell is being edited. Editing is restricted.
        /// </summary>
        /// <param name="sender">Object which is firing event.</param>
        /// <param name="e">Parameters of event firing.</param>
        private void treeListObjectBrowser_ShowingEditor(object sender, CancelEventArgs e)
        {
            ObjectBrowsertreeList.OptionsView.AutoWidth = false;
            ObjectBrowsertreeList.BestFitColumns();
            // Cancelling here makes cells read-only. The column fit runs first, because clicking
            // into a cell is also used to resize the columns.
            e.Cancel = true;
        }

        /// <summary>
        /// Update the selected node in the graph
        /// </summary>
        /// <param name="node">Node to select.</param>
        private void UpdateSelection(INode node)
        {
            // A null node clears the selection.
            if (node == null)
                GraphControl.Selection.Clear();
            else
            {
                // If the node is already selected, the selection is left as it is, so a
                // multi-selection that contains it survives. Otherwise it becomes the only
                // selected node and the current item.
                if (!GraphControl.Selection.SelectedNodes.IsSelected(node))
                {
                    GraphControl.Selection.Clear();
                    GraphControl.Selection.SelectedNodes.SetSelected(node, true);
                    GraphControl.CurrentItem = node;
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components container owns the components it created. Anything else
            // created in code, such as the tooltip and hover mode, is not disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

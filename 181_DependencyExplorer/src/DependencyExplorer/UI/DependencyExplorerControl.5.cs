using SelsaRen.Common.Dependency.Common.Entities;
using SelsaRen.Common.Dependency.Common.Helpers;
using SelsaRen.Common.License.Logic;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Logic.ScriptGenerator;
using SelsaRen.Common.Scripting.Logic.ScriptGenerator.Entities;
using SelsaRen.Common.Shared;
using SelsaRen.Common.Shared.Entities;
using SelsaRen.Common.Shared.Helpers;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls.GraphLoading;
using DependencyExplorer.Common.Entities;
using DependencyExplorer.Common.Exporters;
using DependencyExplorer.Common.Helpers;
using DependencyExplorer.Common.Models;
using DependencyExplorer.Controller;
using DependencyExplorer.Controller.NodeTypeControllers;
using DependencyExplorer.Model;
using DependencyExplorer.Model.Entities;
using DependencyExplorer.UI.ControlsUI;
using DependencyExplorer.UI.FormUI;
using DependencyExplorer.View.Styles.DefaultStyle;
using DependencyExplorer.View.Styles.TooltipStyle;
using DependencyExplorer.View.UI;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using yWorks.Canvas;
using yWorks.Canvas.Input;
using yWorks.Canvas.Model;
using yWorks.yFiles.UI.Input;
using yWorks.yFiles.UI.Model;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using ListViewItem = DevExpress.XtraBars.Ribbon.ListViewItem;

namespace DependencyExplorer.UI
{
    public partial class DependencyExplorerControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Methods

        #region Documentation Tags

        /// <summary>
        /// Sets ToolTip to the given SimpleButton
        /// </summary>
        /// <param name="b">Buttom</param>
        /// <param name="text">Tooltip text</param>

        #endregion Documentation Tags

        private void SetToolTip(SimpleButton b, string text)
        {
            // Replaces any existing SuperTip on the button with a single item holding the text.
            SuperToolTip st = new SuperToolTip();

            ToolTipItem ti = new ToolTipItem { Text = text };
            st.Items.Add(ti);
            b.SuperTip = st;
        }

        #region Documentation Tags

        /// <summary>
        /// Sets background color to the selected <see cref="TreeList"/> node 
        /// in order to stay visable when <see cref="TreeList"/> loses focus
        /// </summary>
        /// <param name="treeListObjectBrowser"><see cref="TreeList"/></param>
        /// <param name="isLostFocus">Is <see cref="TreeList"/> within a lost focused control</param>

        #endregion Documentation Tags

        private void SetTreeListNodeHighlight(TreeList treeListObjectBrowser, bool isLostFocus)
        {
            // The focused row gets a strong color while the tree has focus and a muted one after
            // it loses focus, so the selection stays visible. An unknown theme gets a transparent
            // background in both states.
            switch (AppSettings.Instance.SelectedTheme)
            {
                case Theme.White:
                    if (!isLostFocus)
                    {
                        treeListObjectBrowser.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(0, 122, 204);
                    }
                    else
                    {
                        treeListObjectBrowser.Appearance.FocusedCell.BackColor =
                            System.Drawing.Color.FromArgb(238, 238, 242);
                    }
                    break;
                case Theme.Blue:
                    if (!isLostFocus)
                    {
                        treeListObjectBrowser.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(253, 244, 191);
                    }
                    else
                    {
                        treeListObjectBrowser.Appearance.FocusedCell.BackColor =
                            System.Drawing.Color.FromArgb(77, 96, 130);
                    }
                    break;
                case Theme.Dark:
                    if (!isLostFocus)
                    {
                        treeListObjectBrowser.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(0, 122, 204);
                    }
                    else
                    {
                        treeListObjectBrowser.Appearance.FocusedCell.BackColor =
                            System.Drawing.Color.FromArgb(46, 46, 46);
                    }
                    break;
                default:
                    treeListObjectBrowser.Appearance.FocusedCell.BackColor = System.Drawing.Color.Transparent;
                    break;
            }
        }

        #region Documentation Tags

        /// <summary>
        /// Sets initial <see cref="ToolTip"/> values for the given graph
        /// </summary>
        /// <param name="mode"><see cref="GraphEditorInputMode"/></param>

        #endregion Documentation Tags

        private void SetupToolTips(GraphEditorInputMode mode)
        {
            m_tooltip = new CustomTooltip(Model.TooltipImages);
            // Only nodes and edges raise hover changes. Labels, ports and bends never reach
            // ToolTipEvent.
            mode.ItemHoverInputMode = new ItemHoverInputMode { HoverItems = GraphItemTypes.Edge | GraphItemTypes.Node };
            m_mouseHoverMode = new MouseHoverInputMode(m_tooltip, TextProvider);
            mode.MouseHoverInputMode = m_mouseHoverMode;
            // ToolTipEvent stores the hovered item that TextProvider checks before any tooltip is
            // shown.
            mode.ItemHoverInputMode.HoveredItemChanged += ToolTipEvent;
        }

        #region Documentation Tags

        /// <summary>
        /// Sets the predefined value to the given <see cref="TreeListNode"/> and all it's subnodes
        /// </summary>
        /// <param name="node"><see cref="TreeListNode"/></param>
        /// <param name="value">Boolean value represants if <see cref="CheckBox"/> is checked or not</param>

        #endregion Documentation Tags

        private void SetValueToTreeListNodes(TreeListNode node, bool value)
        {
            node.Checked = value;
            if (node.Nodes.Count > 0)
            {
                // The children are copied into a list before recursing, so changes to node.Nodes
                // made while checking do not break the enumeration. A leaf node is only assigned
                // its own value.
                foreach (TreeListNode childNode in node.Nodes.ToList())
                {
                    SetValueToTreeListNodes(childNode, value);
                }
            }
        }

        #region Documentation Tags

        /// <summary>
        /// Shows <see cref="RibbonControl"/> Groups if the diagram is generated
        /// </summary>

        #endregion Documentation Tags

        private void ShowRibbonGroups()
        {
            SaveButtonVisibility = true;
            EditButtonVisibility = true;
            ExportGroupVisibility = true;
            NavigationGroupVisibility = true;
            DisplayGroupVisibility = true;
            ShowPanelsGroupVisibility = true;
            ViewRibbonVisability = true;
            ActionGroupVisibility = true;

            // Raises the project opened handling with null sender and arguments after all groups
            // are made visible.
            ProjectOpened(null, null);
        }

        #region Documentation Tags

        /// <summary>
        /// Provides ToolTip text to the given activated graph items
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void TextProvider(object sender, ToolTipQueryEventArgs e)
        {
            // The text is a single space so that the hover mode has something to show. The
            // CustomTooltip created in SetupToolTips then renders the hovered node or edge itself.
            // For any other item, e.ToolTip is left unset.
            if (m_tooltip.Item is INode || m_tooltip.Item is IEdge)
            {
                e.ToolTip = " ";
            }
        }

        /// <summary>
        /// Keeps m_tooltip.Item in step with the hovered item, because TextProvider and the custom
        /// tooltip both read it.
        /// </summary>
        private void ToolTipEvent(object sender, HoveredItemChangedEventArgs e)
        {
            m_tooltip.Item = e.Item;
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when <see cref="TrackBarControl"/> EditValue is changed
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void trackBarZoom_EditValueChanged(object sender, EventArgs e)
        {
            // The flag is cleared while Zoom is assigned and set again afterwards, so code that
            // reads it can tell that this zoom change came from the track bar.
            m_changeZoom = false;
            var canvasSizeInPx = GraphControl.MaximumZoom - GraphControl.MinimumZoom;

            // The zoom span is scaled linearly by the track bar position and then halved. For
            // example, with a zoom span of 10, a track bar maximum of 100 and a value of 50, the
            // zoom becomes 10 / 100 * 50 / 2 = 2.5. Whether the division truncates depends on the
            // numeric types of these properties.
            GraphControl.Zoom = (canvasSizeInPx) / TrackBarZoom.Properties.Maximum * (TrackBarZoom.Value) / 2;

            m_changeZoom = true;
            // The combo text shows the raw track bar value as a percentage, not the computed
            // GraphControl.Zoom.
            CbZoom.Text = TrackBarZoom.Value + "%";
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when a node in the <see cref="TreeList"/> gets focus
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListDependencies_AfterFocusNode(object sender, NodeEventArgs e)
        {
            SetTreeListNodeHighlight(DependencyTreeList, false);
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when user double clicks on a node in the <see cref="TreeList"/>
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListDependencies_DoubleClick(object sender, EventArgs e)
        {
            TreeList tl = (sender as TreeList);
            TreeListHitInfo hi = tl.CalcHitInfo(tl.PointToClient(System.Windows.Forms.Control.MousePosition));
            if (hi.Node != null)
            {
                // Only levels 1, 4, 7 and so on ((Level - 1) % 3 == 0) are treated as object rows.
                // Every other level, including the root level 0, is ignored. The object name comes
                // from column 0 of the node and the second argument from column 0 of its parent,
                // so these levels must always have a parent.
                if (hi.Node.Level > 0 && ((hi.Node.Level - 1) % 3 == 0))
                {
                    Controller.FocusGraphNodeFromObjectBrowser(hi.Node.GetValue(0).ToString(), hi.Node.ParentNode.GetValue(0).ToString(), false);
                }
            }
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when given <see cref="TreeList"/> receaves focus
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListDependencies_GotFocusNode(object sender, EventArgs e)
        {
            SetTreeListNodeHighlight(DependencyTreeList, false);
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when a node in the <see cref="TreeList"/> lost focus
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListDependencies_LostFocusNode(object sender, EventArgs e)
        {
            SetTreeListNodeHighlight(DependencyTreeList, true);
        }

        private void treeListDependencies_ParentBackColorChanged(object sender, EventArgs e)
        {
            // A parent back color change uses the lost focus color, the same as LostFocus.
            SetTreeListNodeHighlight(DependencyTreeList, true);
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when user checks <see cref="CheckBox"/> in the <see cref="TreeList"/> node
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListObjectBrowser_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // Check changes are passed on to the controller unchanged.
            Controller.AfterCheckNode(e.Node);
        }

        #region Documentation Tags

        /// <summary>
        /// Raisew when a node is collapsed in the <see cref="TreeList"/>
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListObjectBrowser_AfterColapse_1(object sender, NodeEventArgs e)
        {
            ObjectBrowsertreeList.OptionsView.AutoWidth = false;
            // After a collapse, only visible rows are measured for best fit, so collapsed rows no
            // longer widen the columns.
            ObjectBrowsertreeList.BestFitVisibleOnly = true;
            ObjectBrowsertreeList.BestFitColumns();
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when a node is expanded in the <see cref="TreeList"/>
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListObjectBrowser_AfterExpand_1(object sender, NodeEventArgs e)
        {
            // After an expand, all columns are fitted again. AutoWidth is turned off so that the
            // fitted widths are kept.
            ObjectBrowsertreeList.OptionsView.AutoWidth = false;
            ObjectBrowsertreeList.BestFitColumns();
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when a node in the <see cref="TreeList"/> gets focus
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListObjectBrowser_AfterFocusNode(object sender, NodeEventArgs e)
        {
            // The focus rectangle is hidden for rows deeper than level 3, the same rows whose
            // cells are drawn by hand.
            if (e.Node.Level > 3)
            {
                ObjectBrowsertreeList.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
            }
            else
            {
                ObjectBrowsertreeList.OptionsView.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            }
            // Reapplies the focused color for the current theme each time focus moves.
            SetTreeListNodeHighlight(ObjectBrowsertreeList, false);
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when an <see cref="Image"/> is drawn in the <see cref="TreeList"/> node
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListObjectBrowser_CustomDrawImage(object sender, CustomDrawNodeImagesEventArgs e)
        {
            // Drawing errors are logged and reported rather than thrown out of the paint event.
            try
            {
                // Rows deeper than level 2 show plain checkboxes for their children instead of
                // another check style.
                if (e.Node.Level > 2)
                {
                    e.Node.ChildrenCheckBoxStyle = NodeCheckBoxStyle.Check;
                }

                // Every level 4 row gets one fixed image from the list, whatever image index the
                // node carries.
                if (e.Node.Level == 4)
                {
                    e.Graphics.DrawImage(imcObjectFilter.Images[17], e.Bounds.Left, e.Bounds.Top);
                    e.Handled = true;
                }

                // Rows below level 4 draw the image matching their SelectImageIndex when it is one
                // of the listed indices. Any other index falls back to image 11. Setting Handled
                // stops the default image from being drawn over it.
                if (e.Node.Level > 4)
                {
                    if (e.SelectImageIndex == 6)
                    {
                        e.Graphics.DrawImage(imcObjectFilter.Images[6], e.Bounds.Left, e.Bounds.Top);
                    }
                    else if (e.SelectImageIndex == 22)
                    {
                        e.Graphics.DrawImage(imcObjectFilter.Images[22], e.Bounds.Left, e.Bounds.Top);
                    }
                    else if (e.SelectImageIndex == 48)
                    {
                        e.Graphics.DrawImage(imcObjectFilter.Images[48], e.Bounds.Left, e.Bounds.Top);
                    }
                    else if (e.SelectImageIndex == 50)
                    {
                        e.Graphics.DrawImage(imcObjectFilter.Images[50], e.Bounds.Left, e.Bounds.Top);
                    }
                    else if (e.SelectImageIndex == 47)
                    {
                        e.Graphics.DrawImage(imcObjectFilter.Images[47], e.Bounds.Left, e.Bounds.Top);
                    }
                    else if (e.SelectImageIndex == 43)
                    {
                        e.Graphics.DrawImage(imcObjectFilter.Images[43], e.Bounds.Left, e.Bounds.Top);
                    }
                    else if (e.SelectImageIndex == 18)
                    {
                        e.Graphics.DrawImage(imcObjectFilter.Images[18], e.Bounds.Left, e.Bounds.Top);
                    }
                    else
                    {
                        e.Graphics.DrawImage(imcObjectFilter.Images[11], e.Bounds.Left, e.Bounds.Top);
                    }
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Controller.LoggException(ex);
                ErrorOccured(ex);
            }
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when a cell in the <see cref="TreeList"/> gets drawn
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListObjectBrowser_CustomDrawNode(object sender, CustomDrawNodeCellEventArgs e)
        {
            try
            {
                // Rows deeper than level 3 are painted by hand: the background first, then the
                // text 2 pixels below the top of the cell. Handled suppresses the default cell
                // drawing.
                if (e.Node.Level > 3)
                {
                    e.Graphics.FillRectangle(e.Appearance.GetBackBrush(e.Cache), e.Bounds);
                    e.Graphics.DrawString(e.CellText, e.Appearance.GetFont(),
                        e.Appearance.GetForeBrush(e.Cache), e.Bounds.Left, e.Bounds.Top + 2);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Controller.LoggException(ex);
                ErrorOccured(ex);
            }
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when the <see cref="CheckBox"/> in the <see cref="TreeList"/> node is drawn
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListObjectBrowser_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            try
            {
                // For rows deeper than level 3, only a transparent one-pixel line is filled and
                // the event is marked handled, so no checkbox is drawn there.
                if (e.Node.Level > 3)
                {
                    int nodeCheckY = e.Bounds.Top + e.Bounds.Height / 2;

                    Rectangle childNodeRect = new Rectangle(e.Bounds.Left, nodeCheckY, e.Bounds.Width, 1);
                    e.Graphics.FillRectangle(Brushes.Transparent, childNodeRect);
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

        #region Documentation Tags

        /// <summary>
        /// Raises when a node in the <see cref="TreeList"/> user double clicks a node
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListObjectBrowser_DoubleClick(object sender, EventArgs e)
        {
            TreeList tl = (sender as TreeList);
            TreeListHitInfo hi = tl.CalcHitInfo(tl.PointToClient(System.Windows.Forms.Control.MousePosition));
            if (hi.Node != null)
            {
                //if on object node
                if (hi.Node.Level == 3)
                {
                    Controller.FocusGraphNodeFromObjectBrowser(hi.Node.GetValue(0).ToString(), hi.Node.ParentNode.GetValue(0).ToString(), true);
                    Controller.UpdateDependencyTreeList();
                }
                else if (hi.Node.Level == 5 && hi.Node.ParentNode.GetValue(0).ToString().Equals("Columns"))
                {
                    Controller.FocusGraphNodeFromObjectBrowser(hi.Node.ParentNode.ParentNode.GetValue(0).ToString(), null, true);
                    Controller.UpdateDependencyTreeListForColumn(hi.Node.GetValue(0).ToString());
                }
            }
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when a node in the <see cref="TreeList"/> gets focus
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListObjectBrowser_GotFocusNode(object sender, EventArgs e)
        {
            SetTreeListNodeHighlight(ObjectBrowsertreeList, false);
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when a node in the <see cref="TreeList"/> lost focus
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListObjectBrowser_LostFocusNode(object sender, EventArgs e)
        {
            SetTreeListNodeHighlight(ObjectBrowsertreeList, true);
        }

        private void treeListObjectBrowser_ParentBackColorChanged(object sender, EventArgs e)
        {
            // A parent back color change uses the lost focus color, the same as LostFocus.
            SetTreeListNodeHighlight(ObjectBrowsertreeList, true);
        }

        #region Documentation Tags

        /// <summary>
        /// Raises when a <see cref="TreeList"/> editor is about to be shown
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>

        #endregion Documentation Tags

        private void treeListObjectBrowser_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Every editor is cancelled, so cells are never editable. The columns are refitted
            // each time an edit is attempted.
            ObjectBrowsertreeList.OptionsView.AutoWidth = false;
            ObjectBrowsertreeList.BestFitColumns();
            e.Cancel = true;
        }

        #region Documentation Tags

        /// <summary>
        /// Selects the given node
        /// </summary>
        /// <param name="node"><see cref="INode"/> representing the object</param>

        #endregion Documentation Tags

        private void UpdateSelection(INode node)
        {
            if (node == null)
            {
                // A null node clears the selection and leaves CurrentItem unchanged.
                GraphControl.Selection.Clear();
            }
            else
            {
                // If the node is already selected, the current selection, including any other
                // selected nodes, is left alone. Otherwise it is replaced by this node alone,
                // which also becomes the current item.
                if (!GraphControl.Selection.SelectedNodes.IsSelected(node))
                {
                    GraphControl.Selection.Clear();
                    GraphControl.Selection.SelectedNodes.SetSelected(node, true);
                    GraphControl.CurrentItem = node;
                }
            }
        }
        #endregion Methods

        #region Documentation Tags
        /// <summary>
        /// Releases the resources used by the control
        /// </summary>
        /// <param name="disposing">True to release managed resources</param>

        #endregion Documentation Tags
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here, and only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

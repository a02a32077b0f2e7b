/*
 * Shows a summary as a DevExpress tree in virtual mode: SummaryModel hands the tree its root items
 * and, on request, each node's children and caption, while SummaryItemWrapper holds each item's
 * caption, image index, ID and depth. Depth drives font size, boldness and row height through the
 * tree's style and height events. A collapsed parent shows its children folded into its own text,
 * and a hover tooltip lists each child with its image. SetDataSource must run before
 * GetExpanedState or SetExpandedState, which walk the bound nodes. The find panel is shown by the
 * check button or Ctrl+F.
 */
using SelsaRen.Audit.UI.Shared.Classes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Event;
using Captions = SelsaRen.Audit.UI.Shared.Properties.GuiStrings;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    public partial class Summary : XtraUserControl
    {
        /// <summary>
        /// The list itself is the set of root items; the tree calls back into it for each node's
        /// cell value and children.
        /// </summary>
        public class SummaryModel : List<SummaryItemWrapper>, TreeList.IVirtualTreeListData
        {
            public ImageCollection ImageList { get; set; }

            #region IVirtualTreeListData interface methods

            /// <summary>
            /// Only the Caption column gets a value; any other column's cell is left unset.
            /// </summary>
            void TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo e)
            {
                SummaryItemWrapper summaryItemWrapper = e.Node as SummaryItemWrapper;

                if (summaryItemWrapper != null && e.Column.FieldName.Equals("Caption"))
                    e.CellData = summaryItemWrapper.Caption;
            }


            /// <summary>
            /// Leaves leave e.Children unset, so the tree shows them without an expand button.
            /// </summary>
            void TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo e)
            {
                SummaryItemWrapper summaryItemWrapper = e.Node as SummaryItemWrapper;
                if (summaryItemWrapper != null && summaryItemWrapper.HasChildren)
                    e.Children = summaryItemWrapper.Children;
            }

            /// <summary>
            /// Writes nothing back, since the tree is set up as not editable.
            /// </summary>
            void TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo e)
            {

            }

            #endregion IVirtualTreeListData interface methods
        }

        /// <summary>
        /// Children stays null until the first AddChild, so callers test HasChildren rather than
        /// Children.
        /// </summary>
        public class SummaryItemWrapper
        {
            private int m_level;
            public SummaryItemWrapper(string caption, int imageIndex = -1, string id = null)
            {
                Caption = caption;
                m_level = 0;
                ImageIndex = imageIndex;
                ID = id;
            }
            public string Caption { get; set; }
            public List<SummaryItemWrapper> Children { get; protected set; }
            public bool HasChildren => Children != null && Children.Count > 0;
            public string ID { get; protected set; }
            public int ImageIndex { get; set; }

            /// <summary>
            /// Setting a level renumbers the whole subtree: setting a root to 1 makes its children
            /// 2 and their children 3.
            /// </summary>
            public Int32 Level
            {
                get { return m_level; }
                set
                {
                    m_level = value;

                    if (HasChildren)
                        foreach (var child in Children)
                            child.Level = m_level + 1;
                }
            }
            /// <summary>
            /// The new child's level is set after it is added, so its own subtree is renumbered
            /// from the parent's current level.
            /// </summary>
            public void AddChild(SummaryItemWrapper wrapper)
            {
                if (Children == null)
                    Children = new List<SummaryItemWrapper>();
                Children.Add(wrapper);
                wrapper.Level = Level + 1;
            }

            /// <summary>
            /// Leaves return their own caption. With no operation-type captions anywhere below, the
            /// children's folded captions are joined, so leaf children "A" and "B" give "A, B".
            /// Otherwise the operations string is built, and where it holds this item's caption,
            /// that caption is replaced by the list of children's captions.
            /// </summary>
            public string GetCaption()
            {
                if (!HasChildren)
                    return Caption;

                var resultBuilder = new System.Text.StringBuilder();

                var tables = GetAllChildrenOperationType(this);

                if (tables == null || tables.Count == 0)
                {
                    Children.ForEach(child =>
                    {
                        resultBuilder.Append(child.GetCaption());
                        if (Children.IndexOf(child) != Children.Count - 1)
                            resultBuilder.Append(", ");
                    });

                    return resultBuilder.ToString();
                }

                resultBuilder.Append(AdvancedFilter.AdvancedFilterDataSource.GetOperationsString(tables));

                var entityTables = new List<SummaryItemWrapper>();

                // An exact match uses every child; a partial match uses only the children that
                // have children of their own.
                if (resultBuilder.ToString().Equals(Caption))
                    entityTables = Children;
                else if (resultBuilder.ToString().Contains(Caption))
                    entityTables = Children.Where(c => c.HasChildren).ToList();

                if (entityTables.Count > 0)
                {
                    string entities = string.Empty;

                    int childIndex = 0;
                    foreach (var child in entityTables)
                    {
                        entities += child.Caption;

                        if (childIndex < entityTables.Count - 1)
                            entities += ", ";
                        childIndex++;
                    }

                    // Replace swaps every occurrence of the caption in the built string, not just
                    // the first.
                    resultBuilder.Replace(Caption, entities);
                }

                return resultBuilder.ToString();
            }

            /// <summary>
            /// Walks the subtree depth first and keeps duplicates, so two children with the same
            /// operation caption add that type twice.
            /// </summary>
            private List<OperationType> GetAllChildrenOperationType(SummaryItemWrapper summaryWrapper)
            {
                var operationTypes = new List<OperationType>();

                if (summaryWrapper == null || summaryWrapper.Children == null)
                    return operationTypes;

                foreach (var summaryWrapperChild in summaryWrapper.Children)
                {
                    // Maps a friendly name back to its key; the Contains check above guarantees
                    // the lookup finds a match.
                    if (Mappings.OperationTypeFriendlyName.Values.Contains(summaryWrapperChild.Caption))
                    {//it is an operation type
                        operationTypes.Add(Mappings.OperationTypeFriendlyName.Where(o => o.Value.Equals(summaryWrapperChild.Caption)).FirstOrDefault().Key);
                    }
                    operationTypes.AddRange(GetAllChildrenOperationType(summaryWrapperChild));
                }


                return operationTypes;

            }
        }

        SummaryModel m_datasource;
        public Summary()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting this shows or hides the toolbar and also allows or blocks the find panel; the
        /// getter reads only the toolbar.
        /// </summary>
        public bool FindPanelVisible
        {
            get => barTop.Visible;

            set => tlMain.OptionsFind.AllowFindPanel = barTop.Visible = value;
        }

        /// <summary>
        /// When true, rows size to their text and cells use the memo editor (see
        /// tlMain_CustomNodeCellEdit).
        /// </summary>
        public bool WordWrap
        {
            get => tlMain.OptionsBehavior.AutoNodeHeight;

            set => tlMain.OptionsBehavior.AutoNodeHeight = value;
        }

        #region Public methods

        /// <summary>
        /// Collects the IDs of every expanded node, including null for items created without an ID.
        /// </summary>
        public List<string> GetExpanedState()
        {
            var result = new List<string>();

            tlMain.NodesIterator.DoOperation(node =>
            {
                var dataRecord = tlMain.GetDataRecordByNode(node) as SummaryItemWrapper;
                if (dataRecord != null && node.Expanded)
                    result.Add(dataRecord.ID);
            });

            return result;
        }

        /// <summary>
        /// After binding, each root is expanded and the first root's first child is opened through
        /// ExpandFirstNode; the loop only runs when there is at least one root, so Nodes[0] exists
        /// there.
        /// </summary>
        public void SetDataSource(SummaryModel datasource)
        {
            m_datasource = datasource;

            tlMain.DataSource = m_datasource;
            tlMain.StateImageList = datasource.ImageList;
            tlMain.RefreshDataSource();

            foreach (TreeListNode node in tlMain.Nodes)
            {
                node.Expanded = true;
                ExpandFirstNode(tlMain.Nodes[0].FirstNode);
            }
        }

        /// <summary>
        /// Only expands nodes whose ID is listed; nodes already open stay open, and a null or empty
        /// list changes nothing.
        /// </summary>
        public void SetExpandedState(List<string> state)
        {
            if (state == null || state.Count < 1)
                return;
            tlMain.NodesIterator.DoOperation(node =>
            {
                var dataRecord = tlMain.GetDataRecordByNode(node) as SummaryItemWrapper;
                if (dataRecord != null && state.Contains(dataRecord.ID))
                    node.Expanded = true;
            });
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Any current hint is hidden first; links other than btnFind show an empty hint.
        /// </summary>
        private void bmMain_HighlightedLinkChanged(object sender, HighlightedLinkChangedEventArgs e)
        {
            ttcTooltip.HideHint();

            if (e.Link == null)
                return;

            string hintString = string.Empty;

            if (e.Link.Item == btnFind)
            {
                hintString = Captions.Find;
            }

            ttcTooltip.ShowHint(hintString);
        }

        /// <summary>
        /// btnFind is a check button, so Down tells whether it is now pressed.
        /// </summary>
        private void btnFind_DownChanged(object sender, ItemClickEventArgs e)
        {
            if (btnFind.Down)
                tlMain.ShowFindPanel();
            else
                tlMain.HideFindPanel();
        }

        /// <summary>
        /// Expands every later sibling of the node, one recursive step per sibling.
        /// </summary>
        private void ExpandFirstNextNode(TreeListNode node)
        {
            if (node.NextNode != null)
            {
                node.NextNode.Expanded = true;
                ExpandFirstNextNode(node.NextNode);
            }
        }

        /// <summary>
        /// If the first child's text contains "DDL", the first-child chain is opened downward;
        /// otherwise the node's later siblings are expanded.
        /// </summary>
        private void ExpandFirstNode(TreeListNode node)
        {
            if (node == null) return;
            node.Expanded = true;
            if (node.FirstNode != null && node.FirstNode.GetDisplayText(colName).Contains("DDL"))
            {
                ExpandSecondNode(node);
                return;
            }

            ExpandFirstNextNode(node);
        }

        /// <summary>
        /// Expands down the first-child chain and stops at a level-3 node, which stays collapsed:
        /// starting at level 1 opens levels 1 and 2.
        /// </summary>
        private void ExpandSecondNode(TreeListNode node)
        {
            if (node == null || node.Level == 3)
                return;
            node.Expanded = true;
            ExpandSecondNode(node.FirstNode);
        }

        /// <summary>
        /// Level 0 gives +3, level 1 gives +1, level 2 gives -1, level 3 gives -3.
        /// </summary>
        private int GetFontSizeDelta(int level)
        {
            return 3 - level * 2;
        }

        private void Summary_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.F)
                tlMain.ShowFindPanel();
        }

        /// <summary>
        /// With an 8.25 font, level 0 gives (int)11.25 + 12 = 23 and level 2 gives (int)7.25 + 12 =
        /// 19.
        /// </summary>
        private void tlMain_CalcNodeHeight(object sender, CalcNodeHeightEventArgs e)
        {
            if (e.Node == null)
                return;

            var dataRecord = tlMain.GetDataRecordByNode(e.Node) as SummaryItemWrapper;
            if (dataRecord == null)
                return;

            e.NodeHeight = (Int32)(tlMain.Font.Size + GetFontSizeDelta(dataRecord.Level)) + 12;
        }

        private void tlMain_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
        }

        /// <summary>
        /// The memo editor is used only while word wrap is on; null leaves the default editor.
        /// </summary>
        private void tlMain_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            e.RepositoryItem = tlMain.OptionsBehavior.AutoNodeHeight ? riText : null;
        }

        /// <summary>
        /// Expanding a node drops the appended text, since its children are then visible.
        /// </summary>
        private void tlMain_GetNodeDisplayValue(object sender, GetNodeDisplayValueEventArgs e)
        {
            //show the child values when a node is unexpanded
            if (e.Node.HasChildren && !e.Node.Expanded)
            {
                SummaryItemWrapper dataRecord = tlMain.GetDataRecordByNode(e.Node) as SummaryItemWrapper;
                e.Value = e.Value + ": " + dataRecord.GetCaption();
            }
        }

        /// <summary>
        /// Items created without an image index keep the default of -1.
        /// </summary>
        private void tlMain_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            var dataRecord = tlMain.GetDataRecordByNode(e.Node) as SummaryItemWrapper;
            if (dataRecord == null)
                return;

            e.NodeImageIndex = dataRecord.ImageIndex;
        }

        /// <summary>
        /// Only positive deltas are applied, so levels 0 and 1 get larger text while deeper levels
        /// keep the base size; level 0 is also bold.
        /// </summary>
        private void tlMain_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            var dataRecord = tlMain.GetDataRecordByNode(e.Node) as SummaryItemWrapper;
            if (dataRecord == null)
                return;

            if (GetFontSizeDelta(dataRecord.Level) > 0)
                e.Appearance.FontSizeDelta = GetFontSizeDelta(dataRecord.Level);

            switch (dataRecord.Level)
            {
            case 0:
                e.Appearance.FontStyleDelta = FontStyle.Bold;
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// A tooltip is built only for collapsed nodes with children, matching the folded text in
        /// tlMain_GetNodeDisplayValue. Each child becomes one line, with its own folded caption if
        /// it has children. Its image is taken from SqlImages.ImageList by index, not from the
        /// model's ImageList. Setting info.Object to the record lets the controller treat repeated
        /// hovers over the same node as one object.
        /// </summary>
        private void ttcTooltip_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl == tlMain)
            {
                TreeListHitInfo hitInfo = tlMain.CalcHitInfo(e.ControlMousePosition);

                if (hitInfo?.Node == null || hitInfo.Node.HasChildren == false || hitInfo.Node.Expanded)
                    return;
                var wrapper = tlMain.GetDataRecordByNode(hitInfo.Node);
                var dataRecord = wrapper as SummaryItemWrapper;
                if (dataRecord == null)
                    return;

                var superToolTip = new SuperToolTip();
                superToolTip.Items.AddTitle(dataRecord.Caption);
                superToolTip.FixedTooltipWidth = false;
                if (dataRecord.Children != null)
                {
                    foreach (SummaryItemWrapper child in dataRecord.Children)
                    {
                        var toolTipItem = new ToolTipItem();
                        toolTipItem.Text = child.HasChildren ? child.Caption + ": " + child.GetCaption() : child.Caption;
                        toolTipItem.Image = SqlImages.ImageList.Images[child.ImageIndex];
                        superToolTip.Items.Add(toolTipItem);
                    }
                }

                var info = new ToolTipControlInfo();
                info.SuperTip = superToolTip;
                info.Object = dataRecord;
                e.Info = info;
            }
        }

        #endregion Private methods

    }
}

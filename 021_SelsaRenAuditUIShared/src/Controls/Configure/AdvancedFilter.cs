/*
 * Edits a nested tree of filter conditions, each with a logical operator, a field type, a matching
 * operation and a list of values, and converts it to and from Condition lists for an
 * AuditingConfiguration. The condition tree lives in AdvancedFilterModelView.DataSource, a list of
 * root AdvancedFilterItemWrapper objects linked through Parent and Children, and tlMain reads and
 * writes its cells through the virtual-tree callbacks of that list. A narrow companion list,
 * tlDrag, is bound to the flattened model and shows left, move and right handles that outdent,
 * indent or drag-reorder conditions. Hover and drag state is kept in the m_hovered* and m_dragNode
 * fields, mirrored between the two lists by TreeSearch, and read during painting to choose icons,
 * tints, parentheses boxes and drop lines. Every structural change edits the item tree, then calls
 * RefreshDataSource to rebind both lists, then raises SettingsChanged; the last root item is
 * treated as an "add" row, not as a condition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Forms.AdvancedFilter;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Audit.Reports.Shared;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using SelsaRen.Audit.UI.Shared.Properties;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    /// <summary>
    /// Call SetModelView after setting Mode. RefreshDataSource copies Mode into the data source, so
    /// a later Mode change only reaches the Field Type column text at the next rebind.
    /// </summary>
    public class AdvancedFilter : XtraUserControl
    {
        /// <summary>
        /// Optional; ValuesClick reads only its session name, which it passes to the value dialogs,
        /// and passes an empty string when this is null.
        /// </summary>
        private ConfigurationInfo m_configurationInfo;
        /// <summary>
        /// tlDrag row whose move handle was pressed. Non-null only while a drag is in progress: set
        /// by picMove_MouseDown and cleared when the mouse is released.
        /// </summary>
        private TreeListNode m_dragNode;
        /// <summary>
        /// Column under the pointer in whichever list last reported a mouse move. It is compared
        /// against columns of both lists, so a tlMain column never matches a tlDrag check.
        /// </summary>
        private TreeListColumn m_hoveredColumn;
        /// <summary>
        /// tlDrag row under the pointer. When the pointer is over tlMain, this is the tlDrag row
        /// bound to the same item.
        /// </summary>
        private TreeListNode m_hoveredDragNode;
        /// <summary>
        /// tlMain row under the pointer. When the pointer is over tlDrag, this is the tlMain row
        /// bound to the same item; the two hover fields always name the same condition.
        /// </summary>
        private TreeListNode m_hoveredNode;

        /// <summary>
        /// Used both for the drop-position line and for tinting the rows of the subtree being
        /// dragged.
        /// </summary>
        private readonly Color m_addColor = Color.FromArgb(118, 168, 151);

        private AdvancedFilterMode m_mode;
        private AdvancedFilterModelView m_modelView;
        /// <summary>
        /// Background for rows about to be removed when the dark skin is active; light skins use
        /// pink instead.
        /// </summary>
        private readonly Color m_veryDarkRed = Color.FromArgb(60, 00, 00);

        private IContainer components;
        private TreeList tlMain;
        private TreeListColumn colLogicalOperator;
        private TreeListColumn colFieldType;
        private TreeListColumn colMatchingOperation;
        private TreeListColumn colValues;
        private TreeListColumn colAdd;
        private TreeListColumn colRemove;
        private RepositoryItemComboBox cmbLogicalOperator;
        private RepositoryItemComboBox cmbFieldType;
        private RepositoryItemButtonEdit btnValues;
        private LayoutControl lcMain;
        private LayoutControlGroup lcgMain;
        private LayoutControlItem lciFields;
        private TreeList tlDrag;
        private LayoutControlItem lciDrag;
        private TreeListColumn colLeft;
        private TreeListColumn colMove;
        private TreeListColumn colRight;
        private ZeroColumn colNone;
        private PanelControl pnlMain;
        private RepositoryItemPictureEdit picMove;
        private RepositoryItemPictureEdit picEmpty;
        private RepositoryItemComboBox cmbMatchingOperationNumber;
        private RepositoryItemComboBox cmbMatchingOperationString;
        private RepositoryItemComboBox cmbMatchingOperationBool;
        private RepositoryItemPictureEdit picLeft;
        private RepositoryItemPictureEdit picRight;
        private RepositoryItemPictureEdit picAdd;
        private RepositoryItemPictureEdit picAddRoot;
        private RepositoryItemPictureEdit picRemove;
        private RepositoryItemRichTextEdit rteSql;
        private TreeListColumn HashId;
        private ZeroColumn colEmpty;

        /// <summary>
        /// Initializes new instance of the AdvancedFilter object.
        /// </summary>
        public AdvancedFilter()
        {
            // InitializeComponent must run first because the skin handler rebinds the tree lists
            // it creates.
            InitializeComponent();
            // The subscription is to a static event, so Dispose removes it; otherwise the shared
            // look-and-feel object would keep this control reachable.
            UserLookAndFeel.Default.StyleChanged += SkinChanged;
        }

        /// <summary>
        /// Handles event exceptions.
        /// </summary>
        public event Action<Exception, string> Exception;

        /// <summary>
        /// Handles when an event occurs that changes the configuration's settings.
        /// </summary>
        public event Action SettingsChanged;

        /// <summary>
        /// Gets or sets custom application names available for selection in the advanced filter.
        /// </summary>
        public IEnumerable<string> CustomApplications { get; set; }

        /// <summary>
        /// Gets or sets custom database names available for selection in the advanced filter.
        /// </summary>
        public IEnumerable<string> CustomDatabases { get; set; }

        /// <summary>
        /// Gets or sets custom login names available for selection in the advanced filter.
        /// </summary>
        public IEnumerable<string> CustomLogins { get; set; }

        /// <summary>
        /// Gets or sets custom object names available for selection in the advanced filter.
        /// </summary>
        public IEnumerable<string> CustomObjects { get; set; }

        /// <summary>
        /// Gets or sets custom schema names available for selection in the advanced filter.
        /// </summary>
        public IEnumerable<string> CustomSchemas { get; set; }

        /// <summary>
        /// Gets or sets custom server names available for selection in advanced filter.
        /// </summary>
        public IEnumerable<string> CustomServers { get; set; }

        /// <summary>
        /// Gets or sets advanced filter mode.
        /// </summary>
        public AdvancedFilterMode Mode
        {
            get { return m_mode; }
            set
            {
                // The field-type list depends on the mode, so it is rebuilt at once; the data
                // source learns the new mode only on the next RefreshDataSource.
                m_mode = value;
                InitFieldTypeComboBox();
            }
        }

        /// <summary>
        /// Draws parentheses around groups of conditions.
        /// </summary>
        /// <param name="g">Graphic object on which to draw parentheses.</param>
        public void DrawParentheses(Graphics g)
        {
            // The pen colour is a faint grey that contrasts only slightly with the row background
            // of the skin in use.
            Pen p;

            if (IsSkinDark())
            {
                p = new Pen(Color.FromArgb(58, 58, 58));
            }
            else
            {
                p = new Pen(Color.FromArgb(234, 234, 234));
            }

            // Only root rows start the walk; DrawParenthesisLines recurses, so every row that has
            // children gets its own box.
            foreach (TreeListNode node in tlMain.Nodes)
            {
                DrawParenthesisLines(node as TreeListNode, g, p);
            }
        }

        /// <summary>
        /// Initializes combo box items.
        /// </summary>
        public void InitComboItems()
        {
            // AddRange appends, so the operator lists grow again on each call; only the field-type
            // list is cleared and rebuilt. Load calls this once.
            InitFieldTypeComboBox();

            // Is and Is not are the only operations offered for enumerated fields such as
            // operations, event types and server names.
            cmbMatchingOperationBool.Items.AddRange(new object[]
            {
                GuiStrings.AdvIs,
                GuiStrings.AdvIsNot
            });

            // Only date conditions use this list, adding Greater than and Less than to Is and Is
            // not.
            cmbMatchingOperationNumber.Items.AddRange(new object[]
            {
                GuiStrings.AdvIs,
                GuiStrings.AdvIsNot,
                GuiStrings.AdvGreaterThan,
                GuiStrings.AdvLessThan
            });

            // Text fields get Contains and Does not contain as well as Is and Is not.
            cmbMatchingOperationString.Items.AddRange(new object[]
            {
                GuiStrings.AdvIs,
                GuiStrings.AdvIsNot,
                GuiStrings.AdvContains,
                GuiStrings.AdvDoesNotContain
            });

            cmbLogicalOperator.Items.AddRange(new object[] { GuiStrings.AdvAnd, GuiStrings.AdvOr });
        }

        /// <summary>
        /// Initializes field type combo box depending on which mode is set.
        /// </summary>
        public void InitFieldTypeComboBox()
        {
            // Returns without change while the combo box repository item has not been created yet.
            if (cmbFieldType == null) return;

            // The list is rebuilt in a fixed order per mode. Filter mode gives Application, Client
            // host, Database, Database operation, Login, Object name, Object type, Schema, Server
            // operation, Text data. Report mode gives Application, Client host, Database, Database
            // operation, Date, Event source, Event type, Login, Object name, Schema, Server,
            // Server operation, Text data. BeforeAfterAlert gives Application, Client host,
            // Column, Database, Database operation, Login, New value, Old value, Table name.
            // BeforeAfter gives Application, Client host, Database, Database operation, Login,
            // Object name, Schema.
            cmbFieldType.Items.Clear();
            cmbFieldType.Items.Add(GuiStrings.AdvApplicationName);
            cmbFieldType.Items.Add(GuiStrings.AdvClientHostName);

            if (Mode == AdvancedFilterMode.BeforeAfterAlert)
            {
                cmbFieldType.Items.Add(GuiStrings.AdvColumnName);
            }

            cmbFieldType.Items.Add(GuiStrings.AdvDatabaseName);
            cmbFieldType.Items.Add(GuiStrings.AdvDatabaseOperation);

            if (Mode == AdvancedFilterMode.Report)
            {
                cmbFieldType.Items.Add(GuiStrings.AdvDate);
                cmbFieldType.Items.Add(GuiStrings.AdvEventSource);
                cmbFieldType.Items.Add(GuiStrings.AdvEventType);
            }

            cmbFieldType.Items.Add(GuiStrings.AdvLoginName);

            if (Mode == AdvancedFilterMode.BeforeAfterAlert)
            {
                cmbFieldType.Items.Add(GuiStrings.AdvNewValue);
                cmbFieldType.Items.Add(GuiStrings.AdvOldValue);
                // Table name is shown in place of Object name in this mode; StringToFieldType maps
                // both labels to FieldType.ObjectName.
                cmbFieldType.Items.Add(GuiStrings.AdvTableName);
            }

            if (Mode != AdvancedFilterMode.BeforeAfterAlert)
            {
                cmbFieldType.Items.Add(GuiStrings.AdvObjectName);
            }

            // Object type is offered only in Filter mode.
            if (Mode == AdvancedFilterMode.Filter)
            {
                cmbFieldType.Items.Add(GuiStrings.AdvObjectType);
            }

            if (Mode != AdvancedFilterMode.BeforeAfterAlert)
            {
                cmbFieldType.Items.Add(GuiStrings.AdvSchemaName);
            }

            if (Mode == AdvancedFilterMode.Report)
            {
                cmbFieldType.Items.Add(GuiStrings.AdvServer);
            }

            if (Mode == AdvancedFilterMode.Filter || Mode == AdvancedFilterMode.Report)
            {
                cmbFieldType.Items.Add(GuiStrings.AdvServerOperation);
                cmbFieldType.Items.Add(GuiStrings.AdvTextData);
            }
        }

        /// <summary>
        /// Sets the model view.
        /// </summary>
        /// <param name="modelView">Model view to set.</param>
        /// <param name="configurationInfo">Active configuration information.</param>
        public void SetModelView(AdvancedFilterModelView modelView, ConfigurationInfo configurationInfo = null)
        {
            // Both values are kept for later use: the model is mutated in place by every edit, and
            // the configuration is read only when a value dialog opens.
            m_modelView = modelView;
            m_configurationInfo = configurationInfo;

            // Rebinding here shows the new model at once; nothing is shown until a model is set,
            // because RefreshDataSource returns while m_modelView is null.
            RefreshDataSource();
        }

        private void AdvancedFilter_Load(object sender, EventArgs e)
        {
            // The combo lists are filled on Load, so they are empty until the control is first
            // shown.
            InitComboItems();
        }

        private void AdvancedFilter_MouseLeave(object sender, EventArgs e)
        {
            // Wired to both tree lists and to the control itself. Clearing all three hover fields
            // and repainting removes the add, remove and handle icons and the hover tints once the
            // pointer leaves.
            m_hoveredDragNode = null;
            m_hoveredNode = null;
            m_hoveredColumn = null;
            RefreshCellsAndDragCells();
        }

        private void BestFitColumns()
        {
            // Runs after each rebind and each resize. The Values and operator columns are fitted
            // once more after the general fit so they follow their current content.
            tlMain.BestFitColumns();
            colValues.BestFit();
            colLogicalOperator.BestFit();
        }

        private void cmbFieldType_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignores edits made before a model is attached.
                if (m_modelView == null) return;

                // Commits the editor text first, so VirtualTreeSetCellValue stores the new
                // FieldType on the item before its values are cleared.
                tlMain.PostEditor();

                var item = NodeToItem(tlMain.FocusedNode);
                if (item != null)
                {
                    // The old values belong to the previous field type (for example operation
                    // enums cannot serve as login names), so they are dropped and the row shows
                    // the empty Values text after the rebind.
                    item.Values.Clear();

                    RefreshDataSource();
                }

                // Listeners are notified even when the focused row has no item, as long as the
                // editor was committed.
                if (SettingsChanged != null) SettingsChanged();
            }
            catch (Exception exc)
            {
                // Errors are not rethrown; they go to the Exception event with a generic message,
                // and are lost if no handler is attached.
                if (Exception != null) Exception(exc, GuiStrings.ErrorChangingConfiguration);
            }
        }

        private void cmbLogicalOperator_EditValueChanged(object sender, EventArgs e)
        {
            if (m_modelView == null) return;

            // Posting the editor makes the item hold the new And/Or before SettingsChanged
            // listeners read the model.
            tlMain.PostEditor();

            if (SettingsChanged != null) SettingsChanged();
        }

        private void cmbMatchingOperation_EditValueChanged(object sender, EventArgs e)
        {
            if (m_modelView == null) return;

            // Shared by the three matching-operation combos; posting stores the chosen text
            // through StringToMatchingOperation before listeners are notified.
            tlMain.PostEditor();

            if (SettingsChanged != null) SettingsChanged();
        }

        private void DrawCellHotTracking(Graphics graphics)
        {
            // Hit-tests the current pointer position instead of using event coordinates, because
            // this runs during painting.
            var hitInfo = tlMain.CalcHitInfo(tlMain.PointToClient(MousePosition));

            // No outline while the left button is held, so dragging shows only the drop line.
            if (MouseButtons != MouseButtons.Left &&
                hitInfo != null &&
                hitInfo.Node != null &&
                hitInfo.Column != null)
            {
                // On the trailing add row only the operator cell, which holds the add icon, is
                // outlined; the zero-width filler column is never outlined.
                if (hitInfo.Node != tlMain.Nodes[tlMain.Nodes.Count - 1] ||
                    hitInfo.Column == colLogicalOperator)
                {
                    if (hitInfo.Column != colEmpty)
                    {
                        // Looks up the laid-out cell for the hovered column in the hovered row to
                        // get its exact bounds.
                        Rectangle realCell = ((CellInfo) tlMain
                            .ViewInfo
                            .RowsInfo[hitInfo.Node]
                            .Cells
                            .ToArray()
                            .Where(c => ((CellInfo) c).Column == hitInfo.Column)
                            .FirstOrDefault())
                            .Bounds;

                        // The outline is inset one pixel on each side so it stays inside the cell.
                        graphics.DrawRectangle(new Pen(Color.FromArgb(51, 153, 255)), realCell.Left + 1,
                            realCell.Top + 1,
                            realCell.Width - 2, realCell.Height - 2);
                    }
                }
            }
        }

        private void DrawConditionMovedLine(Graphics graphics)
        {
            // Draws only during a drag, and only when the pointer is over a row other than the one
            // being dragged.
            if (MouseButtons == MouseButtons.Left &&
                m_dragNode != null &&
                m_dragNode != m_hoveredDragNode)
            {
                // Hovering the add row in tlDrag means "drop at the end": the line goes under the
                // deepest last descendant of the last real root condition, which is the root just
                // before the add row.
                if (m_hoveredDragNode == tlDrag.Nodes[tlDrag.Nodes.Count - 1] && tlDrag.Nodes.Count > 1)
                {
                    var lastNode = tlMain.Nodes[tlMain.Nodes.Count - 2];
                    DrawLine(graphics, GetLastAncestor(lastNode), false);
                    return;
                }

                // IsAbove is true when the dragged row sits lower than the hovered one; the line
                // is then drawn above the hovered row, otherwise below it, matching where
                // tlDrag_MouseUp inserts.
                DrawLine(graphics, m_hoveredNode, IsAbove(m_dragNode, m_hoveredDragNode));
            }
        }

        private void DrawLine(Graphics graphics, TreeListNode node, bool drawUp)
        {
            // Rows that are scrolled out of view have no row info, so no line is drawn for them.
            RowInfo rowInfo = tlMain.ViewInfo.RowsInfo[node];
            if (rowInfo == null) return;

            // Cell 0 is the logical operator cell; its left edge gives the indent of the row, so
            // the line starts at the row's tree level.
            var lastCell = rowInfo.Cells[0] as CellInfo;

            if (lastCell == null) return;

            // A two-pixel line in the add colour.
            var p = new Pen(m_addColor, 2);

            if (drawUp)
            {
                // The line ends 80 pixels short of the tree's right edge; with a width of 387 it
                // runs to x = 307.
                graphics.DrawLine(p,
                    new Point(lastCell.Bounds.Left, lastCell.Bounds.Top + 1),
                    new Point(tlMain.Width - 80, lastCell.Bounds.Top + 1));
                return;
            }

            // The same line placed one pixel above the row's bottom edge, marking an insertion
            // below the row.
            graphics.DrawLine(p,
                new Point(lastCell.Bounds.Left, lastCell.Bounds.Bottom - 1),
                new Point(tlMain.Width - 80, lastCell.Bounds.Bottom - 1));
        }

        private void DrawParenthesisLines(TreeListNode node, Graphics tlMainGraphic, Pen pen)
        {
            // Leaves draw nothing; only groups get a box.
            if (!node.HasChildren) return;

            // If the group's first row is scrolled out, this returns before the recursion, so
            // boxes of groups nested inside it are not drawn either.
            RowInfo firstNodeRow = tlMain.ViewInfo.RowsInfo[node];
            if (firstNodeRow == null) return;

            // The box starts at the operator cell, which is indented by tree level, so nested
            // boxes sit inside their parent's box.
            var firstCell = firstNodeRow.Cells[0] as CellInfo;

            var lastNode = GetLastAncestor(node);
            // Cells[5] is the Remove column: LogicalOperator, FieldType, MatchingOperation, Values
            // and Add come first. The box therefore spans from the operator of the group's first
            // row to the Remove cell of its deepest last descendant, or to the bottom of the view
            // when that row is scrolled out.
            RowInfo lastNodeRow = tlMain.ViewInfo.RowsInfo[lastNode];
            var lastCell = (lastNodeRow ?? firstNodeRow).Cells[5] as CellInfo;

            // For example, a first cell at (0, 24) and a last Remove cell ending at right 387,
            // bottom 96 give a rectangle of (0, 24, 387, 72).
            int left = firstCell.Bounds.Left;
            int top = firstCell.Bounds.Top;
            int right = lastCell.Bounds.Right;
            int bottom = lastNodeRow == null ? tlMain.ClientSize.Height : lastCell.Bounds.Bottom;

            tlMainGraphic.DrawRectangle(pen, left, top, right - left, bottom - top);

            // Each nested group is boxed inside its parent's box by the same rules.
            foreach (TreeListNode child in node.Nodes)
            {
                DrawParenthesisLines(child as TreeListNode, tlMainGraphic, pen);
            }
        }

        /// <summary>
        /// Depth-first search for the node whose bound record is the given item, compared by
        /// reference. A node whose record is not a wrapper ends the search in that subtree. Matches
        /// found later overwrite earlier ones, and null means not found.
        /// </summary>
        private TreeListNode FindNode(TreeList treeList, TreeListNode node, AdvancedFilterItemWrapper item)
        {
            TreeListNode result = null;
            var wrapper = treeList.GetDataRecordByNode(node) as AdvancedFilterItemWrapper;

            if (wrapper == null) return null;
            if (wrapper == item) return node;

            foreach (TreeListNode child in node.Nodes)
            {
                TreeListNode childResult = FindNode(treeList, child, item);
                if (childResult != null) result = childResult;
            }

            return result;
        }

        /// <summary>
        /// Follows the last child at each level until it reaches a leaf; a leaf returns itself. For
        /// A with children B and C, where C has child D, the result is D.
        /// </summary>
        private TreeListNode GetLastAncestor(TreeListNode node)
        {
            if (node.Nodes.Count < 1) return node;

            return GetLastAncestor(node.Nodes[node.Nodes.Count - 1]);
        }

        /// <summary>
        /// Compares positions among tlDrag's root nodes. With the first node at index 5 and the
        /// second at index 2, the result is true, meaning the first node is displayed below the
        /// second; a node outside the root collection has index -1.
        /// </summary>
        private bool IsAbove(TreeListNode fistNode, TreeListNode secondNode)
        {
            return tlDrag.Nodes.IndexOf(fistNode) > tlDrag.Nodes.IndexOf(secondNode);
        }

        /// <summary>
        /// True when parentNode's item is node's own item or one of its ancestors, found by walking
        /// the Parent links. With C under A, (C, A) gives true and (A, C) gives false. Two null
        /// items also give true, which tlDrag_MouseUp relies on to end a drag that was never
        /// started.
        /// </summary>
        private bool IsParentOrNodeHovered(TreeListNode node, TreeListNode parentNode)
        {
            var item = NodeToItem(node);
            var parentItem = NodeToItem(parentNode);

            AdvancedFilterItemWrapper parent = item;
            bool isParent = parent == parentItem;
            while (!isParent && parent != null)
            {
                parent = parent.Parent;
                isParent = parent == parentItem;
            }

            return isParent;
        }

        private bool IsSkinDark()
        {
            // Compares the active skin name with one literal name; every other skin is treated as
            // light.
            return CommonSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel).Name == "Visual Studio 2013 Dark";
        }

        /// <summary>
        /// Outdents the focused tlDrag item. Its later siblings become its children, appended after
        /// its own children, and it moves to just after its former parent one level up. With P's
        /// children [A, B, C], moving B left leaves P with [A], gives B the child C, and places B
        /// right after P.
        /// </summary>
        private void MoveLeft()
        {
            var item = tlDrag.GetDataRecordByNode(tlDrag.FocusedNode) as AdvancedFilterItemWrapper;

            // Root items cannot move further left.
            if (item == null || item.Parent == null) return;

            var parentItem = item.Parent;
            var parentParentItem = item.Parent.Parent;

            var childrenToMove = new List<AdvancedFilterItemWrapper>();
            // The later siblings are collected first, because moving them while iterating
            // parentItem.Children would change the list being read.
            parentItem.Children.ForEach(c =>
            {
                if (parentItem.Children.IndexOf(c) > parentItem.Children.IndexOf(item)) childrenToMove.Add(c);
            });
            childrenToMove.ForEach(c =>
            {
                // AddChild re-points each moved sibling's Parent to item, so later moves and
                // removals find the right container.
                item.AddChild(c);
                parentItem.Children.Remove(c);
            });

            parentItem.Children.Remove(item);

            if (parentParentItem == null)
            {
                // Root level: DataSource.InsertChild sets Parent to null, which marks item as a
                // root.
                m_modelView.DataSource.InsertChild(m_modelView.DataSource.IndexOf(parentItem) + 1, item);
            }
            else
            {
                parentParentItem.InsertChild(parentParentItem.Children.IndexOf(parentItem) + 1, item);
            }

            // Rebinding rebuilds both lists; the item tree alone is not observed by the grids.
            RefreshDataSource();

            if (SettingsChanged != null) SettingsChanged();
        }

        /// <summary>
        /// Indents the focused tlDrag item under its previous sibling as that sibling's last child.
        /// With roots [A, B, C], moving C right takes index 2 - 1 = 1, removes C, and calls
        /// B.AddChild(C).
        /// </summary>
        private void MoveRight()
        {
            var item = tlDrag.GetDataRecordByNode(tlDrag.FocusedNode) as AdvancedFilterItemWrapper;

            if (item == null) return;

            if (item.Parent == null)
            {
                // The first item in its container has no previous sibling to nest under.
                if (m_modelView.DataSource.IndexOf(item) == 0) return;

                // The index is taken before removal; the previous sibling comes before item, so
                // removing item does not shift it.
                int indexToNest = m_modelView.DataSource.IndexOf(item) - 1;
                m_modelView.DataSource.Remove(item);

                m_modelView.DataSource[indexToNest].AddChild(item);
            }
            else
            {
                // Nested case with the same rule: the first child of a group stays where it is.
                if (item.Parent.Children.IndexOf(item) == 0) return;

                int indexToNest = item.Parent.Children.IndexOf(item) - 1;
                item.Parent.Children.Remove(item);

                item.Parent.Children[indexToNest].AddChild(item);
            }

            RefreshDataSource();

            if (SettingsChanged != null) SettingsChanged();
        }

        private AdvancedFilterItemWrapper NodeToItem(TreeListNode node)
        {
            // Uses the node's own TreeList, so this works for rows of both tlMain and tlDrag.
            if (node == null) return null;

            return node.TreeList.GetDataRecordByNode(node) as AdvancedFilterItemWrapper;
        }

        private void picMove_MouseDown(object sender, MouseEventArgs e)
        {
            // A drag starts only with at least three tlDrag rows (two conditions plus the add
            // row), never from the add row, and only on the Move column. This handler is wired
            // both to tlDrag.MouseDown and to the move picture's MouseDown.
            if (tlDrag.Nodes.Count < 3 ||
                tlDrag.Nodes[tlDrag.Nodes.Count - 1] == m_hoveredDragNode ||
                m_hoveredColumn != colMove) return;

            m_dragNode = m_hoveredDragNode;
            // Repainting switches every tlDrag cell to drag-mode icons and tints the dragged
            // subtree in tlMain.
            RefreshCellsAndDragCells();
        }

        /// <summary>
        /// Display values and styles depend on hover fields the grid does not track, so every cell
        /// of the row and its descendants is re-queried after hover state changes.
        /// </summary>
        private void RefreshCells(TreeListNode node)
        {
            tlMain.RefreshCell(node, colLogicalOperator);
            tlMain.RefreshCell(node, colFieldType);
            tlMain.RefreshCell(node, colMatchingOperation);
            tlMain.RefreshCell(node, colValues);
            tlMain.RefreshCell(node, colAdd);
            tlMain.RefreshCell(node, colRemove);
            foreach (TreeListNode child in node.Nodes) RefreshCells(child);
        }

        private void RefreshCellsAndDragCells()
        {
            // Both lists are repainted because each one reacts to hover state set by the other.
            foreach (TreeListNode node in tlMain.Nodes)
            {
                RefreshCells(node);
            }

            foreach (TreeListNode node in tlDrag.Nodes)
            {
                RefreshDragCells(node);
            }
        }

        private void RefreshDataSource()
        {
            // Without a model there is nothing to bind.
            if (m_modelView == null) return;

            // Rebuilt first so TextData cells show HTML for their current SQL.
            m_modelView.RefreshHtmlCache();

            // The data source reads Mode while producing cell text, for example to show Table name
            // for ObjectName in alert mode.
            m_modelView.DataSource.Mode = Mode;

            tlMain.DataSource = m_modelView.DataSource;
            tlMain.RefreshDataSource();
            // Expanding every row keeps all conditions laid out, which the parentheses boxes and
            // drop lines measure.
            tlMain.ExpandAll();

            // tlDrag gets a new flattened list on every refresh, so it always matches the tree
            // order of tlMain.
            tlDrag.DataSource = m_modelView.Flatten();
            tlDrag.RefreshDataSource();

            BestFitColumns();
        }

        private void RefreshDragCells(TreeListNode node)
        {
            tlDrag.RefreshCell(node, colLeft);
            tlDrag.RefreshCell(node, colMove);
            tlDrag.RefreshCell(node, colRight);
            foreach (TreeListNode child in node.Nodes)
            {
                RefreshDragCells(child);
            }
        }

        private void SkinChanged(object sender, EventArgs e)
        {
            // Skin-dependent colours are picked while painting, so a rebind is enough to apply a
            // new skin.
            RefreshDataSource();
        }

        /// <summary>
        /// Chooses the picture for each tlDrag cell on every repaint. While dragging only the Move
        /// column shows icons, marking either the dragged row or the drop target. Otherwise the
        /// hovered condition row shows its three handles, with the hot variant for the column under
        /// the pointer.
        /// </summary>
        private void tlDrag_GetNodeDisplayValue(object sender, GetNodeDisplayValueEventArgs e)
        {
            if (MouseButtons == MouseButtons.Left && m_dragNode != null)
            {
                if (e.Column == colMove)
                {
                    // The pointer is on the add row, meaning a drop at the end of the list.
                    if (tlDrag.Nodes.Count > 1 && m_hoveredDragNode == tlDrag.Nodes[tlDrag.Nodes.Count - 1])
                    {
                        // Pre-order Flatten ends with the deepest last descendant, so this is the
                        // final condition before the add row.
                        var lastNodeWrapper = AdvancedFilterModelView
                            .Flatten(m_modelView.DataSource[m_modelView.DataSource.Count - 2]).Last();
                        // True when the dragged subtree already ends with that final condition;
                        // the dragged row itself is then highlighted, because dropping there
                        // changes nothing visible.
                        bool changeLastItem =
                            lastNodeWrapper == AdvancedFilterModelView.Flatten(NodeToItem(m_dragNode)).Last();

                        if ((e.Node == m_dragNode) && changeLastItem)
                        {
                            e.Value = Resources.Move_16_hot;
                            return;
                        }

                        // Otherwise the deepest last descendant of the row before the add row
                        // shows the hot icon as the drop target.
                        if ((e.Node == GetLastAncestor(tlDrag.Nodes[tlDrag.Nodes.Count - 2])) && !changeLastItem)
                        {
                            e.Value = Resources.Move_16_hot;
                            return;
                        }
                    }

                    // Hovering the dragged row or any row inside its own subtree is not a valid
                    // target, so only the dragged row keeps its hot icon.
                    if (IsParentOrNodeHovered(m_hoveredDragNode, m_dragNode))
                    {
                        if (e.Node == m_dragNode)
                        {
                            e.Value = Resources.Move_16_hot;
                        }
                        else
                        {
                            e.Value = Resources.Empty_1;
                        }
                    }
                    else if (e.Node == m_hoveredDragNode &&
                             tlDrag.Nodes.Count > 1 &&
                             e.Node != tlDrag.Nodes[tlDrag.Nodes.Count - 1])
                    {
                        e.Value = Resources.Move_16_hot;
                    }
                    else
                    {
                        e.Value = Resources.Empty_1;
                    }
                }
                else
                {
                    e.Value = Resources.Empty_1;
                }

                return;
            }

            // Handles appear only on the hovered row, and never on the add row or when the list
            // holds only the add row.
            if (e.Node == m_hoveredDragNode && tlDrag.Nodes.Count > 1 && e.Node != tlDrag.Nodes[tlDrag.Nodes.Count - 1])
            {
                // Left button held without an active drag, for example pressed outside the Move
                // column, hides the handles.
                if (MouseButtons == MouseButtons.Left && m_dragNode == null)
                {
                    e.Value = Resources.Empty_1;
                    return;
                }

                if (e.Column == colLeft)
                {
                    if (m_hoveredColumn == colLeft)
                    {
                        e.Value = Resources.Left_16_hot;
                    }
                    else
                    {
                        e.Value = Resources.Left_16;
                    }
                }
                else if (e.Column == colRight)
                {
                    if (m_hoveredColumn == colRight)
                    {
                        e.Value = Resources.Right_16_hot;
                    }
                    else
                    {
                        e.Value = Resources.Right_16;
                    }
                }
                else if (e.Column == colMove)
                {
                    if (m_hoveredColumn == colMove)
                    {
                        e.Value = Resources.Move_16_hot;
                    }
                    else
                    {
                        e.Value = Resources.Move_16;
                    }
                }
            }
            else
            {
                e.Value = Resources.Empty_1;
            }
        }

        private void tlDrag_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The trailing add row is never moved.
                if (tlDrag.Nodes.Count > 0 && tlDrag.FocusedNode == tlDrag.Nodes[tlDrag.Nodes.Count - 1]) return;

                if (m_hoveredColumn == colLeft)
                {
                    MoveLeft();
                }
                else if (m_hoveredColumn == colRight)
                {
                    MoveRight();
                }
            }
            catch (Exception exc)
            {
                if (Exception != null) Exception(exc, GuiStrings.ErrorChangingConfiguration);
            }
        }

        /// <summary>
        /// Two hit tests are made: the row is found at the middle of the Move column (20 + 20 / 2 =
        /// 30 px with the designer widths) so indented or empty areas still resolve to a row, while
        /// the column comes from the real pointer position.
        /// </summary>
        private void tlDrag_MouseMove(object sender, MouseEventArgs e)
        {
            TreeListHitInfo hitInfo = tlDrag.CalcHitInfo(new Point(e.Location.X, e.Location.Y));
            TreeListHitInfo hitInfoMiddle = tlDrag.CalcHitInfo(new Point(colLeft.Width + colMove.Width / 2, e.Location.Y));
            // Skips the repaint when neither row nor column changed, so plain pointer motion stays
            // cheap.
            if (m_hoveredDragNode == hitInfoMiddle.Node && m_hoveredColumn == hitInfo.Column) return;

            // While dragging past the last row, the last hovered row is kept so the drop target
            // does not disappear.
            if (hitInfoMiddle.Node == null && MouseButtons == MouseButtons.Left) return;

            m_hoveredDragNode = hitInfoMiddle.Node;
            // Mirrors the hovered item into tlMain so its row shows the matching highlight,
            // add/remove icons and drop line.
            m_hoveredNode =
                TreeSearch(tlMain, tlDrag.GetDataRecordByNode(hitInfoMiddle.Node) as AdvancedFilterItemWrapper);
            m_hoveredColumn = hitInfo.Column;
            RefreshCellsAndDragCells();
        }

        private void tlDrag_MouseUp(object sender, MouseEventArgs e)
        {
            // A plain click with no drag also passes through here: IsParentOrNodeHovered(hovered,
            // null) walks up to a null parent and returns true, so the handler exits at the check
            // below without moving anything.
            try
            {
                // Released off any row: the drag is cancelled. IsParentOrNodeHovered(null, null)
                // is then true, so the method returns below.
                if (m_hoveredDragNode == null)
                {
                    m_dragNode = null;
                    RefreshCellsAndDragCells();
                }

                // Releasing over the add row retargets the drop to the row just before it; isAbove
                // then comes out false, so the item goes after that row.
                if (tlDrag.Nodes.Count > 2 && m_hoveredDragNode == tlDrag.Nodes[tlDrag.Nodes.Count - 1])
                {
                    m_hoveredDragNode = tlDrag.Nodes[tlDrag.Nodes.Count - 2];
                }

                // Dropping a row onto itself or into its own subtree cancels the move, which keeps
                // the tree free of cycles.
                if (IsParentOrNodeHovered(m_hoveredDragNode, m_dragNode))
                {
                    m_dragNode = null;
                    RefreshCellsAndDragCells();
                    return;
                }

                // Worked out from the original positions: when dragged from below, the item goes
                // before the hovered row; when dragged from above, after it.
                bool isAbove = IsAbove(m_dragNode, m_hoveredDragNode);

                var nodeToMove = tlDrag.GetDataRecordByNode(m_dragNode) as AdvancedFilterItemWrapper;
                if (nodeToMove.Parent == null)
                {
                    // The item is detached first, so the insert index below is read from the
                    // already shortened sibling list. With siblings [A, B, C, D], dragging A onto
                    // C gives isAbove false; removing A leaves C at index 1, and inserting at 1 +
                    // 1 = 2 gives [B, C, A, D].
                    m_modelView.DataSource.Remove(nodeToMove);
                }
                else
                {
                    nodeToMove.Parent.Children.Remove(nodeToMove);
                }

                var hoveredItem = tlDrag.GetDataRecordByNode(m_hoveredDragNode) as AdvancedFilterItemWrapper;

                if (m_hoveredDragNode == tlDrag.Nodes[tlDrag.Nodes.Count - 1])
                {
                    m_dragNode = null;
                    tlMain.Update();
                    tlDrag.Update();
                    return;
                }

                // The dragged item joins the hovered item's container, taking its level;
                // InsertChild sets Parent to match (null at root level).
                if (hoveredItem.Parent == null)
                {
                    m_modelView.DataSource.InsertChild(
                        m_modelView.DataSource.IndexOf(hoveredItem) + (isAbove ? 0 : 1),
                        nodeToMove);
                }
                else
                {
                    hoveredItem.Parent.InsertChild(
                        hoveredItem.Parent.Children.IndexOf(hoveredItem) + (isAbove ? 0 : 1),
                        nodeToMove);
                }

                // Cleared before the rebind so the repaint shows normal icons again.
                m_dragNode = null;

                RefreshDataSource();

                if (SettingsChanged != null) SettingsChanged();
            }
            catch (Exception exc)
            {
                if (Exception != null) Exception(exc, GuiStrings.ErrorChangingConfiguration);
            }
        }

        private void tlDrag_Paint(object sender, PaintEventArgs e)
        {
            // The vertical guide is shown while hovering the Move column on a condition row, or
            // during a drag.
            if ((m_hoveredColumn == colMove &&
                tlDrag.Nodes.Count >= 2 &&
                tlDrag.Nodes[tlDrag.Nodes.Count - 1] != m_hoveredDragNode) ||
                (MouseButtons == MouseButtons.Left && m_dragNode != null))
            {
                // Left button down with no drag in progress means a press elsewhere; no guide is
                // drawn.
                if (MouseButtons == MouseButtons.Left && m_dragNode == null) return;

                // x = 31 is about the centre of the Move column. With 5 rows of height 24 the line
                // runs from y = 12 to y = 4 * 24 - 12 = 84, from the centre of the first row to
                // the centre of the last condition row above the add row.
                e.Graphics.DrawLine(new Pen(Color.FromArgb(151, 151, 151)),
                    new Point(31, tlMain.RowHeight / 2),
                    new Point(31, (tlDrag.AllNodesCount - 1) * tlDrag.RowHeight - tlDrag.RowHeight / 2));
            }
        }

        private void tlDrag_ShowingEditor(object sender, CancelEventArgs e)
        {
            // tlDrag cells hold only icons; editing them is never allowed.
            e.Cancel = true;
        }

        private void tlDrag_TopVisibleNodeIndexChanged(object sender, EventArgs e)
        {
            // tlDrag has no vertical scroll bar of its own, so its first visible row is kept equal
            // to tlMain's and rows of both lists stay aligned.
            tlMain.TopVisibleNodeIndex = tlDrag.TopVisibleNodeIndex;
        }

        private void tlMain_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Only the Values column of condition rows is checked; the add row, and a list holding
            // only the add row, are skipped.
            if (e.Column != colValues ||
                tlMain.Nodes.Count < 2 ||
                e.Node == tlMain.Nodes[tlMain.Nodes.Count - 1]) return;

            var item = NodeToItem(e.Node);

            // IsValid is false for an empty value list, or for string values that are all blank.
            if (item == null || item.IsValid) return;

            // Red frame inset two pixels inside the Values cell.
            e.Graphics.DrawRectangle(Pens.Red,
                e.Bounds.Left + 2,
                e.Bounds.Top + 2,
                e.Bounds.Width - 4,
                e.Bounds.Height - 4);
        }

        private void tlMain_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            // The first row's operator has no editor because it shows the fixed "Where" text;
            // later rows get the And/Or combo.
            if (e.Column == colLogicalOperator && tlMain.Nodes.Count > 0)
            {
                if (e.Node == tlMain.Nodes[0])
                {
                    e.RepositoryItem = null;
                }
                else
                {
                    e.RepositoryItem = cmbLogicalOperator;
                }
            }

            if (e.Column == colMatchingOperation)
            {
                var item = NodeToItem(e.Node);
                if (item != null)
                {
                    // String-like fields get the contains options, enumerated fields only Is/Is
                    // not, and dates the comparison list. A field type not listed here keeps the
                    // column's default editor.
                    switch (item.FieldType)
                    {
                        case FieldType.AfterValueString:
                        case FieldType.ApplicationName:
                        case FieldType.BeforeValueString:
                        case FieldType.ClientHostName:
                        case FieldType.Column:
                        case FieldType.DatabaseName:
                        case FieldType.LoginName:
                        case FieldType.ObjectName:
                        case FieldType.SchemaName:
                        case FieldType.TextData:
                            e.RepositoryItem = cmbMatchingOperationString;
                            break;

                        case FieldType.DatabaseOperation:
                        case FieldType.EventSource:
                        case FieldType.EventTypeId:
                        case FieldType.ObjectType:
                        case FieldType.ServerName:
                        case FieldType.ServerOperation:
                            e.RepositoryItem = cmbMatchingOperationBool;
                            break;

                        case FieldType.StartTime:
                            e.RepositoryItem = cmbMatchingOperationNumber;
                            break;
                    }
                }
            }

            if (e.Column == colValues)
            {
                var item = NodeToItem(e.Node);
                // SQL text conditions show their cached HTML through a read-only rich text editor
                // instead of plain text.
                if (item != null && item.FieldType == FieldType.TextData)
                {
                    e.RepositoryItem = rteSql;
                }
            }

            // Checked last so it overrides the operator editor chosen above: the trailing row's
            // operator cell becomes the add picture, even when it is also the first row.
            if (tlMain.Nodes.Count > 0 && e.Node == tlMain.Nodes[tlMain.Nodes.Count - 1] &&
                e.Column == colLogicalOperator)
            {
                e.RepositoryItem = picAddRoot;
            }
        }

        private void tlMain_GetNodeDisplayValue(object sender, GetNodeDisplayValueEventArgs e)
        {
            // The first condition's stored And/Or is hidden behind "Where", because it has no
            // preceding condition to join.
            if (e.Column == colLogicalOperator && tlMain.Nodes.Count > 0 && e.Node == tlMain.Nodes[0])
            {
                e.Value = "Where";
            }

            // The trailing add row shows no text; when it is also the first row this also replaces
            // "Where".
            if (tlMain.Nodes.Count > 0 && e.Node == tlMain.Nodes[tlMain.Nodes.Count - 1])
            {
                e.Value = "";
            }

            if (e.Node == tlMain.Nodes[tlMain.Nodes.Count - 1])
            {
                // The add row's operator cell shows the add icon that tlMain_MouseClick reacts to.
                if (e.Column == colLogicalOperator)
                {
                    if (m_hoveredColumn == colLogicalOperator && m_hoveredNode == e.Node)
                    {
                        e.Value = Resources.Add_16;
                    }
                    else
                    {
                        e.Value = Resources.Add_16;
                    }
                }
                else if (e.Column == colAdd || e.Column == colRemove)
                {
                    e.Value = Resources.Empty_1;
                }
            }

            // Add and Remove icons appear only on the hovered condition row, and never while a
            // drag is in progress.
            if (e.Column == colAdd)
            {
                if (e.Node == tlMain.Nodes[tlMain.Nodes.Count - 1] ||
                    e.Node != m_hoveredNode ||
                    (MouseButtons == MouseButtons.Left && m_dragNode != null))
                {
                    e.Value = Resources.Empty_1;
                }
                else if (m_hoveredColumn == colAdd)
                {
                    e.Value = Resources.Add_16;
                }
                else
                {
                    e.Value = Resources.Add_16;
                }
            }

            if (e.Column == colRemove)
            {
                if (e.Node == tlMain.Nodes[tlMain.Nodes.Count - 1] ||
                    e.Node != m_hoveredNode ||
                    (MouseButtons == MouseButtons.Left && m_dragNode != null))
                {
                    e.Value = Resources.Empty_1;
                }
                else if (m_hoveredColumn == colRemove)
                {
                    e.Value = Resources.Delete_16;
                }
                else
                {
                    e.Value = Resources.Delete_16;
                }
            }
        }

        private void tlMain_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Nothing to act on without rows.
                if (tlMain.Nodes.Count < 1) return;

                // Uses the hover state from MouseMove, not the click point. On the add row only
                // the operator cell does anything.
                if (m_hoveredNode == tlMain.Nodes[tlMain.Nodes.Count - 1])
                {
                    if (m_hoveredColumn == colLogicalOperator)
                    {
                        // The new blank item is appended after the current trailing item. Both are
                        // blank, so the former add row becomes a real condition and the new item
                        // becomes the add row.
                        m_modelView.DataSource.AddChild(new AdvancedFilterItemWrapper());
                        RefreshDataSource();
                        if (SettingsChanged != null) SettingsChanged();
                        // Scrolls so the new rows are visible.
                        tlMain.TopVisibleNodeIndex = tlMain.Nodes.Count - 1;
                    }
                    else
                    {
                        return;
                    }
                }

                if (m_hoveredColumn == colAdd)
                {
                    // Adds a blank child under the selected row; this relies on the click having
                    // selected the hovered row.
                    NodeToItem(tlMain.Selection[0]).AddChild(new AdvancedFilterItemWrapper());
                    RefreshDataSource();
                    if (SettingsChanged != null) SettingsChanged();
                }
                else if (m_hoveredColumn == colRemove)
                {
                    // Removing an item takes its whole subtree with it, because the children stay
                    // attached to it.
                    var item = NodeToItem(tlMain.Selection[0]);
                    if (item.Parent == null)
                    {
                        m_modelView.DataSource.Remove(item);
                    }
                    else
                    {
                        item.Parent.Children.Remove(item);
                    }

                    RefreshDataSource();
                    if (SettingsChanged != null) SettingsChanged();
                }
                else if (m_hoveredColumn == colValues)
                {
                    // Values are edited only through dialogs; the column itself is not editable.
                    ValuesClick(this, EventArgs.Empty);
                }
            }
            catch (Exception exc)
            {
                if (Exception != null) Exception(exc, GuiStrings.ErrorChangingConfiguration);
            }
        }

        private void tlMain_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a change of row or column triggers the repaint below.
            TreeListHitInfo hitInfo = tlMain.CalcHitInfo(e.Location);
            if (m_hoveredNode == hitInfo.Node && m_hoveredColumn == hitInfo.Column) return;

            m_hoveredNode = hitInfo.Node;
            // Mirrors the hovered item into tlDrag so that row shows its handles.
            m_hoveredDragNode = TreeSearch(tlDrag, tlMain.GetDataRecordByNode(hitInfo.Node) as AdvancedFilterItemWrapper);
            m_hoveredColumn = hitInfo.Column;
            RefreshCellsAndDragCells();
        }

        private void tlMain_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // Without a hovered row, rows fall back to the list's normal row colours.
            if (m_hoveredNode != null && e.Column != colEmpty)
            {
                // True for the hovered row and all its descendants. Hovering Remove tints exactly
                // the rows that a click would delete.
                if (IsParentOrNodeHovered(e.Node, m_hoveredNode))
                {
                    if (m_hoveredColumn == colRemove)
                    {
                        if (IsSkinDark())
                        {
                            e.Appearance.BackColor = m_veryDarkRed;
                            e.Appearance.BackColor2 = m_veryDarkRed;
                        }
                        else
                        {
                            e.Appearance.BackColor = Color.Pink;
                            e.Appearance.BackColor2 = Color.Pink;
                        }
                    }
                }

                // The dragged subtree is tinted with the add colour while the left button is held.
                if (m_dragNode != null && IsParentOrNodeHovered(e.Node, m_dragNode))
                {
                    if (MouseButtons == MouseButtons.Left)
                    {
                        e.Appearance.BackColor = m_addColor;
                        e.Appearance.BackColor2 = m_addColor;
                    }
                }
            }
            else
            {
                e.Appearance.BackColor = tlMain.Appearance.Row.BackColor;
                e.Appearance.BackColor2 = tlMain.Appearance.Row.BackColor2;
            }
        }

        private void tlMain_Paint(object sender, PaintEventArgs e)
        {
            // Order decides what lies on top: the cell outline first, then the group boxes, then
            // the drop line.
            DrawCellHotTracking(e.Graphics);
            DrawParentheses(e.Graphics);
            DrawConditionMovedLine(e.Graphics);
        }

        private void tlMain_Resize(object sender, EventArgs e)
        {
            // Column widths follow the tree width, and DrawLine ends its line relative to that
            // width.
            BestFitColumns();
        }

        private void tlMain_ShowingEditor(object sender, CancelEventArgs e)
        {
            // The first row's operator shows "Where" and is never edited while conditions follow
            // it.
            if (tlMain.FocusedColumn == colLogicalOperator &&
                tlMain.Nodes.Count > 1 && tlMain.FocusedNode == tlMain.Nodes[0])
            {
                e.Cancel = true;
            }

            if (tlMain.Nodes.Count > 0 && tlMain.FocusedNode == tlMain.Nodes[tlMain.Nodes.Count - 1])
            {
                if (tlMain.FocusedColumn != colLogicalOperator)
                {
                    e.Cancel = true;
                }
            }

            // The trailing add row never opens an editor in any column, so a click on its add icon
            // reaches tlMain_MouseClick.
            if (tlMain.Nodes.Count > 0 && tlMain.FocusedNode == tlMain.Nodes[tlMain.Nodes.Count - 1])
            {
                e.Cancel = true;
            }

            // Add and Remove are click targets, not editable values.
            if (tlMain.FocusedColumn == colAdd || tlMain.FocusedColumn == colRemove)
            {
                e.Cancel = true;
            }
        }

        private void tlMain_TopVisibleNodeIndexChanged(object sender, EventArgs e)
        {
            // Keeps tlDrag scrolled in step with tlMain.
            tlDrag.TopVisibleNodeIndex = tlMain.TopVisibleNodeIndex;
        }

        private void tlMain_VisibleChanged(object sender, EventArgs e)
        {
            // Rebinding when the control becomes visible picks up changes made while it was
            // hidden, such as a new Mode.
            if (!Visible || m_modelView == null) return;

            RefreshDataSource();
        }

        /// <summary>
        /// Searches every root subtree of the given list for the node bound to item. The last match
        /// wins, and null means the item is not in that list, or item is null.
        /// </summary>
        private TreeListNode TreeSearch(TreeList treeList, AdvancedFilterItemWrapper item)
        {
            TreeListNode result = null;

            foreach (TreeListNode node in treeList.Nodes)
            {
                TreeListNode nodeResult = FindNode(treeList, node, item);
                if (nodeResult != null) result = nodeResult;
            }
            return result;
        }

        private void ValuesClick(object sender, EventArgs e)
        {
            // Needs a model and a selected condition row.
            if (m_modelView == null) return;

            var item = NodeToItem(tlMain.Selection[0]);
            if (item == null) return;

            // The session name is passed to every dialog; without configuration info an empty
            // string is used.
            var instance = m_configurationInfo == null ? String.Empty : m_configurationInfo.SessionInfo.Name.FullName;
            AdvancedFilterFieldBaseForm filterForm = null;

            // Each of the 17 FieldType members has a case, so a dialog is always chosen. Name
            // fields use the check list with the matching Custom* list. Objects and schemas use
            // dedicated forms unless a custom list is set.
            switch (item.FieldType)
            {
                case FieldType.ServerName:
                    filterForm = new CheckListForm(item.Values, instance, item.FieldType,
                        CustomServers);
                    break;

                case FieldType.ApplicationName:
                    filterForm = new CheckListForm(item.Values, instance, item.FieldType,
                        CustomApplications);
                    break;

                case FieldType.DatabaseName:
                    filterForm = new CheckListForm(item.Values, instance, item.FieldType,
                        CustomDatabases);
                    break;

                case FieldType.LoginName:
                    filterForm = new CheckListForm(item.Values, instance, item.FieldType,
                        CustomLogins);
                    break;

                case FieldType.ServerOperation:
                    filterForm = new OperationsForm(item.Values, instance, item.FieldType);
                    break;

                case FieldType.DatabaseOperation:
                    // In before/after modes database operations are picked from a fixed check list
                    // instead of the operations form.
                    if (Mode == AdvancedFilterMode.BeforeAfter || Mode == AdvancedFilterMode.BeforeAfterAlert)
                    {
                        filterForm = new StaticCheckListForm(item.Values, instance, item.FieldType);
                    }
                    else
                    {
                        filterForm = new OperationsForm(item.Values, instance, item.FieldType);
                    }
                    break;

                case FieldType.AfterValueString:
                case FieldType.BeforeValueString:
                case FieldType.ClientHostName:
                case FieldType.Column:
                    filterForm = new StringForm(item.Values, instance, item.FieldType);
                    break;

                case FieldType.EventSource:
                case FieldType.EventTypeId:
                case FieldType.ObjectType:
                    filterForm = new StaticCheckListForm(item.Values, instance, item.FieldType);
                    break;

                case FieldType.ObjectName:
                    if (CustomObjects == null)
                    {
                        filterForm = new ObjectsForm(item.Values, instance, item.FieldType);
                    }
                    else
                    {
                        filterForm = new CheckListForm(item.Values, instance, item.FieldType,
                            CustomObjects);
                    }
                    break;

                case FieldType.SchemaName:
                    if (CustomSchemas == null)
                    {
                        filterForm = new SchemasForm(item.Values, instance, item.FieldType);
                    }
                    else
                    {
                        filterForm = new CheckListForm(item.Values, instance, item.FieldType,
                            CustomSchemas);
                    }
                    break;

                case FieldType.StartTime:
                    filterForm = new DateForm(item.Values, instance, item.FieldType);
                    break;

                case FieldType.TextData:
                    filterForm = new SqlEditorForm(item.Values, instance, item.FieldType);
                    break;
            }

            // Cancelling leaves the values unchanged.
            if (filterForm.ShowDialog(FindForm()) != DialogResult.OK) return;

            // The dialog's values replace the old list, and the rebind also rebuilds the HTML
            // cache for SQL text.
            item.Values = filterForm.Values;
            RefreshDataSource();
            if (SettingsChanged != null) SettingsChanged();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Removes the static skin subscription added in the constructor.
            if (disposing)
            {
                UserLookAndFeel.Default.StyleChanged -= SkinChanged;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the two lists, their columns and editors, and wires every handler above. tlMain
        /// columns run LogicalOperator, FieldType, MatchingOperation, Values, Add, Remove, then a
        /// zero-width filler; that order is what DrawParenthesisLines relies on when it reads
        /// Cells[5]. tlDrag sits in a 62-pixel strip left of tlMain, and both use a 24-pixel row
        /// height so rows line up.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            tlMain = new TreeList();
            colLogicalOperator = new TreeListColumn();
            colFieldType = new TreeListColumn();
            cmbFieldType = new RepositoryItemComboBox();
            colMatchingOperation = new TreeListColumn();
            colValues = new TreeListColumn();
            btnValues = new RepositoryItemButtonEdit();
            colAdd = new TreeListColumn();
            picAdd = new RepositoryItemPictureEdit();
            colRemove = new TreeListColumn();
            picRemove = new RepositoryItemPictureEdit();
            colEmpty = new ZeroColumn();
            cmbLogicalOperator = new RepositoryItemComboBox();
            cmbMatchingOperationNumber = new RepositoryItemComboBox();
            cmbMatchingOperationString = new RepositoryItemComboBox();
            cmbMatchingOperationBool = new RepositoryItemComboBox();
            picAddRoot = new RepositoryItemPictureEdit();
            rteSql = new RepositoryItemRichTextEdit();
            lcMain = new LayoutControl();
            tlDrag = new TreeList();
            colNone = new ZeroColumn();
            colLeft = new TreeListColumn();
            picLeft = new RepositoryItemPictureEdit();
            colMove = new TreeListColumn();
            picMove = new RepositoryItemPictureEdit();
            colRight = new TreeListColumn();
            picRight = new RepositoryItemPictureEdit();
            HashId = new TreeListColumn();
            picEmpty = new RepositoryItemPictureEdit();
            lcgMain = new LayoutControlGroup();
            lciFields = new LayoutControlItem();
            lciDrag = new LayoutControlItem();
            pnlMain = new PanelControl();
            ((ISupportInitialize)(tlMain)).BeginInit();
            ((ISupportInitialize)(cmbFieldType)).BeginInit();
            ((ISupportInitialize)(btnValues)).BeginInit();
            ((ISupportInitialize)(picAdd)).BeginInit();
            ((ISupportInitialize)(picRemove)).BeginInit();
            ((ISupportInitialize)(cmbLogicalOperator)).BeginInit();
            ((ISupportInitialize)(cmbMatchingOperationNumber)).BeginInit();
            ((ISupportInitialize)(cmbMatchingOperationString)).BeginInit();
            ((ISupportInitialize)(cmbMatchingOperationBool)).BeginInit();
            ((ISupportInitialize)(picAddRoot)).BeginInit();
            ((ISupportInitialize)(rteSql)).BeginInit();
            ((ISupportInitialize)(lcMain)).BeginInit();
            lcMain.SuspendLayout();
            ((ISupportInitialize)(tlDrag)).BeginInit();
            ((ISupportInitialize)(picLeft)).BeginInit();
            ((ISupportInitialize)(picMove)).BeginInit();
            ((ISupportInitialize)(picRight)).BeginInit();
            ((ISupportInitialize)(picEmpty)).BeginInit();
            ((ISupportInitialize)(lcgMain)).BeginInit();
            ((ISupportInitialize)(lciFields)).BeginInit();
            ((ISupportInitialize)(lciDrag)).BeginInit();
            ((ISupportInitialize)(pnlMain)).BeginInit();
            pnlMain.SuspendLayout();
            SuspendLayout();
            // 
            // tlMain
            // 
            tlMain.BorderStyle = BorderStyles.NoBorder;
            tlMain.Columns.AddRange(new TreeListColumn[]
            {
                colLogicalOperator,
                colFieldType,
                colMatchingOperation,
                colValues,
                colAdd,
                colRemove,
                colEmpty
            });
            tlMain.Cursor = Cursors.Default;
            tlMain.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            tlMain.HorzScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Never;
            tlMain.Location = new Point(62, 0);
            tlMain.Name = "tlMain";
            tlMain.OptionsBehavior.AllowExpandOnDblClick = false;
            tlMain.OptionsBehavior.AutoNodeHeight = false;
            tlMain.OptionsSelection.EnableAppearanceFocusedCell = false;
            tlMain.OptionsSelection.EnableAppearanceFocusedRow = false;
            tlMain.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            tlMain.OptionsView.ShowButtons = false;
            tlMain.OptionsView.ShowColumns = false;
            tlMain.OptionsView.ShowHorzLines = false;
            tlMain.OptionsView.ShowIndicator = false;
            tlMain.OptionsView.ShowRoot = false;
            tlMain.OptionsView.ShowVertLines = false;
            tlMain.RepositoryItems.AddRange(new RepositoryItem[]
            {
                cmbLogicalOperator,
                cmbFieldType,
                btnValues,
                cmbMatchingOperationNumber,
                cmbMatchingOperationString,
                cmbMatchingOperationBool,
                picAdd,
                picAddRoot,
                picRemove,
                rteSql
            });
            tlMain.RowHeight = 24;
            tlMain.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            tlMain.Size = new Size(387, 300);
            tlMain.TabIndex = 0;
            tlMain.TreeLevelWidth = 30;
            tlMain.CustomNodeCellEdit += tlMain_CustomNodeCellEdit;
            tlMain.NodeCellStyle += tlMain_NodeCellStyle;
            tlMain.GetNodeDisplayValue += tlMain_GetNodeDisplayValue;
            tlMain.CustomDrawNodeCell += tlMain_CustomDrawNodeCell;
            tlMain.TopVisibleNodeIndexChanged += tlMain_TopVisibleNodeIndexChanged;
            tlMain.ShowingEditor += tlMain_ShowingEditor;
            tlMain.VisibleChanged += tlMain_VisibleChanged;
            tlMain.Paint += tlMain_Paint;
            tlMain.MouseClick += tlMain_MouseClick;
            tlMain.MouseLeave += AdvancedFilter_MouseLeave;
            tlMain.MouseMove += tlMain_MouseMove;
            tlMain.Resize += tlMain_Resize;
            // 
            // colLogicalOperator
            // 
            colLogicalOperator.AppearanceCell.ForeColor = Color.Green;
            colLogicalOperator.AppearanceCell.Options.UseForeColor = true;
            colLogicalOperator.Caption = "LogicalOperator";
            colLogicalOperator.FieldName = "LogicalOperator";
            colLogicalOperator.MinWidth = 28;
            colLogicalOperator.Name = "colLogicalOperator";
            colLogicalOperator.Visible = true;
            colLogicalOperator.VisibleIndex = 0;
            colLogicalOperator.Width = 28;
            // 
            // colFieldType
            // 
            colFieldType.Caption = "FieldType";
            colFieldType.ColumnEdit = cmbFieldType;
            colFieldType.FieldName = "FieldType";
            colFieldType.MinWidth = 104;
            colFieldType.Name = "colFieldType";
            colFieldType.OptionsColumn.AllowSize = false;
            colFieldType.OptionsColumn.FixedWidth = true;
            colFieldType.Visible = true;
            colFieldType.VisibleIndex = 1;
            colFieldType.Width = 104;
            // 
            // cmbFieldType
            // 
            cmbFieldType.AutoHeight = false;
            cmbFieldType.BorderStyle = BorderStyles.NoBorder;
            cmbFieldType.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, ImageLocation.MiddleCenter, null,
                    new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject1, "", null, null, true)
            });
            cmbFieldType.ButtonsStyle = BorderStyles.NoBorder;
            cmbFieldType.DropDownRows = 100;
            cmbFieldType.Name = "cmbFieldType";
            cmbFieldType.TextEditStyle = TextEditStyles.HideTextEditor;
            cmbFieldType.EditValueChanged += cmbFieldType_EditValueChanged;
            // 
            // colMatchingOperation
            // 
            colMatchingOperation.AppearanceCell.ForeColor = Color.DodgerBlue;
            colMatchingOperation.AppearanceCell.Options.UseForeColor = true;
            colMatchingOperation.Caption = "MatchingOperation";
            colMatchingOperation.FieldName = "MatchingOperation";
            colMatchingOperation.MinWidth = 88;
            colMatchingOperation.Name = "colMatchingOperation";
            colMatchingOperation.OptionsColumn.AllowSize = false;
            colMatchingOperation.OptionsColumn.FixedWidth = true;
            colMatchingOperation.Visible = true;
            colMatchingOperation.VisibleIndex = 2;
            colMatchingOperation.Width = 88;
            // 
            // colValues
            // 
            colValues.Caption = "Values";
            colValues.ColumnEdit = btnValues;
            colValues.FieldName = "Values";
            colValues.Name = "colValues";
            colValues.OptionsColumn.AllowEdit = false;
            colValues.Visible = true;
            colValues.VisibleIndex = 3;
            // 
            // btnValues
            // 
            btnValues.AutoHeight = false;
            btnValues.BorderStyle = BorderStyles.NoBorder;
            btnValues.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton(ButtonPredefines.Ellipsis, "", -1, true, false, false, ImageLocation.MiddleCenter, null,
                    new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject2, "", null, null, true)
            });
            btnValues.ButtonsStyle = BorderStyles.NoBorder;
            btnValues.Name = "btnValues";
            btnValues.NullText = "<empty>";
            btnValues.TextEditStyle = TextEditStyles.HideTextEditor;
            // 
            // colAdd
            // 
            colAdd.Caption = "Add";
            colAdd.ColumnEdit = picAdd;
            colAdd.FieldName = "Add";
            colAdd.MinWidth = 24;
            colAdd.Name = "colAdd";
            colAdd.OptionsColumn.AllowSize = false;
            colAdd.OptionsColumn.FixedWidth = true;
            colAdd.Visible = true;
            colAdd.VisibleIndex = 4;
            colAdd.Width = 24;
            // 
            // picAdd
            // 
            picAdd.InitialImage = Resources.Add_24;
            picAdd.Name = "picAdd";
            picAdd.ZoomAccelerationFactor = 1D;
            // 
            // colRemove
            // 
            colRemove.Caption = "Remove";
            colRemove.ColumnEdit = picRemove;
            colRemove.FieldName = "Remove";
            colRemove.MinWidth = 24;
            colRemove.Name = "colRemove";
            colRemove.OptionsColumn.AllowSize = false;
            colRemove.OptionsColumn.FixedWidth = true;
            colRemove.Visible = true;
            colRemove.VisibleIndex = 5;
            colRemove.Width = 24;
            // 
            // picRemove
            // 
            picRemove.InitialImage = Resources.Delete_24;
            picRemove.Name = "picRemove";
            picRemove.ZoomAccelerationFactor = 1D;
            // 
            // colEmpty
            // 
            colEmpty.Caption = "colEmpty";
            colEmpty.FieldName = "colEmpty";
            colEmpty.MinWidth = 0;
            colEmpty.Name = "colEmpty";
            colEmpty.OptionsColumn.AllowEdit = false;
            colEmpty.OptionsColumn.AllowFocus = false;
            colEmpty.OptionsColumn.AllowMove = false;
            colEmpty.OptionsColumn.AllowSize = false;
            colEmpty.OptionsColumn.ReadOnly = true;
            colEmpty.Visible = true;
            colEmpty.VisibleIndex = 6;
            // 
            // cmbLogicalOperator
            // 
            cmbLogicalOperator.Appearance.ForeColor = Color.Green;
            cmbLogicalOperator.Appearance.Options.UseForeColor = true;
            cmbLogicalOperator.AppearanceDisabled.ForeColor = Color.Green;
            cmbLogicalOperator.AppearanceDisabled.Options.UseForeColor = true;
            cmbLogicalOperator.AppearanceDropDown.ForeColor = Color.Green;
            cmbLogicalOperator.AppearanceDropDown.Options.UseForeColor = true;
            cmbLogicalOperator.AppearanceFocused.ForeColor = Color.Green;
            cmbLogicalOperator.AppearanceFocused.Options.UseForeColor = true;
            cmbLogicalOperator.AppearanceReadOnly.ForeColor = Color.Green;
            cmbLogicalOperator.AppearanceReadOnly.Options.UseForeColor = true;
            cmbLogicalOperator.AutoHeight = false;
            cmbLogicalOperator.BorderStyle = BorderStyles.NoBorder;
            cmbLogicalOperator.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, ImageLocation.MiddleCenter, null,
                    new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject3, "", null, null, true)
            });
            cmbLogicalOperator.ButtonsStyle = BorderStyles.NoBorder;
            cmbLogicalOperator.Name = "cmbLogicalOperator";
            cmbLogicalOperator.TextEditStyle = TextEditStyles.HideTextEditor;
            cmbLogicalOperator.EditValueChanged += cmbLogicalOperator_EditValueChanged;
            // 
            // cmbMatchingOperationNumber
            // 
            cmbMatchingOperationNumber.Appearance.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationNumber.Appearance.Options.UseForeColor = true;
            cmbMatchingOperationNumber.AppearanceDisabled.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationNumber.AppearanceDisabled.Options.UseForeColor = true;
            cmbMatchingOperationNumber.AppearanceDropDown.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationNumber.AppearanceDropDown.Options.UseForeColor = true;
            cmbMatchingOperationNumber.AppearanceFocused.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationNumber.AppearanceFocused.Options.UseForeColor = true;
            cmbMatchingOperationNumber.AppearanceReadOnly.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationNumber.AppearanceReadOnly.Options.UseForeColor = true;
            cmbMatchingOperationNumber.AutoHeight = false;
            cmbMatchingOperationNumber.BorderStyle = BorderStyles.NoBorder;
            cmbMatchingOperationNumber.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, ImageLocation.MiddleCenter, null,
                    new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject4, "", null, null, true)
            });
            cmbMatchingOperationNumber.ButtonsStyle = BorderStyles.NoBorder;
            cmbMatchingOperationNumber.Name = "cmbMatchingOperationNumber";
            cmbMatchingOperationNumber.TextEditStyle = TextEditStyles.HideTextEditor;
            cmbMatchingOperationNumber.EditValueChanged += cmbMatchingOperation_EditValueChanged;
            // 
            // cmbMatchingOperationString
            // 
            cmbMatchingOperationString.Appearance.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationString.Appearance.Options.UseForeColor = true;
            cmbMatchingOperationString.AppearanceDisabled.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationString.AppearanceDisabled.Options.UseForeColor = true;
            cmbMatchingOperationString.AppearanceDropDown.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationString.AppearanceDropDown.Options.UseForeColor = true;
            cmbMatchingOperationString.AppearanceFocused.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationString.AppearanceFocused.Options.UseForeColor = true;
            cmbMatchingOperationString.AppearanceReadOnly.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationString.AppearanceReadOnly.Options.UseForeColor = true;
            cmbMatchingOperationString.AutoHeight = false;
            cmbMatchingOperationString.BorderStyle = BorderStyles.NoBorder;
            cmbMatchingOperationString.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, ImageLocation.MiddleCenter, null,
                    new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject5, "", null, null, true)
            });
            cmbMatchingOperationString.ButtonsStyle = BorderStyles.NoBorder;
            cmbMatchingOperationString.Name = "cmbMatchingOperationString";
            cmbMatchingOperationString.TextEditStyle = TextEditStyles.HideTextEditor;
            cmbMatchingOperationString.EditValueChanged += cmbMatchingOperation_EditValueChanged;
            // 
            // cmbMatchingOperationBool
            // 
            cmbMatchingOperationBool.Appearance.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationBool.Appearance.Options.UseForeColor = true;
            cmbMatchingOperationBool.AppearanceDisabled.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationBool.AppearanceDisabled.Options.UseForeColor = true;
            cmbMatchingOperationBool.AppearanceDropDown.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationBool.AppearanceDropDown.Options.UseForeColor = true;
            cmbMatchingOperationBool.AppearanceFocused.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationBool.AppearanceFocused.Options.UseForeColor = true;
            cmbMatchingOperationBool.AppearanceReadOnly.ForeColor = Color.DodgerBlue;
            cmbMatchingOperationBool.AppearanceReadOnly.Options.UseForeColor = true;
            cmbMatchingOperationBool.AutoHeight = false;
            cmbMatchingOperationBool.BorderStyle = BorderStyles.NoBorder;
            cmbMatchingOperationBool.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, ImageLocation.MiddleCenter, null,
                    new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject6, "", null, null, true)
            });
            cmbMatchingOperationBool.ButtonsStyle = BorderStyles.NoBorder;
            cmbMatchingOperationBool.Name = "cmbMatchingOperationBool";
            cmbMatchingOperationBool.TextEditStyle = TextEditStyles.HideTextEditor;
            cmbMatchingOperationBool.EditValueChanged += cmbMatchingOperation_EditValueChanged;
            // 
            // picAddRoot
            // 
            picAddRoot.InitialImage = Resources.Add_24_hot;
            picAddRoot.Name = "picAddRoot";
            picAddRoot.ZoomAccelerationFactor = 1D;
            // 
            // rteSql
            // 
            rteSql.AllowFocused = false;
            rteSql.DocumentFormat = DevExpress.XtraRichEdit.DocumentFormat.Html;
            rteSql.HorizontalIndent = 2;
            rteSql.Name = "rteSql";
            rteSql.OptionsBehavior.Drag = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            rteSql.OptionsBehavior.Drop = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            rteSql.OptionsBehavior.FontSource = DevExpress.XtraRichEdit.RichEditBaseValueSource.Control;
            rteSql.OptionsBehavior.ForeColorSource = DevExpress.XtraRichEdit.RichEditBaseValueSource.Control;
            rteSql.OptionsBehavior.OfficeScrolling = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            rteSql.OptionsBehavior.Paste = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            rteSql.OptionsBehavior.ShowPopupMenu = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            rteSql.OptionsVerticalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Hidden;
            rteSql.ReadOnly = true;
            rteSql.ShowCaretInReadOnly = false;
            rteSql.VerticalIndent = 4;
            // 
            // lcMain
            // 
            lcMain.AllowCustomization = false;
            lcMain.Controls.Add(tlDrag);
            lcMain.Controls.Add(tlMain);
            lcMain.Dock = DockStyle.Fill;
            lcMain.Location = new Point(2, 2);
            lcMain.Name = "lcMain";
            lcMain.Root = lcgMain;
            lcMain.Size = new Size(449, 300);
            lcMain.TabIndex = 1;
            lcMain.Text = "layoutControl1";
            // 
            // tlDrag
            // 
            tlDrag.BorderStyle = BorderStyles.NoBorder;
            tlDrag.Columns.AddRange(new TreeListColumn[]
            {
                colNone,
                colLeft,
                colMove,
                colRight,
                HashId
            });
            tlDrag.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            tlDrag.HorzScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Never;
            tlDrag.Location = new Point(0, 0);
            tlDrag.Name = "tlDrag";
            tlDrag.OptionsBehavior.AllowExpandOnDblClick = false;
            tlDrag.OptionsBehavior.AutoNodeHeight = false;
            tlDrag.OptionsSelection.EnableAppearanceFocusedCell = false;
            tlDrag.OptionsSelection.EnableAppearanceFocusedRow = false;
            tlDrag.OptionsView.AutoWidth = false;
            tlDrag.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            tlDrag.OptionsView.ShowButtons = false;
            tlDrag.OptionsView.ShowColumns = false;
            tlDrag.OptionsView.ShowHorzLines = false;
            tlDrag.OptionsView.ShowIndicator = false;
            tlDrag.OptionsView.ShowRoot = false;
            tlDrag.OptionsView.ShowVertLines = false;
            tlDrag.RepositoryItems.AddRange(new RepositoryItem[]
            {
                picMove,
                picEmpty,
                picLeft,
                picRight
            });
            tlDrag.RowHeight = 24;
            tlDrag.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            tlDrag.Size = new Size(62, 300);
            tlDrag.TabIndex = 5;
            tlDrag.TreeLevelWidth = 12;
            tlDrag.VertScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Never;
            tlDrag.GetNodeDisplayValue += tlDrag_GetNodeDisplayValue;
            tlDrag.TopVisibleNodeIndexChanged += tlDrag_TopVisibleNodeIndexChanged;
            tlDrag.ShowingEditor += tlDrag_ShowingEditor;
            tlDrag.Paint += tlDrag_Paint;
            tlDrag.MouseClick += tlDrag_MouseClick;
            tlDrag.MouseDown += picMove_MouseDown;
            tlDrag.MouseLeave += AdvancedFilter_MouseLeave;
            tlDrag.MouseMove += tlDrag_MouseMove;
            tlDrag.MouseUp += tlDrag_MouseUp;
            // 
            // colNone
            // 
            colNone.Caption = "None";
            colNone.FieldName = "None";
            colNone.MinWidth = 0;
            colNone.Name = "colNone";
            colNone.OptionsColumn.AllowMove = false;
            colNone.OptionsColumn.AllowSize = false;
            colNone.Visible = true;
            colNone.VisibleIndex = 0;
            colNone.Width = 0;
            // 
            // colLeft
            // 
            colLeft.Caption = "Left";
            colLeft.ColumnEdit = picLeft;
            colLeft.FieldName = "Left";
            colLeft.Name = "colLeft";
            colLeft.OptionsColumn.AllowSize = false;
            colLeft.OptionsColumn.FixedWidth = true;
            colLeft.Visible = true;
            colLeft.VisibleIndex = 1;
            colLeft.Width = 20;
            // 
            // picLeft
            // 
            picLeft.InitialImage = Resources.Left_16;
            picLeft.Name = "picLeft";
            picLeft.ZoomAccelerationFactor = 1D;
            // 
            // colMove
            // 
            colMove.Caption = "Move";
            colMove.ColumnEdit = picMove;
            colMove.FieldName = "Move";
            colMove.Name = "colMove";
            colMove.OptionsColumn.AllowSize = false;
            colMove.OptionsColumn.FixedWidth = true;
            colMove.UnboundType = UnboundColumnType.Bound;
            colMove.Visible = true;
            colMove.VisibleIndex = 2;
            colMove.Width = 20;
            // 
            // picMove
            // 
            picMove.InitialImage = Resources.Move_16;
            picMove.Name = "picMove";
            picMove.ZoomAccelerationFactor = 1D;
            picMove.MouseDown += picMove_MouseDown;
            // 
            // colRight
            // 
            colRight.Caption = "Right";
            colRight.ColumnEdit = picRight;
            colRight.FieldName = "Right";
            colRight.Name = "colRight";
            colRight.OptionsColumn.AllowSize = false;
            colRight.OptionsColumn.AllowSort = false;
            colRight.Visible = true;
            colRight.VisibleIndex = 3;
            colRight.Width = 20;
            // 
            // picRight
            // 
            picRight.InitialImage = Resources.Right_16;
            picRight.Name = "picRight";
            picRight.ZoomAccelerationFactor = 1D;
            // 
            // HashId
            // 
            HashId.Caption = "HashId";
            HashId.FieldName = "HashId";
            HashId.Name = "HashId";
            // 
            // picEmpty
            // 
            picEmpty.Name = "picEmpty";
            picEmpty.ZoomAccelerationFactor = 1D;
            // 
            // lcgMain
            // 
            lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            lcgMain.GroupBordersVisible = false;
            lcgMain.Items.AddRange(new BaseLayoutItem[]
            {
                lciFields,
                lciDrag
            });
            lcgMain.Location = new Point(0, 0);
            lcgMain.Name = "lcgMain";
            lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            lcgMain.Size = new Size(449, 300);
            lcgMain.TextVisible = false;
            // 
            // lciFields
            // 
            lciFields.Control = tlMain;
            lciFields.Location = new Point(62, 0);
            lciFields.Name = "lciFields";
            lciFields.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            lciFields.Size = new Size(387, 300);
            lciFields.TextSize = new Size(0, 0);
            lciFields.TextVisible = false;
            // 
            // lciDrag
            // 
            lciDrag.Control = tlDrag;
            lciDrag.Location = new Point(0, 0);
            lciDrag.MaxSize = new Size(62, 0);
            lciDrag.MinSize = new Size(62, 20);
            lciDrag.Name = "lciDrag";
            lciDrag.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            lciDrag.Size = new Size(62, 300);
            lciDrag.SizeConstraintsType = SizeConstraintsType.Custom;
            lciDrag.TextSize = new Size(0, 0);
            lciDrag.TextVisible = false;
            // 
            // pnlMain
            // 
            pnlMain.BorderStyle = BorderStyles.Simple;
            pnlMain.Controls.Add(lcMain);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Location = new Point(0, 0);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(453, 304);
            pnlMain.TabIndex = 6;
            // 
            // AdvancedFilter
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlMain);
            Name = "AdvancedFilter";
            Size = new Size(453, 304);
            Load += AdvancedFilter_Load;
            MouseLeave += AdvancedFilter_MouseLeave;
            ((ISupportInitialize)(tlMain)).EndInit();
            ((ISupportInitialize)(cmbFieldType)).EndInit();
            ((ISupportInitialize)(btnValues)).EndInit();
            ((ISupportInitialize)(picAdd)).EndInit();
            ((ISupportInitialize)(picRemove)).EndInit();
            ((ISupportInitialize)(cmbLogicalOperator)).EndInit();
            ((ISupportInitialize)(cmbMatchingOperationNumber)).EndInit();
            ((ISupportInitialize)(cmbMatchingOperationString)).EndInit();
            ((ISupportInitialize)(cmbMatchingOperationBool)).EndInit();
            ((ISupportInitialize)(picAddRoot)).EndInit();
            ((ISupportInitialize)(rteSql)).EndInit();
            ((ISupportInitialize)(lcMain)).EndInit();
            lcMain.ResumeLayout(false);
            ((ISupportInitialize)(tlDrag)).EndInit();
            ((ISupportInitialize)(picLeft)).EndInit();
            ((ISupportInitialize)(picMove)).EndInit();
            ((ISupportInitialize)(picRight)).EndInit();
            ((ISupportInitialize)(picEmpty)).EndInit();
            ((ISupportInitialize)(lcgMain)).EndInit();
            ((ISupportInitialize)(lciFields)).EndInit();
            ((ISupportInitialize)(lciDrag)).EndInit();
            ((ISupportInitialize)(pnlMain)).EndInit();
            pnlMain.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        #region Nested type: AdvancedFilterDataSource

        /// <summary>
        /// Represents data source of AdvancedFilter object.
        /// </summary>
        public class AdvancedFilterDataSource : List<AdvancedFilterItemWrapper>, TreeList.IVirtualTreeListData
        {
            /// <summary>
            /// Gets or sets mode that the advanced filter shows.
            /// </summary>
            public AdvancedFilterMode Mode { get; set; }

            /// <summary>
            /// Retrieves operation's string based on given operation.
            /// </summary>
            /// <param name="operations">Operation to retrieve string from.</param>
            /// <returns>Query text in string.</returns>
            public static string GetOperationsString(List<OperationType> operations)
            {
                // Builds a readable summary of a list of operations. When every operation of a
                // category, or of a DDL subcategory, is present, they collapse into that
                // category's name; operations left over are listed one by one by their friendly
                // names. Summaries come in a fixed order: DDL (or its Alter, Create, Drop parts),
                // Security, Execute, Backup/Restore, DML, Query, Warning, Error, then the
                // leftovers in input order.
                string opearationFriendlyName;
                var resultOperations = new List<string>();
                // A working copy; removing covered operations from it leaves only those still
                // needing their own names, and the caller's list is not changed.
                var workList = operations.Select(p => p).ToList();
                // The operations tree is built from database types, server types, or both,
                // depending on which kinds the list contains.
                bool hasDatabaseOperation = operations.Intersect(Mappings.DatabaseOperationTypes).ToList().Count > 0;
                bool hasServerOperation = operations.Intersect(Mappings.ServerOperationTypes).ToList().Count > 0;

                OperationsTree.OperationDatasource operationTree = null;
                if (hasDatabaseOperation & hasServerOperation)
                {
                    operationTree = OperationsTree.OperationDatasource.GetOperationsTree(Mappings.AllOperationTypes);
                }
                else if (hasServerOperation)
                {
                    operationTree = OperationsTree.OperationDatasource.GetOperationsTree(Mappings.ServerOperationTypes);
                }
                else if (hasDatabaseOperation)
                {
                    operationTree = OperationsTree.OperationDatasource.GetOperationsTree(Mappings.DatabaseOperationTypes);
                }

                string DDL = Mappings.OperationCategoryFriendlyName[OperationCategory.Ddl];
                string ALTER = Mappings.OperationSubCategoryFriendlyName[OperationSubCategory.Alter];
                string CREATE = Mappings.OperationSubCategoryFriendlyName[OperationSubCategory.Create];
                string DROP = Mappings.OperationSubCategoryFriendlyName[OperationSubCategory.Drop];
                string SECURITY = Mappings.OperationCategoryFriendlyName[OperationCategory.Security];
                string EXECUTE = Mappings.OperationCategoryFriendlyName[OperationCategory.Execute];
                string BACKUP_RESTORE = Mappings.OperationCategoryFriendlyName[OperationCategory.BackupRestore];
                string DML = Mappings.OperationCategoryFriendlyName[OperationCategory.Dml];
                string QUERY = Mappings.OperationCategoryFriendlyName[OperationCategory.Query];
                string WARNING = Mappings.OperationCategoryFriendlyName[OperationCategory.Warning];
                string ERROR = Mappings.OperationCategoryFriendlyName[OperationCategory.Error];
                // Alter, Create and Drop are subcategories nested under the DDL category, so they
                // are looked up among its children.
                var DDLOperations = operationTree.FirstOrDefault(o => o.Caption == DDL);
                var ALTEROperations = DDLOperations.Children.Where(o => o.Caption == ALTER).FirstOrDefault();
                var CREATEOperations = DDLOperations.Children.Where(o => o.Caption == CREATE).FirstOrDefault();
                var DROPOperations = DDLOperations.Children.Where(o => o.Caption == DROP).FirstOrDefault();
                var SECURITYOperations = operationTree.Where(o => o.Caption == SECURITY).FirstOrDefault();
                var EXECUTEOperations = operationTree.Where(o => o.Caption == EXECUTE).FirstOrDefault();
                var BACKUP_RESTOREOperations = operationTree.Where(o => o.Caption == BACKUP_RESTORE).FirstOrDefault();
                var DMLOperations = operationTree.Where(o => o.Caption == DML).FirstOrDefault();
                var QUERYOperations = operationTree.Where(o => o.Caption == QUERY).FirstOrDefault();
                var WARNINGOperations = operationTree.Where(o => o.Caption == WARNING).FirstOrDefault();
                var ERROROperations = operationTree.Where(o => o.Caption == ERROR).FirstOrDefault();
                // Each flag is true only when every operation of that group is in the list.
                var hasAlter = ContainsAllElements(workList, ALTEROperations);
                var hasCreate = ContainsAllElements(workList, CREATEOperations);
                var hasDrop = ContainsAllElements(workList, DROPOperations);
                // All three DDL subcategories together collapse into the single DDL name.
                var hasDDL = hasAlter && hasCreate && hasDrop;
                var hasSecurity = ContainsAllElements(workList, SECURITYOperations);
                var hasExecute = ContainsAllElements(workList, EXECUTEOperations);
                var hasBackupRestore = ContainsAllElements(workList, BACKUP_RESTOREOperations);
                var HasDML = ContainsAllElements(workList, DMLOperations);
                var hasQUERY = ContainsAllElements(workList, QUERYOperations);
                var hasWarning = ContainsAllElements(workList, WARNINGOperations);
                var hasError = ContainsAllElements(workList, ERROROperations);

                // Covered DDL operations are removed first, whether they end up reported as DDL or
                // as separate subcategories.
                if (hasAlter)
                {
                    ALTEROperations.Children.ForEach(o => workList.Remove(o.Operation));
                }
                if (hasCreate)
                {
                    CREATEOperations.Children.ForEach(o => workList.Remove(o.Operation));
                }
                if (hasDrop)
                {
                    DROPOperations.Children.ForEach(o => workList.Remove(o.Operation));
                }

                if (hasDDL)
                {
                    resultOperations.Add(DDL);
                }
                else
                {
                    if (hasAlter)
                    {
                        resultOperations.Add(ALTER);
                    }
                    if (hasCreate)
                    {
                        resultOperations.Add(CREATE);
                    }
                    if (hasDrop)
                    {
                        resultOperations.Add(DROP);
                    }
                }
                if (hasSecurity)
                {
                    SECURITYOperations.Children.ForEach(
                        o => workList.Remove(o.Operation));
                    resultOperations.Add(SECURITY);
                }
                if (hasExecute)
                {
                    EXECUTEOperations.Children.ForEach(
                        o => workList.Remove(o.Operation));
                    resultOperations.Add(EXECUTE);
                }
                if (hasBackupRestore)
                {
                    BACKUP_RESTOREOperations.Children.ForEach(
                        o => workList.Remove(o.Operation));
                    resultOperations.Add(BACKUP_RESTORE);
                }
                if (HasDML)
                {
                    DMLOperations.Children.ForEach(
                        o => workList.Remove(o.Operation));
                    resultOperations.Add(DML);
                }
                if (hasQUERY)
                {
                    QUERYOperations.Children.ForEach(
                        o => workList.Remove(o.Operation));
                    resultOperations.Add(QUERY);
                }
                if (hasWarning)
                {
                    WARNINGOperations.Children.ForEach(
                        o => workList.Remove(o.Operation));
                    resultOperations.Add(WARNING);
                }
                if (hasError)
                {
                    ERROROperations.Children.ForEach(
                        o => workList.Remove(o.Operation));
                    resultOperations.Add(ERROR);
                }

                // Leftover operations are named one by one; an operation without a friendly name
                // leaves a null entry, which String.Join writes as an empty item between
                // separators.
                workList.ForEach(v =>
                {
                    Mappings.OperationTypeFriendlyName.TryGetValue(v, out opearationFriendlyName);
                    resultOperations.Add(opearationFriendlyName);
                });

                return String.Join(", ", resultOperations);
            }

            /// <summary>
            /// Adds the child.
            /// </summary>
            /// <param name="child">The child item.</param>
            public void AddChild(AdvancedFilterItemWrapper child)
            {
                // Root items have a null Parent. Move and remove code relies on this to choose
                // between the data source and Parent.Children.
                Add(child);
                child.Parent = null;
            }

            /// <summary>
            /// Inserts the child at the specified index.
            /// </summary>
            /// <param name="index">The index to insert at.</param>
            /// <param name="child">The item to insert.</param>
            public void InsertChild(int index, AdvancedFilterItemWrapper child)
            {
                // Inserts at root level, with the same null-Parent rule as AddChild.
                Insert(index, child);
                child.Parent = null;
            }

            /// <summary>
            /// Gets the cell value.
            /// </summary>
            /// <param name="e">The <see cref="VirtualTreeGetCellValueInfo" /> instance containing the event data.</param>
            void TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo e)
            {
                // Supplies tlMain's cell text by column FieldName; nodes that are not wrappers,
                // and unknown columns, are left blank.
                var item = e.Node as AdvancedFilterItemWrapper;
                if (item == null) return;

                string columnName = e.Column.FieldName;

                switch (columnName)
                {
                    case "LogicalOperator":
                        e.CellData = AdvancedFilterModelView.LogicalOperatorToString(item.LogicalOperator);
                        break;

                    case "FieldType":
                        // In BeforeAfterAlert mode ObjectName is shown as the table name, matching
                        // that mode's combo list.
                        e.CellData = AdvancedFilterModelView.FieldTypeToString(item.FieldType,
                            Mode == AdvancedFilterMode.BeforeAfterAlert);
                        break;

                    case "MatchingOperation":
                        e.CellData = AdvancedFilterModelView.MatchingOperationToString(item.MatchingOperation);
                        break;

                    case "Values":
                        // An empty value list yields null, so the Values editor shows its
                        // "<empty>" text.
                        if (item.Values.Any())
                        {
                            if (item.FieldType == FieldType.ServerOperation ||
                                item.FieldType == FieldType.DatabaseOperation)
                            {
                                // Operation values must be boxed OperationType values for this
                                // cast to succeed.
                                e.CellData = GetOperationsString(item.Values.Cast<OperationType>().ToList());
                            }
                            else if (item.FieldType == FieldType.ObjectType)
                            {
                                e.CellData = GetObjectTypesString(item.Values);
                            }
                            else if (item.FieldType == FieldType.EventTypeId)
                            {
                                e.CellData = GetEventTypesString(item.Values);
                            }
                            else if (item.FieldType == FieldType.TextData)
                            {
                                // SQL text shows the HTML produced by RefreshHtmlCache, not the
                                // raw values.
                                e.CellData = item.HtmlCachedValue;
                            }
                            else
                            {
                                // Other field types join the values' own string forms with commas.
                                e.CellData = String.Join(", ", item.Values);
                            }
                        }
                        else
                        {
                            e.CellData = null;
                        }
                        break;
                }
            }

            /// <summary>
            /// Gets the child nodes.
            /// </summary>
            /// <param name="e">The <see cref="VirtualTreeGetChildNodesInfo" /> instance containing the event data.</param>
            void TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo e)
            {
                // Leaves leave Children unset, so no child rows are created for them.
                var item = e.Node as AdvancedFilterItemWrapper;
                if (item != null && item.HasChildren)
                {
                    e.Children = item.Children;
                }
            }

            /// <summary>
            /// Sets the cell value.
            /// </summary>
            /// <param name="e">The <see cref="VirtualTreeSetCellValueInfo" /> instance containing the event data.</param>
            void TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo e)
            {
                // Writes edited text back to the item; Values are not edited here, only through
                // the dialogs in ValuesClick.
                var item = e.Node as AdvancedFilterItemWrapper;
                if (item == null) return;

                string columnName = e.Column.FieldName;

                switch (columnName)
                {
                    case "LogicalOperator":
                        // Unknown strings fall back to defaults: And, ApplicationName and Equals.
                        item.LogicalOperator = AdvancedFilterModelView.StringToLogicalOperator(e.NewCellData as string);
                        break;

                    case "FieldType":
                        item.FieldType = AdvancedFilterModelView.StringToFieldType(e.NewCellData as string);
                        break;

                    case "MatchingOperation":
                        item.MatchingOperation =
                            AdvancedFilterModelView.StringToMatchingOperation(e.NewCellData as string);
                        break;
                }
            }
            /// <summary>
            /// A null group (category missing from the tree) counts as not contained. Otherwise the
            /// distinct list members among the group's operations must equal the number of non-None
            /// children; for a group with X, Y and None, the list must contain both X and Y.
            /// </summary>
            private static bool ContainsAllElements(IEnumerable<OperationType> list, OperationsTree.OperationWrapper subList)
            {
                if (subList == null)
                {
                    return false;
                }

                return list.Intersect(subList.Children.Select(o => o.Operation)).Count() == subList.Children.Where(c => c.Operation != OperationType.None).Count();
            }

            /// <summary>
            /// Each value must be a boxed AuditEventType; its enum description is used as the text.
            /// </summary>
            private string GetEventTypesString(List<object> values)
            {
                var list = new List<string>();

                foreach (var v in values)
                {
                    list.Add(EnumHelper.GetDescriptionFromEnum((AuditEventType)v));
                }

                return String.Join(", ", list);
            }

            /// <summary>
            /// Each value must be a boxed SqlObjectType; its enum description is used as the text.
            /// </summary>
            private string GetObjectTypesString(List<object> values)
            {
                var list = new List<string>();

                foreach (var v in values)
                {
                    list.Add(EnumHelper.GetDescriptionFromEnum((SqlObjectType)v));
                }

                return String.Join(", ", list);
            }
        }

        #endregion

        #region Nested type: AdvancedFilterItemWrapper

        /// <summary>
        /// Represents an item in the AdvancedFilterDataSource.
        /// </summary>
        public class AdvancedFilterItemWrapper
        {
            /// <summary>
            /// Gets or sets condition's children.
            /// </summary>
            public List<AdvancedFilterItemWrapper> Children { get; set; } =
                new List<AdvancedFilterItemWrapper>();

            /// <summary>
            /// Gets or sets selected field type.
            /// </summary>
            public FieldType FieldType { get; set; } = FieldType.ApplicationName;

            /// <summary>
            /// Gets or sets values of condition.
            /// </summary>
            public List<object> Values { get; set; } = new List<object>();

            /// <summary>
            /// Gets value indicating condition has children.
            /// </summary>
            public bool HasChildren
            {
                // Drives both child-row creation in the tree and the parentheses boxes drawn
                // around groups.
                get { return Children.Count > 0; }
            }

            /// <summary>
            /// Gets or sets cached HTML value of SQL condition.
            /// </summary>
            public string HtmlCachedValue { get; set; }

            /// <summary>
            /// Gets value indicating are the values valid.
            /// </summary>
            public bool IsValid
            {
                // No values is invalid. When the first value is a string, the item is valid unless
                // every value is blank; non-string entries count as blank. So ["", " "] is
                // invalid, ["", "x"] is valid, and [5] is valid.
                get
                {
                    if (Values.Count < 1) return false;

                    var firstValue = Values.FirstOrDefault() as string;
                    if (firstValue != null)
                    {
                        return !Values.All(s => String.IsNullOrWhiteSpace(s as string));
                    }

                    return true;
                }
            }

            /// <summary>
            /// Gets or sets condition's LogicalOperator.
            /// </summary>
            public LogicalOperator LogicalOperator { get; set; }

            /// <summary>
            /// Gets or sets condition's MatchingOperation.
            /// </summary>
            public MatchingOperation MatchingOperation { get; set; }

            /// <summary>
            /// Gets or sets condition's parent.
            /// </summary>
            public AdvancedFilterItemWrapper Parent { get; set; }

            /// <summary>
            /// Adds the child item to children.
            /// </summary>
            /// <param name="child">The child item to add.</param>
            public void AddChild(AdvancedFilterItemWrapper child)
            {
                // Sets Parent as well, which the move and remove logic depends on. It does not
                // detach child from a previous container, so callers remove it there first.
                Children.Add(child);
                child.Parent = this;
            }

            /// <summary>
            /// Inserts the child item into children at specified index.
            /// </summary>
            /// <param name="index">The index to insert at.</param>
            /// <param name="child">The item to insert.</param>
            public void InsertChild(int index, AdvancedFilterItemWrapper child)
            {
                // Same Parent rule as AddChild, at a given position among the children.
                Children.Insert(index, child);
                child.Parent = this;
            }
        }

        #endregion

        #region Nested type: AdvancedFilterModelView

        /// <summary>
        /// Represents the model view of AdvancedFilter object.
        /// </summary>
        public class AdvancedFilterModelView
        {
            /// <summary>
            /// Initializes a new instance of AdvancedFilterModelView class.
            /// </summary>
            public AdvancedFilterModelView()
            {
            }

            /// <summary>
            /// Gets or sets data source of AdvancedFilterModelView.
            /// </summary>
            public AdvancedFilterDataSource DataSource { get; set; }

            /// <summary>
            /// Gets value indicating is the AdvancedFilterModelView valid.
            /// </summary>
            public bool IsValid
            {
                // The last root is the trailing add row and is never checked. With fewer than two
                // roots there are no conditions, which counts as valid. Every other root must be
                // valid together with its whole subtree; for roots [A, placeholder] where A has an
                // invalid child, the result is false.
                get
                {
                    if (DataSource.Count < 2 ||
                        DataSource.Take(DataSource.Count - 1).Select(i => IsValidCascade(i)).All(v => v))
                        return true;

                    return false;
                }
            }

            /// <summary>
            /// Converts a conditions list to advanced filter datasource.
            /// </summary>
            /// <param name="conditions">The conditions list to convert.</param>
            /// <param name="parent">Parent condition.</param>
            /// <returns>AdvancedFilterDataSource object from given conditions.</returns>
            public static AdvancedFilterDataSource ConvertConditionsToItems(IEnumerable<Condition>
                conditions, AdvancedFilterItemWrapper parent = null)
            {
                // Recursively builds items from conditions, with null giving an empty list. The
                // trailing add item is not added here; Refresh adds it.
                var result = new AdvancedFilterDataSource();

                if (conditions == null) return result;

                foreach (var condition in conditions)
                {
                    AdvancedFilterItemWrapper item = new AdvancedFilterItemWrapper();
                    item.Parent = parent;
                    item.MatchingOperation = condition.MatchingOperation;
                    item.LogicalOperator = condition.LogicalOperator;
                    // Tag, when set, holds the exact FieldType name. This restores
                    // DatabaseOperation versus ServerOperation, which share one PropertyName when
                    // saved. Enum.Parse throws on a name that is not a FieldType member.
                    item.FieldType = (FieldType) Enum.Parse(typeof (FieldType), (string) condition.Tag ?? condition.PropertyName);
                    // Values must be a List<object>; a copy is stored so edits do not reach the
                    // condition.
                    item.Values = ((List<object>) condition.Values).ToList();
                    // AddRange is enough here because the recursive call already set each child's
                    // Parent to item.
                    item.Children.AddRange(ConvertConditionsToItems(condition.NextConditions, item));
                    result.Add(item);
                }

                return result;
            }

            /// <summary>
            /// Converts fieldType enumeration to string.
            /// </summary>
            /// <param name="fieldType">FieldType to convert.</param>
            /// <param name="isBeforeAfterAlertMode">Is the advanced filter in BeforeAfterAlert mode or not.</param>
            /// <returns>String representation of fieldType.</returns>
            public static string FieldTypeToString(FieldType fieldType, bool isBeforeAfterAlertMode = false)
            {
                // Inverse of StringToFieldType; the labels are the same localized strings offered
                // in the field-type combo. Unknown values give an empty string.
                switch (fieldType)
                {
                    case FieldType.ApplicationName:
                        return GuiStrings.AdvApplicationName;

                    case FieldType.AfterValueString:
                        return GuiStrings.AdvNewValue;

                    case FieldType.BeforeValueString:
                        return GuiStrings.AdvOldValue;

                    case FieldType.ClientHostName:
                        return GuiStrings.AdvClientHostName;

                    case FieldType.Column:
                        return GuiStrings.AdvColumnName;

                    case FieldType.DatabaseName:
                        return GuiStrings.AdvDatabaseName;

                    case FieldType.DatabaseOperation:
                        return GuiStrings.AdvDatabaseOperation;

                    case FieldType.EventSource:
                        return GuiStrings.AdvEventSource;

                    case FieldType.EventTypeId:
                        return GuiStrings.AdvEventType;

                    case FieldType.LoginName:
                        return GuiStrings.AdvLoginName;

                    case FieldType.ObjectName:
                        if (isBeforeAfterAlertMode)
                        {
                            return GuiStrings.AdvTableName;
                        }
                        else
                        {
                            return GuiStrings.AdvObjectName;
                        }

                    case FieldType.ObjectType:
                        return GuiStrings.AdvObjectType;

                    case FieldType.ServerName:
                        return GuiStrings.AdvServer;

                    case FieldType.SchemaName:
                        return GuiStrings.AdvSchemaName;

                    case FieldType.ServerOperation:
                        return GuiStrings.AdvServerOperation;

                    case FieldType.StartTime:
                        return GuiStrings.AdvDate;

                    case FieldType.TextData:
                        return GuiStrings.AdvTextData;

                    default:
                        return String.Empty;
                }
            }

            /// <summary>
            /// Converts a tree into a one dimensional list of the tree's items.
            /// </summary>
            /// <param name="item">Parent item.</param>
            /// <returns>A single dimension list of tree's items.</returns>
            public static List<AdvancedFilterItemWrapper> Flatten(AdvancedFilterItemWrapper item)
            {
                // Pre-order: the item, then each child's subtree in order. A with children B
                // (holding C) and D gives A, B, C, D.
                var result = new List<AdvancedFilterItemWrapper>();
                result.Add(item);
                item.Children.ForEach(c => result.AddRange(Flatten(c)));
                return result;
            }

            /// <summary>
            /// Converts a LogicalOperator enumeration to string.
            /// </summary>
            /// <param name="logicalOperator">LogicalOperator to convert.</param>
            /// <returns>String representation of logicalOperator.</returns>
            public static string LogicalOperatorToString(LogicalOperator logicalOperator)
            {
                // Every value other than Or is shown as And.
                if (logicalOperator == LogicalOperator.Or) return GuiStrings.AdvOr;
                return GuiStrings.AdvAnd;
            }

            /// <summary>
            /// Converts a MatchingOperation enumeration to string.
            /// </summary>
            /// <param name="matchingOperation">MatchingOperation to convert.</param>
            /// <returns>String representation of MatchingOperation.</returns>
            public static string MatchingOperationToString(MatchingOperation matchingOperation)
            {
                switch (matchingOperation)
                {
                    case MatchingOperation.Contains:
                        return GuiStrings.AdvContains;

                    case MatchingOperation.Equals:
                        return GuiStrings.AdvIs;

                    case MatchingOperation.NotContains:
                        return GuiStrings.AdvDoesNotContain;

                    case MatchingOperation.NotEquals:
                        return GuiStrings.AdvIsNot;

                    case MatchingOperation.GreaterThan:
                        return GuiStrings.AdvGreaterThan;

                    case MatchingOperation.LessThan:
                        return GuiStrings.AdvLessThan;

                    default:
                        return String.Empty;
                }
            }

            /// <summary>
            /// Converts sql string to an html rich text string.
            /// </summary>
            /// <param name="sql">Sql string to convert.</param>
            /// <returns>Rich text sql string.</returns>
            public static string SqlToHtml(string sql)
            {
                // Collapses the SQL to one line, renders it as highlighted HTML, then shrinks its
                // fonts for display in a grid cell.
                var sqlEditor = new SqlEditor
                {
                    Text = TrimSql(sql)
                };
                return TrimHtml(sqlEditor.TextToHtml("Untitled"));
            }

            /// <summary>
            /// Converts a fieldType string to an enumeration value.
            /// </summary>
            /// <param name="fieldType">String to convert.</param>
            /// <returns>FieldType enumeration value.</returns>
            public static FieldType StringToFieldType(string fieldType)
            {
                // Compares against the localized labels. Both Object name and Table name map to
                // ObjectName; any other string, including null and the application label, gives
                // ApplicationName.
                if (fieldType == GuiStrings.AdvClientHostName) return FieldType.ClientHostName;

                if (fieldType == GuiStrings.AdvColumnName) return FieldType.Column;

                if (fieldType == GuiStrings.AdvDatabaseName) return FieldType.DatabaseName;

                if (fieldType == GuiStrings.AdvDatabaseOperation) return FieldType.DatabaseOperation;

                if (fieldType == GuiStrings.AdvEventSource) return FieldType.EventSource;

                if (fieldType == GuiStrings.AdvEventType) return FieldType.EventTypeId;

                if (fieldType == GuiStrings.AdvLoginName) return FieldType.LoginName;

                if (fieldType == GuiStrings.AdvNewValue) return FieldType.AfterValueString;

                if (fieldType == GuiStrings.AdvObjectName) return FieldType.ObjectName;

                if (fieldType == GuiStrings.AdvObjectType) return FieldType.ObjectType;

                if (fieldType == GuiStrings.AdvOldValue) return FieldType.BeforeValueString;

                if (fieldType == GuiStrings.AdvSchemaName) return FieldType.SchemaName;

                if (fieldType == GuiStrings.AdvServer) return FieldType.ServerName;

                if (fieldType == GuiStrings.AdvServerOperation) return FieldType.ServerOperation;

                if (fieldType == GuiStrings.AdvDate) return FieldType.StartTime;

                if (fieldType == GuiStrings.AdvTableName) return FieldType.ObjectName;

                if (fieldType == GuiStrings.AdvTextData) return FieldType.TextData;

                return FieldType.ApplicationName;
            }

            /// <summary>
            /// Converts a logicalOperator string to an enumeration.
            /// </summary>
            /// <param name="logicalOperator">String to convert.</param>
            /// <returns>LogicalOperator enumeration value.</returns>
            public static LogicalOperator StringToLogicalOperator(string logicalOperator)
            {
                if (logicalOperator == GuiStrings.AdvOr) return LogicalOperator.Or;

                return LogicalOperator.And;
            }

            /// <summary>
            /// Converts a matchingOperation string to an enumeration.
            /// </summary>
            /// <param name="matchingOperation">String to convert.</param>
            /// <returns>MatchingOperation enumeration value.</returns>
            public static MatchingOperation StringToMatchingOperation(string matchingOperation)
            {
                if (matchingOperation == GuiStrings.AdvContains) return MatchingOperation.Contains;

                if (matchingOperation == GuiStrings.AdvDoesNotContain) return MatchingOperation.NotContains;

                if (matchingOperation == GuiStrings.AdvIsNot) return MatchingOperation.NotEquals;

                if (matchingOperation == GuiStrings.AdvGreaterThan) return MatchingOperation.GreaterThan;

                if (matchingOperation == GuiStrings.AdvLessThan) return MatchingOperation.LessThan;

                return MatchingOperation.Equals;
            }

            /// <summary>
            /// Converts items into a list of conditions with nested conditions for their children.
            /// </summary>
            /// <param name="item">Items to convert.</param>
            /// <returns>A list of conditions.</returns>
            public List<Condition> ConvertItemsToConditions(List<AdvancedFilterItemWrapper> item)
            {
                // Skips the trailing add item, compared by reference with the last root at every
                // depth. DataSource must hold at least one item. Both operation field types are
                // saved under PropertyName "Operation", while Tag keeps the exact field type for
                // reloading.
                var result = new List<Condition>();
                if (item == null) return result;

                item.ForEach(i =>
                {
                    if (!ReferenceEquals(i, DataSource[DataSource.Count - 1]))
                    {
                        Condition condition = new Condition();
                        condition.MatchingOperation = i.MatchingOperation;
                        condition.LogicalOperator = i.LogicalOperator;
                        if (i.FieldType == FieldType.DatabaseOperation || i.FieldType == FieldType.ServerOperation)
                            condition.PropertyName = ColumnType.Operation.ToString();
                        else
                            condition.PropertyName = i.FieldType.ToString();
                        condition.Tag = i.FieldType.ToString();
                        // Values and children are copied, so the conditions do not share lists
                        // with the items.
                        condition.Values = i.Values.ToList();
                        condition.NextConditions.AddRange(ConvertItemsToConditions(i.Children));
                        result.Add(condition);
                    }
                });

                return result;
            }

            /// <summary>
            /// Converts a tree into a one dimensional item list.
            /// </summary>
            /// <returns>A single dimension list of wrapped conditions.</returns>
            public List<AdvancedFilterItemWrapper> Flatten()
            {
                // The whole forest in pre-order, including the trailing add item; tlDrag binds to
                // this list.
                var flatTree = new AdvancedFilterDataSource();

                DataSource.ForEach(i => flatTree.AddRange(Flatten(i)));

                return flatTree;
            }

            /// <summary>
            /// Gets the current <see cref="AuditingConfiguration"/> configuration.
            /// </summary>
            /// <returns>Current configuration.</returns>
            public AuditingConfiguration GetAuditingConfiguration()
            {
                // Only FilterConditions is filled; every other setting of the configuration keeps
                // its default.
                var configuration = new AuditingConfiguration();
                configuration.FilterConditions.AddRange(ConvertItemsToConditions(DataSource));

                return configuration;
            }

            /// <summary>
            /// Refreshes data with new conditions.
            /// </summary>
            /// <param name="conditions">Conditions to load.</param>
            public void Refresh(IEnumerable<Condition> conditions)
            {
                // Order matters: items are built, SQL HTML is cached, and only then is the blank
                // trailing item appended, which the control treats as the add row.
                DataSource = ConvertConditionsToItems(conditions);
                RefreshHtmlCache();
                DataSource.Add(new AdvancedFilterItemWrapper());
            }

            /// <summary>
            /// Refreshes the HTML cache of SQL text data fields.
            /// </summary>
            public void RefreshHtmlCache()
            {
                // Each SQL text condition keeps only its first value, and the HTML of that value
                // is cached. Items with no values keep their previous cache.
                foreach (var item in Flatten().Where(i => i.FieldType == FieldType.TextData))
                {
                    if (item.Values.Any())
                    {
                        item.Values = item.Values.Take(1).ToList();
                        item.HtmlCachedValue = SqlToHtml(item.Values[0].ToString());
                    }
                }
            }

            private static string TrimHtml(string html)
            {
                // The HTML must contain "</style>". Only the part before it is rewritten, with
                // Consolas replaced by Tahoma and 10pt or 9,75pt replaced by 8pt, and the text
                // after the first "</style>" is reattached.
                string[] split = html.Split(new[] {"</style>"}, StringSplitOptions.None);
                return split[0].Replace("Consolas", "Tahoma").Replace("10pt", "8pt")
                    .Replace("9,75pt", "8pt") + "</style>" + split[1];
            }

            private static string TrimSql(string sql)
            {
                // Null passes through unchanged.
                if (sql == null) return null;

                // Line breaks and tabs become spaces, and the loop below collapses runs of spaces.
                // "SELECT\r\n\t*  FROM t" becomes "SELECT  *  FROM t" here, then "SELECT * FROM
                // t".
                sql = sql.Trim().Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ").Replace("\t", " ");
                while (sql.Contains("  "))
                {
                    sql = sql.Replace("  ", " ");
                }

                return sql;
            }

            private bool IsValidCascade(AdvancedFilterItemWrapper item)
            {
                // Every child is checked even after a failure, and the results are combined with
                // AND.
                bool result = item.IsValid;
                item.Children.ForEach(c => result &= IsValidCascade(c));
                return result;
            }
        }

        #endregion

        #region Nested type: FieldType

        /// <summary>
        /// Enumerates reporting fields that can be used for filtering configuration's settings.
        /// </summary>
        public enum FieldType
        {
            /// <summary>
            /// AfterValue filtering enumeration.
            /// </summary>
            AfterValueString,

            /// <summary>
            /// Application name filtering enumeration.
            /// </summary>
            ApplicationName,

            /// <summary>
            /// BeforeValue filtering enumeration.
            /// </summary>
            BeforeValueString,

            /// <summary>
            /// Client host name filtering enumeration.
            /// </summary>
            ClientHostName,

            /// <summary>
            /// Column name filtering enumeration.
            /// </summary>
            Column,

            /// <summary>
            /// Database name filtering enumeration.
            /// </summary>
            DatabaseName,

            /// <summary>
            /// Database operation filtering enumeration.
            /// </summary>
            DatabaseOperation,

            /// <summary>
            /// Event source filtering enumeration.
            /// </summary>
            EventSource,

            /// <summary>
            /// Event type filtering enumeration.
            /// </summary>
            EventTypeId,

            /// <summary>
            /// Login name filtering enumeration.
            /// </summary>
            LoginName,

            /// <summary>
            /// Object name filtering enumeration.
            /// </summary>
            ObjectName,

            /// <summary>
            /// Object type filtering enumeration.
            /// </summary>
            ObjectType,

            /// <summary>
            /// Schema name filtering enumeration.
            /// </summary>
            SchemaName,

            /// <summary>
            /// Server name filtering enumeration.
            /// </summary>
            ServerName,

            /// <summary>
            /// Server operation filtering enumeration.
            /// </summary>
            ServerOperation,

            /// <summary>
            /// Start time filtering enumeration.
            /// </summary>
            StartTime,

            /// <summary>
            /// SQL text filtering enumeration.
            /// </summary>
            TextData
        }

        #endregion
    }
}

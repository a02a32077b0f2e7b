// Stand-in for the DevExpress TreeList control (XtraTreeList, not served by NuGet): a TreeView whose nodes come from its data source
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Scrolling;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
	public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
	public enum NodeCheckBoxStyle { Default, Check, Radio, None }
	public enum FindMode { Default, Always, FindClick }
	public enum ScrollVisibility { Never, Always, Auto }
	public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

	public class TreeList : TreeView, ISupportInitialize
	{
		public TreeListOptionsDragAndDrop OptionsDragAndDrop { get; } = new TreeListOptionsDragAndDrop();
		/// <summary>The data record of the focused node.</summary>
		public object GetFocusedRow() => GetDataRecordByNode(FocusedNode);
		/// <summary>A data source that hands out each node's children and cell values on request.</summary>
		public interface IVirtualTreeListData
		{
			void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info);
			void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info);
			void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info);
		}

		// read by name (reflection) by callers that ask whether the vertical scroll bar shows
		private ScrollInfo scrollInfo;
		private object m_dataSource;
		private TreeListNode m_lastFocused;

		public TreeList()
		{
			Columns = new TreeListColumnCollection(this);
			RepositoryItems = new RepositoryItemCollection();
			OptionsView = new TreeListOptionsView(this);
			OptionsBehavior = new TreeListOptionsBehavior();
			OptionsSelection = new TreeListOptionsSelection();
			OptionsMenu = new TreeListOptionsMenu();
			OptionsLayout = new TreeListOptionsLayout();
			OptionsFind = new TreeListOptionsFind();
			OptionsCustomization = new TreeListOptionsCustomization();
			Appearance = new TreeListAppearanceCollection();
			Selection = new TreeListMultiSelection(this);
			scrollInfo = new ScrollInfo(this);
			HideSelection = false;
			FullRowSelect = true;
		}

		public TreeListColumnCollection Columns { get; }
		public RepositoryItemCollection RepositoryItems { get; }
		public TreeListOptionsView OptionsView { get; }
		public TreeListOptionsBehavior OptionsBehavior { get; }
		public TreeListOptionsSelection OptionsSelection { get; }
		public TreeListOptionsMenu OptionsMenu { get; }
		public TreeListOptionsLayout OptionsLayout { get; }
		public TreeListOptionsFind OptionsFind { get; }
		public TreeListOptionsCustomization OptionsCustomization { get; }
		public TreeListAppearanceCollection Appearance { get; }
		public TreeListMultiSelection Selection { get; }
		public new TreeListNodes Nodes => new TreeListNodes(this, base.Nodes);
		public TreeListNodesIterator NodesIterator => new TreeListNodesIterator(this);
		public string KeyFieldName { get; set; } = "ID";
		public string ParentFieldName { get; set; } = "ParentID";
		public object StateImageList { get; set; }
		public object SelectImageList { get; set; }
		public ToolTipController ToolTipController { get; set; }
		public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
		public int TreeLevelWidth { get => Indent; set => Indent = Math.Max(value, 1); }
		public ScrollVisibility HorzScrollVisibility { get; set; }
		public ScrollVisibility VertScrollVisibility { get; set; }
		public TreeListColumn FocusedColumn { get; set; }
		public bool FindPanelVisible { get; set; }
		public TreeListViewInfo ViewInfo => new TreeListViewInfo(this);
		public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
		public TreeListOptionsClipboard OptionsClipboard { get; } = new TreeListOptionsClipboard();
		public ShowButtonModeEnum ShowButtonMode { get; set; }
		public string DataMember { get; set; }
		public bool BestFitVisibleOnly { get; set; }
		public bool ActiveFilterEnabled { get; set; } = true;
		public int AllNodesCount => AllNodes().Count();

		public int RowHeight
		{
			get => ItemHeight;
			set { if (value > 0) ItemHeight = value; }
		}

		public object DataSource
		{
			get => m_dataSource;
			set
			{
				m_dataSource = value;
				RefreshDataSource();
				DataSourceChanged?.Invoke(this, System.EventArgs.Empty);
			}
		}

		public event System.EventHandler DataSourceChanged;

		public TreeListNode FocusedNode
		{
			get => SelectedNode as TreeListNode;
			set
			{
				SelectedNode = value;
				if (value == null)
					RaiseFocusedNodeChanged();
			}
		}

		public int TopVisibleNodeIndex
		{
			get
			{
				var top = TopNode as TreeListNode;
				return top == null ? 0 : VisibleNodes().IndexOf(top);
			}
			set
			{
				var nodes = VisibleNodes();
				if (value >= 0 && value < nodes.Count)
					TopNode = nodes[value];
				TopVisibleNodeIndexChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public event FocusedNodeChangedEventHandler FocusedNodeChanged;
		public event BeforeFocusNodeEventHandler BeforeFocusNode;
		public new event NodeEventHandler AfterExpand;
		public new event NodeEventHandler AfterCollapse;
		public event NodeEventHandler AfterCheckNode;
		/// <summary>Asks for the image of the selected node.</summary>
		public event GetSelectImageEventHandler GetSelectImage;
		public event GetStateImageEventHandler GetStateImage;
		public event GetNodeDisplayValueEventHandler GetNodeDisplayValue;
		/// <summary>Raised after GetNodeDisplayValue with the text a cell will show; the handler may replace it.</summary>
		public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
		/// <summary>Raised while nodes are dragged over the tree: the image index of the drag (-1: none). WinForms draws no drag image, so the index is kept only.</summary>
		public event CalcNodeDragImageIndexEventHandler CalcNodeDragImageIndex;

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			CalcNodeDragImageIndex?.Invoke(this, new CalcNodeDragImageIndexEventArgs(FocusedNode, PointToClient(new Point(drgevent.X, drgevent.Y)), drgevent));
			base.OnDragOver(drgevent);
		}
		public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
		public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
		public event CustomDrawNodeImagesEventHandler CustomDrawNodeImages;
		public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;
		public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
		public event CalcNodeHeightEventHandler CalcNodeHeight;
		public event CancelEventHandler ShowingEditor;
		public event CellValueChangedEventHandler CellValueChanged;
		public event EventHandler TopVisibleNodeIndexChanged;
		public event EventHandler LayoutUpdated;

		public void BeginInit() { }
		public void EndInit() { }
		public void BeginUnboundLoad() => BeginUpdate();
		public void BeginDelete() => BeginUpdate();
		public void EndDelete() => EndUpdate();
		public void ClearNodes() => base.Nodes.Clear();
		public void EndUnboundLoad() => EndUpdate();
		public void PostEditor() { }
		public void CloseEditor() { }
		public void ShowEditor() { }
		public void ForceInitialize() { }
		public void BestFitColumns() { }

		public void ShowFindPanel() => FindPanelVisible = true;

		public void HideFindPanel() => FindPanelVisible = false;

		/// <summary>Focuses the first node whose text holds the find text.</summary>
		public void ApplyFindFilter(string text)
		{
			var found = string.IsNullOrEmpty(text) ? null : AllNodes().FirstOrDefault(n => n.Text.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
			if (found != null)
				FocusedNode = found;
		}

		public object GetDataRecordByNode(TreeListNode node) => node?.Tag;

		/// <summary>Builds the nodes again from the data source, keeping the focused and expanded records.</summary>
		public void RefreshDataSource()
		{
			var expanded = new HashSet<object>(AllNodes().Where(n => n.IsExpanded && n.Tag != null).Select(n => n.Tag));
			var focused = FocusedNode?.Tag;
			BeginUpdate();
			try
			{
				base.Nodes.Clear();
				foreach (var record in ChildRecords(null))
					base.Nodes.Add(CreateNode(record, 0));
				foreach (var node in AllNodes())
				{
					if (node.Tag != null && expanded.Contains(node.Tag))
						node.Expand();
				}
				var refocus = focused == null ? null : AllNodes().FirstOrDefault(n => Equals(n.Tag, focused));
				if (refocus != null)
					SelectedNode = refocus;
			}
			finally
			{
				EndUpdate();
			}
		}

		public void RefreshNode(TreeListNode node)
		{
			if (node == null)
			{
				foreach (var n in AllNodes())
					UpdateNodeLook(n);
				return;
			}
			UpdateNodeLook(node);
			foreach (var child in node.Nodes)
				UpdateNodeLook(child);
		}

		public void RefreshCell(TreeListNode node, TreeListColumn column) => RefreshNode(node);

		public void SetFocusedNode(TreeListNode node) => FocusedNode = node;

		public TreeListNode FindNode(Predicate<TreeListNode> match) => AllNodes().FirstOrDefault(n => match(n));

		public TreeListNode FindNodeByFieldValue(string fieldName, object value)
		{
			var column = Columns[fieldName];
			return AllNodes().FirstOrDefault(n => Equals(GetCellValue(n, column, fieldName), value));
		}

		public void CheckAll()
		{
			foreach (var node in AllNodes())
				node.Checked = true;
		}

		public void UncheckAll()
		{
			foreach (var node in AllNodes())
				node.Checked = false;
		}

		/// <summary>Expands the nodes down to the given level (0: the root nodes).</summary>
		public void ExpandToLevel(int level)
		{
			foreach (var node in AllNodes().Where(n => n.Level <= level).ToList())
				node.Expanded = true;
		}

		/// <summary>The tool tip controller the tree shows its hints through (its own, else a new one kept from now on).</summary>
		public ToolTipController GetToolTipController() => ToolTipController ?? (ToolTipController = new ToolTipController());

		public void SetNodeCheckState(TreeListNode node, CheckState state) => SetNodeCheckState(node, state, false);

		public void SetNodeCheckState(TreeListNode node, CheckState state, bool recursive)
		{
			node.CheckState = state;
			if (recursive)
				foreach (var child in node.Nodes)
					SetNodeCheckState(child, state, true);
		}

		public TreeListHitInfo CalcHitInfo(Point point)
		{
			var info = HitTest(point);
			var hit = new TreeListHitInfo { Node = info.Node as TreeListNode };
			if (hit.Node != null)
			{
				hit.HitInfoType = info.Location == TreeViewHitTestLocations.StateImage ? HitInfoType.StateImage : HitInfoType.Cell;
				hit.Column = VisibleColumns().FirstOrDefault();
			}
			return hit;
		}

		/// <summary>A root or child node holding the given cell values, one per column in the columns' order.</summary>
		/// <summary>Appends a node under the node of the given id (-1: a root node).</summary>
		public TreeListNode AppendNode(object nodeData, int parentNodeId) =>
			AppendNode(nodeData, parentNodeId < 0 ? null : AllNodes().FirstOrDefault(n => n.Id == parentNodeId));

		/// <summary>Appends a node under the node of the given id (-1: a root node), holding the tag.</summary>
		public TreeListNode AppendNode(object nodeData, int parentNodeId, object tag)
		{
			var node = AppendNode(nodeData, parentNodeId);
			node.Tag = tag;
			return node;
		}

		/// <summary>Appends a node under the node of the given id (-1: a root node) in the given check state, holding the tag.</summary>
		public TreeListNode AppendNode(object nodeData, int parentNodeId, CheckState checkState, object tag)
		{
			var node = AppendNode(nodeData, parentNodeId, tag);
			node.CheckState = checkState;
			return node;
		}

		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
		{
			var node = new TreeListNode { UnboundValues = nodeData as object[] };
			if (parentNode != null)
				parentNode.AddChild(node);
			else
				base.Nodes.Add(node);
			UpdateNodeLookOnly(node);
			return node;
		}

		public object GetCellValue(TreeListNode node, TreeListColumn column, string fieldName = null)
		{
			if (node?.UnboundValues != null && column != null)
				return column.AbsoluteIndex >= 0 && column.AbsoluteIndex < node.UnboundValues.Length ? node.UnboundValues[column.AbsoluteIndex] : null;
			var record = node?.Tag;
			if (record == null)
				return null;
			var name = column?.FieldName ?? fieldName;
			if (m_dataSource is IVirtualTreeListData virtualData)
			{
				var info = new VirtualTreeGetCellValueInfo(record, column ?? new TreeListColumn { FieldName = name });
				virtualData.VirtualTreeGetCellValue(info);
				return info.CellData;
			}
			return ReadProperty(record, name);
		}

		public void SetCellValue(TreeListNode node, TreeListColumn column, object value)
		{
			if (node?.UnboundValues != null && column != null && column.AbsoluteIndex >= 0 && column.AbsoluteIndex < node.UnboundValues.Length)
			{
				node.UnboundValues[column.AbsoluteIndex] = value;
				CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(node, column, value));
				RefreshNode(node);
				return;
			}
			var record = node?.Tag;
			if (record == null || column == null)
				return;
			var old = GetCellValue(node, column);
			if (m_dataSource is IVirtualTreeListData virtualData)
			{
				var info = new VirtualTreeSetCellValueInfo(record, column, old, value);
				virtualData.VirtualTreeSetCellValue(info);
				if (info.Cancel)
					return;
			}
			else
			{
				var property = record.GetType().GetProperty(column.FieldName ?? string.Empty);
				if (property == null || !property.CanWrite)
					return;
				property.SetValue(record, value);
			}
			CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(node, column, value));
			RefreshNode(node);
		}

		/// <summary>The text a node shows: the first visible column's display value.</summary>
		public string GetDisplayText(TreeListNode node, TreeListColumn column)
		{
			var value = GetCellValue(node, column);
			var e = new GetNodeDisplayValueEventArgs(node, column, value);
			GetNodeDisplayValue?.Invoke(this, e);
			var display = new CustomColumnDisplayTextEventArgs(node, column, e.Value, Convert.ToString(e.Value));
			CustomColumnDisplayText?.Invoke(this, display);
			return display.DisplayText;
		}

		internal IEnumerable<TreeListColumn> VisibleColumns() =>
			Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex);

		internal IEnumerable<TreeListNode> AllNodes()
		{
			var stack = new Stack<TreeNode>(base.Nodes.Cast<TreeNode>().Reverse());
			while (stack.Count > 0)
			{
				var node = stack.Pop();
				if (node is TreeListNode listNode)
					yield return listNode;
				foreach (TreeNode child in node.Nodes.Cast<TreeNode>().Reverse())
					stack.Push(child);
			}
		}

		/// <summary>Nodes hidden through TreeListNode.Visible (out of the tree view while hidden).</summary>
		internal readonly List<TreeListNode> HiddenNodes = new List<TreeListNode>();

		/// <summary>Every node, shown or hidden, each followed by its children.</summary>
		public List<TreeListNode> GetNodeList()
		{
			var list = AllNodes().ToList();
			foreach (var hidden in HiddenNodes)
			{
				list.Add(hidden);
				list.AddRange(hidden.Nodes.SelectMany(n => new[] { n }.Concat(SubNodes(n))));
			}
			return list;
		}

		private static IEnumerable<TreeListNode> SubNodes(TreeListNode node) =>
			node.Nodes.SelectMany(n => new[] { n }.Concat(SubNodes(n)));

		public List<TreeListNode> GetAllCheckedNodes() => GetNodeList().Where(n => n.Checked).ToList();

		/// <summary>Every node, once SelectAll ran, until another node is selected (the tree view itself selects one).</summary>
		internal List<TreeListNode> AllSelected;

		public void SelectAll() => AllSelected = GetNodeList();

		/// <summary>The stand-in holds no node filter of its own: nodes are shown or hidden through their Visible.</summary>
		public void FilterNodes()
		{
		}

		internal void RaiseAfterCheckNode(TreeListNode node) => AfterCheckNode?.Invoke(this, new NodeEventArgs(node));

		private List<TreeListNode> VisibleNodes()
		{
			var list = new List<TreeListNode>();
			for (var node = base.Nodes.Count > 0 ? base.Nodes[0] : null; node != null; node = node.NextVisibleNode)
				if (node is TreeListNode listNode)
					list.Add(listNode);
			return list;
		}

		private IEnumerable ChildRecords(object parent)
		{
			if (m_dataSource == null)
				return new object[0];
			if (m_dataSource is IVirtualTreeListData virtualData)
			{
				if (parent == null)
					return m_dataSource as IEnumerable ?? new object[0];
				var info = new VirtualTreeGetChildNodesInfo(parent);
				virtualData.VirtualTreeGetChildNodes(info);
				return info.Children ?? new object[0];
			}
			var all = (m_dataSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
			if (all.Count == 0 || all[0].GetType().GetProperty(ParentFieldName ?? string.Empty) == null)
				return parent == null ? all : new List<object>();
			var keys = new HashSet<object>(all.Select(r => ReadProperty(r, KeyFieldName)).Where(k => k != null));
			if (parent == null)
				return all.Where(r => !keys.Contains(ReadProperty(r, ParentFieldName) ?? new object())).ToList();
			var parentKey = ReadProperty(parent, KeyFieldName);
			return all.Where(r => !ReferenceEquals(r, parent) && Equals(ReadProperty(r, ParentFieldName), parentKey)).ToList();
		}

		private TreeListNode CreateNode(object record, int depth)
		{
			var node = new TreeListNode(record);
			if (depth < 64)
				foreach (var child in ChildRecords(record))
					node.AddChild(CreateNode(child, depth + 1));
			UpdateNodeLookOnly(node);
			return node;
		}

		private void UpdateNodeLook(TreeListNode node)
		{
			UpdateNodeLookOnly(node);
		}

		private void UpdateNodeLookOnly(TreeListNode node)
		{
			node.TreeListOwner = this;
			var column = VisibleColumns().FirstOrDefault();
			var text = column == null ? Convert.ToString(node.Tag) : GetDisplayText(node, column);
			if (node.Text != text)
				node.Text = text ?? string.Empty;
			if (GetStateImage != null)
			{
				var e = new GetStateImageEventArgs(node);
				GetStateImage(this, e);
				if (e.NodeImageIndex >= 0 && ImageList != null && e.NodeImageIndex < ImageList.Images.Count)
					node.ImageIndex = node.SelectedImageIndex = e.NodeImageIndex;
			}
		}

		private static object ReadProperty(object record, string name)
		{
			if (record == null || string.IsNullOrEmpty(name))
				return null;
			if (record is System.Data.DataRowView row)
				return row.Row.Table.Columns.Contains(name) ? row[name] : null;
			var property = record.GetType().GetProperty(name);
			return property?.GetValue(record);
		}

		private void RaiseFocusedNodeChanged()
		{
			var node = FocusedNode;
			if (ReferenceEquals(node, m_lastFocused))
				return;
			var old = m_lastFocused;
			m_lastFocused = node;
			FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
		}

		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			base.OnBeforeSelect(e);
			if (BeforeFocusNode != null)
			{
				var args = new BeforeFocusNodeEventArgs(FocusedNode, e.Node as TreeListNode);
				BeforeFocusNode(this, args);
				e.Cancel = !args.CanFocus;
			}
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			if (GetSelectImage != null && e.Node is TreeListNode selected)
				GetSelectImage(this, new GetSelectImageEventArgs(selected, true));
			AllSelected = null;
			base.OnAfterSelect(e);
			RaiseFocusedNodeChanged();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			LayoutUpdated?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>Called after a node is expanded or collapsed.</summary>
		protected virtual void OnAfterChangeExpanded(TreeListNode node) { }

		protected override void OnAfterExpand(TreeViewEventArgs e)
		{
			base.OnAfterExpand(e);
			AfterExpand?.Invoke(this, new NodeEventArgs(e.Node as TreeListNode));
			if (e.Node is TreeListNode expanded)
				OnAfterChangeExpanded(expanded);
		}

		protected override void OnAfterCollapse(TreeViewEventArgs e)
		{
			base.OnAfterCollapse(e);
			AfterCollapse?.Invoke(this, new NodeEventArgs(e.Node as TreeListNode));
			if (e.Node is TreeListNode collapsed)
				OnAfterChangeExpanded(collapsed);
		}

		protected override void OnAfterCheck(TreeViewEventArgs e)
		{
			base.OnAfterCheck(e);
			var node = e.Node as TreeListNode;
			if (node != null && e.Action != TreeViewAction.Unknown)
				RaiseAfterCheckNode(node);
		}

		protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseDoubleClick(e);
			// a double click on a node edits its first editable column: a check column toggles
			var node = e.Node as TreeListNode;
			var column = VisibleColumns().FirstOrDefault(c => c.OptionsColumn.AllowEdit && GetCellValue(node, c) is bool);
			if (node == null || column == null)
				return;
			var cancel = new CancelEventArgs();
			ShowingEditor?.Invoke(this, cancel);
			if (!cancel.Cancel)
				SetCellValue(node, column, !(bool)GetCellValue(node, column));
		}
	}
}

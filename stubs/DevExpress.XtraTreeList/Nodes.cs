// Stand-in for the DevExpress TreeList nodes (XtraTreeList, not served by NuGet): tree-view nodes that carry their data record
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
	public class TreeListNode : TreeNode
	{
		private CheckState m_checkState;

		public TreeListNode() { }

		public TreeListNode(object record)
		{
			Tag = record;
		}

		internal TreeList TreeListOwner { get; set; }
		internal object[] UnboundValues { get; set; }

		public TreeList TreeList => TreeView as TreeList ?? TreeListOwner;
		public new TreeListNodes Nodes => new TreeListNodes(TreeList, base.Nodes);
		public TreeListNode ParentNode => Parent as TreeListNode;
		private bool? m_hasChildren;
		public bool HasChildren { get => m_hasChildren ?? base.Nodes.Count > 0; set => m_hasChildren = value; }
		public int SelectImageIndex { get => SelectedImageIndex; set => SelectedImageIndex = value; }
		public int Id => Index;
		public TreeListNode FirstNode => base.FirstNode as TreeListNode;
		public TreeListNode NextNode => base.NextNode as TreeListNode;
		public TreeListNode PrevNode => base.PrevNode as TreeListNode;
		public new TreeListNode LastNode => base.LastNode as TreeListNode;
		public NodeCheckBoxStyle ChildrenCheckBoxStyle { get; set; }

		/// <summary>Checks the node and all nodes below it.</summary>
		public void CheckAll() => SetCheckedAll(this, true);

		public void UncheckAll() => SetCheckedAll(this, false);

		private static void SetCheckedAll(TreeNode node, bool value)
		{
			node.Checked = value;
			foreach (TreeNode child in node.Nodes)
				SetCheckedAll(child, value);
		}
		public new TreeListNode NextVisibleNode => base.NextVisibleNode as TreeListNode;

		public bool Expanded
		{
			get => IsExpanded;
			set
			{
				if (value)
					Expand();
				else
					Collapse();
			}
		}

		public bool Selected
		{
			get => TreeList?.SelectedNode == this;
			set
			{
				if (value && TreeList != null)
					TreeList.SelectedNode = this;
			}
		}

		public CheckState CheckState
		{
			get => Checked ? CheckState.Checked : m_checkState == CheckState.Indeterminate ? CheckState.Indeterminate : CheckState.Unchecked;
			set
			{
				m_checkState = value;
				Checked = value == CheckState.Checked;
			}
		}

		public object GetValue(TreeListColumn column) => TreeList?.GetCellValue(this, column);

		public object GetValue(string fieldName) => TreeList?.GetCellValue(this, TreeList.Columns[fieldName], fieldName);

		public object GetValue(int columnIndex) => TreeList == null ? null : GetValue(TreeList.Columns[columnIndex]);
		/// <summary>The value of a column given by its index (an int) or its field name.</summary>
		public object this[object column] => column is int index ? GetValue(index) : GetValue(Convert.ToString(column));

		public string GetDisplayText(TreeListColumn column) => TreeList?.GetDisplayText(this, column);

		public string GetDisplayText(string fieldName) => GetDisplayText(TreeList?.Columns[fieldName]);

		public string GetDisplayText(int columnIndex) => TreeList == null ? null : GetDisplayText(TreeList.Columns[columnIndex]);

		public void SetValue(TreeListColumn column, object value) => TreeList?.SetCellValue(this, column, value);

		public void SetValue(string fieldName, object value) => SetValue(TreeList?.Columns[fieldName], value);

		public void SetValue(int columnIndex, object value) => SetValue(TreeList?.Columns[columnIndex], value);

		public void ExpandAll() => base.ExpandAll();

		private bool m_visible = true;
		private TreeNodeCollection m_hiddenFrom;
		private int m_hiddenIndex;
		private TreeList m_hiddenIn;

		/// <summary>A tree view cannot hide a node: a hidden node leaves its collection (its tree list keeps it in GetNodeList) and comes back at its place when shown.</summary>
		public bool Visible
		{
			get => m_visible;
			set
			{
				if (value == m_visible)
					return;
				m_visible = value;
				if (!value)
				{
					var owner = Parent?.Nodes ?? TreeView?.Nodes;
					if (owner == null)
						return;
					m_hiddenFrom = owner;
					m_hiddenIndex = Index;
					m_hiddenIn = TreeList;
					m_hiddenIn?.HiddenNodes.Add(this);
					Remove();
				}
				else if (m_hiddenFrom != null)
				{
					m_hiddenIn?.HiddenNodes.Remove(this);
					m_hiddenIn = null;
					m_hiddenFrom.Insert(Math.Min(m_hiddenIndex, m_hiddenFrom.Count), this);
					m_hiddenFrom = null;
				}
			}
		}

		internal void AddChild(TreeListNode child) => base.Nodes.Add(child);
	}

	public class TreeListNodes : IEnumerable<TreeListNode>
	{
		private readonly TreeNodeCollection m_nodes;

		public TreeListNodes(TreeList treeList, TreeNodeCollection nodes)
		{
			TreeList = treeList;
			m_nodes = nodes;
		}

		public TreeList TreeList { get; }
		public int Count => m_nodes.Count;
		public object SyncRoot => ((ICollection)m_nodes).SyncRoot;
		public TreeListNode this[int index] => m_nodes[index] as TreeListNode;
		public TreeListNode FirstNode => Count > 0 ? this[0] : null;
		public TreeListNode LastNode => Count > 0 ? this[Count - 1] : null;

		public int IndexOf(TreeListNode node) => m_nodes.IndexOf(node);

		public void Clear() => m_nodes.Clear();

		/// <summary>A child node holding the given cell values, one per column in the columns' order.</summary>
		public TreeListNode Add(object[] nodeData)
		{
			var node = new TreeListNode { UnboundValues = nodeData, TreeListOwner = TreeList, Text = nodeData != null && nodeData.Length > 0 ? nodeData[0]?.ToString() : string.Empty };
			m_nodes.Add(node);
			return node;
		}

		public void Remove(TreeListNode node) => m_nodes.Remove(node);

		public IEnumerator<TreeListNode> GetEnumerator() => m_nodes.OfType<TreeListNode>().GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
	public abstract class TreeListOperation
	{
		public abstract void Execute(TreeListNode node);
		public virtual bool NeedsVisitChildren(TreeListNode node) => true;
	}

	public class TreeListNodesIterator
	{
		private readonly TreeList m_treeList;

		public TreeListNodesIterator(TreeList treeList)
		{
			m_treeList = treeList;
		}

		public void DoOperation(TreeListOperation operation) => Visit(m_treeList.Nodes, operation);

		public void DoOperation(Action<TreeListNode> operation)
		{
			foreach (var node in m_treeList.AllNodes().ToList())
				operation(node);
		}

		public void DoLocalOperation(TreeListOperation operation, TreeListNodes nodes) => Visit(nodes, operation);

		private static void Visit(TreeListNodes nodes, TreeListOperation operation)
		{
			foreach (var node in nodes.ToList())
			{
				operation.Execute(node);
				if (operation.NeedsVisitChildren(node))
					Visit(node.Nodes, operation);
			}
		}
	}
}

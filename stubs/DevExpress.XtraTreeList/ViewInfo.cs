// Stand-in for the DevExpress TreeList view information (XtraTreeList, not served by NuGet): hit testing, rows and scrolling read from the tree view
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	public enum HitInfoType { None, Cell, StateImage, SelectImage, Button, Column, Empty }

	public class TreeListHitInfo
	{
		public TreeListNode Node { get; set; }
		public TreeListColumn Column { get; set; }
		public HitInfoType HitInfoType { get; set; }
		public bool InRow => Node != null;
		public bool InRowCell => Node != null && Column != null;
	}

	public class TreeListMultiSelection : IEnumerable<TreeListNode>
	{
		private readonly TreeList m_treeList;

		public TreeListMultiSelection(TreeList treeList)
		{
			m_treeList = treeList;
		}

		public int Count => m_treeList.AllSelected != null ? m_treeList.AllSelected.Count : m_treeList.FocusedNode == null ? 0 : 1;

		public TreeListNode this[int index] => this.ElementAt(index);

		public void Clear()
		{
			m_treeList.AllSelected = null;
			m_treeList.SelectedNode = null;
		}

		public IEnumerator<TreeListNode> GetEnumerator()
		{
			if (m_treeList.AllSelected != null)
			{
				foreach (TreeListNode node in m_treeList.AllSelected)
					yield return node;
			}
			else if (m_treeList.FocusedNode != null)
				yield return m_treeList.FocusedNode;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

namespace DevExpress.XtraTreeList.ViewInfo
{
	public class CellInfo
	{
		public TreeListColumn Column { get; set; }
		public Rectangle Bounds { get; set; }
	}

	public class RowInfo
	{
		public TreeListNode Node { get; set; }
		public Rectangle Bounds { get; set; }
		public List<object> Cells { get; } = new List<object>();
	}

	public class RowInfoCollection : List<RowInfo>
	{
		public RowInfo this[TreeListNode node] => this.FirstOrDefault(r => ReferenceEquals(r.Node, node));
	}

	public class TreeListViewInfo
	{
		private readonly TreeList m_treeList;

		/// <summary>The sizes the rows are drawn with.</summary>
		public TreeListResourceCache RC => new TreeListResourceCache(m_treeList);

		public TreeListViewInfo(TreeList treeList)
		{
			m_treeList = treeList;
		}

		/// <summary>The rows the tree view shows now, with their bounds; each row's cells split it by the visible columns' widths.</summary>
		public RowInfoCollection RowsInfo
		{
			get
			{
				var rows = new RowInfoCollection();
				var columns = m_treeList.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
				for (TreeNode node = m_treeList.TopNode; node != null && node.Bounds.Top < m_treeList.ClientSize.Height; node = node.NextVisibleNode)
				{
					if (!(node is TreeListNode listNode))
						continue;
					var row = new RowInfo { Node = listNode, Bounds = new Rectangle(0, node.Bounds.Top, m_treeList.ClientSize.Width, node.Bounds.Height) };
					var left = node.Bounds.Left;
					foreach (var column in columns)
					{
						row.Cells.Add(new CellInfo { Column = column, Bounds = new Rectangle(left, row.Bounds.Top, column.Width, row.Bounds.Height) });
						left += column.Width;
					}
					rows.Add(row);
				}
				return rows;
			}
		}
	}

	public class TreeListResourceCache
	{
		private readonly TreeList m_treeList;

		internal TreeListResourceCache(TreeList treeList)
		{
			m_treeList = treeList;
		}

		/// <summary>The indent of one level of the tree.</summary>
		public int LevelWidth => m_treeList.Indent;
	}
}

namespace DevExpress.XtraTreeList.Scrolling
{
	public class ScrollInfo
	{
		private readonly TreeList m_treeList;

		public ScrollInfo(TreeList treeList)
		{
			m_treeList = treeList;
		}

		/// <summary>True when the tree holds more visible rows than fit its height.</summary>
		public bool VScrollVisible
		{
			get
			{
				var rows = 0;
				for (TreeNode node = m_treeList.Nodes.Count > 0 ? m_treeList.Nodes[0] : null; node != null; node = node.NextVisibleNode)
					rows++;
				return rows * m_treeList.ItemHeight > m_treeList.ClientSize.Height;
			}
		}
	}

}

namespace DevExpress.XtraTreeList
{
	/// <summary>The cell a tooltip is shown for: its node and column, and the object it stands for.</summary>
	public class TreeListCellToolTipInfo
	{
		public TreeListCellToolTipInfo(DevExpress.XtraTreeList.Nodes.TreeListNode node, DevExpress.XtraTreeList.Columns.TreeListColumn column, object obj)
		{
			Node = node;
			Column = column;
			Object = obj;
		}

		public DevExpress.XtraTreeList.Nodes.TreeListNode Node { get; }
		public DevExpress.XtraTreeList.Columns.TreeListColumn Column { get; }
		public object Object { get; }
	}
}

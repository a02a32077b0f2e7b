// Stand-in for the DevExpress TreeList event arguments (XtraTreeList, not served by NuGet)
using System;
using System.Collections;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	public class VirtualTreeGetChildNodesInfo
	{
		public VirtualTreeGetChildNodesInfo(object node) { Node = node; }
		public object Node { get; }
		public IList Children { get; set; }
	}

	public class VirtualTreeGetCellValueInfo
	{
		public VirtualTreeGetCellValueInfo(object node, TreeListColumn column) { Node = node; Column = column; }
		public object Node { get; }
		public TreeListColumn Column { get; }
		public object CellData { get; set; }
	}

	public class VirtualTreeSetCellValueInfo
	{
		public VirtualTreeSetCellValueInfo(object node, TreeListColumn column, object oldCellData, object newCellData)
		{
			Node = node; Column = column; OldCellData = oldCellData; NewCellData = newCellData;
		}
		public object Node { get; }
		public TreeListColumn Column { get; }
		public object OldCellData { get; }
		public object NewCellData { get; }
		public bool Cancel { get; set; }
	}

	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(TreeListNode node) { Node = node; }
		public TreeListNode Node { get; }
	}
	public delegate void NodeEventHandler(object sender, NodeEventArgs e);

	public class GetSelectImageEventArgs : NodeEventArgs
	{
		public GetSelectImageEventArgs(TreeListNode node, bool focusedNode) : base(node) { FocusedNode = focusedNode; }
		public bool FocusedNode { get; }
		public int NodeImageIndex { get; set; }
	}
	public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);

	public class FocusedNodeChangedEventArgs : NodeEventArgs
	{
		public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
		public TreeListNode OldNode { get; }
	}
	public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

	public class BeforeFocusNodeEventArgs : EventArgs
	{
		public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; }
		public TreeListNode OldNode { get; }
		public TreeListNode Node { get; }
		public bool CanFocus { get; set; } = true;
	}
	public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

	public class GetStateImageEventArgs : NodeEventArgs
	{
		public GetStateImageEventArgs(TreeListNode node) : base(node) { }
		public int NodeImageIndex { get; set; } = -1;
	}
	public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);

	public class GetNodeDisplayValueEventArgs : NodeEventArgs
	{
		public GetNodeDisplayValueEventArgs(TreeListNode node, TreeListColumn column, object value) : base(node) { Column = column; Value = value; }
		public TreeListColumn Column { get; }
		public object Value { get; set; }
	}
	public delegate void GetNodeDisplayValueEventHandler(object sender, GetNodeDisplayValueEventArgs e);

	public class GetCustomNodeCellEditEventArgs : NodeEventArgs
	{
		public GetCustomNodeCellEditEventArgs(TreeListNode node, TreeListColumn column) : base(node) { Column = column; }
		public TreeListColumn Column { get; }
		public RepositoryItem RepositoryItem { get; set; }
	}
	public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);

	public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
	{
		public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column) : base(node) { Column = column; }
		public TreeListColumn Column { get; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}
	public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

	public class CustomDrawNodeCellEventArgs : EventArgs
	{
		public CustomDrawNodeCellEventArgs(TreeListNode node, TreeListColumn column, Graphics graphics, Rectangle bounds)
		{
			Node = node; Column = column; Graphics = graphics; Bounds = bounds;
		}
		public TreeListNode Node { get; }
		public TreeListColumn Column { get; }
		public Graphics Graphics { get; }
		public Rectangle Bounds { get; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public DevExpress.Utils.Drawing.GraphicsCache Cache => new DevExpress.Utils.Drawing.GraphicsCache(Graphics);
		public string CellText { get; set; }
		public object CellValue { get; set; }
		public bool Handled { get; set; }
	}
	public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

	public class CalcNodeHeightEventArgs : NodeEventArgs
	{
		public CalcNodeHeightEventArgs(TreeListNode node, int height) : base(node) { NodeHeight = height; }
		public int NodeHeight { get; set; }
	}
	public delegate void CalcNodeHeightEventHandler(object sender, CalcNodeHeightEventArgs e);

	public class CellValueChangedEventArgs : NodeEventArgs
	{
		public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value) : base(node) { Column = column; Value = value; }
		public TreeListColumn Column { get; }
		public object Value { get; }
	}
	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}

namespace DevExpress.XtraTreeList
{
	public class CustomDrawNodeImagesEventArgs : EventArgs
	{
		public CustomDrawNodeImagesEventArgs(DevExpress.XtraTreeList.Nodes.TreeListNode node, Graphics graphics, Rectangle bounds)
		{
			Node = node; Graphics = graphics; Bounds = bounds;
		}
		public int SelectImageIndex { get; set; } = -1;
		public DevExpress.XtraTreeList.Nodes.TreeListNode Node { get; }
		public Graphics Graphics { get; }
		public Rectangle Bounds { get; }
		public bool Handled { get; set; }
	}
	public delegate void CustomDrawNodeImagesEventHandler(object sender, CustomDrawNodeImagesEventArgs e);

	public class CustomDrawNodeCheckBoxEventArgs : EventArgs
	{
		public CustomDrawNodeCheckBoxEventArgs(DevExpress.XtraTreeList.Nodes.TreeListNode node, Graphics graphics, Rectangle bounds)
		{
			Node = node; Graphics = graphics; Bounds = bounds;
		}
		public DevExpress.XtraTreeList.Nodes.TreeListNode Node { get; }
		public Graphics Graphics { get; }
		public Rectangle Bounds { get; }
		public bool Handled { get; set; }
	}
	public delegate void CustomDrawNodeCheckBoxEventHandler(object sender, CustomDrawNodeCheckBoxEventArgs e);
}

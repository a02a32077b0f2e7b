// Stand-in for the DevExpress tree list's display text and drag image events (XtraTreeList, not served by NuGet)
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	public class CustomColumnDisplayTextEventArgs : NodeEventArgs
	{
		public CustomColumnDisplayTextEventArgs(TreeListNode node, TreeListColumn column, object value, string displayText) : base(node)
		{
			Column = column;
			Value = value;
			DisplayText = displayText;
		}

		public TreeListColumn Column { get; }
		public object Value { get; }
		public string DisplayText { get; set; }
	}

	public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

	public class CalcNodeDragImageIndexEventArgs : NodeEventArgs
	{
		public CalcNodeDragImageIndexEventArgs(TreeListNode node, Point pt, DragEventArgs dragArgs) : base(node)
		{
			PtClient = pt;
			DragArgs = dragArgs;
		}

		public Point PtClient { get; }
		public DragEventArgs DragArgs { get; }
		public int ImageIndex { get; set; }
	}

	public delegate void CalcNodeDragImageIndexEventHandler(object sender, CalcNodeDragImageIndexEventArgs e);
}

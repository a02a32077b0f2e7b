// Stand-in for the Janus GridEX owner-drawn and custom-edit cells (Janus grid, not served by NuGet): a column marked
// custom has its cells painted by DrawGridArea, and a double-click on such a cell opens InitCustomEdit/EndCustomEdit
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public enum ColumnOwnerDrawnMode { None, Custom }

	public class InitCustomEditEventArgs : EventArgs
	{
		public InitCustomEditEventArgs(GridEXColumn column, object value)
		{
			Column = column;
			Value = value;
		}

		public GridEXColumn Column { get; }
		public object Value { get; }
		public Control EditControl { get; set; }
	}
	public delegate void InitCustomEditEventHandler(object sender, InitCustomEditEventArgs e);

	public class EndCustomEditEventArgs : EventArgs
	{
		public EndCustomEditEventArgs(GridEXColumn column, object value)
		{
			Column = column;
			Value = value;
		}

		public GridEXColumn Column { get; }
		public object Value { get; set; }
		public bool CancelUpdate { get; set; }
		public bool DataChanged { get; set; }
	}
	public delegate void EndCustomEditEventHandler(object sender, EndCustomEditEventArgs e);
}

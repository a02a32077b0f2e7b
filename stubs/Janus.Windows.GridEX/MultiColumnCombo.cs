// Stand-in for the Janus GridEX multi-column combo (not served on NuGet): a WinForms ComboBox over its data source, whose value is the selected item's ValueMember property; its drop-down list is a GridEX bound to the same source.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public class GridEXDropDown : GridEX
	{
		public int GroupIndent { get; set; }

		public new GridEXColumnCollection Columns
		{
			get { return RootTable.Columns; }
		}

		public GridEXOwnerDrawnArea OwnerDrawnAreas { get; set; }

		// the list has no group captions to draw (rows are not grouped), so it is never raised
		public event DrawGridAreaEventHandler DrawGridArea;

		// the row under the mouse, or -1
		public int RowPositionFromPoint()
		{
			Point point = PointToClient(Control.MousePosition);
			return RowPositionFromPoint(point.X, point.Y);
		}

		public int RowPositionFromPoint(int x, int y)
		{
			return HitTest(x, y).RowIndex;
		}

		public int LastVisibleRow(bool includePartial)
		{
			return FirstDisplayedScrollingRowIndex + DisplayedRowCount(includePartial) - 1;
		}

		public Rectangle GetCellBounds(int position, GridEXColumn column)
		{
			return column == null ? Rectangle.Empty : GetCellDisplayRectangle(column.Index, position, false);
		}
	}

	public delegate void DrawGridAreaEventHandler(object sender, DrawGridAreaEventArgs e);

	public class DrawGridAreaEventArgs : EventArgs
	{
		public DrawGridAreaEventArgs(OwnerDrawnArea gridArea, GridEXRow row, Graphics graphics, Rectangle bounds, Font font)
		{
			GridArea = gridArea;
			Row = row;
			Graphics = graphics;
			Bounds = bounds;
			Font = font;
		}

		public DrawGridAreaEventArgs(GridEXColumn column, GridEXRow row, Graphics graphics, Rectangle bounds)
			: this(OwnerDrawnArea.Cell, row, graphics, bounds, null)
		{
			Column = column;
		}

		public OwnerDrawnArea GridArea { get; private set; }

		public GridEXColumn Column { get; private set; }

		public GridEXRow Row { get; private set; }

		public Graphics Graphics { get; private set; }

		public Rectangle Bounds { get; private set; }

		public Font Font { get; private set; }

		public bool Handled { get; set; }
	}

	public enum OwnerDrawnArea
	{
		None,
		Cell,
		GroupCaption
	}

	[Flags]
	public enum GridEXOwnerDrawnArea
	{
		None = 0,
		Cells = 1,
		GroupCaption = 2
	}
}

namespace Janus.Windows.GridEX.EditControls
{
	public class MultiColumnCombo : ComboBox, System.ComponentModel.ISupportInitialize
	{
		private string m_valueMember = string.Empty;

		public MultiColumnCombo()
		{
			DropDownList = new GridEXDropDown();
			SelectedIndexChanged += (sender, e) => ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		public event EventHandler ValueChanged;

		public GridEXDropDown DropDownList { get; private set; }

		public GridEXLayout DesignTimeLayout { get; set; }

		public bool AutoComplete { get; set; }

		public Color FlatBorderColor { get; set; }

		public ComboStyle ComboStyle
		{
			get { return DropDownStyle == ComboBoxStyle.DropDownList ? ComboStyle.DropDownList : ComboStyle.Combo; }
			set { DropDownStyle = value == ComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		public bool SelectInDataSource { get; set; }

		public TextAlignment TextAlignment { get; set; }

		public new object DataSource
		{
			get { return base.DataSource; }
			set
			{
				base.DataSource = value;
				DropDownList.DataSource = value;
			}
		}

		public new string ValueMember
		{
			get { return m_valueMember; }
			set { m_valueMember = value ?? string.Empty; }
		}

		/// <summary>
		/// The selected item's ValueMember property (the item itself without one); setting it selects the item of that value
		/// </summary>
		public object Value
		{
			get { return SelectedItem == null ? null : ValueOf(SelectedItem); }
			set
			{
				for (int i = 0; i < Items.Count; i++)
				{
					if (Equals(ValueOf(Items[i]), value))
					{
						SelectedIndex = i;
						return;
					}
				}
				SelectedIndex = -1;
			}
		}

		private object ValueOf(object item)
		{
			if (m_valueMember.Length == 0)
				return item;
			var property = item.GetType().GetProperty(m_valueMember);
			return property == null ? item : property.GetValue(item, null);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}

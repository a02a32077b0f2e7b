// Stand-in for the Janus GridEX grid (not served on NuGet): a WinForms DataGridView bound to the grid's data source, with the row, cell, format-style and event members the callers use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public partial class GridEX : DataGridView
	{
		private GridEXLayout m_designTimeLayout;

		public GridEX()
		{
			AutoGenerateColumns = true;
			AllowUserToAddRows = false;
			RootTable = new GridEXTable(this);
			SelectedItems = new GridEXSelectedItemCollection(this);
			DataBindingComplete += (sender, e) => OnRowsLoaded();
			CellFormatting += OnCellFormattingRaised;
			CellValidating += OnCellValidatingRaised;
			base.CellValueChanged += OnCellValueChangedRaised;
			ColumnHeaderMouseClick += (sender, e) => ColumnHeaderClick?.Invoke(this, new ColumnActionEventArgs(RootTable.Columns[e.ColumnIndex]));
			CellContentClick += (sender, e) =>
			{
				if (e.ColumnIndex >= 0 && Columns[e.ColumnIndex] is DataGridViewButtonColumn)
					ColumnButtonClick?.Invoke(this, new ColumnActionEventArgs(RootTable.Columns[e.ColumnIndex]));
			};
		}

		public event RowLoadEventHandler LoadingRow;

		public event RowLoadEventHandler FormattingRow;

		public event ColumnActionEventHandler ColumnHeaderClick;

		public event ColumnActionEventHandler ColumnButtonClick;

		public event ColumnActionEventHandler CellUpdated;

		public event UpdatingCellEventHandler UpdatingCell;

		public GridEXTable RootTable { get; private set; }

		public GridEXSelectedItemCollection SelectedItems { get; private set; }

		public GridEXLayout DesignTimeLayout
		{
			get { return m_designTimeLayout; }
			set { m_designTimeLayout = value; }
		}

		// the current row's position; -1 when there is none
		public int Row
		{
			get { return CurrentCell != null ? CurrentCell.RowIndex : -1; }
			set
			{
				if (value >= 0 && value < Rows.Count && ColumnCount > 0)
					CurrentCell = Rows[value].Cells[CurrentCell != null ? CurrentCell.ColumnIndex : 0];
			}
		}

		public int Col
		{
			get { return CurrentCell != null ? CurrentCell.ColumnIndex : -1; }
		}

		public new int RowCount
		{
			get { return Rows.Count; }
		}

		public GridEXRow GetRow()
		{
			return Row >= 0 ? new GridEXRow(this, Rows[Row]) : null;
		}

		public GridEXRow GetRow(int position)
		{
			return position >= 0 && position < Rows.Count ? new GridEXRow(this, Rows[position]) : null;
		}

		public GridEXRow[] GetRows()
		{
			var rows = new GridEXRow[Rows.Count];
			for (int i = 0; i < Rows.Count; i++)
				rows[i] = new GridEXRow(this, Rows[i]);
			return rows;
		}

		public void Refetch()
		{
			CurrencyManager manager = DataSource != null && BindingContext != null ? BindingContext[DataSource, DataMember] as CurrencyManager : null;
			if (manager != null)
				manager.Refresh();
			Invalidate();
		}

		public void CollapseGroups()
		{
		}

		public void AutoSizeColumns()
		{
			AutoResizeColumns();
		}

		// a cell's value changed (CellUpdated follows); CellEdited once its editor has closed
		public new event ColumnActionEventHandler CellValueChanged;

		public event ColumnActionEventHandler CellEdited;

		protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
		{
			base.OnCellEndEdit(e);
			if (e.ColumnIndex >= 0)
				CellEdited?.Invoke(this, new ColumnActionEventArgs(RootTable.Columns[e.ColumnIndex]));
		}

		public bool AcceptsEscape { get; set; }

		public Color BlendColor { get; set; }

		public SelectionMode SelectionMode
		{
			get { return MultiSelect ? SelectionMode.MultipleSelection : SelectionMode.SingleSelection; }
			set { MultiSelect = value == SelectionMode.MultipleSelection; }
		}

		public InheritableBoolean HideColumnsWhenGrouped { get; set; }

		// the check mark of each row, shown and toggled in the row header once a row has been given one
		internal readonly HashSet<DataGridViewRow> m_checkedRows = new HashSet<DataGridViewRow>();
		internal bool m_rowsCheckable;

		public GridEXRow[] GetCheckedRows()
		{
			var rows = new List<GridEXRow>();
			foreach (DataGridViewRow row in Rows)
			{
				if (m_checkedRows.Contains(row))
					rows.Add(new GridEXRow(this, row));
			}
			return rows.ToArray();
		}

		protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
		{
			base.OnRowPostPaint(e);
			if (m_rowsCheckable && RowHeadersVisible)
			{
				var glyph = new Rectangle(e.RowBounds.Left + 4, e.RowBounds.Top + (e.RowBounds.Height - 13) / 2, 13, 13);
				ControlPaint.DrawCheckBox(e.Graphics, glyph, m_checkedRows.Contains(Rows[e.RowIndex]) ? ButtonState.Checked : ButtonState.Normal);
			}
		}

		protected override void OnRowHeaderMouseClick(DataGridViewCellMouseEventArgs e)
		{
			base.OnRowHeaderMouseClick(e);
			if (m_rowsCheckable && e.RowIndex >= 0)
			{
				GridEXRow row = new GridEXRow(this, Rows[e.RowIndex]);
				row.IsChecked = !row.IsChecked;
			}
		}

		public CellToolTip CellToolTip { get; set; }

		public EnterKeyBehavior EnterKeyBehavior { get; set; }

		public bool HasEditorsControlStyle { get; set; }

		// the current row's value in the given column
		public object GetValue(int column)
		{
			return Row >= 0 ? Rows[Row].Cells[column].Value : null;
		}

		public void ExpandGroups()
		{
		}

		public new bool Focused
		{
			get { return base.Focused || ContainsFocus; }
		}

		public new Janus.Windows.GridEX.BorderStyle BorderStyle { get; set; }

		public new Janus.Windows.GridEX.ScrollBars ScrollBars
		{
			get { return base.ScrollBars == System.Windows.Forms.ScrollBars.Vertical ? Janus.Windows.GridEX.ScrollBars.Vertical : Janus.Windows.GridEX.ScrollBars.Both; }
			set { base.ScrollBars = value == Janus.Windows.GridEX.ScrollBars.Vertical ? System.Windows.Forms.ScrollBars.Vertical : System.Windows.Forms.ScrollBars.Both; }
		}

		public InheritableBoolean AllowEdit
		{
			get { return ReadOnly ? InheritableBoolean.False : InheritableBoolean.True; }
			set { ReadOnly = value == InheritableBoolean.False; }
		}

		public InheritableBoolean ColumnHeaders
		{
			get { return ColumnHeadersVisible ? InheritableBoolean.True : InheritableBoolean.False; }
			set { ColumnHeadersVisible = value != InheritableBoolean.False; }
		}

		public InheritableBoolean ColumnSetHeaders { get; set; }

		public bool AllowColumnDrag
		{
			get { return AllowUserToOrderColumns; }
			set { AllowUserToOrderColumns = value; }
		}

		public InheritableBoolean GroupByBoxVisibleValue { get; set; }

		public bool GroupByBoxVisible { get; set; }

		public bool AutomaticSort { get; set; }

		public bool AlternatingColors { get; set; }

		public bool ExpandableCards { get; set; }

		public bool CardBorders { get; set; }

		public bool ColumnAutoResize
		{
			get { return AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill; }
			set { AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
		}

		public GridLines GridLines
		{
			get { return CellBorderStyle == DataGridViewCellBorderStyle.None ? GridLines.None : GridLines.Both; }
			set
			{
				CellBorderStyle = value == GridLines.None ? DataGridViewCellBorderStyle.None
					: value == GridLines.Horizontal ? DataGridViewCellBorderStyle.SingleHorizontal : DataGridViewCellBorderStyle.Single;
			}
		}

		public GridLineStyle GridLineStyle { get; set; }

		public Color GridLineColor
		{
			get { return GridColor; }
			set { GridColor = value; }
		}

		public Color FlatBorderColor { get; set; }

		public GroupMode GroupMode { get; set; }

		public GroupRowVisualStyle GroupRowVisualStyle { get; set; }

		public GroupTotals GroupTotals { get; set; }

		public HideSelection HideSelection { get; set; }

		public FocusStyle FocusStyle { get; set; }

		public FocusCellDisplayMode FocusCellDisplayMode { get; set; }

		public TabKeyBehavior TabKeyBehavior
		{
			get { return StandardTab ? TabKeyBehavior.ControlToControl : TabKeyBehavior.ControlNavigation; }
			set { StandardTab = value == TabKeyBehavior.ControlToControl; }
		}

		public RowCheckStateBehavior RowCheckStateBehavior { get; set; }

		public ThemedArea ThemedAreas { get; set; }

		public bool TreeLines { get; set; }

		public int TableSpacing { get; set; }

		public int ScrollBarWidth { get; set; }

		public UpdateMode UpdateMode { get; set; }

		public VisualStyle VisualStyle { get; set; }

		public GridEXControlStyle ControlStyle { get; } = new GridEXControlStyle();

		public GridEXControlStyle EditorsControlStyle { get; } = new GridEXControlStyle();

		public GridEXFormatStyle RowFormatStyle { get; set; } = new GridEXFormatStyle();

		public GridEXFormatStyle AlternatingRowFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle CardCaptionFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle CardColumnHeaderFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle FilterRowFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle FocusCellFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle GroupByBoxFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle GroupByBoxInfoFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle GroupRowFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle HeaderFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle LinkFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle NewRowFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle PreviewRowFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle RowHeaderFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle RowWithErrorsFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle SelectedFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle SelectedInactiveFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle TableHeaderFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle TotalRowFormatStyle { get; } = new GridEXFormatStyle();

		private void OnRowsLoaded()
		{
			RootTable.Reset();
			foreach (DataGridViewRow row in Rows)
				LoadingRow?.Invoke(this, new RowLoadEventArgs(new GridEXRow(this, row)));
		}

		private void OnCellFormattingRaised(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (FormattingRow == null || e.RowIndex < 0 || e.ColumnIndex != 0)
				return;

			var row = new GridEXRow(this, Rows[e.RowIndex]);
			FormattingRow(this, new RowLoadEventArgs(row));
			row.ApplyStyle();
		}

		private void OnCellValidatingRaised(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (UpdatingCell == null || e.RowIndex < 0 || !IsCurrentCellDirty)
				return;

			var args = new UpdatingCellEventArgs(RootTable.Columns[e.ColumnIndex], Rows[e.RowIndex].Cells[e.ColumnIndex].Value, e.FormattedValue);
			UpdatingCell(this, args);
			e.Cancel = args.Cancel;
		}

		private void OnCellValueChangedRaised(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
				CellValueChanged?.Invoke(this, new ColumnActionEventArgs(RootTable.Columns[e.ColumnIndex]));
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
				CellUpdated?.Invoke(this, new ColumnActionEventArgs(RootTable.Columns[e.ColumnIndex]));
		}
	}

	public class GridEXLayout
	{
		public string LayoutString { get; set; }

		public static GridEXLayout FromXMLString(string xml)
		{
			return new GridEXLayout { LayoutString = xml };
		}

		public string GetXmlString()
		{
			return LayoutString;
		}

		public System.Collections.Generic.List<Janus.Windows.Common.Layouts.JanusLayoutReference> LayoutReferences { get; } = new System.Collections.Generic.List<Janus.Windows.Common.Layouts.JanusLayoutReference>();
	}

	public class GridEXTable
	{
		private readonly GridEX m_grid;

		internal GridEXTable(GridEX grid)
		{
			m_grid = grid;
			Columns = new GridEXColumnCollection(grid);
		}

		public GridEXColumnCollection Columns { get; private set; }

		// tables are not nested in this grid
		public List<GridEXTable> ChildTables { get; } = new List<GridEXTable>();

		public InheritableBoolean HideColumnsWhenGrouped { get; set; }

		internal void Reset()
		{
			Columns.Reset();
		}
	}

	public class GridEXColumnCollection : IEnumerable
	{
		private readonly GridEX m_grid;
		private readonly Dictionary<DataGridViewColumn, GridEXColumn> m_columns = new Dictionary<DataGridViewColumn, GridEXColumn>();

		internal GridEXColumnCollection(GridEX grid)
		{
			m_grid = grid;
		}

		public int Count
		{
			get { return m_grid.Columns.Count; }
		}

		public GridEXColumn this[int index]
		{
			get { return Get(m_grid.Columns[index]); }
		}

		public GridEXColumn this[string key]
		{
			get { return m_grid.Columns.Contains(key) ? Get(m_grid.Columns[key]) : null; }
		}

		internal GridEXColumn Get(DataGridViewColumn column)
		{
			GridEXColumn result;
			if (!m_columns.TryGetValue(column, out result))
			{
				result = new GridEXColumn(column);
				m_columns.Add(column, result);
			}
			return result;
		}

		internal void Reset()
		{
			foreach (DataGridViewColumn column in m_grid.Columns)
				Get(column);
		}

		public IEnumerator GetEnumerator()
		{
			foreach (DataGridViewColumn column in m_grid.Columns)
				yield return Get(column);
		}
	}

	public partial class GridEXColumn
	{
		internal GridEXColumn(DataGridViewColumn column)
		{
			GridColumn = column;
		}

		internal DataGridViewColumn GridColumn { get; private set; }

		public string Key
		{
			get { return GridColumn.Name; }
		}

		public string Caption
		{
			get { return GridColumn.HeaderText; }
			set { GridColumn.HeaderText = value; }
		}

		public int Width
		{
			get { return GridColumn.Width; }
			set { GridColumn.Width = value; }
		}

		public int Index
		{
			get { return GridColumn.Index; }
		}

		public object Tag
		{
			get { return GridColumn.Tag; }
			set { GridColumn.Tag = value; }
		}

		public bool Visible
		{
			get { return GridColumn.Visible; }
			set { GridColumn.Visible = value; }
		}

		// the values the column's cells offer for editing
		public GridEXValueListItemCollection EditValueList { get; set; }

		public string HeaderToolTip
		{
			get { return GridColumn.ToolTipText; }
			set { GridColumn.ToolTipText = value; }
		}

		public Image Image { get; set; }

		private EditType m_editType = EditType.TextBox;

		public EditType EditType
		{
			get { return GridColumn.ReadOnly ? EditType.NoEdit : m_editType; }
			set { m_editType = value; GridColumn.ReadOnly = value == EditType.NoEdit; }
		}

		public bool Selectable { get; set; } = true;

		public string Description { get; set; }

		public bool ActAsSelector { get; set; }

		public bool ShowInFieldChooser { get; set; } = true;

		// rows are not grouped in this grid
		public bool IsGrouped
		{
			get { return false; }
		}

		public InheritableBoolean HideWhenGrouped { get; set; }
	}

	public class GridEXValueListItem
	{
		public GridEXValueListItem(object value, string text)
		{
			Value = value;
			Text = text;
		}

		public object Value { get; set; }

		public string Text { get; set; }
	}

	public class GridEXValueListItemCollection : List<GridEXValueListItem>
	{
	}

	public partial class GridEXSelectedItemCollection
	{
		private readonly GridEX m_grid;

		internal GridEXSelectedItemCollection(GridEX grid)
		{
			m_grid = grid;
		}

		public int Count
		{
			get { return m_grid.SelectedRows.Count; }
		}

		public void Clear()
		{
			m_grid.ClearSelection();
		}
	}

	public partial class GridEXRow
	{
		private readonly GridEX m_grid;
		private readonly DataGridViewRow m_row;

		internal GridEXRow(GridEX grid, DataGridViewRow row)
		{
			m_grid = grid;
			m_row = row;
			Cells = new GridEXCellCollection(grid, row);
		}

		public object DataRow
		{
			get { return m_row.DataBoundItem; }
		}

		public int Position
		{
			get { return m_row.Index; }
		}

		public RowType RowType
		{
			get { return m_row.IsNewRow ? RowType.NewRecord : RowType.Record; }
		}

		public object GroupValue
		{
			get { return null; }
		}

		public string GroupCaption { get; set; }

		public Image GroupImage { get; set; }

		public GridEXCellCollection Cells { get; private set; }

		public GridEXFormatStyle RowStyle { get; set; }

		public bool Selected
		{
			get { return m_row.Selected; }
			set { m_row.Selected = value; }
		}

		public GridEXRow[] GetChildRows()
		{
			return new GridEXRow[0];
		}

		public bool IsChecked
		{
			get { return m_grid.m_checkedRows.Contains(m_row); }
			set
			{
				m_grid.m_rowsCheckable = true;
				if (value)
					m_grid.m_checkedRows.Add(m_row);
				else
					m_grid.m_checkedRows.Remove(m_row);
				if (m_row.Index >= 0)
					m_grid.InvalidateRow(m_row.Index);
			}
		}

		// formats the row again (FormattingRow runs as it is drawn)
		public void Format()
		{
			m_grid.InvalidateRow(m_row.Index);
		}

		internal void ApplyStyle()
		{
			if (RowStyle != null)
				RowStyle.ApplyTo(m_row.DefaultCellStyle);

			foreach (GridEXCell cell in Cells)
				cell.ApplyStyle();
		}
	}

	public partial class GridEXCellCollection : IEnumerable
	{
		private readonly GridEX m_grid;
		private readonly DataGridViewRow m_row;
		private readonly Dictionary<int, GridEXCell> m_cells = new Dictionary<int, GridEXCell>();

		internal GridEXCellCollection(GridEX grid, DataGridViewRow row)
		{
			m_grid = grid;
			m_row = row;
		}

		public int Count
		{
			get { return m_row.Cells.Count; }
		}

		public GridEXCell this[int index]
		{
			get
			{
				GridEXCell cell;
				if (!m_cells.TryGetValue(index, out cell))
				{
					cell = new GridEXCell(m_grid, m_row.Cells[index]);
					m_cells.Add(index, cell);
				}
				return cell;
			}
		}

		public GridEXCell this[string key]
		{
			get { return this[m_grid.Columns[key].Index]; }
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < m_row.Cells.Count; i++)
				yield return this[i];
		}
	}

	public class GridEXCell
	{
		private readonly GridEX m_grid;
		private readonly DataGridViewCell m_cell;

		internal GridEXCell(GridEX grid, DataGridViewCell cell)
		{
			m_grid = grid;
			m_cell = cell;
		}

		public object Value
		{
			get { return m_cell.Value; }
			set { m_cell.Value = value; }
		}

		public string Text
		{
			get { return Convert.ToString(m_cell.FormattedValue); }
			set { m_cell.Value = value; }
		}

		public GridEXColumn Column
		{
			get { return m_grid.RootTable.Columns.Get(m_grid.Columns[m_cell.ColumnIndex]); }
		}

		public GridEXFormatStyle FormatStyle { get; set; }

		public Image Image { get; set; }

		public string ToolTipText
		{
			get { return m_cell.ToolTipText; }
			set { m_cell.ToolTipText = value; }
		}

		internal void ApplyStyle()
		{
			if (FormatStyle != null)
				FormatStyle.ApplyTo(m_cell.Style);
		}
	}

	public class GridEXFormatStyle
	{
		public GridEXFormatStyle()
		{
		}

		public GridEXFormatStyle(GridEXFormatStyle other)
		{
			BackColor = other.BackColor;
			ForeColor = other.ForeColor;
			Font = other.Font;
			FontBold = other.FontBold;
			Appearance = other.Appearance;
			ImageHorizontalAlignment = other.ImageHorizontalAlignment;
			ImageVerticalAlignment = other.ImageVerticalAlignment;
			TextAlignment = other.TextAlignment;
		}

		public Color BackColor { get; set; }

		public Color BackColorGradient { get; set; }

		public float Blend { get; set; }

		public Color ForeColor { get; set; }

		public Font Font { get; set; }

		public FontBold FontBold { get; set; }

		public Appearance Appearance { get; set; }

		public ImageHorizontalAlignment ImageHorizontalAlignment { get; set; }

		public ImageVerticalAlignment ImageVerticalAlignment { get; set; }

		public TextAlignment TextAlignment { get; set; }

		internal void ApplyTo(DataGridViewCellStyle style)
		{
			if (!BackColor.IsEmpty)
				style.BackColor = BackColor;
			if (!ForeColor.IsEmpty)
				style.ForeColor = ForeColor;
			if (Font != null)
				style.Font = Font;
		}
	}

	public class GridEXControlStyle : Janus.Windows.GridEX.EditControls.ControlStyle
	{
		public Color WindowTextColor { get; set; }

		public Color WindowColor { get; set; }

		public Color ScrollBarColor { get; set; }

		public Color HoverBaseColor { get; set; }

		public Color HoverBlendColor { get; set; }

		public Color ControlTextColor { get; set; }

		public Color ControlColor { get; set; }
	}

	public delegate void RowLoadEventHandler(object sender, RowLoadEventArgs e);

	public class RowLoadEventArgs : EventArgs
	{
		public RowLoadEventArgs(GridEXRow row)
		{
			Row = row;
		}

		public GridEXRow Row { get; private set; }
	}

	public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);

	public class ColumnActionEventArgs : EventArgs
	{
		public ColumnActionEventArgs(GridEXColumn column)
		{
			Column = column;
		}

		public GridEXColumn Column { get; private set; }
	}

	public delegate void UpdatingCellEventHandler(object sender, UpdatingCellEventArgs e);

	public class UpdatingCellEventArgs : CancelEventArgs
	{
		public UpdatingCellEventArgs(GridEXColumn column, object initialValue, object value)
		{
			Column = column;
			InitialValue = initialValue;
			Value = value;
		}

		public GridEXColumn Column { get; private set; }

		public object InitialValue { get; private set; }

		public object Value { get; set; }
	}

	public enum InheritableBoolean
	{
		Default,
		True,
		False
	}

	public enum BorderStyle
	{
		None,
		Flat,
		Sunken,
		Raised,
		RaisedLight3D,
		SunkenLight3D,
		Default
	}

	public enum ScrollBars
	{
		None,
		Horizontal,
		Vertical,
		Both,
		Automatic
	}

	public enum GridLines
	{
		Default,
		None,
		Horizontal,
		Vertical,
		Both
	}

	public enum GridLineStyle
	{
		Solid,
		Dotted
	}

	public enum GroupMode
	{
		Default,
		Collapsed,
		Expanded
	}

	public enum GroupRowVisualStyle
	{
		Default,
		Outlook,
		Office,
		UseRowStyle,
		Outlook2003,
		Office11
	}

	public enum GroupTotals
	{
		Default,
		Never,
		Always,
		ExpandedGroup
	}

	public enum HideSelection
	{
		Highlight,
		HighlightInactive,
		NoHighlight
	}

	public enum FocusStyle
	{
		None,
		Solid,
		Dotted
	}

	public enum FocusCellDisplayMode
	{
		None,
		Always,
		UseFocusCellFormatStyle,
		UseSelectedFormatStyle
	}

	public enum TabKeyBehavior
	{
		ControlNavigation,
		ColumnNavigation,
		ControlToControl
	}

	public enum SelectionMode
	{
		SingleSelection,
		MultipleSelection
	}

	public enum RowCheckStateBehavior
	{
		CheckCurrentRow,
		CheckSelectedRows,
		SingleCheck
	}

	[Flags]
	public enum ThemedArea
	{
		None = 0,
		ScrollBars = 1,
		Headers = 2,
		All = 3
	}

	[Flags]
	public enum ControlThemedAreas
	{
		None = 0,
		Button = 1,
		All = 1
	}

	public enum UpdateMode
	{
		RowUpdate,
		CellUpdate
	}

	public enum RowType
	{
		Record,
		GroupHeader,
		GroupFooter,
		GroupRow,
		NewRecord,
		FilterRow,
		TotalRow
	}

	public enum Appearance
	{
		Default,
		Flat,
		Raised,
		Sunken
	}

	public enum ImageHorizontalAlignment
	{
		Default,
		Near,
		Center,
		Far,
		Empty
	}

	public enum ImageVerticalAlignment
	{
		Default,
		Top,
		Center,
		Bottom
	}

	public enum FontBold
	{
		Default,
		True,
		False
	}
}

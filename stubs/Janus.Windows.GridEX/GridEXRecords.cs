// Stand-in for the Janus GridEX record editing (Janus grid, not served by NuGet): binding by SetDataBinding, the current
// row as a GridEX row, adding records (AddingRecord may cancel), deleting, and the owner-drawn/custom-edit cells of CustomEdit.cs
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public partial class GridEX
	{
		private bool m_hooked;

		public event DrawGridAreaEventHandler DrawGridArea;

		public event InitCustomEditEventHandler InitCustomEdit;

		public event EndCustomEditEventHandler EndCustomEdit;

		/// <summary>Raised before a new row is committed; cancelling keeps the row from being added.</summary>
		public event CancelEventHandler AddingRecord;

		public event EventHandler RecordAdded;

		public new GridEXRow CurrentRow
		{
			get
			{
				HookRecordEvents();
				return base.CurrentRow == null ? null : new GridEXRow(this, base.CurrentRow);
			}
		}

		public InheritableBoolean AllowAddNew
		{
			get { return AllowUserToAddRows ? InheritableBoolean.True : InheritableBoolean.False; }
			set { HookRecordEvents(); AllowUserToAddRows = value == InheritableBoolean.True; }
		}

		public InheritableBoolean AllowDelete
		{
			get { return AllowUserToDeleteRows ? InheritableBoolean.True : InheritableBoolean.False; }
			set { AllowUserToDeleteRows = value == InheritableBoolean.True; }
		}

		public bool UpdateOnLeave { get; set; }

		public void SetDataBinding(object dataSource, string dataMember)
		{
			HookRecordEvents();
			DataSource = dataSource;
			DataMember = dataMember ?? string.Empty;
		}

		/// <summary>Builds the columns from the bound source.</summary>
		public void RetrieveStructure()
		{
			AutoGenerateColumns = true;
			RootTable.Reset();
		}

		public void MoveToNewRecord()
		{
			if (NewRowIndex >= 0 && ColumnCount > 0)
				CurrentCell = Rows[NewRowIndex].Cells[FirstVisibleColumn()];
		}

		/// <summary>Ends the pending edit and commits it to the bound source.</summary>
		public void UpdateData()
		{
			EndEdit();
			if (DataSource != null && BindingContext != null)
				(BindingContext[DataSource, DataMember] as CurrencyManager)?.EndCurrentEdit();
		}

		private int FirstVisibleColumn()
		{
			foreach (DataGridViewColumn column in Columns)
				if (column.Visible)
					return column.Index;
			return 0;
		}

		private void HookRecordEvents()
		{
			if (m_hooked)
				return;
			m_hooked = true;
			CellPainting += (sender, e) =>
			{
				if (DrawGridArea == null || e.RowIndex < 0 || e.ColumnIndex < 0)
					return;
				GridEXColumn column = RootTable.Columns[e.ColumnIndex];
				if (column.OwnerDrawnMode != ColumnOwnerDrawnMode.Custom)
					return;
				var args = new DrawGridAreaEventArgs(column, new GridEXRow(this, Rows[e.RowIndex]), e.Graphics, e.CellBounds);
				DrawGridArea(this, args);
				e.Handled = args.Handled;
			};
			CellBeginEdit += (sender, e) =>
			{
				if (e.RowIndex < 0 || e.ColumnIndex < 0)
					return;
				GridEXColumn column = RootTable.Columns[e.ColumnIndex];
				if (column.EditType != EditType.Custom)
					return;
				// the custom editor does the edit: the grid's own editor stays closed
				e.Cancel = true;
				DataGridViewCell cell = Rows[e.RowIndex].Cells[e.ColumnIndex];
				InitCustomEdit?.Invoke(this, new InitCustomEditEventArgs(column, cell.Value));
				var end = new EndCustomEditEventArgs(column, cell.Value);
				EndCustomEdit?.Invoke(this, end);
				if (!end.CancelUpdate && end.DataChanged)
					cell.Value = end.Value;
			};
			RowValidating += (sender, e) =>
			{
				if (AddingRecord == null || !Rows[e.RowIndex].IsNewRow || !IsCurrentRowDirty)
					return;
				var args = new CancelEventArgs();
				AddingRecord(this, args);
				e.Cancel = args.Cancel;
			};
			UserAddedRow += (sender, e) => RecordAdded?.Invoke(this, EventArgs.Empty);
		}
	}

	public partial class GridEXColumn
	{
		public bool AllowSize
		{
			get { return GridColumn.Resizable != DataGridViewTriState.False; }
			set { GridColumn.Resizable = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
		}

		public ColumnOwnerDrawnMode OwnerDrawnMode { get; set; }
	}

	public partial class GridEXRow
	{
		/// <summary>Removes the row (and its record from a bound source).</summary>
		public void Delete()
		{
			if (!m_row.IsNewRow)
				m_grid.Rows.Remove(m_row);
		}
	}

	public partial class GridEXCellCollection
	{
		public GridEXCell this[GridEXColumn column]
		{
			get { return this[column.Index]; }
		}
	}
}

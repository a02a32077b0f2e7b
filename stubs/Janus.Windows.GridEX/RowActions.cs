// Stand-in for the Janus GridEX selection, row double-click (RowActionEventArgs), row-count change and column auto-size (Janus grid, not served by NuGet)
using System;
using System.Collections;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public class RowActionEventArgs : EventArgs
	{
		public RowActionEventArgs(GridEXRow row)
		{
			Row = row;
		}

		public GridEXRow Row { get; }
	}
	public delegate void RowActionEventHandler(object sender, RowActionEventArgs e);

	public enum ColumnAutoSizeMode { Default, AllCells, AllCellsAndHeader, DisplayHeader }

	public partial class GridEX
	{
		private RowActionEventHandler m_rowDoubleClick;
		private EventHandler m_rowCountChanged;

		/// <summary>Raised with the row double-clicked.</summary>
		public event RowActionEventHandler RowDoubleClick
		{
			add
			{
				if (m_rowDoubleClick == null)
					CellDoubleClick += OnRowDoubleClick;
				m_rowDoubleClick += value;
			}
			remove
			{
				m_rowDoubleClick -= value;
				if (m_rowDoubleClick == null)
					CellDoubleClick -= OnRowDoubleClick;
			}
		}

		/// <summary>Raised when rows are added or removed.</summary>
		public event EventHandler RowCountChanged
		{
			add
			{
				if (m_rowCountChanged == null)
				{
					RowsAdded += OnRowsAdded;
					RowsRemoved += OnRowsRemoved;
				}
				m_rowCountChanged += value;
			}
			remove
			{
				m_rowCountChanged -= value;
				if (m_rowCountChanged == null)
				{
					RowsAdded -= OnRowsAdded;
					RowsRemoved -= OnRowsRemoved;
				}
			}
		}

		private void OnRowDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0)
				m_rowDoubleClick?.Invoke(this, new RowActionEventArgs(new GridEXRow(this, Rows[e.RowIndex])));
		}

		private void OnRowsAdded(object sender, DataGridViewRowsAddedEventArgs e) => m_rowCountChanged?.Invoke(this, EventArgs.Empty);

		private void OnRowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e) => m_rowCountChanged?.Invoke(this, EventArgs.Empty);
	}

	public partial class GridEXColumn
	{
		public ColumnAutoSizeMode AutoSizeMode { get; set; }

		/// <summary>Sets the width to fit the header (DisplayHeader) or the cells.</summary>
		public void AutoSize()
		{
			DataGridViewAutoSizeColumnMode mode = AutoSizeMode == ColumnAutoSizeMode.DisplayHeader ? DataGridViewAutoSizeColumnMode.ColumnHeader
				: AutoSizeMode == ColumnAutoSizeMode.AllCells ? DataGridViewAutoSizeColumnMode.AllCellsExceptHeader : DataGridViewAutoSizeColumnMode.AllCells;
			GridColumn.Width = Math.Max(GridColumn.MinimumWidth, GridColumn.GetPreferredWidth(mode, true));
		}
	}

	/// <summary>A selected row.</summary>
	public class GridEXSelectedItem
	{
		private readonly GridEXRow m_row;

		internal GridEXSelectedItem(GridEXRow row)
		{
			m_row = row;
		}

		public GridEXRow GetRow() => m_row;
	}

	public partial class GridEXSelectedItemCollection : IEnumerable
	{
		public GridEXSelectedItem this[int index]
		{
			get { return new GridEXSelectedItem(new GridEXRow(m_grid, m_grid.SelectedRows[index])); }
		}

		public IEnumerator GetEnumerator()
		{
			foreach (DataGridViewRow row in m_grid.SelectedRows)
				yield return new GridEXSelectedItem(new GridEXRow(m_grid, row));
		}
	}
}

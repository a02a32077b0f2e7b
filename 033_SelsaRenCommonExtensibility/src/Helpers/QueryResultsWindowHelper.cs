/*
 * Reads an editor's query result grids through reflection and copies their cells into DataSet and
 * DataTable objects. GetAllGrids finds the grid controls by host. GetSelectedBlocks turns a grid's
 * selection into a list of block objects. GetCellData fetches one cell from grid storage, turning
 * binary values into hex text and nulls into DBNull. getResult builds one table per grid, using
 * getAllCells for whole storage or getSelectedCells for the selection's bounding box with
 * untouched rows and columns trimmed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using Window = EnvDTE.Window;

using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Utils;
using SelsaRen.Common.Extensibility.Windows;
using System.Data;
using System.Drawing;
using SelsaRen.Common.Extensibility.Publish;

namespace SelsaRen.Common.Extensibility.Helpers
{
  public static class QueryResultsWindowHelper
    {

        /// <summary>
        /// Returns -1 with no grids and 0 with one. Otherwise it returns the focused grid's index;
        /// if none has focus it activates m_window, checks again, and falls back to 0.
        /// </summary>
        public static int getActiveResultsTableIndex(Window m_window, QueryWindow queryWindow)
        {
            var allGrids = queryWindow.GetAllGrids();

            if (allGrids.Count == 0)
                return -1;

            if (allGrids.Count == 1)
                return 0;

            for (int i = 0; i < allGrids.Count; i++)
            {
                if (allGrids[i].Focused)
                    return i;
            }

            if (m_window != null)
            {
                m_window.Activate();
                for (int i = 0; i < allGrids.Count; i++)
                {
                    if (allGrids[i].Focused)
                        return i;
                }

                return 0;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns null when no blocks come back; otherwise one Point per block, built from the
        /// block's X and Y, which are its left column and top row.
        /// </summary>
        public static List<Point> GetSelectedCellsPositions(Object gridResultsGrid, Wrapper wrapper, object ssmsScriptEditorControl)
    {
      List<Point> selectedCellPositions = new List<Point>();

      var allGrids = GetAllGrids(wrapper, ssmsScriptEditorControl);

      var selectedBlocks = GetSelectedBlocks(gridResultsGrid, "");
      if (selectedBlocks.Count < 1)
        return null;

      for (int i = 0; i < selectedBlocks.Count; i++)
        {
        int y = System.Convert.ToInt32(selectedBlocks[i].GetProperty("Y"));
        int x = System.Convert.ToInt32(selectedBlocks[i].GetProperty("X"));

        selectedCellPositions.Add(new Point(x, y));
        }

      return selectedCellPositions;
      }

    /// <summary>
    /// With more than one selected block, each is read by position through the collection's Item
    /// indexer, so the list keeps the collection's order.
    /// </summary>
    public static List<Object> GetSelectedBlocks(Object grid, Object selMgr)
    {
      var allBlocks = selMgr.GetProperty("SelectedBlocks");
      int cnt = System.Convert.ToInt32(allBlocks.GetProperty("Count"));

      List<Object> blocks = new List<object>();

      if (cnt <= 1)
        {
        //instead of selMgr.SelectedBlocks.CurrentItem
        //because SelectedBlocks is empty when the cell is not in edit mode
        blocks.Add(grid.GetProperty("CurrentSelectedBlock"));
        return blocks;
        }

      for (int i = 0; i < cnt; i++)
        {
        Object indArg = i;
        Object item = allBlocks.GetProperty("Item", new Object[] { indArg });
        blocks.Add(item);
        }

      return blocks;
      }

    public static List<Control> GetAllGrids(Wrapper wrapper, object ssmsScriptEditorControl)
      {
      Object scriptEditorCtrl = ssmsScriptEditorControl;

      var tmpGrids = new List<Control>();

      if (wrapper.IDE == IDE.SSMS || (wrapper.IDE == IDE.VS && wrapper.Version < 11))
        {
        // Older hosts keep the grids two container levels below the m_gridResultsPage tab page.
        // Only children whose full type name is GridResultsGrid are collected.
        foreach (Control ctrl in ((System.Windows.Forms.TabPage)scriptEditorCtrl.GetField("m_sqlResultsControl").GetField("m_gridResultsPage")).Controls[0].Controls[0].Controls)
          {
          if (ctrl.GetType().FullName == "Microsoft.SqlServer.Management.UI.VSIntegration.Editors.GridResultsGrid")
            tmpGrids.Add(ctrl);
          }
        }
      else
        {
        // Newer hosts list the grids as containers in the InnerList ArrayList of
        // GridResultsPanel.GridContainers, and each container's Grid property is taken. A Grid
        // that is not a Control is added as null by the as cast.
        var gridResultsPanel = scriptEditorCtrl.GetProperty("GridResultsPanel");
        var gridss = gridResultsPanel.GetProperty("GridContainers");

        var containers = (gridss.GetProperty("InnerList"));

        foreach (var item in (gridss.GetProperty("InnerList") as ArrayList))
          {
          var grid = item.GetProperty("Grid");
          tmpGrids.Add(grid as Control);
          }
        }

      return tmpGrids;
      }

    /// <summary>
    /// Tables are added in the order QueryWindow.GetAllGrids returns the grids, and isSelected
    /// decides between selection and full contents.
    /// </summary>
    public static DataSet getResult(bool isSelected, QueryWindow queryWindow)
    {
      DataSet ds = new DataSet();

      foreach (System.Windows.Forms.Control control in queryWindow.GetAllGrids())
        {
        ds.Tables.Add(isSelected ? getSelectedCells(control, queryWindow) : getAllCells(control));
        }
      return ds;
      }

    internal static object GetCellData(object value, long iRow, int iCol)
    {
      object[] parameters = new object[] { iRow, iCol };
      var ret = value.InvokeWithResult("GetCellData", parameters);
      // Null becomes DBNull.Value so the value can be stored in a DataRow. Binary cells become
      // upper-case hex with the dashes removed, so bytes 0x0A and 0xFF give "0AFF".
      if (ret is byte[])
      {
        return BitConverter.ToString(ret as byte[]).Replace("-", string.Empty);
      }
      else if (ret == null)
      { return DBNull.Value; }

      return ret;
    }

    /// <summary>
    /// Gets all cells from result grid
    /// </summary>
    /// <param name="gridResultsGrid"></param>
    /// <returns></returns>
    private static DataTable getAllCells(System.Windows.Forms.Control gridResultsGrid)
    {
      // One column is made per storage column name, typed from the type field of the matching
      // entry in the storage's m_arrColumns list, and one row per stored row.
      DataTable dt = new DataTable();

      Object gridStorage = gridResultsGrid.GetProperty("GridStorage");

      int TotalNumberOfRows = System.Convert.ToInt32(gridStorage.GetProperty("TotalNumberOfRows"));
      var columnIndNames = gridStorage.GetProperty("ColumnNames") as StringCollection;
      var arrColumns = gridStorage.GetField("m_storage").GetField("m_arrColumns") as ArrayList;

      int iColumns = columnIndNames.Count;
      for (int c = 0; c < iColumns; c++)
        {
        var ss = columnIndNames[c];
        Type type = (Type)arrColumns[c].GetField("type");
        DataColumn dd = null;
        // Byte[] columns become strings to hold the hex text from GetCellData, and types whose
        // name contains Xml are stored as strings too.
        if (type.Name == "Byte[]")
          dd = new DataColumn(ss, typeof(string));
        else if (type.Name.Contains("Xml"))
          dd = new DataColumn(ss, typeof(string));
        else
          dd = new DataColumn(ss, type);
        // A name already in the table gets " (1)" appended, so a second Id column becomes "Id
        // (1)".
        if (dt.Columns.Contains(dd.ColumnName))
          {
          dd.ColumnName = String.Format("{0} (1)", dd.ColumnName);
          }
        dt.Columns.Add(dd);
        }

        for (int r = 0; r < TotalNumberOfRows; r++)
        {
        DataRow dr = dt.NewRow();
        for (int c = 0; c < iColumns; c++)
          {
          object cellData = null;
          try
            {
            // Storage is read one column index higher than the table column, so table column 0
            // reads storage column 1. A failing read leaves that cell at its default DBNull.
            cellData = GetCellData(gridStorage, r, c + 1);
            dr[c] = cellData;
            }
          catch
          {
            //could happen if there are more than one resultsets of the same name
          }
          }
        dt.Rows.Add(dr);
        }
      return dt;
      }

    /// <summary>
    /// Gets selected cells from result grid
    /// </summary>
    /// <param name="gridResultsGrid"></param>
    /// <returns></returns>
    private static DataTable getSelectedCells(Control gridResultsGrid, QueryWindow queryWindow)
    {
      // Returns null when no blocks come back, and an empty table with no columns when the first
      // block's Y is -1. Otherwise the table spans the bounding rectangle of all blocks.
      var selMgr = gridResultsGrid.GetField("m_selMgr");
      var blocks = queryWindow.GetSelectedBlocks(gridResultsGrid, selMgr);

      if (blocks.Count < 1)
        return null;
      DataTable dt = new DataTable();

      var gridStorage = gridResultsGrid.GetProperty("GridStorage");
      var columnIndNames = gridStorage.GetProperty("ColumnNames") as StringCollection;
      var arrColumns = gridStorage.GetField("m_storage").GetField("m_arrColumns") as ArrayList;

      var top = System.Convert.ToInt64(blocks[0].GetProperty("Y"));
      var left = System.Convert.ToInt32(blocks[0].GetProperty("X"));

      long bottom = top;
      int right = left;

      if (top == -1)
        {
        return dt;
        }
      foreach (var block in blocks)
        {
        int x = System.Convert.ToInt32(block.GetProperty("X"));
        long y = System.Convert.ToInt64(block.GetProperty("Y"));
        int blockRight = System.Convert.ToInt32(block.GetProperty("Right"));
        long blockBottom = System.Convert.ToInt64(block.GetProperty("Bottom"));

        // The rectangle grows to cover every block, with Right and Bottom inclusive. Blocks
        // X1-2,Y0-0 and X1-2,Y3-3 give left 1, right 2, top 0, bottom 3.
        if (top > y) { top = y; }
        if (bottom < blockBottom) { bottom = blockBottom; }
        if (left > x) { left = x; }
        if (right < blockRight) { right = blockRight; }
        }

      // Create the dataTable representing the grid selection
      int indCol = 0;
      // The first grid column is skipped, and each later one stores its ColumnIndex minus one. So
      // colInds[X - 1] gives the name index for selection column X; a grid column with ColumnIndex
      // 3 maps to name index 2.
      var m_Columns = gridResultsGrid.GetField("m_Columns");
      int[] colInds = new int[(int)m_Columns.GetProperty("Count")];
      int c = 0;
      bool first = true;
      foreach (var col in m_Columns as System.Collections.IEnumerable)
      {
        if (first)
        {
          first = false; continue;
        }
        colInds[c++] = ((int)col.GetProperty("ColumnIndex")) - 1;
      }

      // A running counter is appended to each name, for example Id0 and Name1, so repeated result
      // names still give unique columns.
      for (int iColumn = left; iColumn <= right; iColumn++)
      {
        Type type = (Type)arrColumns[colInds[iColumn - 1]].GetField("type");
        if (type.Name == "Byte[]")
        { 
          dt.Columns.Add(columnIndNames[colInds[iColumn - 1]] + (indCol++), typeof(string)); 
        }
        else if (type.Name.Contains("Xml")) 
        { 
          dt.Columns.Add(columnIndNames[colInds[iColumn - 1]] + (indCol++), typeof(string)); 
        }
        else 
        { dt.Columns.Add(columnIndNames[colInds[iColumn - 1]] + (indCol++), type); }
      }

      // One empty row is added per rectangle row; top 0 and bottom 3 give four rows.
      for (long i = top; i <= bottom; i++)
      {
        dt.Rows.Add(dt.NewRow());
      }

      // rowHasVals is indexed by table column and colHasVals by table row. Each one marks whether
      // any block wrote into that column or row.
      var rowHasVals = new bool[dt.Columns.Count];
      var colHasVals = new bool[dt.Rows.Count];

      foreach (var block in blocks)
      {
        int x1 = Convert.ToInt32(block.GetProperty("X"));
        long y1 = Convert.ToInt64(block.GetProperty("Y"));
        int r = Convert.ToInt32(block.GetProperty("Right"));
        long b = Convert.ToInt64(block.GetProperty("Bottom"));

        for (int iColumn = x1; iColumn <= r; iColumn++)
        {
          for (long iRow = y1; iRow <= b; iRow++)
          {
            // Cells are placed relative to the rectangle's top-left corner, and the storage column
            // is the mapped index plus one, the same shift getAllCells uses.
            dt.Rows[(int)(iRow - top)][iColumn - left] = GetCellData(gridStorage, iRow, colInds[iColumn - 1] + 1);
            rowHasVals[iColumn - left] = true;
            colHasVals[(int)(iRow - top)] = true;
          }
        }
      }

      // Rows no block touched are removed, walking backwards so each RemoveAt leaves the indices
      // still to be checked in place. In the example rows 1 and 2 go; row 0 is not checked.
      for (int iRow = dt.Rows.Count - 1; iRow > 0; iRow--)
      {
        if (!colHasVals[iRow])
          dt.Rows.RemoveAt(iRow);
      }

      // Columns are trimmed the same way, from the right, and column 0 is not checked.
      for (int iColumn = dt.Columns.Count - 1; iColumn > 0; iColumn--)
      {
        if (!rowHasVals[iColumn])
          dt.Columns.RemoveAt(iColumn);
      }
      return dt;
      }
    }
}

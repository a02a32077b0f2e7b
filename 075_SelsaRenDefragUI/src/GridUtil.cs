/*
 * Adds check-box multi-row selection to DevExpress grid views, where Shift selects a contiguous
 * range from a fixed anchor row by mouse click or by Up, Down, PageUp and PageDown, and Ctrl
 * toggles a single row. InitGridViewMultiSelection configures a view and hooks key and mouse
 * handlers, and all later work runs from those handlers. While Shift is held, a per-view
 * GridSelectState in a static dictionary remembers the anchor and the far end of the last range. A
 * shorter range can then unselect rows an earlier, longer one added. Releasing Shift drops that
 * view's entry, so the next Shift press starts from a new anchor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace SelsaRen.Defrag.UI
{
    public static class GridUtil
    {
        /// <summary>
        /// Holds one view's Shift range: the anchor row and the row the range last reached.
        /// </summary>
        internal class GridSelectState
        {
            /// <summary>
            /// Both values start at the same handle, so the first extension finds no earlier
            /// overshoot to undo.
            /// </summary>
            internal GridSelectState(int initialFocusedRow)
            {
                InitialFocusedRow = initialFocusedRow;
                PreviousSelectedRow = initialFocusedRow;
            }

            public int InitialFocusedRow { get; set; }

            public int PreviousSelectedRow { get; set; }
        }

        /// <summary>
        /// Shared by every view and keyed by view; an entry lives from the first Shift action on
        /// that view until Shift is released over it.
        /// </summary>
        private static Dictionary<GridView, GridSelectState> _previousSelectStateWhileShiftActive = new Dictionary<GridView, GridSelectState>();

        private static void ResetGridSelectStateWhileShiftActive(GridView view)
        {
            if (HasGridSelectStateWhileShiftActive(view))
            {
                _previousSelectStateWhileShiftActive.Remove(view);
            }
        }

        private static bool HasGridSelectStateWhileShiftActive(GridView view)
        {
            return _previousSelectStateWhileShiftActive.ContainsKey(view);
        }

        /// <summary>
        /// Returns -1 when the view has no entry, and callers read that as "no range yet".
        /// </summary>
        private static int GetPreviousSelectedRowWhileShiftActive(GridView view)
        {
            if (!HasGridSelectStateWhileShiftActive(view))
            {
                return -1;
            }

            return _previousSelectStateWhileShiftActive[view].PreviousSelectedRow;
        }

        private static int GetInitialFocusedRowWhileShiftActive(GridView view)
        {
            if (!HasGridSelectStateWhileShiftActive(view))
            {
                return -1;
            }

            return _previousSelectStateWhileShiftActive[view].InitialFocusedRow;
        }

        /// <summary>
        /// With no entry, the clicked row becomes both anchor and previous end; an existing entry
        /// only has its previous end moved.
        /// </summary>
        private static void SetPreviousSelectedRowsWhileShiftActive(GridView view, int clickedRowHandle)
        {
            if (!HasGridSelectStateWhileShiftActive(view))
            {
                _previousSelectStateWhileShiftActive.Add(view, new GridSelectState(clickedRowHandle));
                return;
            }

            _previousSelectStateWhileShiftActive[view].PreviousSelectedRow = clickedRowHandle;
        }

        /// <summary>
        /// Moving the anchor also resets the previous end to it, so no earlier range is later
        /// considered for unselection.
        /// </summary>
        private static void SetInitialFocusedRowWhileShiftActive(GridView view, int focusedRowHandle)
        {
            if (!HasGridSelectStateWhileShiftActive(view))
            {
                _previousSelectStateWhileShiftActive.Add(view, new GridSelectState(focusedRowHandle));
                return;
            }

            _previousSelectStateWhileShiftActive[view].InitialFocusedRow = focusedRowHandle;
            _previousSelectStateWhileShiftActive[view].PreviousSelectedRow = focusedRowHandle;
        }

        /// <summary>
        /// Each call subscribes the handlers again, so call it once per view. Turning off
        /// ResetSelectionClickOutsideCheckboxSelector keeps the current selection when a row is
        /// clicked outside the check-box column.
        /// </summary>
        public static void InitGridViewMultiSelection(GridView view)
        {
            view.OptionsSelection.CheckBoxSelectorColumnWidth = 30;
            view.OptionsSelection.MultiSelect = true;
            view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            SetResetSelectionClickOutsideCheckboxSelectorPropertyValue(view, false);
            view.KeyDown += GridView_MultiSelection_KeyDown;
            view.KeyUp += GridView_MultiSelection_KeyUp;
            view.MouseDown += GridView_MultiSelection_MouseDown;
        }

        private static void SetResetSelectionClickOutsideCheckboxSelectorPropertyValue(GridView view, bool value)
        {
            view.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = value;
        }

        private static void GridView_MultiSelection_KeyDown(object sender, KeyEventArgs e)
        {
            var view = sender as GridView;
            // Only the first Shift KeyDown records the anchor; auto-repeated KeyDowns find the
            // entry and leave it unchanged.
            if ((e.KeyData).HasFlag(Keys.ShiftKey))
            {
                if (!HasGridSelectStateWhileShiftActive(view))
                {
                    SetInitialFocusedRowWhileShiftActive(view, view.FocusedRowHandle);
                }
            }
        }


        private static void GridView_MultiSelection_KeyUp(object sender, KeyEventArgs e)
        {
            var view = sender as GridView;

            // Releasing Shift discards the view's range state.
            if ((e.KeyData).HasFlag(Keys.ShiftKey))
            {
                ResetGridSelectStateWhileShiftActive(view);
            }

            // For Up, Down, PageUp or PageDown released with Shift, the focused row is taken as
            // the new range end and rows the previous range reached beyond it are unselected.
            if (e.Shift && e.KeyData.HasAnyFlag(Keys.Up, Keys.Down, Keys.PageUp, Keys.PageDown))
            {
                var selectedRowHandle = view.FocusedRowHandle;

                EnsureGetInitialFocusedAndPreviousSelected(view, out int initialFocusedRowHandle, out int previousSelectedRowHandle);

                UnselectPreviousSelected(view, initialFocusedRowHandle, previousSelectedRowHandle, selectedRowHandle);

                SetPreviousSelectedRowsWhileShiftActive(view, selectedRowHandle);
            }
        }

        private static void GridView_MultiSelection_MouseDown(object sender, MouseEventArgs e)
        {
            // Row selection runs before the header check; each computes its own hit info from the
            // same point.
            SelectionRows(sender as GridView, e as DXMouseEventArgs);
            HandleColumnHeaderClick(sender as GridView, e as DXMouseEventArgs);
        }

        private static void SelectionRows(GridView view, DXMouseEventArgs e)
        {
            var clickedPoint = e.Location;
            var selectedRowHandle = view.FocusedRowHandle;
            var cellClicked = view.CalcHitInfo(clickedPoint);

            // Only an exact Shift modifier counts, and negative row handles are skipped, so only
            // data rows start or extend a range.
            if (ShiftKeyIsPressed() && cellClicked.RowHandle >= 0)
            {
                // If no entry exists yet, the row focused at click time becomes the anchor.
                EnsureGetInitialFocusedAndPreviousSelected(view, out int initialFocusedRowHandle, out int previousSelectedRowHandle);

                // Example: anchor 5, previous end 9, click 7 unselects rows 8 and 9 before rows 5
                // to 7 are selected.
                UnselectPreviousSelected(view, initialFocusedRowHandle, previousSelectedRowHandle, cellClicked.RowHandle);

                // The range is ordered so the loop works whether the clicked row is above or below
                // the anchor; both ends are included.
                var startIndex = initialFocusedRowHandle < cellClicked.RowHandle ? initialFocusedRowHandle : cellClicked.RowHandle;
                var endIndex = initialFocusedRowHandle < cellClicked.RowHandle ? cellClicked.RowHandle : initialFocusedRowHandle;
                for (var i = startIndex; i <= endIndex; i++)
                {
                    if (!view.IsRowSelected(i))
                    {
                        view.SelectRow(i);
                    }
                }
                // Marking the event handled keeps the grid from applying its own click selection
                // over the range just built.
                e.Handled = true;

                SetPreviousSelectedRowsWhileShiftActive(view, cellClicked.RowHandle);
            }

            // Ctrl-click toggles only the clicked row and leaves the rest of the selection as it
            // is.
            if (CtrlKeyIsPressed() && cellClicked.RowHandle >= 0)
            {
                if (view.IsRowSelected(cellClicked.RowHandle))
                {
                    view.UnselectRow(cellClicked.RowHandle);
                }
                else
                {
                    view.SelectRow(cellClicked.RowHandle);
                }
            }
        }

        /// <summary>
        /// Creates the anchor from the focused row when the view has no entry, so the anchor
        /// returned is never -1; the previous end may equal the anchor.
        /// </summary>
        private static void EnsureGetInitialFocusedAndPreviousSelected(GridView view, out int initialFocusedRowHandle, out int previousSelectedRowHandle)
        {
            initialFocusedRowHandle = GetInitialFocusedRowWhileShiftActive(view);
            if (initialFocusedRowHandle == -1)
            {
                SetInitialFocusedRowWhileShiftActive(view, view.FocusedRowHandle);
                initialFocusedRowHandle = GetInitialFocusedRowWhileShiftActive(view);
            }

            previousSelectedRowHandle = GetPreviousSelectedRowWhileShiftActive(view);
        }

        private static void UnselectPreviousSelected(GridView view, int initialFocusedRowHandle, int previousSelectedRowHandle, int selectedRowHandle)
        {
            // Nothing to undo when there was no earlier range or it ended at the anchor.
            if (previousSelectedRowHandle != -1 && previousSelectedRowHandle != initialFocusedRowHandle)
            {
                // Undo applies only when the earlier end lay beyond both the anchor and the new
                // end on the same side. Example: anchor 5, previous 2, new 8 unselects rows 2 to
                // 4.
                if (previousSelectedRowHandle < selectedRowHandle &&
                                            previousSelectedRowHandle < initialFocusedRowHandle)
                {
                    for (var i = previousSelectedRowHandle;
                        i < Math.Min(selectedRowHandle, initialFocusedRowHandle);
                        i++)
                    {
                        if (view.IsRowSelected(i))
                        {
                            view.UnselectRow(i);
                        }
                    }
                }
                else if (previousSelectedRowHandle > selectedRowHandle &&
                         previousSelectedRowHandle > initialFocusedRowHandle)
                {
                    // Example: anchor 5, previous 9, new 3 starts at max(3, 5) + 1 = 6 and
                    // unselects rows 6 to 9.
                    for (var i = Math.Max(selectedRowHandle, initialFocusedRowHandle) + 1;
                        i <= previousSelectedRowHandle;
                        i++)
                    {
                        if (view.IsRowSelected(i))
                        {
                            view.UnselectRow(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for a hit inside a cell of the grid's check-box selector column,
        /// identified by its name, with exactly Shift or exactly Ctrl held.
        /// </summary>
        private static bool IsCheckBoxColumnClicked(GridView view, MouseEventArgs e)
        {
            var p = e.Location;
            var info = view.CalcHitInfo(p);
            if (info.InRowCell && info.Column.Name == "DX$CheckboxSelectorColumn")
            {
                if (ShiftKeyIsPressed() || CtrlKeyIsPressed())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A Shift- or Ctrl-click on the selector column's header is marked handled, so the grid
        /// skips its own handling of that header click.
        /// </summary>
        private static void HandleColumnHeaderClick(GridView view, DXMouseEventArgs e)
        {
            var p = e.Location;
            var info = view.CalcHitInfo(p);
            if (info.Column != null)
            { 
                if(info.InColumnPanel && info.Column.Name == "DX$CheckboxSelectorColumn")
                {
                    if (ShiftKeyIsPressed() || CtrlKeyIsPressed())
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        private static bool CtrlKeyIsPressed()
        {
            // Exact comparison, so Ctrl held together with Shift or Alt reads as not pressed; the
            // same holds for Shift.
            return Control.ModifierKeys == Keys.Control;
        }

        private static bool ShiftKeyIsPressed()
        {
            return Control.ModifierKeys == Keys.Shift;
        }

    }
}

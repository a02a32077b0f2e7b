/*
 * Adds check-box multi-selection and grid context menus to a DevExpress GridView.
 * SetupMultiSelection inserts a "Checker" check column. The check and uncheck methods, the header
 * click and the menu items then write that column, mostly through SetCheckerValue. Rows are read
 * by GetDataRows, which snapshots each visible data row, and recursively every expanded detail
 * view, into GridRowSelection trees. After each change CheckTriState recomputes the shared
 * TriStateVal, which the header check box draws, and raises NumCheckedChanged and
 * NumSelectedChanged. The public GridView_ handlers are not subscribed here, so they only take
 * effect once attached to the view's events.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Discover.UI.Controls;
using DevExpress.Utils.Menu;

namespace SelsaRen.Defrag.UI.Helpers
{
	public partial class GridViewHelper
	{
		#region public methods

		/// <summary>
		/// Snapshot of one data row, taken by GetDataRows at call time. Handles are only meaningful
		/// for the GridView stored with them and go stale once rows are regrouped, sorted or
		/// filtered.
		/// </summary>
		public class GridRowSelection
		{
			public GridView GridView { get; set; }
			public int Handle { get; set; }
			public bool Selected { get; set; }
			/// <summary>
			/// The "Checker" cell read with an as-cast, so any value that is not a bool, including
			/// a missing one, becomes null.
			/// </summary>
			public bool? Checked { get; set; }
			/// <summary>
			/// Filled only when the row is an expanded master row. Otherwise it stays an empty
			/// list, so recursion over it is a no-op rather than a null dereference.
			/// </summary>
			public List<GridRowSelection> DetailRows { get; set; } = new List<GridRowSelection>();
			public bool HasDetailView { get; set; }
		}

		/// <summary>
		/// Raised by CheckTriState with the view as sender and the number of checked top-level data
		/// rows.
		/// </summary>
		public event EventHandler<int> NumCheckedChanged;

		/// <summary>
		/// Raised by CheckTriState with the view as sender and the number of selected top-level
		/// data rows.
		/// </summary>
		public event EventHandler<int> NumSelectedChanged;

		/// <summary>
		/// true when every data row is checked; false when every row is unchecked or there are no
		/// rows; null when the states are mixed or any is null. It starts as false and is only
		/// updated by CheckTriState.
		/// </summary>
		private bool? TriStateVal { get; set; } = false;

		public GridView GridView { get; set; }
		public PopupMenu PopupMenu { get; set; }
		/// <summary>
		/// Set by SetupMultiSelection. The header handlers compare against this reference, so they
		/// do nothing before that setup has run.
		/// </summary>
		private GridColumn ColChecked { get; set; }
		/// <summary>
		/// Set by either setup method and assigned by CheckColumnWidth to oversized columns. If no
		/// setup has run, that assignment is null.
		/// </summary>
		private RepositoryItemMemoEdit MemoEdit { get; set; }
		/// <summary>
		/// Separate menu shown instead of PopupMenu for group rows. It exists only after
		/// AddBarItemLinkToExistingPopup has run.
		/// </summary>
		private PopupMenu PopupMenuGroupRow { get; set; }
		private RepositoryItemCheckEdit RiCheckEdit { get; set; }

		public GridViewHelper(GridView gridView)
		{
			GridView = gridView;
		}

		/// <summary>
		/// Adds BarItemLinks and their handlers to existing popup menu
		/// </summary>
		/// <param name="popupMenu">Popup menu to which BarItemLinks will be added</param>
		/// <param name="position">If not specified (or if the parameter is less than 0) Select/Check/Uncheck item links will be added to the end of the  existing popup menu </param>
		public void AddBarItemLinkToExistingPopup(PopupMenu popupMenu, int position = -1)
		{
			// Stored so GridView_PopupMenuShowing can show this menu for row and user menus.
			PopupMenu = popupMenu;

			// Positions past the end are clamped to an append at the end. Negative positions fall
			// through to the append-with-separators branch below.
			if (position > popupMenu.ItemLinks.Count)
			{
				position = popupMenu.ItemLinks.Count;
			}

			DevExpress.Utils.ImageCollection imageCollection;
			// Reuses the manager's images when they are an ImageCollection. If Images holds some
			// other kind of list, the as-cast yields null and the next block creates a fresh
			// collection sized to the small icons.
			if (popupMenu.Manager.Images != null)
			{
				imageCollection = popupMenu.Manager.Images as DevExpress.Utils.ImageCollection;
			}
			else
			{
				imageCollection = new DevExpress.Utils.ImageCollection();
				System.Drawing.Size size = Icons.SelectAll.Small().Size;
				imageCollection.ImageSize = new System.Drawing.Size(size.Width, size.Height);
			}

			if (imageCollection == null)
			{
				imageCollection = new DevExpress.Utils.ImageCollection();
				System.Drawing.Size size = Icons.SelectAll.Small().Size;
				imageCollection.ImageSize = new System.Drawing.Size(size.Width, size.Height);
			}

			// The buttons refer to images by index, so they must be added to the collection that
			// the manager actually uses. That is why it is assigned back before any Add.
			popupMenu.Manager.Images = imageCollection;

			// Each Add returns the new image's index. The indices therefore depend on how many
			// images the manager already had, and are captured rather than hard-coded.
			int btnSelectAllImgIndex = imageCollection.Images.Add(Icons.SelectAll.Small());
			int btnCheckAllImgIndex = imageCollection.Images.Add(Icons.CheckAll.Small());
			int btnUncheckAllImgIndex = imageCollection.Images.Add(Icons.UncheckAll.Small());
			int btnCheckSelectedImgIndex = imageCollection.Images.Add(Icons.CheckSelected.Small());
			int btnUnCheckSelectedImgIndex = imageCollection.Images.Add(Icons.UncheckSelected.Small());

			//create a BarButton and assgin an image to it
			BarButtonItem btnSelectAll = new BarButtonItem
			{
				ImageIndex = btnSelectAllImgIndex,
				Caption = "Select all",
				Name = "btnSelectAll"
			};
			//handle ItemClick event
			btnSelectAll.ItemClick += BtnSelectAll_ItemClick;

			//add barbutton to barmanager
			popupMenu.Manager.Items.Add(btnSelectAll);

			BarButtonItem btnCheckSelected = new BarButtonItem
			{
				ImageIndex = btnCheckSelectedImgIndex,
				Caption = "Check selected",
				Name = "btnCheckSelected"
			};
			btnCheckSelected.ItemClick += BtnCheckSelected_ItemClick;

			popupMenu.Manager.Items.Add(btnCheckSelected);

			BarButtonItem btnUncheckSelected = new BarButtonItem
			{
				ImageIndex = btnUnCheckSelectedImgIndex,
				Caption = "Uncheck selected",
				Name = "btnUncheckSelected"
			};
			btnUncheckSelected.ItemClick += BtnUncheckSelected_ItemClick;

			popupMenu.Manager.Items.Add(btnUncheckSelected);

			BarButtonItem btnCheckAll = new BarButtonItem
			{
				ImageIndex = btnCheckAllImgIndex,
				Caption = "Check all",
				Name = "btnCheckAll"
			};
			btnCheckAll.ItemClick += BtnCheckAll_ItemClick;

			popupMenu.Manager.Items.Add(btnCheckAll);

			BarButtonItem btnUncheckAll = new BarButtonItem
			{
				ImageIndex = btnUncheckAllImgIndex,
				Caption = "Uncheck all",
				Name = "btnUncheckAll"
			};
			btnUncheckAll.ItemClick += BtnUncheckAll_ItemClick;

			popupMenu.Manager.Items.Add(btnUncheckAll);

			//force link creation
			popupMenu.Manager.ForceLinkCreate();

			//if position is not set > add to the end of the popup menu
			if (position < 0)
			{
				//add link to popup menu

				popupMenu.ItemLinks.Add(btnSelectAll, true);
				// The second argument true starts a new group, putting a separator before Select
				// all and another before Check selected. The pairs check/uncheck selected and
				// check/uncheck all each form one group.
				popupMenu.ItemLinks.Add(btnCheckSelected, true);
				popupMenu.ItemLinks.Add(btnUncheckSelected);
				popupMenu.ItemLinks.Add(btnCheckAll, true);
				popupMenu.ItemLinks.Add(btnUncheckAll);
			}
			//if position is set > add after the option on the position - 1 and perform item separation
			else
			{
				// At the top of the menu no separator is wanted before Select all. The existing
				// first item is not regrouped here.
				if (position == 0)
				{
					popupMenu.ItemLinks.Insert(position++, btnSelectAll).BeginGroup = false;
					popupMenu.ItemLinks.Insert(position++, btnCheckSelected).BeginGroup = true;
					popupMenu.ItemLinks.Insert(position++, btnUncheckSelected).BeginGroup = false;
					popupMenu.ItemLinks.Insert(position++, btnCheckAll).BeginGroup = true;
					popupMenu.ItemLinks.Insert(position++, btnUncheckAll).BeginGroup = false;
				}
				else if (position > 0)
				{
					// The block is inserted after item position - 1. If the link now at that index
					// starts a group, it is pushed down, so the inserted block takes over the
					// separator and the next original link gets its own at the end.
					if (popupMenu.ItemLinks[position - 1].BeginGroup)
					{
						popupMenu.ItemLinks.Insert(position++, btnSelectAll).BeginGroup = true;
						popupMenu.ItemLinks.Insert(position++, btnCheckSelected).BeginGroup = true;
						popupMenu.ItemLinks.Insert(position++, btnUncheckSelected).BeginGroup = false;
						popupMenu.ItemLinks.Insert(position++, btnCheckAll).BeginGroup = true;
						popupMenu.ItemLinks.Insert(position++, btnUncheckAll).BeginGroup = false;

						// When links remain after the block, the first of them is given a
						// separator so the original items stay visually apart from the inserted
						// ones.
						if (popupMenu.ItemLinks.Count != position)
						{
							popupMenu.ItemLinks[position].BeginGroup = true;
						}
					}
					else
					{
						// Insert returns the created link, which is kept so its BeginGroup can be
						// set after the position has moved on.
						BarItemLink barItemLink = popupMenu.ItemLinks.Insert(position++, btnSelectAll);
						barItemLink.BeginGroup = false;

						if (position > 1)
						{
							barItemLink.BeginGroup = true;
						}

						popupMenu.ItemLinks.Insert(position++, btnCheckSelected).BeginGroup = true;
						popupMenu.ItemLinks.Insert(position++, btnUncheckSelected).BeginGroup = false;
						popupMenu.ItemLinks.Insert(position++, btnCheckAll).BeginGroup = true;
						popupMenu.ItemLinks.Insert(position++, btnUncheckAll).BeginGroup = false;

						if (popupMenu.ItemLinks.Count != position)
						{
							popupMenu.ItemLinks[position].BeginGroup = true;
						}
					}
				}
			}

			//hook BeforePopup - before a pop-up menu/context menu is displayed
			popupMenu.BeforePopup += PopupMenu_BeforePopup;

			//initialize barmanager
			popupMenu.Manager.ForceInitialize();

			// Shares the bar manager, and therefore the image collection extended below, with the
			// row menu.
			PopupMenuGroupRow = new PopupMenu(popupMenu.Manager);

			int btnExpandImgIndex = imageCollection.Images.Add(Icons.Expand.Small());
			int btnCollapseImgIndex = imageCollection.Images.Add(Icons.Collapse.Small());
			int btnExpandAllImgIndex = imageCollection.Images.Add(Icons.ExpandAll.Small());
			int btnCollapseAllImgIndex = imageCollection.Images.Add(Icons.CollapseAll.Small());

			BarButtonItem btnExpand = new BarButtonItem
			{
				ImageIndex = btnExpandImgIndex,
				Caption = "Expand",
				Name = "btnExpand"
			};
			btnExpand.ItemClick += BtnExpand_ItemClick;

			popupMenu.Manager.Items.Add(btnExpand);

			BarButtonItem btnExpandAll = new BarButtonItem
			{
				ImageIndex = btnExpandAllImgIndex,
				Caption = "Expand all",
				Name = "btnExpandAll"
			};
			btnExpandAll.ItemClick += BtnExpandAll_ItemClick;

			popupMenu.Manager.Items.Add(btnExpandAll);

			BarButtonItem btnCollapse = new BarButtonItem
			{
				ImageIndex = btnCollapseImgIndex,
				Caption = "Collapse",
				Name = "btnCollapse"
			};
			btnCollapse.ItemClick += BtnCollapse_ItemClick;

			popupMenu.Manager.Items.Add(btnCollapse);

			BarButtonItem btnCollapseAll = new BarButtonItem
			{
				ImageIndex = btnCollapseAllImgIndex,
				Caption = "Collapse all",
				Name = "btnCollapseAll"
			};
			btnCollapseAll.ItemClick += BtnCollapseAll_ItemClick;

			popupMenu.Manager.Items.Add(btnCollapseAll);

			// Has no image. Its Tag is set to the grouped column each time the group menu is about
			// to show.
			BarButtonItem btnUngroup = new BarButtonItem
			{
				Caption = "Ungroup",
				Name = "btnUngroup"
			};
			btnUngroup.ItemClick += BtnUngroup_ItemClick;

			popupMenu.Manager.Items.Add(btnUngroup);

			// The group menu links are added with plain Add: separators come before Expand all and
			// before Ungroup only.
			PopupMenuGroupRow.Manager.ForceLinkCreate();
			PopupMenuGroupRow.ItemLinks.Add(btnExpand);
			PopupMenuGroupRow.ItemLinks.Add(btnCollapse);
			PopupMenuGroupRow.ItemLinks.Add(btnExpandAll, true);
			PopupMenuGroupRow.ItemLinks.Add(btnCollapseAll);
			PopupMenuGroupRow.ItemLinks.Add(btnUngroup, true);
			PopupMenuGroupRow.Manager.ForceInitialize();
		}

		/// <summary>
		/// Adds ToolstipMenuItems and their handlers to existing context menu strip
		/// </summary>
		/// <param name="contextMenu">Context menu to which ToolstipMenuItem will be added</param>
		/// <param name="position">If not specified select/check/uncheck item  links will be added to the end of the  existing popup menu </param>
		public void AddToolstipMenuItemsToExistingContextMenu(ContextMenuStrip contextMenu, int position = -1)
		{
			//position is out of index
			if (position > contextMenu.Items.Count)
			{
				// Out-of-range positions append at the end. Negative values keep their meaning of
				// appending after a leading separator.
				position = contextMenu.Items.Count;
			}

			//create a Toolstip io insert items before them in the User Menu
			List<ToolStripItem> toolstripItems = new List<ToolStripItem>();

			// Snapshot of the existing items. Only the position == 0 branch uses it, re-adding
			// them after the inserted block.
			if (position >= 0)
			{
				foreach (ToolStripItem item in contextMenu.Items)
				{
					toolstripItems.Add(item);
				}
			}


			ToolStripMenuItem selectAllItem = new ToolStripMenuItem
			{
				Text = "Select all",
				Name = "selectAllToolStripItem",
				Image = Icons.SelectAll.Small()
			};
			selectAllItem.Click += SelectAllitem_Click;

			ToolStripMenuItem checkSelectedItem = new ToolStripMenuItem
			{
				Text = "Check selected",
				Name = "checkSelectedToolStripItem",
				Image = Icons.CheckSelected.Small()
			};
			checkSelectedItem.Click += CheckSelectedItem_Click;

			ToolStripMenuItem uncheckSelectedItem = new ToolStripMenuItem
			{
				Text = "Uncheck selected",
				Name = "uncheckSelectedToolStripItem",
				Image = Icons.UncheckSelected.Small()
			};
			uncheckSelectedItem.Click += UncheckSelectedItem_Click;

			ToolStripMenuItem checkAllItem = new ToolStripMenuItem
			{
				Text = "Check all",
				Name = "checkAllToolStripItem",
				Image = Icons.CheckAll.Small()
			};
			checkAllItem.Click += CheckAllItem_Click;

			ToolStripMenuItem uncheckAllItem = new ToolStripMenuItem
			{
				Text = "Uncheck all",
				Name = "uncheckAllToolStripItem",
				Image = Icons.UncheckAll.Small()
			};
			uncheckAllItem.Click += UncheckAllItem_Click;

			// Created and wired, but none of the insertion branches below add it to the menu.
			ToolStripMenuItem clearSelectionItem = new ToolStripMenuItem
			{
				Text = "Clear selection",
				Name = "clearSelectionToolStripItem"
			};
			clearSelectionItem.Click += ClearSelectionItem_Click;

			//if position is not set add to the end of the menu
			if (position < 0)
			{
				// Appended layout: separator, Select all, separator, the two check/uncheck
				// selected items, separator, the two check/uncheck all items. ContextMenu_Opening
				// relies on the separator directly before Check selected.
				contextMenu.Items.Add(new ToolStripSeparator());
				contextMenu.Items.Add(selectAllItem);
				contextMenu.Items.Add(new ToolStripSeparator());
				contextMenu.Items.Add(checkSelectedItem);
				contextMenu.Items.Add(uncheckSelectedItem);
				contextMenu.Items.Add(new ToolStripSeparator());
				contextMenu.Items.Add(checkAllItem);
				contextMenu.Items.Add(uncheckAllItem);
			}
			//if position is set > add after the option on the position - 1 and separate items
			else
			{
				if (position == 0)
				{
					contextMenu.Items.Insert(position++, selectAllItem);
					contextMenu.Items.Insert(position++, new ToolStripSeparator());
					contextMenu.Items.Insert(position++, checkSelectedItem);
					contextMenu.Items.Insert(position++
						, uncheckSelectedItem);
					contextMenu.Items.Insert(position++, new ToolStripSeparator());
					contextMenu.Items.Insert(position++, checkAllItem);
					contextMenu.Items.Insert(position++, uncheckAllItem);
					contextMenu.Items.Insert(position++, new ToolStripSeparator());

					foreach (var tsItem in toolstripItems)
					{
						contextMenu.Items.Add(tsItem);
					}
				}
				else if (position > 0)
				{
					// When the item before the insertion point is already a separator, no leading
					// separator is added. A trailing one is added only if original items follow.
					if (contextMenu.Items[position - 1] is ToolStripSeparator)
					{
						contextMenu.Items.Insert(position++, selectAllItem);
						contextMenu.Items.Insert(position++, new ToolStripSeparator());
						contextMenu.Items.Insert(position++, checkSelectedItem);
						contextMenu.Items.Insert(position++, uncheckSelectedItem);
						contextMenu.Items.Insert(position++, new ToolStripSeparator());
						contextMenu.Items.Insert(position++, checkAllItem);
						contextMenu.Items.Insert(position++, uncheckAllItem);
						if (contextMenu.Items.Count != position)
						{
							contextMenu.Items.Insert(position++, new ToolStripSeparator());
						}
					}
					else
					{
						// For position 1 nothing precedes the block but the first item, so a
						// leading separator is added only from position 2 on.
						if (position > 1)
						{
							contextMenu.Items.Insert(position++, new ToolStripSeparator());
						}
						contextMenu.Items.Insert(position++, selectAllItem);
						contextMenu.Items.Insert(position++, new ToolStripSeparator());
						contextMenu.Items.Insert(position++, checkSelectedItem);
						contextMenu.Items.Insert(position++, uncheckSelectedItem);
						contextMenu.Items.Insert(position++, new ToolStripSeparator());
						contextMenu.Items.Insert(position++, checkAllItem);
						contextMenu.Items.Insert(position++, uncheckAllItem);
						if (contextMenu.Items.Count != position)
						{
							contextMenu.Items.Insert(position++, new ToolStripSeparator());
						}
					}

				}
			}

			contextMenu.Opening += ContextMenu_Opening;
		}

		/// <summary>
		/// Check all rows
		/// </summary>
		public void CheckAllRows()
		{
			// BeginUpdate batches the per-row SetRowCellValue calls for the main view. Detail
			// views are batched inside SetCheckerValue.
			GridView.BeginUpdate();

			// selection false sets every data row, including rows of expanded detail views,
			// regardless of selection.
			SetCheckerValue(GetDataRows(GridView), true, false);

			CheckTriState();

			GridView.EndUpdate();

			// After the batch ends, PostEditor commits any open cell editor and LayoutChanged
			// repaints, so the header check box picks up the new TriStateVal.
			GridView.PostEditor();
			GridView.LayoutChanged();
		}

		/// <summary>
		/// Set colum width
		/// </summary>
		public void CheckColumnWidth(int width = 350)
		{
			// Widths are compared against ScaleHorizontal(width), which only scales values below
			// 25. With the default 350 the limit stays 350 at any DPI.
			GridView columnView = GridView;

			bool shouldChangeView = false;

			foreach (GridColumn gridColumn in columnView.Columns)
			{
				// Any column at or beyond the limit is clamped to it and locked against resizing.
				// For example, a 500-pixel column becomes 350 and stops being resizable.
				if (gridColumn.Width >= ScaleHorizontal(width))
				{
					gridColumn.Width = ScaleHorizontal(width);
					gridColumn.OptionsColumn.AllowSize = false;

					shouldChangeView = true;
				}
			}

			if (shouldChangeView)
			{
				GridView.OptionsView.RowAutoHeight = true;

				// Only columns exactly at the limit get the word-wrapping memo editor. Together
				// with RowAutoHeight this lets their long text wrap onto extra lines instead of
				// widening the column.
				foreach (GridColumn gridColumn in columnView.Columns.Where(i => i.Width == ScaleHorizontal(width)))
				{
					gridColumn.ColumnEdit = MemoEdit;
				}
			}
			else
			{
				GridView.OptionsView.RowAutoHeight = false;

				// When no column hit the limit, auto row height is turned off and every column
				// becomes resizable again, undoing an earlier clamp.
				foreach (object column in columnView.Columns)
				{
					((GridColumn)column).OptionsColumn.AllowSize = true;
				}
			}
		}

		/// <summary>
		/// Check all selected
		/// </summary>
		public void CheckSelectedRows()
		{
			GridView.BeginUpdate();

			// selection defaults to true, so only selected rows are set. Expanded detail rows are
			// still visited and set where they are themselves selected.
			SetCheckerValue(GetDataRows(GridView), true);
			CheckTriState();

			GridView.EndUpdate();

			GridView.PostEditor();
			GridView.LayoutChanged();
		}

		/// <summary>
		/// Same order as RiCheckEdit_EditValueChanged: the pending edit is posted before the states
		/// are read, so counts and the header reflect the latest click.
		/// </summary>
		public void ForceCheckTriState()
		{
			GridView.PostEditor();
			GridView.LayoutChanged();
			CheckTriState();
		}

		/// <summary>
		/// Get checked rows
		/// </summary>
		/// <returns>List of row index checked</returns>
		public int[] GetCheckedRows()
		{
			// Walks only the top-level view, not detail views, and returns row handles rather than
			// visible indices.
			List<int> checkedRows = new List<int>();
			for (int i = 0; i < GridView.RowCount; i++)
			{
				int rowHandle = GridView.GetVisibleRowHandle(i);

				if (!GridView.IsDataRow(rowHandle))
				{
					continue;
				}

				// A null cell counts as checked. For example, with cells true, null, false,
				// handles of the first two rows are returned.
				if ((bool?)GridView.GetRowCellValue(rowHandle, ColChecked) == null)
				{
					checkedRows.Add(rowHandle);

					continue;
				}

				if ((bool)GridView.GetRowCellValue(rowHandle, ColChecked))
				{
					checkedRows.Add(rowHandle);
				}
			}

			return checkedRows.ToArray();
		}

		/// <summary>
		/// Get checked rows
		/// </summary>
		/// <returns>List of checked objects</returns>
		public T[] GetCheckedRowsObjects<T>()
		{
			// Includes detail-view rows, unlike GetCheckedRows, with the same rule that a null
			// Checked counts as checked.
			return GetRowObjects<T>(GetDataRows(GridView), true).ToArray();
		}

		/// <summary>
		/// Get rows as objects
		/// </summary>
		/// <returns>List of objects</returns>
		public List<T> GetRowObjects<T>(List<GridRowSelection> rows, bool check = true)
		{
			List<T> returnList = new List<T>();

			foreach (GridRowSelection gridRowSelection in rows)
			{
				// With check on, rows whose Checked is false are skipped together with their whole
				// detail subtree. True and null rows are included, then their own detail rows are
				// filtered by the same rule.
				if (check)
				{
					if (gridRowSelection.Checked != null)
					{
						if (gridRowSelection.Checked != true)
						{
							continue;
						}
					}

					// The cast to T throws if a row object is not a T, so T must match the row
					// type of every view in the tree, including detail views.
					returnList.Add((T)gridRowSelection.GridView.GetRow(gridRowSelection.Handle));

					if (gridRowSelection.HasDetailView)
					{
						List<T> detailChildRows = GetRowObjects<T>(gridRowSelection.DetailRows, check);
						if (detailChildRows.Count > 0)
						{
							returnList.AddRange(detailChildRows);
						}
					}
				}
				else
				{
					// With check off every row and every expanded detail row is returned, parents
					// before their children.
					returnList.Add((T)gridRowSelection.GridView.GetRow(gridRowSelection.Handle));

					if (gridRowSelection.HasDetailView)
					{
						List<T> detailChildRows = GetRowObjects<T>(gridRowSelection.DetailRows, check);
						if (detailChildRows.Count > 0)
						{
							returnList.AddRange(detailChildRows);
						}
					}
				}
			}

			return returnList;
		}

		/// <summary>
		/// Handle the column specific drawing
		/// </summary>
		public void GridView_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
		{
			if (e.Column == ColChecked)
			{
				// The tri-state is recomputed on every header paint, so the header always matches
				// the current cell values even after edits that bypass this helper.
				CheckTriState();

				// Clearing the inner elements lets the painter draw only the header background,
				// and the check box is drawn over it.
				e.Info.InnerElements.Clear();
				e.Painter.DrawObject(e.Info);

				RiCheckEdit.Caption = e.Column.Caption;
				DrawCheckBox(e.Graphics, e.Bounds, TriStateVal);
				RiCheckEdit.Caption = string.Empty;
				// Handled stops the grid from drawing its default header over the custom one.
				e.Handled = true;
			}
		}

		/// <summary>
		/// Handle the MouseClick event within the ControlColumn column
		/// </summary>
		public void GridView_MouseDown(object sender, MouseEventArgs e)
		{
			// The hit test is taken from the sender, while the actions below use the helper's own
			// GridView.
			GridHitInfo info = (sender as GridView).CalcHitInfo(e.Location);

			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			if (info.HitTest == GridHitTest.Column)
			{
				if (info.Column == ColChecked)
				{
					GridView.BeginUpdate();

					// A mixed (null) or all-unchecked header checks every row, and an all-checked
					// header unchecks every row. The header therefore never cycles to the mixed
					// state by clicking.
					if (TriStateVal == null)
					{
						SetCheckerValue(GetDataRows(GridView), true, false);
					}
					else if (TriStateVal == false)
					{
						SetCheckerValue(GetDataRows(GridView), true, false);
					}
					else if (TriStateVal == true)
					{
						SetCheckerValue(GetDataRows(GridView), false, false);
					}

					CheckTriState();

					GridView.EndUpdate();

					GridView.PostEditor();
					GridView.LayoutChanged();
				}
			}
			else if (info.HitTest == GridHitTest.RowIndicator)
			{
				// Only acts when the hit column's field is named "Checker". It then toggles that
				// single row's value.
				if (info.Column.FieldName == "Checker")
				{
					ChangeColCheckerValue(info.RowHandle);
				}
			}
		}

		/// <summary>
		/// Show Popup menu when right mouse button is clicked on the grid
		/// </summary>
		public void GridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
		{
			GridMenuType menuType = e.MenuType;

			// Starts by allowing the grid's own menu. It is switched off further down only when
			// the row PopupMenu is shown instead.
			e.Allow = true;

			//hide some popup menu items
			if (e.Menu != null)
			{
				foreach (DXMenuItem item in e.Menu.Items)
				{
					// Item tags are cast to GridStringId, so every item in the shown menu is
					// expected to carry such a tag. Best fit and the footer min, max and count
					// summaries are hidden.
					if ((GridStringId) item.Tag == GridStringId.MenuColumnBestFit)
					{
						item.Visible = false;
					}
					else if ((GridStringId) item.Tag == GridStringId.MenuFooterSumMin)
					{
						item.Visible = false;
					}
					else if ((GridStringId) item.Tag == GridStringId.MenuFooterSumMax)
					{
						item.Visible = false;
					}
					else if ((GridStringId) item.Tag == GridStringId.MenuFooterCount)
					{
						item.Visible = false;
					}
				}
			}

			if (menuType == GridMenuType.GroupRow || menuType == GridMenuType.User || menuType == GridMenuType.Row)
			{
				// For a group row, the group menu is configured from the clicked row before being
				// shown. Expand and Collapse show only the one that applies, and both carry the
				// row handle in Tag for their click handlers.
				if (menuType == GridMenuType.GroupRow && e.HitInfo.RowInfo.IsGroupRow)
				{
					//Update expand/collapse group options based on which group is selected
					for (int i = 0; i < PopupMenuGroupRow.ItemLinks.Count; i++)
					{
						if (PopupMenuGroupRow.ItemLinks[i].Item.Name == "btnExpand")
						{
							PopupMenuGroupRow.ItemLinks[i].Visible = e.HitInfo.RowInfo.IsGroupRowExpanded ? false : true;
							PopupMenuGroupRow.ItemLinks[i].Item.Tag = e.HitInfo.RowHandle;
						}

						if (PopupMenuGroupRow.ItemLinks[i].Item.Name == "btnCollapse")
						{
							PopupMenuGroupRow.ItemLinks[i].Visible = e.HitInfo.RowInfo.IsGroupRowExpanded;
							PopupMenuGroupRow.ItemLinks[i].Item.Tag = e.HitInfo.RowHandle;
						}

						if (PopupMenuGroupRow.ItemLinks[i].Item.Name == "btnUngroup")
						{
							GridGroupRowInfo groupRowInfo = e.HitInfo.RowInfo as GridGroupRowInfo;
							// Ungroup stores the grouped column in its Tag, which
							// BtnUngroup_ItemClick then ungroups.
							PopupMenuGroupRow.ItemLinks[i].Item.Tag = groupRowInfo.Column;
						}
					}

					//show PopupMenuGroupRow Menu
					PopupMenuGroupRow.ShowPopup(((Control)GridView.GridControl).PointToScreen(e.Point));
				}
				else
				{
					//also show PopupMenu with rows
					if (PopupMenu != null)
					{
						// Suppresses the grid's default menu so the two menus do not both appear.
						e.Allow = false;
						PopupMenu.ShowPopup(((Control)GridView.GridControl).PointToScreen(e.Point));
					}
				}
			}
		}

		/// <summary>
		/// Initialize multiple selection check box grid
		/// </summary>
		public void SetupMultiSelection()
		{
			// Forces initialization so VisibleColumns and VisibleIndex hold their final values
			// before they are captured.
			GridView.GridControl.ForceInitialize();

			List<GridColumn> visibleColumns = new List<GridColumn>();
			Dictionary<GridColumn, int> visibleIndex = new Dictionary<GridColumn, int>();

			foreach (GridColumn column in GridView.VisibleColumns)
			{
				visibleColumns.Add(column);
				// Every recorded index is shifted by one to make room for the check column. For
				// example, columns at 0, 1 and 2 are re-added at 1, 2 and 3.
				visibleIndex.Add(column, column.VisibleIndex + 1);
			}

			// Columns that were hidden are not recorded, so after Clear they are not re-added.
			GridView.Columns.Clear();

			GridView.Columns.Capacity++;

			GridView.OptionsBehavior.Editable = true;
			GridView.OptionsBehavior.ReadOnly = false;

			// Create a check box edit and assign it to the repository
			RepositoryItemCheckEdit repositoryItemCheckEdit = GridView.GridControl.RepositoryItems.Add("CheckEdit") as RepositoryItemCheckEdit;
			repositoryItemCheckEdit.CheckStyle = CheckStyles.UserDefined;
			// Editing a check cell goes through RiCheckEdit_EditValueChanged, which commits the
			// value and refreshes the tri-state and counts.
			repositoryItemCheckEdit.EditValueChanged += RiCheckEdit_EditValueChanged;

			RiCheckEdit = repositoryItemCheckEdit;

			//create column for checkbox
			GridColumn colCheck = new GridColumn();
			colCheck.Name = "colChecked";
			// Every read and write of checks uses this field name, either by string or through
			// ColChecked.
			colCheck.FieldName = "Checker";
			colCheck.Caption = "Checker";
			colCheck.Visible = true;
			// At 96 DPI or lower this is 24 pixels. At 144 DPI, for example, it scales to 36.
			colCheck.Width = ScaleHorizontal(24);
			colCheck.OptionsColumn.AllowMove = false;
			colCheck.OptionsFilter.AllowFilter = false;
			colCheck.OptionsColumn.AllowSize = false;
			colCheck.OptionsColumn.ShowCaption = false;
			colCheck.OptionsColumn.FixedWidth = true;
			colCheck.OptionsColumn.AllowEdit = true;
			colCheck.OptionsColumn.ReadOnly = false;
			colCheck.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			colCheck.OptionsColumn.AllowShowHide = false;
			colCheck.ColumnEdit = repositoryItemCheckEdit;
			colCheck.VisibleIndex = 1;

			ColChecked = colCheck;

			GridView.Columns.Add(colCheck);

			foreach (GridColumn column in visibleColumns)
			{
				column.Visible = true;

				if (visibleIndex.TryGetValue(column, out int index))
				{
					column.VisibleIndex = index;
				}

				GridView.Columns.Add(column);
			}

			//other ustaw
			GridView.OptionsSelection.MultiSelect = true;
			GridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
			GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			GridView.OptionsSelection.EnableAppearanceFocusedRow = true;
			GridView.OptionsSelection.EnableAppearanceHideSelection = false;
			GridView.OptionsSelection.CheckBoxSelectorColumnWidth = ScaleHorizontal(24);
			GridView.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
			GridView.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;

			GridView.OptionsMenu.EnableColumnMenu = true;
			GridView.OptionsMenu.EnableGroupPanelMenu = true;
			GridView.OptionsMenu.ShowConditionalFormattingItem = false;

			GridView.OptionsView.ShowIndicator = false;

			GridView.Appearance.SelectedRow.Reset();

			// Created here for CheckColumnWidth, which assigns it to columns wide enough to need
			// wrapping.
			RepositoryItemMemoEdit memoEdit = GridView.GridControl.RepositoryItems.Add("MemoEdit") as RepositoryItemMemoEdit;
			memoEdit.WordWrap = true;
			memoEdit.ScrollBars = ScrollBars.None;

			MemoEdit = memoEdit;

			GridView.PostEditor();
			GridView.LayoutChanged();

			
		}

		/// <summary>
		/// Initialize single selection grid
		/// </summary>
		public void SetupSingleSelection()
		{
			GridView.GridControl.ForceInitialize();

			GridView.OptionsBehavior.Editable = true;
			GridView.OptionsBehavior.ReadOnly = false;

			// Every column is made read-only, so single-selection grids have no editable check
			// column.
			foreach (GridColumn column in GridView.Columns)
			{
				column.OptionsColumn.AllowEdit = false;
				column.OptionsColumn.ReadOnly = true;
			}

			//other settings
			GridView.OptionsSelection.MultiSelect = false;
			GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			GridView.OptionsSelection.EnableAppearanceFocusedRow = true;
			GridView.OptionsSelection.EnableAppearanceHideSelection = false;
			GridView.OptionsSelection.CheckBoxSelectorColumnWidth = ScaleHorizontal(24);
			GridView.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
			GridView.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;

			GridView.OptionsView.ShowIndicator = false;

			GridView.FocusRectStyle = DrawFocusRectStyle.None;
			GridView.Appearance.SelectedRow.Reset();

			RepositoryItemMemoEdit memoEdit = GridView.GridControl.RepositoryItems.Add("MemoEdit") as RepositoryItemMemoEdit;
			memoEdit.WordWrap = true;
			memoEdit.ScrollBars = ScrollBars.None;
			
			MemoEdit = memoEdit;

			GridView.PostEditor();
			GridView.LayoutChanged();
		}

		/// <summary>
		/// Uncheck all rows
		/// </summary>
		public void UncheckAllRows()
		{
			GridView.BeginUpdate();

			SetCheckerValue(GetDataRows(GridView), false, false);
			CheckTriState();

			GridView.EndUpdate();

			GridView.PostEditor();
			GridView.LayoutChanged();
		}

		/// <summary>
		/// Uncheck all selected
		/// </summary>
		public void UncheckSelectedRows()
		{
			GridView.BeginUpdate();

			SetCheckerValue(GetDataRows(GridView), false);
			CheckTriState();

			GridView.EndUpdate();

			GridView.PostEditor();
			GridView.LayoutChanged();
		}

		#endregion

		#region private methods

		/// <summary>
		/// Check all rows
		/// </summary>
		private void BtnCheckAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			CheckAllRows();
		}

		/// <summary>
		/// Check all selected
		/// </summary>
		private void BtnCheckSelected_ItemClick(object sender, ItemClickEventArgs e)
		{
			CheckSelectedRows();
		}

		/// <summary>
		/// Collapse group row
		/// </summary>
		private void BtnCollapse_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Tag holds the group row handle stored in GridView_PopupMenuShowing. The handle is
			// checked again because the grid may have changed since the menu opened.
			int rowHandle = (int)e.Item.Tag;

			if (GridView.IsValidRowHandle(rowHandle))
			{
				GridView.CollapseGroupRow(rowHandle);
			}
		}

		/// <summary>
		/// Collapse all groups
		/// </summary>
		private void BtnCollapseAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			GridView.CollapseAllGroups();
		}

		/// <summary>
		/// Expand group row
		/// </summary>
		private void BtnExpand_ItemClick(object sender, ItemClickEventArgs e)
		{
			int rowHandle = (int)e.Item.Tag;

			if (GridView.IsValidRowHandle(rowHandle))
			{
				GridView.ExpandGroupRow(rowHandle);
			}
		}

		/// <summary>
		/// Expand all groups
		/// </summary>
		private void BtnExpandAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			GridView.ExpandAllGroups();
		}

		/// <summary>
		/// Select all rows
		/// </summary>
		private void BtnSelectAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			GridView.SelectAll();
		}

		/// <summary>
		/// Uncheck all rows
		/// </summary>
		private void BtnUncheckAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			UncheckAllRows();
		}

		/// <summary>
		/// Uncheck all selected
		/// </summary>
		private void BtnUncheckSelected_ItemClick(object sender, ItemClickEventArgs e)
		{
			UncheckSelectedRows();
		}

		/// <summary>
		/// Ungroup column
		/// </summary>
		private void BtnUngroup_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Tag holds the grouped column stored when the group menu opened. The null check
			// covers a click before any group menu has been shown.
			GridColumn groupColumn = (GridColumn)e.Item.Tag;

			if (groupColumn != null)
			{
				groupColumn.UnGroup();
			}
		}

		/// <summary>
		/// Change checker value for clicked row
		/// </summary>
		private void ChangeColCheckerValue(int rowHandle)
		{
			GridView.BeginUpdate();

			// Inverts the stored value. The cast expects the cell to hold a bool.
			GridView.SetRowCellValue(rowHandle, "Checker", !(bool)GridView.GetRowCellValue(rowHandle, "Checker"));

			GridView.EndUpdate();
		}

		/// <summary>
		/// Check all rows
		/// </summary>
		private void CheckAllItem_Click(object sender, EventArgs e)
		{
			CheckAllRows();
		}

		/// <summary>
		/// Check all selected
		/// </summary>
		private void CheckSelectedItem_Click(object sender, EventArgs e)
		{
			CheckSelectedRows();
		}

		/// <summary>
		/// Check tri-state value
		/// </summary>
		private void CheckTriState()
		{
			List<bool?> chckStates = new List<bool?>();

			int numSelectedRows = 0;

			// Only top-level rows are considered. Detail-view rows affect neither the tri-state
			// nor the counts.
			foreach (var g in GetDataRows(GridView))
			{
				chckStates.Add(g.Checked);

				if (g.Selected)
				{
					numSelectedRows++;
				}
			}

			if (chckStates.Count > 0)
			{
				// All() on the bool? values means any null cell makes the result mixed. For
				// example, [true, true] gives true, [false, false] gives false, and [true, null]
				// gives null.
				if (chckStates.All(i => i == true))
				{
					TriStateVal = true;
				}
				else if (chckStates.All(i => i == false))
				{
					TriStateVal = false;
				}
				else
				{
					TriStateVal = null;
				}
			}
			else
			{
				// With no data rows the header shows unchecked.
				TriStateVal = false;
			}

			// Counts only rows whose value is exactly true, so null rows are not counted here even
			// though GetCheckedRows treats them as checked.
			OnCheckedChanged(chckStates.Where(i => i == true).Count());
			OnSelectedChanged(numSelectedRows);
		}

		/// <summary>
		/// Clear selection
		/// </summary>
		private void ClearSelectionItem_Click(object sender, EventArgs e)
		{
			GridView.ClearSelection();
		}

		/// <summary>
		/// ContextMenu_Opening
		/// </summary>
		private void ContextMenu_Opening(object sender, CancelEventArgs e)
		{
			if (sender is ContextMenuStrip contextMenu)
			{
				// Exactly one selected row hides the check and uncheck selected items. Zero or
				// several show them, unlike the bar popup, which also hides them for zero.
				if (GridView.SelectedRowsCount == 1)
				{
					for (int i = 0; i < contextMenu.Items.Count; i++)
					{
						if (contextMenu.Items[i].Name == "checkSelectedToolStripItem")
						{
							// The item before Check selected is the separator inserted with it, so
							// hiding both avoids a dangling separator.
							contextMenu.Items[i - 1].Visible = false;
							contextMenu.Items[i].Visible = false;
						}

						if (contextMenu.Items[i].Name == "uncheckSelectedToolStripItem")
						{
							contextMenu.Items[i].Visible = false;
						}
					}
				}
				else
				{
					for (int i = 0; i < contextMenu.Items.Count; i++)
					{
						if (contextMenu.Items[i].Name == "checkSelectedToolStripItem")
						{
							contextMenu.Items[i - 1].Visible = true;
							contextMenu.Items[i].Visible = true;
						}

						if (contextMenu.Items[i].Name == "uncheckSelectedToolStripItem")
						{
							contextMenu.Items[i].Visible = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Get data rows
		/// </summary>
		/// <returns>List of GridView row selection</returns>
		private void DrawCheckBox(System.Drawing.Graphics g, System.Drawing.Rectangle r, bool? Checked)
		{
			// The header checkbox: checked, unchecked, or the mixed state for null.
			int size = Math.Min(13, Math.Min(r.Width, r.Height));
			var box = new System.Drawing.Rectangle(r.X + (r.Width - size) / 2, r.Y + (r.Height - size) / 2, size, size);
			ControlPaint.DrawCheckBox(g, box, Checked == true ? ButtonState.Checked : Checked == null ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal);
		}
		/// <summary>
		/// Visible index i is converted to a handle because handles differ from display order once
		/// rows are grouped or sorted. Group rows are skipped.
		/// </summary>
		private List<GridRowSelection> GetDataRows(GridView gridView)
		{
			List<GridRowSelection> rowSelections = new List<GridRowSelection>();
			for (int i = 0; i < gridView.RowCount; i++)
			{
				//get row handle of the visible row
				int rowHandle = gridView.GetVisibleRowHandle(i);

				//Rows can be data rows or grouping rows and we need to take only data rows
				if (!gridView.IsDataRow(rowHandle)) continue;

				GridRowSelection gridRowSelection = new GridRowSelection();
				gridRowSelection.Handle = rowHandle;
				gridRowSelection.GridView = gridView;
				gridRowSelection.Selected = gridView.IsRowSelected(rowHandle);
				gridRowSelection.Checked = gridView.GetRowCellValue(rowHandle, "Checker") as bool?;

				// Only expanded master rows are recursed into, through the detail view currently
				// shown. Collapsed details are not read.
				if (gridView.IsMasterRow(rowHandle) && gridView.GetMasterRowExpanded(rowHandle))
				{
					gridRowSelection.HasDetailView = true;
					// This is a detail view or a modified child grid
					GridView detailView = gridView.GetVisibleDetailView(rowHandle) as GridView;
					gridRowSelection.DetailRows = GetDataRows(detailView);
				}

				rowSelections.Add(gridRowSelection);
			}

			return rowSelections;
		}

		/// <summary>
		/// OnCheckedChanged
		/// </summary>
		/// <param name="numRows"></param>
		private void OnCheckedChanged(int numRows)
		{
			// The view is used as the sender so subscribers can tell which grid the count belongs
			// to.
			NumCheckedChanged?.Invoke(GridView, numRows);
		}

		/// <summary>
		/// OnSelectedChanged
		/// </summary>
		/// <param name="numRows"></param>
		private void OnSelectedChanged(int numRows)
		{
			NumSelectedChanged?.Invoke(GridView, numRows);
		}

		/// <summary>
		/// Show popup menu before popup is menu invoked
		/// </summary>
		private void PopupMenu_BeforePopup(object sender, CancelEventArgs e)
		{
			if (sender is PopupMenu popup)
			{
				int rowSelCount = 0;

				// Counts selected data rows in the main view plus those in detail level 0 of each
				// expanded master row. For example, one selected parent and one selected detail
				// row give 2, which shows the selection items.
				for (int i = 0; i < GridView.RowCount; i++)
				{
					int rowHandle = GridView.GetVisibleRowHandle(i);

					if (!GridView.IsDataRow(rowHandle))
					{
						continue;
					}

					if (GridView.IsRowSelected(rowHandle))
					{
						rowSelCount++;
					}

					if (GridView.IsMasterRow(rowHandle) && GridView.GetMasterRowExpanded(rowHandle))
					{
						GridView detailView = GridView.GetDetailView(rowHandle, 0) as GridView;
						for (int detailRow = 0; detailRow < detailView.RowCount; detailRow++)
						{
							int detailRowHandle = detailView.GetVisibleRowHandle(detailRow);

							if (!detailView.IsDataRow(detailRowHandle))
							{
								continue;
							}

							if (detailView.IsRowSelected(detailRowHandle))
							{
								rowSelCount++;
							}
						}
					}
				}

				//at most one item is selected
				if (rowSelCount <= 1)
				{
					for (int i = 0; i < popup.ItemLinks.Count; i++)
					{
						if (popup.ItemLinks[i].Item.Name == "btnCheckSelected")
						{
							popup.ItemLinks[i].Visible = false;
						}

						if (popup.ItemLinks[i].Item.Name == "btnUncheckSelected")
						{
							popup.ItemLinks[i].Visible = false;
						}
					}
				}
				else
				{
					for (int i = 0; i < popup.ItemLinks.Count; i++)
					{
						if (popup.ItemLinks[i].Item.Name == "btnCheckSelected")
						{
							popup.ItemLinks[i].Visible = true;
							// Restores the separator before Check selected whenever it is shown.
							popup.ItemLinks[i].BeginGroup = true;
						}

						if (popup.ItemLinks[i].Item.Name == "btnUncheckSelected")
						{
							popup.ItemLinks[i].Visible = true;
						}
					}
				}

				// Re-initializes the manager so the visibility changes apply to the menu being
				// opened.
				popup.Manager.ForceInitialize();
			}
		}

		private void RiCheckEdit_EditValueChanged(object sender, EventArgs e)
		{
			// The check editor's value is committed to the cell first. Without it, CheckTriState
			// would read the value from before the click.
			GridView.PostEditor();
			GridView.LayoutChanged();
			CheckTriState();
		}

		private int ScaleHorizontal(int width)
		{
			// Only widths below 25 are scaled, and only above 96 DPI. Small fixed widths such as
			// the 24-pixel check column grow with DPI, while larger limits such as 350 are left
			// unchanged.
			if (ServersGrid.Dpi > 96f)
			{
				if (width < 25)
				{
					width = (int)(width * (ServersGrid.Dpi / 96f));
				}
			}

			return width;
		}

		/// <summary>
		/// Select all rows
		/// </summary>
		private void SelectAllitem_Click(object sender, EventArgs e)
		{
			GridView.SelectAll();
		}

		/// <summary>
		/// Set checker on all items to the specified value
		/// </summary>
		private void SetCheckerValue(List<GridRowSelection> gridRowSelection, bool value, bool selection = true)
		{
			// An empty list does nothing. Otherwise the first row's view stands for the whole
			// list, since all rows in one list come from the same view.
			if (gridRowSelection.Count > 0)
			{
				GridRowSelection firstRowSelection = gridRowSelection.FirstOrDefault();

				// Detail views are batched here, while the main view is batched by the public
				// caller.
				if (firstRowSelection.GridView != GridView)
				{
					firstRowSelection.GridView.BeginUpdate();
				}

				foreach (GridRowSelection rowSelection in gridRowSelection)
				{
					if (selection)
					{
						if (rowSelection.Selected)
						{
							rowSelection.GridView.SetRowCellValue(rowSelection.Handle, "Checker", value);
						}

						if (rowSelection.DetailRows.Count > 0)
						{
							// In selection mode, child rows are visited even when their parent is
							// not selected, so a selected detail row is set under an unselected
							// master.
							SetCheckerValue(rowSelection.DetailRows, value);
						}
					}
					else
					{
						rowSelection.GridView.SetRowCellValue(rowSelection.Handle, "Checker", value);

						if (rowSelection.DetailRows.Count > 0)
						{
							// In all-rows mode the whole subtree is set, keeping selection off for
							// the recursion.
							SetCheckerValue(rowSelection.DetailRows, value, false);
						}
					}
				}

				if (firstRowSelection.GridView != GridView)
				{
					firstRowSelection.GridView.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Uncheck all rows
		/// </summary>
		private void UncheckAllItem_Click(object sender, EventArgs e)
		{
			UncheckAllRows();
		}

		/// <summary>
		/// Uncheck all selected
		/// </summary>
		private void UncheckSelectedItem_Click(object sender, EventArgs e)
		{
			UncheckSelectedRows();
		}

		#endregion
	}
}

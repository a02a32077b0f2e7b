/*
 * Adds a checkbox column bound to the "Checker" field to a DevExpress GridView, and handles row
 * checking, selection and grouping commands through bar and context menus. SetupMultiSelection
 * rebuilds the columns with that check column first and assigns ColChecked, RiCheckEdit and
 * MemoEdit, so it must run before the checking, header-drawing and width features. Each check
 * operation collects visible data rows, including rows of expanded detail views, into a
 * GridRowSelection tree with GetDataRows, writes "Checker" values through SetCheckerValue, then
 * calls CheckTriState. CheckTriState recomputes the header's three-state value, kept in
 * TriStateVal, and raises NumCheckedChanged and NumSelectedChanged with the current counts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Manage.UI.Controls;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace SelsaRen.Manage.UI.Classes
{
	public class GridViewHelper
	{
		/// <summary>
		/// Header checkbox state: true when every visible top-level data row is checked, false when
		/// none is or there are no data rows, null for a mix. Only CheckTriState writes it; the
		/// header painter and the header click handler read it.
		/// </summary>
		bool? TriStateVal { get; set; } = false;

		/// <summary>
		/// Stores the view only; no columns, editors or menus exist until one of the Setup methods
		/// or the menu-adding methods runs.
		/// </summary>
		public GridViewHelper(GridView gridView)
		{
			this.GridView = gridView;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Data")]
		public GridView GridView { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Data")]
		public PopupMenu PopupMenu { get; set; }

		/// <summary>
		/// Set by SetupMultiSelection to the added check column. GetCheckedRows reads cells through
		/// this column, while other methods address the same column by its field name "Checker".
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Data")]
		GridColumn ColChecked { get; set; }

		/// <summary>
		/// Assigned by SetupMultiSelection or SetupSingleSelection. CheckColumnWidth hands it to
		/// wide columns, so it stays null if neither setup method has run.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Data")]
		RepositoryItemMemoEdit MemoEdit { get; set; }

		/// <summary>
		/// Built by AddBarItemLinkToExistingPopup. GridView_PopupMenuShowing reads it for group
		/// rows, so that method must have run before a group row is right-clicked.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Data")]
		PopupMenu PopupMenuGroupRow { get; set; }

		/// <summary>
		/// The check editor created in SetupMultiSelection. Besides editing cells, it supplies the
		/// view info and painter that DrawCheckBox uses for the header box.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Data")]
		RepositoryItemCheckEdit RiCheckEdit { get; set; }

		/// <summary>
		/// An event raised when selected rows are checked or unchecked
		/// </summary>
		public event System.EventHandler<int> NumCheckedChanged;

		/// <summary>
		/// An event raised when rows are selected or unselected
		/// </summary>
		public event System.EventHandler<int> NumSelectedChanged;

		#region Basic supportive models

		/// <summary>
		/// One visible data row as captured by GetDataRows: its handle and owning view, its
		/// selection state, and its "Checker" value (null when the cell does not hold a bool). For
		/// an expanded master row it also holds the same data for the rows of its visible detail
		/// view.
		/// </summary>
		public class GridRowSelection
		{
			/// <summary>
			/// Starts as an empty list, so code that walks the tree can test DetailRows.Count on
			/// rows with no expanded detail without a null check.
			/// </summary>
			public List<GridRowSelection> DetailRows { get; set; } = new List<GridRowSelection>();
			public bool? Checked { get; set; }
			public GridView GridView { get; set; }
			public int Handle { get; set; }
			public bool HasDetailView { get; set; }
			public bool Selected { get; set; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Merges the check and selection commands into an existing bar popup and builds a separate
		/// popup for group rows. Position -1 appends, 0 puts the commands first, and a larger index
		/// inserts them there, clamped to the current link count.
		/// </summary>
		public void AddBarItemLinkToExistingPopup(PopupMenu popupMenu, int position = -1)
		{
			PopupMenu = popupMenu;
			// Clamp: with 4 existing links and position 9, the commands are inserted at 4, which
			// places them after the last link.
			if (position > popupMenu.ItemLinks.Count)
			{
				position = popupMenu.ItemLinks.Count;
			}
			DevExpress.Utils.ImageCollection imageCollection;
			BarManager barManager = popupMenu.Manager;
			// Reuses the bar manager's image list when it is an ImageCollection. The cast yields
			// null for any other image list type, and the fallback below then creates a new
			// collection sized to the icon.
			if (barManager.Images != null)
			{
				imageCollection = barManager.Images as DevExpress.Utils.ImageCollection;
			}
			else
			{
				imageCollection = new DevExpress.Utils.ImageCollection();
				// The icon here only supplies the image size; it is not added to the collection.
				var img = Icons.Select.Small(); // any image of the standard size - 16x16
				imageCollection.ImageSize = new Size(img.Width, img.Height);
			}

			//fallback: just initialize
			if (imageCollection == null)
			{
				imageCollection = new DevExpress.Utils.ImageCollection();
				var img = Icons.Select.Small(); // any image of the standard size - 16x16
				imageCollection.ImageSize = new Size(img.Width, img.Height);
			}
			//assign for the barmanager
			barManager.Images = imageCollection;

			//add image, can add your on
			int selectAllIndex = imageCollection.Images.Add(Icons.Select.Small());
			// Each Add returns the index the buttons below use as ImageIndex. expandIndex holds
			// the CheckAll icon and exportIndex the UncheckSelected icon, and the buttons are
			// paired with them accordingly.
			int expandIndex = imageCollection.Images.Add(Icons.CheckAll.Small());
			int clearIndex = imageCollection.Images.Add(Icons.UncheckAll.Small());
			int indIndex = imageCollection.Images.Add(Icons.CheckSelected.Small());
			int exportIndex = imageCollection.Images.Add(Icons.UncheckSelected.Small());

			//create barbuttonitem
			var btnSelectAll = new BarButtonItem();
			//set image index
			btnSelectAll.ImageIndex = selectAllIndex;
			btnSelectAll.Caption = "Select all";
			btnSelectAll.Name = "btnSelectAll";
			//add event
			btnSelectAll.ItemClick += BtnSelectAll_ItemClick;
			// Registers the item with the same manager that owns the popup; the links created
			// below refer to these items.
			barManager.Items.Add(btnSelectAll);

			//create barbuttonitem
			var btnCheckSelected = new BarButtonItem();
			//set image index
			btnCheckSelected.ImageIndex = indIndex;
			btnCheckSelected.Caption = "Check selected";
			btnCheckSelected.Name = "btnCheckSelected";
			//add event
			btnCheckSelected.ItemClick += BtnCheckSelected_ItemClick;
			barManager.Items.Add(btnCheckSelected);

			//create barbuttonitem
			var btnUncheckSelected = new BarButtonItem();
			//set image index
			btnUncheckSelected.ImageIndex = exportIndex;
			btnUncheckSelected.Caption = "Uncheck selected";
			btnUncheckSelected.Name = "btnUncheckSelected";
			//add event
			btnUncheckSelected.ItemClick += BtnUncheckSelected_ItemClick;
			barManager.Items.Add(btnUncheckSelected);


			var btnCheckAll = new BarButtonItem();
			//set image index
			btnCheckAll.ImageIndex = expandIndex;
			btnCheckAll.Caption = "Check all";
			btnCheckAll.Name = "btnCheckAll";
			//add event
			btnCheckAll.ItemClick += BtnCheckAll_ItemClick;
			barManager.Items.Add(btnCheckAll);

			//create barbuttonitem
			var btnUncheckAll = new BarButtonItem();
			//set image index
			btnUncheckAll.ImageIndex = clearIndex;
			btnUncheckAll.Caption = "Uncheck all";
			btnUncheckAll.Name = "btnUncheckAll";
			//add event
			btnUncheckAll.ItemClick += BtnUncheckAll_ItemClick;
			barManager.Items.Add(btnUncheckAll);

			//to take effect after add new item via code
			popupMenu.Manager.ForceLinkCreate();

			// Select all stands apart, Check/Uncheck selected form one group and Check/Uncheck all
			// another. BeginGroup draws a separator above a link, and in the append case the bool
			// argument of Add sets that flag.
			if (position < 0)
			{
				//add barbuttonitem to popup menu
				popupMenu.ItemLinks.Add(btnSelectAll, true);
				popupMenu.ItemLinks.Add(btnCheckSelected, true);
				popupMenu.ItemLinks.Add(btnUncheckSelected, false);
				popupMenu.ItemLinks.Add(btnCheckAll, true);
				popupMenu.ItemLinks.Add(btnUncheckAll, false);
			}
			else if (position == 0)
			{
				// At the top, Select all gets no separator above it. position is advanced after
				// each insert so the five links stay in order.
				var selectAllItemLink = popupMenu.ItemLinks.Insert(position++, btnSelectAll);
				selectAllItemLink.BeginGroup = false;
				var checkSelectedItemLink = popupMenu.ItemLinks.Insert(position++, btnCheckSelected);
				checkSelectedItemLink.BeginGroup = true;
				var uncheckSelectedItemLink = popupMenu.ItemLinks.Insert(position++, btnUncheckSelected);
				uncheckSelectedItemLink.BeginGroup = false;
				var checkAllItemLink = popupMenu.ItemLinks.Insert(position++, btnCheckAll);
				checkAllItemLink.BeginGroup = true;
				var uncheckAllItemLink = popupMenu.ItemLinks.Insert(position++, btnUncheckAll);
				uncheckAllItemLink.BeginGroup = false;
			}
			else if (position > 0)
			{
				// The link just before the insertion point decides how Select all is grouped. In
				// both branches, the link that ends up after the inserted block, if any, begins a
				// group so the commands stay apart from what follows.
				var itemLink = popupMenu.ItemLinks[position - 1];
				if (itemLink.BeginGroup)
				{
					var selectAllItemLink = popupMenu.ItemLinks.Insert(position++, btnSelectAll);
					selectAllItemLink.BeginGroup = true;
					var checkSelectedItemLink = popupMenu.ItemLinks.Insert(position++, btnCheckSelected);
					checkSelectedItemLink.BeginGroup = true;
					var uncheckSelectedItemLink = popupMenu.ItemLinks.Insert(position++, btnUncheckSelected);
					uncheckSelectedItemLink.BeginGroup = false;
					var checkAllItemLink = popupMenu.ItemLinks.Insert(position++, btnCheckAll);
					checkAllItemLink.BeginGroup = true;
					var uncheckAllItemLink = popupMenu.ItemLinks.Insert(position++, btnUncheckAll);
					uncheckAllItemLink.BeginGroup = false;
					// After five inserts, position points at the first original link that followed
					// the block. Equality with Count means the block went in at the end.
					if (popupMenu.ItemLinks.Count != position)
					{
						BarItemLink next_itemLink = popupMenu.ItemLinks[position];
						next_itemLink.BeginGroup = true;
					}
				}
				else
				{
					var selectAllItemLink = popupMenu.ItemLinks.Insert(position++, btnSelectAll);
					selectAllItemLink.BeginGroup = false;

					// position has already been incremented here, so any original position of 1 or
					// more makes it at least 2. For example, inserting at 1 yields 2 and Select
					// all begins a group; this holds for every insert in this branch.
					if (position > 1)
					{
						//SelectAll always needs to begin a new group
						selectAllItemLink.BeginGroup = true;
					}

					var checkSelectedItemLink = popupMenu.ItemLinks.Insert(position++, btnCheckSelected);
					checkSelectedItemLink.BeginGroup = true;
					var uncheckSelectedItemLink = popupMenu.ItemLinks.Insert(position++, btnUncheckSelected);
					uncheckSelectedItemLink.BeginGroup = false;
					var checkAllItemLink = popupMenu.ItemLinks.Insert(position++, btnCheckAll);
					checkAllItemLink.BeginGroup = true;
					var uncheckAllItemLink = popupMenu.ItemLinks.Insert(position++, btnUncheckAll);
					uncheckAllItemLink.BeginGroup = false;
					if (popupMenu.ItemLinks.Count != position)
					{
						//with one level-back item adjustment
						BarItemLink next_itemLink = popupMenu.ItemLinks[position];
						next_itemLink.BeginGroup = true;
					}
				}
			}

			// The handler decides on each opening whether Check/Uncheck selected are shown, based
			// on how many rows are selected.
			popupMenu.BeforePopup += PopupMenu_BeforePopup;

			//to take effect after add new item via code 
			popupMenu.Manager.ForceInitialize();

			// Separate menu for group rows that shares the bar manager and image collection with
			// the main popup. GridView_PopupMenuShowing shows it and stores the clicked group
			// row's handle or column in the item Tags.
			PopupMenuGroupRow = new PopupMenu(barManager);

			//add image, can add your on
			var expand = imageCollection.Images.Add(Icons.ExpandGroupRows.Small());//get icon - index
			var expandAll = imageCollection.Images.Add(Icons.ExpandAllGroupRows.Small());
			var collapse = imageCollection.Images.Add(Icons.CollapseGroupRows.Small());
			var collapseAll = imageCollection.Images.Add(Icons.CollapseAllGroupRows.Small());

			//create barbuttonitem
			var btnExpand = new BarButtonItem();
			//set image index
			btnExpand.ImageIndex = expand;
			btnExpand.Caption = "Expand";
			btnExpand.Name = "btnExpand";
			//add event
			btnExpand.ItemClick += BtnExpand_ItemClick;
			barManager.Items.Add(btnExpand);

			//create barbuttonitem
			var btnExpandAll = new BarButtonItem();
			//set image index
			btnExpandAll.ImageIndex = expandAll;
			btnExpandAll.Caption = "Expand all";
			btnExpandAll.Name = "btnExpandAll";
			//add event
			btnExpandAll.ItemClick += BtnExpandAll_ItemClick;
			barManager.Items.Add(btnExpandAll);

			//create barbuttonitem
			var btnCollapse = new BarButtonItem();
			//set image index
			btnCollapse.ImageIndex = collapse;
			btnCollapse.Caption = "Collapse";
			btnCollapse.Name = "btnCollapse";
			//add event
			btnCollapse.ItemClick += BtnCollapse_ItemClick;
			barManager.Items.Add(btnCollapse);

			//create barbuttonitem
			var btnCollapseAll = new BarButtonItem();
			//set image index
			btnCollapseAll.ImageIndex = collapseAll;
			btnCollapseAll.Caption = "Collapse all";
			btnCollapseAll.Name = "btnCollapseAll";
			//add event
			btnCollapseAll.ItemClick += BtnCollapseAll_ItemClick;
			barManager.Items.Add(btnCollapseAll);

			//create barbuttonitem
			var btnUngroup = new BarButtonItem();
			// Ungroup has no image; its click handler reads the grouping column from the item's
			// Tag.
			btnUngroup.Caption = "Ungroup";
			btnUngroup.Name = "btnUngroup";
			//add event
			btnUngroup.ItemClick += BtnUngroup_ItemClick;
			barManager.Items.Add(btnUngroup);

			//to take effect after add new item via code
			PopupMenuGroupRow.Manager.ForceLinkCreate();

			//add barbuttonitem to popup menu
			PopupMenuGroupRow.ItemLinks.Add(btnExpand, false);
			// Expand and Collapse share the first group. GridView_PopupMenuShowing shows only the
			// one that fits the clicked group row.
			PopupMenuGroupRow.ItemLinks.Add(btnCollapse, false);
			PopupMenuGroupRow.ItemLinks.Add(btnExpandAll, true);
			PopupMenuGroupRow.ItemLinks.Add(btnCollapseAll, false);
			PopupMenuGroupRow.ItemLinks.Add(btnUngroup, true);

			//to take effect after add new item via code 
			PopupMenuGroupRow.Manager.ForceInitialize();
		}

		/// <summary>
		/// WinForms counterpart for a ContextMenuStrip. It inserts Select all, Check/Uncheck
		/// selected and Check/Uncheck all with the same position rules as the bar popup, using
		/// ToolStripSeparator items where the bar popup uses BeginGroup.
		/// </summary>
		public void AddToolstipMenuItemsToExistingContextMenu(ContextMenuStrip contextMenu, int position = -1)
		{
			if (position > contextMenu.Items.Count)
			{
				position = contextMenu.Items.Count;
			}
			// The current items are captured only when the block goes to an index. With position 0
			// they are added again after the inserted items.
			List<ToolStripItem> existingItems = new List<ToolStripItem>();
			if (position >= 0)
			{
				foreach (var item in contextMenu.Items)
				{
					existingItems.Add(item as ToolStripItem);
				}
			}

			//create toolstipmenuiten
			var selectAllToolStripMenuItem = new ToolStripMenuItem();
			selectAllToolStripMenuItem.Text = "Select all";
			selectAllToolStripMenuItem.Name = "selectAllToolStripItem";
			selectAllToolStripMenuItem.Image = Icons.Select.Small();
			selectAllToolStripMenuItem.Click += SelectAllitem_Click;

			//create toolstipmenuiten
			var checkSelectedToolStripMenuItem = new ToolStripMenuItem();
			checkSelectedToolStripMenuItem.Text = "Check selected";
			checkSelectedToolStripMenuItem.Name = "checkSelectedToolStripItem";
			checkSelectedToolStripMenuItem.Image = Icons.CheckSelected.Small();
			checkSelectedToolStripMenuItem.Click += CheckSelectedItem_Click;

			//create toolstipmenuiten
			var uncheckSelectedToolStripMenuItem = new ToolStripMenuItem();
			uncheckSelectedToolStripMenuItem.Text = "Uncheck selected";
			uncheckSelectedToolStripMenuItem.Name = "uncheckSelectedToolStripItem";
			uncheckSelectedToolStripMenuItem.Image = Icons.UncheckSelected.Small();
			uncheckSelectedToolStripMenuItem.Click += UncheckSelectedItem_Click;

			//create toolstipmenuiten
			var checkAllToolStripMenuItem = new ToolStripMenuItem();
			checkAllToolStripMenuItem.Text = "Check all";
			checkAllToolStripMenuItem.Name = "checkAllToolStripItem";
			checkAllToolStripMenuItem.Image = Icons.CheckAll.Small();
			checkAllToolStripMenuItem.Click += CheckAllItem_Click;

			//create toolstipmenuiten
			var uncheckAllToolStripMenuItem = new ToolStripMenuItem();
			uncheckAllToolStripMenuItem.Text = "Uncheck all";
			uncheckAllToolStripMenuItem.Name = "uncheckAllToolStripItem";
			uncheckAllToolStripMenuItem.Image = Icons.UncheckAll.Small();
			uncheckAllToolStripMenuItem.Click += UncheckAllItem_Click;

			//create toolstipmenuiten
			var deselectAllToolStripMenuItem = new ToolStripMenuItem();
			deselectAllToolStripMenuItem.Text = "Clear selection";
			deselectAllToolStripMenuItem.Name = "clearSelectionToolStripItem";
			deselectAllToolStripMenuItem.Click += ClearSelectionItem_Click;

			// When appending, a leading separator parts the block from the existing items, and
			// each group is separated. ContextMenu_Opening relies on the separator that directly
			// precedes Check selected, which every layout here inserts.
			if (position < 0)
			{
				contextMenu.Items.Add(new ToolStripSeparator());
				contextMenu.Items.Add(selectAllToolStripMenuItem);
				contextMenu.Items.Add(new ToolStripSeparator());
				contextMenu.Items.Add(checkSelectedToolStripMenuItem);
				contextMenu.Items.Add(uncheckSelectedToolStripMenuItem);
				contextMenu.Items.Add(new ToolStripSeparator());
				contextMenu.Items.Add(checkAllToolStripMenuItem);
				contextMenu.Items.Add(uncheckAllToolStripMenuItem);
			}
			else if (position == 0)
			{
				contextMenu.Items.Insert(position++, selectAllToolStripMenuItem);
				contextMenu.Items.Insert(position++, new ToolStripSeparator());
				contextMenu.Items.Insert(position++, checkSelectedToolStripMenuItem);
				contextMenu.Items.Insert(position++, uncheckSelectedToolStripMenuItem);
				contextMenu.Items.Insert(position++, new ToolStripSeparator());
				contextMenu.Items.Insert(position++, checkAllToolStripMenuItem);
				contextMenu.Items.Insert(position++, uncheckAllToolStripMenuItem);
				contextMenu.Items.Insert(position++, new ToolStripSeparator());

				foreach (var item in existingItems)
				{
					contextMenu.Items.Add(item);
				}
			}
			else if (position > 0)
			{
				// If the item before the insertion point is already a separator, none is added
				// before Select all.
				var itemLink = contextMenu.Items[position - 1];
				if (itemLink is ToolStripSeparator)
				{
					contextMenu.Items.Insert(position++, selectAllToolStripMenuItem);
					contextMenu.Items.Insert(position++, new ToolStripSeparator());
					contextMenu.Items.Insert(position++, checkSelectedToolStripMenuItem);
					contextMenu.Items.Insert(position++, uncheckSelectedToolStripMenuItem);
					contextMenu.Items.Insert(position++, new ToolStripSeparator());
					contextMenu.Items.Insert(position++, checkAllToolStripMenuItem);
					contextMenu.Items.Insert(position++, uncheckAllToolStripMenuItem);
					// A trailing separator is added only when original items follow the block.
					if (contextMenu.Items.Count != position)
					{
						contextMenu.Items.Insert(position++, new ToolStripSeparator());
					}
				}
				else
				{
					// Checked before any insert, so with position 1 Select all follows the first
					// item with no separator, and from 2 upwards a separator is inserted first.
					if (position > 1)
					{
						//SelectAll always needs to begin a new group
						contextMenu.Items.Insert(position++, new ToolStripSeparator());
					}

					contextMenu.Items.Insert(position++, selectAllToolStripMenuItem);
					contextMenu.Items.Insert(position++, new ToolStripSeparator());
					contextMenu.Items.Insert(position++, checkSelectedToolStripMenuItem);
					contextMenu.Items.Insert(position++, uncheckSelectedToolStripMenuItem);
					contextMenu.Items.Insert(position++, new ToolStripSeparator());
					contextMenu.Items.Insert(position++, checkAllToolStripMenuItem);
					contextMenu.Items.Insert(position++, uncheckAllToolStripMenuItem);
					if (contextMenu.Items.Count != position)
					{
						contextMenu.Items.Insert(position++, new ToolStripSeparator());
					}
				}
			}

			// The handler hides or shows the "selected" items and their leading separator
			// according to the selection count each time the menu opens.
			contextMenu.Opening += ContextMenu_Opening;
		}
		/// <summary>
		/// Sets "Checker" to true on every visible data row and on the rows of expanded detail
		/// views, whether selected or not. BeginUpdate/EndUpdate batch the cell writes into one
		/// repaint, and PostEditor and LayoutChanged afterwards commit any open editor and refresh
		/// the header checkbox.
		/// </summary>
		public void CheckAllRows()
		{
			GridView.BeginUpdate();
			SetCheckerValue(GetDataRows(GridView), true, false);
			CheckTriState();
			GridView.EndUpdate();
			GridView.PostEditor();
			GridView.LayoutChanged();
		}
		/// <summary>
		/// Limit the width of wide columns and switch the row height to automatic when a column was limited
		/// </summary>
		/// <param name="width">The maximal width of a column</param>
		public void CheckColumnWidth(int width = 350)
		{
			// Set when any column was narrowed. It decides below whether rows grow to fit wrapped
			// text or every column becomes resizable again.
			bool hasCell = false;
			foreach (GridColumn column in GridView.Columns)
			{
				// Columns named gcDescription or Value get a fixed cap of 650 instead of the
				// parameter. ScaleHorizontal returns both 650 and the default 350 unchanged,
				// because it only scales values below 25.
				if (column.Name.Equals("gcDescription") || column.Name.Equals("Value"))
				{
					// With the default width, a 400-pixel column becomes 350 and loses user
					// resizing. A 300-pixel column is left as it is and keeps its AllowSize
					// setting for now.
					if (column.Width >= ScaleHorizontal(650))
					{
						column.Width = ScaleHorizontal(650);
						column.OptionsColumn.AllowSize = false;
						hasCell = true;
					}
				}
				else
				{
					if (column.Width >= ScaleHorizontal(width))
					{
						column.Width = ScaleHorizontal(width);
						column.OptionsColumn.AllowSize = false;
						hasCell = true;
					}
				}

			}
			if (hasCell)
			{
				GridView.OptionsView.RowAutoHeight = true;
				// Each narrowed column now has a width equal to its cap, so this test picks up
				// those capped at the parameter width. It also picks up gcDescription or Value
				// columns capped at 650 whenever the parameter is at most 650, and all of them get
				// MemoEdit so their text wraps.
				var gridColumns = GridView.Columns.Where(i => i.Width >= ScaleHorizontal(width));
				foreach (var gridColumn in gridColumns)
				{
					gridColumn.ColumnEdit = MemoEdit;
				}
			}
			else
			{
				// When no column reached its cap, auto row height is turned off and every column
				// becomes resizable again, undoing limits from an earlier call.
				GridView.OptionsView.RowAutoHeight = false;
				//allow resize
				foreach (GridColumn column in GridView.Columns)
				{
					column.OptionsColumn.AllowSize = true;
				}
			}

		}
		/// <summary>
		/// Like CheckAllRows, but "Checker" is set to true only on selected rows, at the top level
		/// or in expanded detail views.
		/// </summary>
		public void CheckSelectedRows()
		{
			GridView.BeginUpdate();
			SetCheckerValue(GetDataRows(GridView), true);
			CheckTriState();
			GridView.EndUpdate();
			GridView.PostEditor();
			GridView.LayoutChanged();
		}

		/// <summary>
		/// Refreshes the header state after code outside this class changes "Checker" values.
		/// PostEditor runs first so the value in an open cell editor is in the row before
		/// CheckTriState reads it.
		/// </summary>
		public void ForceCheckTriState()
		{
			GridView.PostEditor();
			GridView.LayoutChanged();
			CheckTriState();
		}

		/// <summary>
		/// Returns handles of checked visible data rows of the top-level view only; detail views
		/// are not visited. A row whose cell is not a bool is included, so for cells true, null and
		/// false the result holds the first two handles.
		/// </summary>
		public int[] GetCheckedRows()
		{
			List<int> checkedRows = new List<int>();

			for (int i = 0; i < GridView.RowCount; i++)
			{
				var rowHandle = GridView.GetVisibleRowHandle(i);
				if (GridView.IsDataRow(rowHandle))
				{
					if (GridView.GetRowCellValue(rowHandle, ColChecked) is bool retVal)
					{
						if ((bool)GridView.GetRowCellValue(rowHandle, ColChecked))
						{
							checkedRows.Add(rowHandle);
						}
					}
					else
					{
						checkedRows.Add(rowHandle);
					}
				}
			}

			return checkedRows.ToArray();
		}

		/// <summary>
		/// Returns objects of checked rows across the top-level view and expanded detail views,
		/// with each master's checked detail rows directly after it. T must match the row types of
		/// every view involved for the cast in GetRowObjects to succeed.
		/// </summary>
		public T[] GetCheckedRowsObjects<T>()
		{
			return this.GetRowObjects<T>(GetDataRows(GridView), true).ToArray();
		}

		/// <summary>
		/// Walks the GridRowSelection tree depth-first. With check true, a row counts when Checked
		/// is true or null, and its detail rows are visited only if the master itself counts. With
		/// check false, every row and all nested detail rows are returned.
		/// </summary>
		public List<T> GetRowObjects<T>(List<GridRowSelection> rows, bool check = true)
		{
			List<T> retVal = new List<T>();
			foreach (var row in rows)
			{
				if (check)
				{
					// Null counts as checked, so rows whose cell holds no bool are returned, as in
					// GetCheckedRows.
					if (row.Checked ?? true)
					{
						retVal.Add((T)row.GridView.GetRow(row.Handle));
						if (row.HasDetailView)
						{
							var detailRows = this.GetRowObjects<T>(row.DetailRows, check);
							if (detailRows.Count > 0)
							{
								retVal.AddRange(detailRows);
							}
						}
					}
				}
				else
				{
					retVal.Add((T)row.GridView.GetRow(row.Handle));
					if (row.HasDetailView)
					{
						var detailRows = this.GetRowObjects<T>(row.DetailRows, check);
						if (detailRows.Count > 0)
						{
							retVal.AddRange(detailRows);
						}
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// Meant for the view's CustomDrawColumnHeader event. For the check column it recomputes
		/// the tri-state, paints the header background without its inner elements, and draws a
		/// checkbox that carries the column caption.
		/// </summary>
		public void GridView_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
		{
			if (e.Column == ColChecked)
			{
				// Runs on every redraw of this header, which also raises NumCheckedChanged and
				// NumSelectedChanged each time.
				CheckTriState();
				// Clearing the inner elements leaves only the background for DrawObject, so the
				// checkbox drawn next is the only content.
				e.Info.InnerElements.Clear();
				e.Painter.DrawObject(e.Info);
				// ShowCaption is off for this column, so the caption is lent to the editor only
				// for this drawing and reset afterwards; grid cells then show their boxes without
				// text.
				RiCheckEdit.Caption = e.Column.Caption;
				DrawCheckBox(e.Graphics, e.Bounds, TriStateVal);
				RiCheckEdit.Caption = string.Empty;
				e.Handled = true;
			}
		}

		/// <summary>
		/// Meant for the view's MouseDown event. A left click on the check column's header checks
		/// every row when none or only some are checked, and unchecks every row when all are
		/// checked.
		/// </summary>
		public void GridView_MouseDown(object sender, MouseEventArgs e)
		{
			// The hit test uses the sending view, while the updates below act on the main GridView
			// and its expanded detail views.
			GridView view = sender as GridView;
			GridHitInfo hi = view.CalcHitInfo(e.Location);
			if (e.Button != MouseButtons.Left) return;

			if (hi.HitTest == GridHitTest.ColumnButton)
			{
				if (hi.Column == ColChecked)
				{
					GridView.BeginUpdate();
					if (!TriStateVal.HasValue)
					{
						SetCheckerValue(GetDataRows(GridView), true, false);
					}
					else if (TriStateVal == false)
					{
						//select all
						SetCheckerValue(GetDataRows(GridView), true, false);
					}
					else if (TriStateVal == true)
					{
						//unselect all
						SetCheckerValue(GetDataRows(GridView), false, false);
					}
					CheckTriState();
					GridView.EndUpdate();
					GridView.PostEditor();
					GridView.LayoutChanged();
				}
			}
		}

		/// <summary>
		/// Flips the "Checker" cell of one row; the cast requires the cell to hold a bool.
		/// </summary>
		private void ChangeColCheckerValue(int rowHandle)
		{
			GridView.BeginUpdate();
			GridView.SetRowCellValue(rowHandle, "Checker", !(bool)GridView.GetRowCellValue(rowHandle, "Checker"));
			GridView.EndUpdate();
		}

		/// <summary>
		/// Meant for the view's PopupMenuShowing event. It hides sorting and filter-clearing
		/// commands in submenus and shows the group-row popup for group rows. For data rows it
		/// replaces the built-in menu with PopupMenu when one has been assigned.
		/// </summary>
		public void GridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
		{
			GridMenuType rowMenu = e.MenuType;
			e.Allow = true;
			if (e.Menu is DXSubMenuItem dXSub)
			{
				foreach (DXMenuItem item in dXSub.Items)
				{
					// Each item's Tag is unboxed as GridStringId, so every item in the submenu is
					// expected to carry such a Tag.
					if ((GridStringId)item.Tag == GridStringId.MenuColumnSortDescending)
						item.Visible = false;
					else if ((GridStringId)item.Tag == GridStringId.MenuColumnSortAscending)
						item.Visible = false;
					else if ((GridStringId)item.Tag == GridStringId.MenuColumnClearSorting)
						item.Visible = false;
					else if ((GridStringId)item.Tag == GridStringId.MenuColumnClearFilter)
						item.Visible = false;
				}
			}
			if (rowMenu == GridMenuType.GroupRow || rowMenu == GridMenuType.Row)
			{
				if (rowMenu == GridMenuType.GroupRow)
				{
					// The Tags set here are what BtnExpand, BtnCollapse and BtnUngroup read when
					// clicked, so those commands act on the group row that was right-clicked last.
					if (e.HitInfo.RowInfo.IsGroupRow)
					{
						for (int i = 0; i < PopupMenuGroupRow.ItemLinks.Count; i++)
						{
							if (PopupMenuGroupRow.ItemLinks[i].Item.Name == "btnExpand")
							{
								// Only one of Expand and Collapse shows: Expand for a collapsed
								// group, Collapse for an expanded one.
								PopupMenuGroupRow.ItemLinks[i].Visible = e.HitInfo.RowInfo.IsGroupRowExpanded ? false : true;
								PopupMenuGroupRow.ItemLinks[i].Item.Tag = e.HitInfo.RowHandle;
							}
							if (PopupMenuGroupRow.ItemLinks[i].Item.Name == "btnCollapse")
							{
								PopupMenuGroupRow.ItemLinks[i].Visible = e.HitInfo.RowInfo.IsGroupRowExpanded ? true : false;
								PopupMenuGroupRow.ItemLinks[i].Item.Tag = e.HitInfo.RowHandle;
							}

							if (PopupMenuGroupRow.ItemLinks[i].Item.Name == "btnUngroup")
							{
								var info = e.HitInfo.RowInfo as GridGroupRowInfo;
								PopupMenuGroupRow.ItemLinks[i].Item.Tag = info.Column;
							}
						}
						// Returning here keeps the main PopupMenu from also opening for group
						// rows.
						PopupMenuGroupRow.ShowPopup(GridView.GridControl.PointToScreen(e.Point));
						return;
					}
				}
				// e.Allow becomes false only here, which suppresses the built-in menu in favor of
				// the custom popup. Without an assigned PopupMenu the default menu shows.
				if (PopupMenu != null)
				{
					e.Allow = false;
					PopupMenu.ShowPopup(GridView.GridControl.PointToScreen(e.Point));
				}
			}

		}
		/// <summary>
		/// Turns the view into a multi-select grid with a leading check column. The current visible
		/// columns are removed and re-added after the new column, each one visible index further
		/// right, and columns that were hidden are not added back. It also creates the check and
		/// memo repository editors and stores them, with the column, for the other methods.
		/// </summary>
		public void SetupMultiSelection()
		{

			// Forcing initialization makes the view's columns and their VisibleIndex values
			// available before they are read below.
			this.GridView.GridControl.ForceInitialize();
			List<GridColumn> visibleColumns = new List<GridColumn>();
			Dictionary<GridColumn, int> VisibleColumns = new Dictionary<GridColumn, int>();

			//Save existing ones
			foreach (GridColumn col in this.GridView.VisibleColumns)
			{
				visibleColumns.Add(col);
				// VisibleIndex + 1 makes room for the check column: columns at 0, 1 and 2 become
				// 1, 2 and 3.
				VisibleColumns.Add(col, col.VisibleIndex + 1);
			}
			//Remove anything before adding new ones
			this.GridView.Columns.Clear();

			this.GridView.Columns.Capacity += 1;

			//clears the colList
			//add capacity that is more by 1 than the old ones

			this.GridView.OptionsBehavior.Editable = true;
			this.GridView.OptionsBehavior.ReadOnly = false;
			//now make the checkboxes
			RepositoryItemCheckEdit CheckEdit = this.GridView.GridControl.RepositoryItems.Add("CheckEdit") as RepositoryItemCheckEdit;
			CheckEdit.CheckStyle = CheckStyles.Standard;
			CheckEdit.EditValueChanged += RiCheckEdit_EditValueChanged;
			RiCheckEdit = CheckEdit;

			GridColumn colChecked = new GridColumn();
			colChecked.Name = "colChecked";
			// Every read and write of check values in this class goes through this field name.
			colChecked.FieldName = "Checker";
			colChecked.Caption = "Checker";
			colChecked.Visible = true;
			colChecked.Width = ScaleHorizontal(24);
			colChecked.OptionsColumn.AllowMove = false;
			colChecked.OptionsFilter.AllowFilter = false;
			colChecked.OptionsColumn.AllowSize = false;
			colChecked.OptionsColumn.ShowCaption = false;
			colChecked.OptionsColumn.FixedWidth = true;
			colChecked.OptionsColumn.AllowEdit = true;
			colChecked.OptionsColumn.ReadOnly = false;
			colChecked.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			colChecked.OptionsColumn.AllowShowHide = false;
			colChecked.ColumnEdit = CheckEdit;
			colChecked.VisibleIndex = 1;
			ColChecked = colChecked;
			this.GridView.Columns.Add(colChecked);

			// Restores visibility and the shifted index of each saved column.
			foreach (GridColumn col in visibleColumns)
			{
				col.Visible = true;
				//Restore original setup
				if (VisibleColumns.TryGetValue(col, out int number))
				{
					col.VisibleIndex = number;
				}
				this.GridView.Columns.Add(col);
			}

			// Selection here is the grid's own row selection, kept apart from the "Checker"
			// values. The "selected" commands read it through IsRowSelected.
			this.GridView.OptionsSelection.MultiSelect = true;
			this.GridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
			this.GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.GridView.OptionsSelection.EnableAppearanceFocusedRow = true;
			this.GridView.OptionsSelection.EnableAppearanceHideSelection = false;
			this.GridView.OptionsSelection.CheckBoxSelectorColumnWidth = ScaleHorizontal(24);
			this.GridView.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
			this.GridView.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
			this.GridView.OptionsMenu.EnableColumnMenu = true;
			this.GridView.OptionsMenu.EnableGroupPanelMenu = true;
			this.GridView.OptionsMenu.ShowConditionalFormattingItem = false;
			this.GridView.OptionsView.ShowIndicator = false;
			this.GridView.Appearance.SelectedRow.Reset();

			RepositoryItemMemoEdit repositoryItemMemo = this.GridView.GridControl.RepositoryItems.Add("MemoEdit") as RepositoryItemMemoEdit;
			repositoryItemMemo.WordWrap = true;
			repositoryItemMemo.ScrollBars = ScrollBars.None;
			MemoEdit = repositoryItemMemo;

			this.GridView.PostEditor();
			this.GridView.LayoutChanged();

		}

		/// <summary>
		/// Single-selection setup: the view stays editable but every column refuses edits, and a
		/// memo editor is created for CheckColumnWidth. No check column is added, so ColChecked and
		/// RiCheckEdit stay unset.
		/// </summary>
		public void SetupSingleSelection()
		{
			this.GridView.GridControl.ForceInitialize();

			this.GridView.OptionsBehavior.Editable = true;
			this.GridView.OptionsBehavior.ReadOnly = false;

			foreach (GridColumn col in this.GridView.Columns)
			{
				col.OptionsColumn.AllowEdit = false;
				col.OptionsColumn.ReadOnly = true;
			}
			this.GridView.OptionsSelection.MultiSelect = false;
			this.GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.GridView.OptionsSelection.EnableAppearanceFocusedRow = true;
			this.GridView.OptionsSelection.EnableAppearanceHideSelection = false;
			this.GridView.OptionsSelection.CheckBoxSelectorColumnWidth = ScaleHorizontal(24);
			this.GridView.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
			this.GridView.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
			this.GridView.OptionsView.ShowIndicator = false;
			this.GridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.GridView.Appearance.SelectedRow.Reset();

			RepositoryItemMemoEdit repositoryItemMemo = this.GridView.GridControl.RepositoryItems.Add("MemoEdit") as RepositoryItemMemoEdit;
			repositoryItemMemo.WordWrap = true;
			repositoryItemMemo.ScrollBars = ScrollBars.None;
			MemoEdit = repositoryItemMemo;

			this.GridView.PostEditor();
			this.GridView.LayoutChanged();
		}

		/// <summary>
		/// Baseline look that uses the grid's own checkbox selector for multi-selection. It adds no
		/// check column, leaves the menus alone, and sets the selector width of 24 without
		/// ScaleHorizontal.
		/// </summary>
		public void SetupStandardGrid()
		{
			GridView.FocusRectStyle = DrawFocusRectStyle.RowFocus;
			GridView.OptionsMenu.ShowAutoFilterRowItem = false;
			GridView.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
			GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			GridView.OptionsSelection.EnableAppearanceFocusedRow = false;
			GridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
			GridView.OptionsSelection.MultiSelect = true;
			GridView.OptionsView.ColumnAutoWidth = true;
			GridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
			GridView.OptionsView.ShowIndicator = false;
			GridView.OptionsView.ShowGroupPanel = false;
			GridView.GroupFormat = "[#image]{1} {2}";
			//Do not let the user hide columns by dragging them off the header
			GridView.OptionsCustomization.AllowQuickHideColumns = false;
		}
		/// <summary>
		/// Clears "Checker" on every visible data row, including expanded detail rows, whether
		/// selected or not.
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
		/// Clears "Checker" only on selected rows, at the top level and in expanded detail views.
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
		#region barbuttonitem
		private void BtnCheckAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			CheckAllRows();
		}
		private void BtnCheckSelected_ItemClick(object sender, ItemClickEventArgs e)
		{
			CheckSelectedRows();
		}

		private void BtnCollapse_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The Tag holds the handle of the right-clicked group row, stored by
			// GridView_PopupMenuShowing. The validity check skips handles that no longer exist,
			// for example after the data was regrouped.
			int handle = (int)e.Item.Tag;
			if (GridView.IsValidRowHandle(handle)) GridView.CollapseGroupRow(handle);
		}

		private void BtnCollapseAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			GridView.CollapseAllGroups();
		}
		private void BtnExpand_ItemClick(object sender, ItemClickEventArgs e)
		{
			int handle = (int)e.Item.Tag;
			if (GridView.IsValidRowHandle(handle)) GridView.ExpandGroupRow(handle);
		}
		private void BtnExpandAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			GridView.ExpandAllGroups();
		}
		/// <summary>
		/// Selects rows of the main view; check values are not touched.
		/// </summary>
		private void BtnSelectAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			GridView.SelectAll();
		}
		private void BtnUncheckAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			UncheckAllRows();
		}
		private void BtnUncheckSelected_ItemClick(object sender, ItemClickEventArgs e)
		{
			UncheckSelectedRows();
		}
		private void BtnUngroup_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The grouping column stored by GridView_PopupMenuShowing; null when no group row was
			// right-clicked since the menu was built.
			GridColumn column = e.Item.Tag as GridColumn;
			if (column != null)
			{
				column.UnGroup();
			}
		}
		#endregion
		#region ToolstripMenu
		private void CheckAllItem_Click(object sender, EventArgs e)
		{
			CheckAllRows();
		}
		private void CheckSelectedItem_Click(object sender, EventArgs e)
		{
			CheckSelectedRows();
		}
		/// <summary>
		/// Recomputes TriStateVal from the visible data rows of the top-level view only; detail
		/// rows count neither for the header nor for the events. Rows [true, true] give true,
		/// [false, null] give null since null is neither, and no rows give false.
		/// </summary>
		private void CheckTriState()
		{
			List<bool?> checkedStates = new List<bool?>();
			int selected = 0;
			foreach (GridRowSelection row in GetDataRows(GridView))
			{
				checkedStates.Add(row.Checked);
				if (row.Selected)
				{
					selected++;
				}
			}

			if (checkedStates.Count > 0)
			{
				if (checkedStates.All(i => i == true))
				{
					TriStateVal = true;
				}
				else if (checkedStates.All(i => i == false))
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
				TriStateVal = false;
			}

			// The checked count includes only rows whose value is exactly true. Both events are
			// raised on every call, even when nothing changed.
			OnCheckedChanged(checkedStates.Where(i => i == true).Count());
			OnSelectedChanged(selected);
		}


		private void ClearSelectionItem_Click(object sender, EventArgs e)
		{
			GridView.ClearSelection();
		}

		/// <summary>
		/// Hides Check selected, Uncheck selected and the separator before Check selected when
		/// exactly one top-level row is selected, and shows them otherwise. The item before Check
		/// selected is the separator inserted with it.
		/// </summary>
		private void ContextMenu_Opening(object sender, CancelEventArgs e)
		{
			ContextMenuStrip ctmenu = sender as ContextMenuStrip;
			if (ctmenu != null)
			{
				if (GridView.SelectedRowsCount == 1)
				{
					for (int i = 0; i < ctmenu.Items.Count; i++)
					{
						if (ctmenu.Items[i].Name == "checkSelectedToolStripItem")
						{
							ctmenu.Items[i - 1].Visible = false;
							ctmenu.Items[i].Visible = false;
						}
						if (ctmenu.Items[i].Name == "uncheckSelectedToolStripItem")
						{
							ctmenu.Items[i].Visible = false;
						}
					}
				}
				else
				{
					for (int i = 0; i < ctmenu.Items.Count; i++)
					{
						if (ctmenu.Items[i].Name == "checkSelectedToolStripItem")
						{
							ctmenu.Items[i - 1].Visible = true;
							ctmenu.Items[i].Visible = true;
						}
						if (ctmenu.Items[i].Name == "uncheckSelectedToolStripItem")
						{
							ctmenu.Items[i].Visible = true;
						}
					}
				}
			}
		}
		/// <summary>
		/// Paints a standalone check editor with the given value into the header rectangle. The
		/// GraphicsCache wrapping the Graphics is disposed once drawing ends.
		/// </summary>
		private void DrawCheckBox(Graphics g, Rectangle r, bool? Checked)
		{
			CheckEditViewInfo info = RiCheckEdit.CreateViewInfo() as CheckEditViewInfo;
			CheckEditPainter painter = RiCheckEdit.CreatePainter() as CheckEditPainter;
			info.EditValue = Checked;
			info.Bounds = r;
			info.CalcViewInfo(g);
			ControlGraphicsInfoArgs args = new ControlGraphicsInfoArgs(info, new GraphicsCache(g), r);
			painter.Draw(args);
			args.Cache.Dispose();
		}
		/// <summary>
		/// Builds the row tree for one view: each visible data row in display order, skipping group
		/// rows, with expanded master rows recursing into their visible detail view. Collapsed
		/// masters get no detail rows.
		/// </summary>
		private List<GridRowSelection> GetDataRows(GridView gridView)
		{
			List<GridRowSelection> gridRowsSelections = new List<GridRowSelection>();

			for (int i = 0; i < gridView.RowCount; i++)
			{
				var rowHandle = gridView.GetVisibleRowHandle(i);
				if (gridView.IsDataRow(rowHandle))
				{
					var rowInfo = new GridRowSelection();
					rowInfo.Handle = rowHandle;
					rowInfo.GridView = gridView;
					rowInfo.Selected = gridView.IsRowSelected(rowHandle);
					rowInfo.Checked = gridView.GetRowCellValue(rowHandle, "Checker") as bool?;
					// Only expanded masters are followed, and GetVisibleDetailView returns the
					// detail currently shown for the row, so the tree holds only what is on
					// screen.
					if (gridView.IsMasterRow(rowHandle) && gridView.GetMasterRowExpanded(rowHandle))
					{
						rowInfo.HasDetailView = true;
						GridView detailView = gridView.GetVisibleDetailView(rowHandle) as GridView;
						rowInfo.DetailRows = GetDataRows(detailView);
					}
					gridRowsSelections.Add(rowInfo);
				}
			}

			return gridRowsSelections;
		}
		private void OnCheckedChanged(int numRows)
		{
			// The main GridView is passed as sender, whichever action led to the refresh.
			NumCheckedChanged?.Invoke(GridView, numRows);
		}
		private void OnSelectedChanged(int numRows)
		{
			NumSelectedChanged?.Invoke(GridView, numRows);
		}
		/// <summary>
		/// Counts selected data rows in the top-level view and in the first detail view of each
		/// expanded master. It hides Check/Uncheck selected when at most one row is selected; two
		/// selected detail rows under one expanded master are enough to show them.
		/// </summary>
		private void PopupMenu_BeforePopup(object sender, CancelEventArgs e)
		{
			PopupMenu menu = sender as PopupMenu;
			if (menu != null)
			{
				int selectedCells = 0;
				for (int i = 0; i < GridView.RowCount; i++)
				{
					var rowHandle = GridView.GetVisibleRowHandle(i);
					if (GridView.IsDataRow(rowHandle))
					{
						if (GridView.IsRowSelected(rowHandle))
						{
							selectedCells++;
						}
						if (GridView.IsMasterRow(rowHandle) && GridView.GetMasterRowExpanded(rowHandle))
						{
							// Relation index 0 is used here, whereas GetDataRows asks for the
							// visible detail view.
							GridView detailView = GridView.GetDetailView(rowHandle, 0) as GridView;
							for (int a = 0; a < detailView.RowCount; a++)
							{
								var realHandle = detailView.GetVisibleRowHandle(a);
								if (detailView.IsDataRow(realHandle))
								{
									if (detailView.IsRowSelected(realHandle))
									{
										selectedCells++;
									}
								}
							}
						}
					}
				}

				if (selectedCells <= 1)
				{
					for (int i = 0; i < menu.ItemLinks.Count; i++)
					{
						if (menu.ItemLinks[i].Item.Name == "btnCheckSelected")
						{
							menu.ItemLinks[i].Visible = false;
						}
						if (menu.ItemLinks[i].Item.Name == "btnUncheckSelected")
						{
							menu.ItemLinks[i].Visible = false;
						}
					}
				}
				else
				{
					for (int i = 0; i < menu.ItemLinks.Count; i++)
					{
						if (menu.ItemLinks[i].Item.Name == "btnCheckSelected")
						{
							menu.ItemLinks[i].Visible = true;
							menu.ItemLinks[i].BeginGroup = true;
						}
						if (menu.ItemLinks[i].Item.Name == "btnUncheckSelected")
						{
							menu.ItemLinks[i].Visible = true;
						}
					}
				}
				// Reinitializes the manager so the visibility changes apply to the menu that is
				// about to open.
				menu.Manager.ForceInitialize();
			}
		}
		/// <summary>
		/// Fires when the user toggles a row's box. PostEditor pushes the new value into the row
		/// first; otherwise CheckTriState would read the old "Checker" value.
		/// </summary>
		private void RiCheckEdit_EditValueChanged(object sender, EventArgs e)
		{
			GridView.PostEditor();
			GridView.LayoutChanged();
			CheckTriState();
		}
		/// <summary>
		/// Only widths below 25, such as the 24-pixel check column, are scaled, and only when
		/// DashboardControl.dy exceeds 96. The width is multiplied by dy / 96 and cast to int;
		/// larger widths come back unchanged.
		/// </summary>
		private int ScaleHorizontal(int width)
		{
			if (DashboardControl.dy > 96 && width < 25)
			{
				width = (int)(width * (DashboardControl.dy / 96));
			}

			return width;
		}

		private void SelectAllitem_Click(object sender, EventArgs e)
		{
			GridView.SelectAll();
		}

		#endregion

		/// <summary>
		/// Writes value into "Checker" across the tree. With selection true only selected rows are
		/// written, but the detail rows under every master are visited whether the master is
		/// selected or not; with selection false every row is written. A detail view gets its own
		/// BeginUpdate/EndUpdate, while callers wrap the main view.
		/// </summary>
		private void SetCheckerValue(List<GridRowSelection> gridRowSelection, bool value, bool selection = true)
		{
			if (gridRowSelection.Count > 0)
			{
				var firstRow = gridRowSelection.FirstOrDefault();
				// The first row's view stands for the whole list, because GetDataRows fills each
				// list from one view.
				if (firstRow.GridView != GridView)
				{
					firstRow.GridView.BeginUpdate();
				}
				foreach (var row in gridRowSelection)
				{
					if (selection)
					{
						if (row.Selected)
						{
							row.GridView.SetRowCellValue(row.Handle, "Checker", value);
						}
						if (row.DetailRows.Count > 0)
						{
							// The recursive call uses the default selection of true, so selection
							// filtering carries into deeper detail levels.
							SetCheckerValue(row.DetailRows, value);
						}
					}
					else
					{
						row.GridView.SetRowCellValue(row.Handle, "Checker", value);
						if (row.DetailRows.Count > 0)
						{
							SetCheckerValue(row.DetailRows, value, false);
						}
					}
				}
				if (firstRow.GridView != GridView)
				{
					firstRow.GridView.EndUpdate();
				}
			}
		}

		private void UncheckAllItem_Click(object sender, EventArgs e)
		{
			UncheckAllRows();
		}
		private void UncheckSelectedItem_Click(object sender, EventArgs e)
		{
			UncheckSelectedRows();
		}

	}
}

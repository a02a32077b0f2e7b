using SelsaRen.Common.Formatting.UI;
using SelsaRen.Complete.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;

namespace SelsaRen.Complete.Controls
{
	[System.CLSCompliant(false)]
	public partial class GoToObjectCombo : System.Windows.Controls.UserControl
	{
		#region internal member variables
		/// <summary>
		/// Keys of the geometries in the control's resources; SortColumn looks them up with
		/// FindResource, so they must match the x:Key values in the XAML.
		/// </summary>
		private const string HEADER_ARROW_DOWN_PATH_DATA = "SortArrowDown";
		private const string HEADER_ARROW_UP_PATH_DATA = "SortArrowUp";

		/// <summary>
		/// These must equal the x:Name of the header Borders, because Header_MouseLeftButtonUp
		/// switches on the sender's Name.
		/// </summary>
		private const string NAME_COLUMN_HEADER = "NameColumn";
		private const string OWNER_COLUMN_HEADER = "OwnerColumn";
		private const string TYPE_COLUMN_HEADER = "TypeColumn";

		/// <summary>
		/// Must match the TextBox's initial Text in the XAML; GridFilter treats this exact text, in
		/// any case, as no search.
		/// </summary>
		private const string PLACEHOLDER_TEXT = "Enter text for search";

		private enum HeaderSortType
		{
			NONE,
			UP,
			DOWN
		}

		private const string HEADER_FILTER_CB_ALL_ITEM = "All";

		/// <summary>
		/// Each column keeps its own sort state, so clicking a column again continues from its last
		/// direction even after another column was sorted.
		/// </summary>
		private HeaderSortType m_nameColumnSort;
		private HeaderSortType m_ownerColumnSort;
		private HeaderSortType m_typeColumnSort;

		private List<TypeHeaderValue> m_typeHeaderItemsSource;

		private CollectionView m_gridCollView;

		private List<SqlObjectWrapper> m_dataSource;

		/// <summary>
		/// Starts true because the TextBox opens showing the placeholder text.
		/// </summary>
		private bool m_placeholder = true;
		#endregion

		public delegate void ObjectChoosenHandler(SqlObjectWrapper obj);
		public event ObjectChoosenHandler ObjectChoosen;

		public delegate void CloseFormHandler();
		public event CloseFormHandler EscapePressed;

		public GoToObjectCombo()
		{
			this.InitializeComponent();
			this.KeyUp += GoToObjectCombo_KeyUp;
			searchTextBox.Foreground = System.Windows.Media.Brushes.LightGray;
		}

		/// <summary>
		/// Receives the updated object count text
		/// </summary>
		private System.Action<string> UpdateObjectCount
		{
			get;
			set;
		}

		/// <summary>
		/// Used to add datasour to the combo
		/// </summary>
		/// <param name="ds"></param>
		public void AddDataSource(List<SqlObjectWrapper> ds)
		{
			m_dataSource = ds;
			// Setting ItemsSource here does not rebuild the type filter list or the view; those
			// are built once in grid_Loaded from whatever source is set by then.
			grid.ItemsSource = (System.Collections.IEnumerable)m_dataSource;

		}

		/// <summary>
		/// Allow the caller to listen to object count changes
		/// </summary>
		/// <param name="updateObjectCountLabel"></param>
		public void BindUpdateObject(System.Action<string> updateObjectCountLabel)
		{
			UpdateObjectCount = updateObjectCountLabel;
		}

		/// <summary>
		/// The user clicked on an object in the list
		/// </summary>
		private void NavigateToSelectedItem()
		{
			if (grid.SelectedItem != null)
			{
				var sqlObject = grid.SelectedItem as SqlObjectWrapper;
				if (sqlObject != null)
				{
					if (ObjectChoosen != null)
						ObjectChoosen.Invoke(sqlObject);
				}
			}
		}

		/// <summary>
		/// Filter the grid items
		/// </summary>
		/// <param name="item">The definition of the item to be filtered.</param>
		/// <returns>True if the item is to be included; false otherwise.</returns>
		private bool GridFilter(object item)
		{
			var sqlItem = item as SqlObjectWrapper;

			// Until grid_Loaded builds the type list, every item is rejected.
			if (m_typeHeaderItemsSource != null)
			{
				// An item passes the type filter only if its ObjectClass has a checked entry;
				// unchecking every type hides every item whatever the search text.
				var filterItem = m_typeHeaderItemsSource.Exists(o => o.IsChecked && sqlItem.ObjectClass.Equals(o.Text));

				if (!string.IsNullOrEmpty(searchTextBox.Text) && string.Compare(searchTextBox.Text, PLACEHOLDER_TEXT, StringComparison.InvariantCultureIgnoreCase) != 0)
				{
					// Name match is case-insensitive substring, and both the text and the type
					// conditions must hold.
					return
						sqlItem.Name.IndexOf(searchTextBox.Text, StringComparison.OrdinalIgnoreCase) >= 0 &&
						 filterItem;
				}
				else
				{
					return filterItem;
				}
			}

			return false;
		}

		/// <summary>
		/// Removes the sort arrow path from the specified column header.
		/// </summary>
		private void RemoveSortArrowFromAllColumns()
		{
			NameColumnSortArrowPath.Data = null;
			OwnerColumnSortArrowPath.Data = null;
			TypeColumnSortArrowPath.Data = null;
		}

		/// <summary>
		/// Sets the column sorting.
		/// </summary>
		/// <param name="p">Reference to the sorting path.</param>
		/// <param name="sortType">Sorting direction.</param>
		private void SortColumn(Path p, HeaderSortType sortType)
		{
			ListSortDirection direction = ListSortDirection.Ascending;

			if (sortType == HeaderSortType.DOWN)
			{
				p.Data = this.FindResource(HEADER_ARROW_DOWN_PATH_DATA) as System.Windows.Media.GeometryGroup;
				direction = ListSortDirection.Descending;
			}
			else if (sortType == HeaderSortType.UP)
			{
				p.Data = this.FindResource(HEADER_ARROW_UP_PATH_DATA) as System.Windows.Media.GeometryGroup;
				direction = ListSortDirection.Ascending;
			}

			// The list holds at most one sort description at a time, so a new column sort replaces
			// the previous one.
			SortDescriptionCollection sdc = new SortDescriptionCollection();

			if (p.Equals(NameColumnSortArrowPath))
			{
				grid.Items.SortDescriptions.Clear();
				grid.Items.SortDescriptions.Add(new SortDescription("Name", direction));
			}
			else if (p.Equals(OwnerColumnSortArrowPath))
			{
				grid.Items.SortDescriptions.Clear();
				grid.Items.SortDescriptions.Add(new SortDescription("Owner", direction));
			}
			else if (p.Equals(TypeColumnSortArrowPath))
			{
				grid.Items.SortDescriptions.Clear();
				grid.Items.SortDescriptions.Add(new SortDescription("ObjectClass", direction));
			}
		}

		/// <summary>
		/// Gets the next sort type based on the current.
		/// </summary>
		/// <param name="currentSortType">Type of the current sort.</param>
		/// <returns>Returns the next sort type.</returns>
		private HeaderSortType GetNextSortType(HeaderSortType currentSortType)
		{
			// NONE is only the starting state: after the first click a column toggles between UP
			// and DOWN and never returns to unsorted.
			HeaderSortType nextSortType = HeaderSortType.NONE;

			switch (currentSortType)
			{
				case HeaderSortType.NONE:
					nextSortType = HeaderSortType.UP;
					break;

				case HeaderSortType.UP:
					nextSortType = HeaderSortType.DOWN;
					break;

				case HeaderSortType.DOWN:
					nextSortType = HeaderSortType.UP;
					break;

				default:
					break;
			}

			return nextSortType;
		}

		/// <summary>
		/// Handles the contextMenuItem Click event.
		/// </summary>
		/// <param name="sender">Reference to the object that sent this event.</param>
		/// <param name="e">Event parameters.</param>
		private void contextMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var menuItemSender = sender as System.Windows.Controls.MenuItem;
			if (menuItemSender != null && menuItemSender.Equals(gotToObjectContextMenu))
			{
				NavigateToSelectedItem();
			}

			e.Handled = true;
		}

		/// <summary>
		/// Init the Type header column 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grid_Loaded(object sender, RoutedEventArgs e)
		{
			// Runs on Loaded, so AddDataSource must be called before the list loads or the type
			// filter list stays empty.
			m_gridCollView = (CollectionView)CollectionViewSource.GetDefaultView(grid.ItemsSource);

			if (m_gridCollView != null)
			{
				m_typeHeaderItemsSource = new List<TypeHeaderValue>();
				// One checkbox per distinct ObjectClass, in first-seen order, after an "All"
				// entry; every entry starts checked.
				var distinctTypes = m_gridCollView.SourceCollection.Cast<SqlObjectWrapper>().Select(o => o.ObjectClass).ToList().Distinct().ToList();

				m_typeHeaderItemsSource.Add(new TypeHeaderValue(true, HEADER_FILTER_CB_ALL_ITEM));

				foreach (string typeValue in distinctTypes)
				{
					m_typeHeaderItemsSource.Add(new TypeHeaderValue(true, typeValue));
				}
			}

			typeHeaderComboBox.ItemsSource = m_typeHeaderItemsSource;
		}

		/// <summary>
		/// This user double clicked on an item in the list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			NavigateToSelectedItem();
		}

		/// <summary>
		/// Filter the grid by the search text
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void searchTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Nothing is filtered while the placeholder is showing, so replacing it with the
			// placeholder text never narrows the list.
			if (!m_placeholder && m_gridCollView != null)
			{
				m_gridCollView.Filter = GridFilter;
				// UpdateObjectCount must be set through BindUpdateObject before the user types.
				UpdateObjectCount(searchCount.Text);
			}

			// Clearing the box puts the placeholder back; that assignment raises TextChanged
			// again, but m_placeholder is already true by then, so the handler does not run twice.
			if (!m_placeholder && string.IsNullOrEmpty(searchTextBox.Text))
			{
				m_placeholder = true;
				searchTextBox.Foreground = System.Windows.Media.Brushes.LightGray;
				searchTextBox.Text = PLACEHOLDER_TEXT;
			}
		}

		private void CheckBox_Checked(object sender, RoutedEventArgs e)
		{
			var cbSender = sender as System.Windows.Controls.CheckBox;
			if (cbSender != null)
			{
				var senderTag = cbSender.Tag as TypeHeaderValue;

				// Toggling "All" copies its state to every other type; toggling a single type
				// leaves "All" as it was.
				if (senderTag != null && senderTag.Text.Equals(HEADER_FILTER_CB_ALL_ITEM))
				{
					foreach (var typeHeader in m_typeHeaderItemsSource)
					{
						if (!typeHeader.Equals(senderTag))
						{
							typeHeader.IsChecked = senderTag.IsChecked;
						}
					}

					// The combo's items view is refreshed so that the checkboxes display the new
					// IsChecked values.
					var colView = (CollectionView)CollectionViewSource.GetDefaultView(typeHeaderComboBox.Items);
					if (colView != null)
					{
						colView.Refresh();
					}
				}
			}

			if (m_gridCollView != null)
			{
				// Refresh is needed because the filter delegate is the same and reassigning it
				// alone may not re-run it.
				m_gridCollView.Filter = GridFilter;
				m_gridCollView.Refresh();
			}
		}

		/// <summary>
		/// Handle the use of keys within combo
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GoToObjectCombo_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				if (EscapePressed != null)
					EscapePressed();
			}


			// Up Arrow 
			if (e.Key == Key.Up)
			{
				// With nothing selected, Up starts at the last item and Down at the first; at
				// either end the selection stays put.
				if (grid.SelectedItem == null)
				{
					grid.SelectedIndex = grid.Items.Count - 1;
				}
				else
				{
					if (grid.SelectedIndex > 0)
					{
						grid.SelectedIndex -= 1;
					}
				}
			}

			// Down Arrow 
			else if (e.Key == Key.Down)
			{
				if (grid.SelectedItem == null)
				{
					grid.SelectedIndex = 0;
				}
				else
				{
					if (grid.SelectedIndex < (grid.Items.Count - 1))
					{
						grid.SelectedIndex += 1;
					}
				}
			}


			// Navigate to the selected object
			else if (e.Key == Key.Return)
			{
				NavigateToSelectedItem();
			}

			// Runs after every key, including those that changed nothing, so the selection stays
			// visible.
			grid.ScrollIntoView(grid.SelectedItem);

			e.Handled = true;
		}

		private void searchTextBox_KeyDown(object sender, KeyEventArgs e)
			{
			// Forwards the key event to the list before the placeholder is cleared.
			grid.RaiseEvent(e);

			// The first key press clears the placeholder, so typed text never gets appended to it.
			if (m_placeholder)
			{
				searchTextBox.Text = string.Empty;
				searchTextBox.Foreground = System.Windows.Media.Brushes.Black;
				m_placeholder = false;
			}
		}

		/// <summary>
		/// User clicked on the Name, Owner or Type header
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Header_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			var senderBorder = sender as Border;

			if (senderBorder != null)
			{
				// Only the clicked column shows an arrow afterwards.
				RemoveSortArrowFromAllColumns();

				var name = senderBorder.Name;

				switch (name)
				{
					case NAME_COLUMN_HEADER:
						{
							m_nameColumnSort = GetNextSortType(m_nameColumnSort);
							SortColumn(NameColumnSortArrowPath, m_nameColumnSort);
						}
						break;

					case OWNER_COLUMN_HEADER:
						{
							m_ownerColumnSort = GetNextSortType(m_ownerColumnSort);
							SortColumn(OwnerColumnSortArrowPath, m_ownerColumnSort);
						}
						break;

					case TYPE_COLUMN_HEADER:
						{
							m_typeColumnSort = GetNextSortType(m_typeColumnSort);
							SortColumn(TypeColumnSortArrowPath, m_typeColumnSort);
						}
						break;

					default:
						break;
				}
			}
		}

		/// <summary>
		/// Clears the search text and sets the normal foreground
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RemovePlaceholderText(object sender, EventArgs e)
		{
			if (!m_placeholder)
				return;

			searchTextBox.Text = "";
			searchTextBox.Foreground = System.Windows.Media.Brushes.Black;
			m_placeholder = false;
		}

		/// <summary>
		/// Shows the placeholder text when the search box is empty
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AddPlaceholderText(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(searchTextBox.Text))
			{
				searchTextBox.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 100, 100, 100));
				searchTextBox.Text = PLACEHOLDER_TEXT;
				m_placeholder = true;
			}
		}

		/// <summary>
		/// Shows or hides the placeholder text when the search box gains or loses focus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void searchTextBox_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Leaving an empty box restores the placeholder text; focusing a box that shows it
			// empties it.
			if (!searchTextBox.IsKeyboardFocused)
			{
				if (searchTextBox.Text == string.Empty)
				{
					searchTextBox.Text = PLACEHOLDER_TEXT;
				}
			}
			else if (searchTextBox.Text == PLACEHOLDER_TEXT)
			{
				searchTextBox.Text = null;
			}
		}
	}
}

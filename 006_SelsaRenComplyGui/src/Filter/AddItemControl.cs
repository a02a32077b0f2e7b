using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Filter
{
    /// <summary>
    /// Picks the values of an include/exclude filter: the values the server offers on the left
    /// (narrowed by the search box), the chosen ones on the right.
    /// </summary>
    public class AddItemControl : BaseIncludeExcludeControl
    {
        private readonly TextBox m_searchBox = new TextBox();
        private readonly ListBox m_sourceList = new ListBox { SelectionMode = SelectionMode.Extended };
        private readonly ListBox m_destinationList = new ListBox { SelectionMode = SelectionMode.Extended };
        private readonly TextBlock m_message = new TextBlock();

        public AddItemControl()
        {
            var addButton = new Button { Content = ">", Margin = new Thickness(4) };
            var removeButton = new Button { Content = "<", Margin = new Thickness(4) };
            addButton.Click += (s, e) => Move(m_sourceList, true);
            removeButton.Click += (s, e) => Move(m_destinationList, false);
            m_searchBox.TextChanged += (s, e) => Model.ApplyFilter(m_searchBox.Text);

            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var buttons = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
            buttons.Children.Add(addButton);
            buttons.Children.Add(removeButton);

            Place(grid, m_searchBox, 0, 0);
            Place(grid, m_sourceList, 1, 0);
            Place(grid, buttons, 1, 1);
            Place(grid, m_destinationList, 1, 2);
            Place(grid, m_message, 2, 0);
            Grid.SetColumnSpan(m_message, 3);

            Content = grid;
        }

        protected override async void ControlInitialize()
        {
            m_sourceList.ItemsSource = Model.SourceItemsCollectionView;
            m_destinationList.ItemsSource = Model.DestinationItems;

            var reply = await Model.LoadSourceItems();
            if (reply != null && !reply.Success)
                m_message.Text = "Error retrieving the list from the server";
        }

        private void Move(ListBox from, bool add)
        {
            foreach (string item in from.SelectedItems.Cast<string>().ToList())
            {
                if (add)
                {
                    Model.SourceItems.Remove(item);
                    Model.DestinationItems.Add(item);
                }
                else
                {
                    Model.DestinationItems.Remove(item);
                    Model.SourceItems.Add(item);
                }
            }
        }

        private static void Place(Grid grid, UIElement element, int row, int column)
        {
            Grid.SetRow(element, row);
            Grid.SetColumn(element, column);
            grid.Children.Add(element);
        }
    }
}

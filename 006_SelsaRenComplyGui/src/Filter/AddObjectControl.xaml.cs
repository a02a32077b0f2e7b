using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Filter
{
    /// <summary>
    /// Picks the database's objects for the filter: the database's objects not chosen on the left, the chosen ones on the right.
    /// </summary>
    public partial class AddObjectControl : BaseDatabaseFilterControl
    {
        public AddObjectControl()
        {
            InitializeComponent();
        }

        protected override async void ControlInitialize()
        {
            DataContext = Model;
            await Model.RefreshExisitingObjectsList();
        }

        private void filter_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Model != null)
            {
                Model.ApplyFilter(objectTypeFilter.Text, schemaFilter.Text, nameFilter.Text);
            }
        }

        private void addButton_Click(object sender, RoutedEventArgs e)
        {
            var items = sourceList.SelectedItems.Cast<SqlObjectNameEx>().ToList();
            Model.SourceObjectNames.RemoveRange(items);
            Model.DestinationObjectNames.AddRange(items);
        }

        private void removeButton_Click(object sender, RoutedEventArgs e)
        {
            var items = destinationList.SelectedItems.Cast<SqlObjectNameEx>().ToList();
            Model.DestinationObjectNames.RemoveRange(items);
            Model.SourceObjectNames.AddRange(items);
        }
    }
}

/*
 * Shows one tab per database in the view model's Databases set and lets the user add more through
 * a dialog. ControlInitialize(model, itemConstructor, modelConstructor) stores the two factories
 * and hands the model to the base class; the protected override then builds a tab for each
 * existing database and subscribes to the set's HashSetChanged event, so the tabs follow the
 * model. Tabs are never removed directly: their remove panel takes the database out of the model,
 * and the Removed event removes the tab. The add button sits in the tab control's template and is
 * wired on the first mouse press.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using SelsaRen.Comply.Shared.DotNet;

namespace SelsaRen.Comply.Gui.Filter.DatabasesContainer
{
    /// <summary>
    /// Interaction logic for DatabasesFilter.xaml
    /// </summary>
    public partial class DatabasesFilter : BaseDatabasesFilterControl
    {
        public DatabasesFilter()
        {
            InitializeComponent();
            // PreviewMouseDown is used only to reach the add button once the template has been
            // applied.
            mainTabControl.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(mainTabControl_MouseDown);
            mainTabControl.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(mainTabControl_SelectionChanged);
        }

        void mainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Initialize runs each time a database tab becomes selected, not just the first time.
            if (mainTabControl.SelectedItem is DatabaseTabItem)
            {
                (mainTabControl.SelectedItem as DatabaseTabItem).Initialize();
            }
        }
        public Func<DatabaseObjectViewModel, TabItem> ItemConstructor { get; private set; }
        public Func<DatabaseObjectViewModel, DatabaseObjectViewModel> ModelConstructor { get; private set; }

        bool firstShitTime = false;
        void mainTabControl_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The flag makes sure the click handler is attached to the template's add button only
            // once; without it every mouse press would add another handler and one click would
            // open several dialogs.
            if (!firstShitTime)
            {
                firstShitTime = true;
                //Find button
                Button addBtn = mainTabControl.Template.FindName("addDatabaseButton", mainTabControl) as Button;
                addBtn.Click+=new RoutedEventHandler(addDatabaseButton_Click);
            }
        }

        void addDatabaseButton_Click(object sender, RoutedEventArgs e)
        {
            var searchControl = new AddDatabaseControl();
            // The dialog works on this same Model, so the IsChecked values read after it closes
            // are the user's choices.
            searchControl.ControlInitialize(Model);
            var result = ContainerFormHelper.ShowInContainerForm(searchControl, f =>
            {
                f.Buttons = new ContainerButton[] { ContainerButton.Close, ContainerButton.Ok };
                f.ResizeMode = ResizeMode.NoResize;
                f.Title = "Add databases";
                f.MinWidth = 500;
                f.MinHeight = 500;
                f.Owner = System.Windows.Application.Current.MainWindow;
                f.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            });
            // Only Ok adds anything; each checked name becomes a new DatabaseObjectViewModel for
            // this server, passed through ModelConstructor.
            if (result == ContainerButton.Ok)
            {
                //Add databases to filter
                var added = Model.AvailableDatabasessToAdd.
                    Where(p => p.IsChecked == true).
                    Select(p => ModelConstructor(new DatabaseObjectViewModel(p.Data,Model.ServerId))).ToList();

                // Each Add raises HashSetChanged, and the handler set up in ControlInitialize
                // creates the matching tab.
                added.Foreach(m => Model.Databases.Add(m));
                // If nothing was checked, FirstOrDefault gives null and no tab is selected.
                SelectFirstAvailableDatabase(added.FirstOrDefault());
            }
        }

        public void ControlInitialize(DatabasesFilterViewModel model, Func<DatabaseObjectViewModel, TabItem> itemConstructor, Func<DatabaseObjectViewModel, DatabaseObjectViewModel> modelConstructor)
        {
            // The factories are set before the model goes to the base class, because building tabs
            // needs ItemConstructor.
            ItemConstructor = itemConstructor;
            ModelConstructor = modelConstructor;
            base.ControlInitialize(model);
        }

        protected override void ControlInitialize()
        {
            Action<DatabaseObjectViewModel> removeDatabaseItem =
                d =>
                {

                    // Tabs are matched by DatabaseName rather than by instance.
                    var item = mainTabControl.Items.Cast<DatabaseTabItem>().FirstOrDefault(i => i.Database.DatabaseName == d.DatabaseName);
                    this.mainTabControl.Items.Remove(item);
                };

            Action<DatabaseObjectViewModel> addDatabaseItem =
                d =>
                {
                    // A database whose name already has a tab is skipped, so no name gets two
                    // tabs.
                    if (!mainTabControl.Items.Cast<DatabaseTabItem>().Any(i => i.Database.DatabaseName == d.DatabaseName))
                    {

                        var item = ItemConstructor(d);
                        mainTabControl.Items.Add(item);

                        // The template must be applied first, or FindName cannot find the remove
                        // panel.
                        item.ApplyTemplate();

                        StackPanel isp = item.Template.FindName("itemRemoveStackPanel", item) as StackPanel;
                        // Pressing the panel only updates the model; the tab disappears through
                        // the Removed event.
                        isp.MouseDown += (a, b) => { Model.Databases.Remove(d); };
                    }
                };

            // Added, Removed and Cleared each map to the matching tab operation.
            Model.Databases.HashSetChanged += (s, e) =>
            {
                if (e.Reason == HashSetChangedReason.Added)
                    addDatabaseItem(e.Item);
                else if (e.Reason == HashSetChangedReason.Removed)
                    removeDatabaseItem(e.Item);
                else if (e.Reason == HashSetChangedReason.Cleared)
                    this.mainTabControl.Items.Clear();
            };

            //Adding default (first) databases
            Model.Databases.Foreach(d => addDatabaseItem(d));
        }

        private void SelectFirstAvailableDatabase(DatabaseObjectViewModel model)
        {
            if (model == null)
                return;

            // Matching is by reference, so the tab is found only if its Database is the very
            // instance that was added.
            var databaseTabItem = mainTabControl.Items.Cast<DatabaseTabItem>().FirstOrDefault(p => p.Database == model);
            if (databaseTabItem != null)
                databaseTabItem.IsSelected = true;
        }

        private void mainTabControl_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}

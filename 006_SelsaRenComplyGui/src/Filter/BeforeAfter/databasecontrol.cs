/*
 * Hosts the table list for one database filter: it shows the view model's Tables, lets the user
 * remove a table from its row, add tables through a modal picker and reload column structure from
 * the server. It also raises a bubbling FilterOpen routed event for an ancestor to handle.
 * ControlInitialize must run before the buttons are used, since every handler reads Model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SelsaRen.Comply.Shared;
using System.Linq;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Gui.Shared.Controls.Wpf;

namespace SelsaRen.Comply.Gui.Filter.BeforeAfter
{
    public class DatabaseControlIml : Shared.Controls.BaseComplyControl<DatabaseControlViewModel>
    {
    }

    /// <summary>
    /// Interaction logic for DatabaseControl.xaml
    /// </summary>
    public partial class DatabaseControl : DatabaseControlIml
    {
        /// <summary>
        /// Bubbles up from this control, so any ancestor element can handle it through the
        /// OnFilterOpen accessors.
        /// </summary>
        public static readonly RoutedEvent FilterOpenEvent = EventManager.RegisterRoutedEvent(
    "FilterOpen", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DatabaseControl));

        public event RoutedEventHandler OnFilterOpen
        {
            add { AddHandler(FilterOpenEvent, value); }
            remove { RemoveHandler(FilterOpenEvent, value); }
        }
        public DatabaseControl()
        {
            InitializeComponent();

            addTableButton.Click += AddTableButton_Click;
            reloadStructureButton.Click += ReloadStructureButton_Click;
        }

        private void ReloadStructureButton_Click(object sender, RoutedEventArgs e)
        {
            Model.ReloadStructure();
        }

        protected override void ControlInitialize()
        {
            DataContext = Model;
            tablesList.ItemsSource = Model.Tables;
        }

        private void deleteTableButtonClick(object sender, RoutedEventArgs e)
        {
            var button = e.Source as Button;

            // The delete button sits in a row template, so its DataContext is that row's
            // TableWrapper.
            var tableWrapper = button.DataContext as TableWrapper;

            Model.Tables.Remove(tableWrapper);
        }

        private void AddTableButton_Click(object sender, RoutedEventArgs e)
        {
            var addWindow = new AddTableControl();
            var model = new AddTableControlViewModel(Model.DatabaseName, Model);
            addWindow.ControlInitialize(model);

            // The OK button starts disabled and is enabled the first time the picker's TableNames
            // set raises its change event.
            var button = ContainerFormHelper.ShowInContainerForm(addWindow, f =>
            {
                f.Buttons = new[] { ContainerButton.Close, ContainerButton.Ok };
                f.ResizeMode = ResizeMode.NoResize;
                f.Title = "Add table(s)";
                f.MinWidth = 500;
                f.MinHeight = 500;
                f.Owner = Application.Current.MainWindow;
                f.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                f.GetButton(ContainerButton.Ok).IsEnabled = false;
                model.TableNames.HashSetChanged += (s, le) =>
                {
                    f.GetButton(ContainerButton.Ok).IsEnabled = true;
                };
            });                      

            // Only checked entries are added; for example, checking two of five listed names adds
            // those two entries' Data to Model.Tables.
            if(button == ContainerButton.Ok)
            {
                var checkableTables = model.TableNames.Where(p => p.IsChecked).ToList();

                if (checkableTables.Count() > 0)
                {
                    Model.Tables.AddRange(checkableTables.Select(p => p.Data));
                }
            }
        }

        private void advancedFilterButton_Click(object sender, RoutedEventArgs e)
        {
           // Raised on this control, so handlers attached through OnFilterOpen here or on any
           // ancestor receive it.
           this.RaiseEvent(new RoutedEventArgs(FilterOpenEvent));            
        }
    }
}

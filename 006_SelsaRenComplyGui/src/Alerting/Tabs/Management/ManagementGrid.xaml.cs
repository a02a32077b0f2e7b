/*
 * Shows the alert management grid and opens the alert editor dialog. Grid selection is copied into
 * the model's SelectedAlerts, and a double-click asks the model to edit the current alert. The
 * model answers through its AlertEditing event, which this control subscribes to whenever its
 * DataContext changes. The handler opens a wizard-style dialog and, only if it closes with Ok,
 * passes the edited alert back to the model's UpdateAlert.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SelsaRen.Comply.Gui.Alerting.AlertEditor;
using SelsaRen.Comply.Gui.Alerting.Dialogs;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Gui.Alerting.Shared;

namespace SelsaRen.Comply.Gui.Alerting.Tabs.Management
{
    /// <summary>
    /// Interaction logic for ManagementGrid.xaml
    /// </summary>
    public partial class ManagementGrid : UserControl
    {
        public ManagementGrid()
        {
            InitializeComponent();
            
            GridAlerts.SelectionChanged += GridAlertsOnSelectionChanged;

            DataContextChanged += OnDataContextChanged;
        }

        public AlertsManagementViewModel Model
        {
            get { return DataContext as AlertsManagementViewModel; }
        }

        private void AlertsGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Model.EditCurrentAlert();
        }

        private void GridAlertsOnSelectionChanged(object sender, SelectionChangedEventArgs selectionChangedEventArgs)
        {
            // A fresh collection replaces SelectedAlerts on each change, holding every currently
            // selected row.
            Model.SelectedAlerts = new System.Collections.ObjectModel.ObservableCollection<AlertViewModel>(GridAlerts.SelectedItems.Cast<AlertViewModel>().ToList());
        }

        private void ModelOnAlertEditing(object sender, AlertEditingEventArgs alertEditingEventArgs)
        {
            var editorModel = alertEditingEventArgs.EditorViewModel;

            OpenAlertEditorDialog(editorModel);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // DataContext may be cleared or set to another type; only an AlertsManagementViewModel
            // is subscribed.
            if (Model == null)
            {
                return;
            }

            Model.AlertEditing += ModelOnAlertEditing;
        }

        /// <summary>
        /// ShowInContainerForm returns the button that closed the dialog; the lambda configures the
        /// form.
        /// </summary>
        private void OpenAlertEditorDialog(AlertEditorViewModel editorModel)
        {
            var editor = new AlertEditor.AlertEditor(editorModel);

            var button = ContainerFormHelper.ShowInContainerForm(editor,
                (f) =>
                {
                    f.Style = Application.Current.FindResource("MyWindowStyle") as Style; // Load custom window style
                    f.ShowMinAndMaxButtons = false;

                    f.Width = editorModel.StartupDialogWidth;
                    f.Height = editorModel.StartupDialogHeight;
                    // The dialog opens at the editor model's chosen size but cannot be shrunk
                    // below 550 by 450.
                    f.MinWidth = 550;
                    f.MinHeight = 450;
                    f.ContentMargin = new Thickness(0);

                    f.Owner = Application.Current.MainWindow;
                    f.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    f.ResizeMode = ResizeMode.CanResize;
                    f.Buttons = new[] {ContainerButton.Cancel, ContainerButton.Ok, ContainerButton.Next, ContainerButton.Previous};
                    f.Title = editorModel.Title;

                    // Previous, Next and Ok start with the visibility the editor model reports,
                    // and are refreshed below whenever SelectedIndex changes.
                    f.GetButton(ContainerButton.Previous).Visibility = editorModel.VisibilityPreviousButton;
                    f.GetButton(ContainerButton.Next).Visibility = editorModel.VisibilityNextButton;
                    f.GetButton(ContainerButton.Ok).Visibility = editorModel.VisibilityOkButton;

                    editorModel.PropertyChanged += (s1, ep) =>
                    {
                        if (ep.PropertyName == Meta.GetName<AlertEditorViewModel>(w => w.SelectedIndex))
                        {
                            f.GetButton(ContainerButton.Previous).Visibility = editorModel.VisibilityPreviousButton;
                            f.GetButton(ContainerButton.Next).Visibility = editorModel.VisibilityNextButton;
                            f.GetButton(ContainerButton.Ok).Visibility = editorModel.VisibilityOkButton;
                        }
                    };
                    // Next advances only when the current tab validates; Previous moves back
                    // without checking. Other buttons, such as Ok and Cancel, are not handled
                    // here.
                    f.ButtonClicked += (s2, e2) =>
                    {
                        if (e2.Button == ContainerButton.Next)
                        {
                            if (!editorModel.IsValidCurrentTab())
                            {
                                return;
                            }
                            editorModel.SelectedIndex++;
                        }
                        if (e2.Button == ContainerButton.Previous)
                        {
                            editorModel.SelectedIndex--;
                        }
                    };
                });

            // Cancel or any other close leaves the model untouched; only Ok writes the edited
            // alert back.
            if (button == ContainerButton.Ok)
            {
                Model.UpdateAlert(editorModel.AlertViewModel);
            }
        }
    }
}

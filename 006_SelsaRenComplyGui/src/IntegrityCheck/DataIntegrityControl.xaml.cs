/*
 * Runs a data integrity check from the GUI. The start button locks the controls, awaits the
 * model's check, and then reports one of three outcomes: an error text, a count of tampered
 * entities, or a clean result. The cancel path first asks the user to confirm. It then stops the
 * model's check and re-enables the controls. SetGui keeps the two buttons and the progress grid in
 * one of three states, and ControlInitialize binds the data source combobox to the model.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using SelsaRen.Comply.Gui.Shared.Controls;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Comply.Gui.IntegrityCheck
{
    /// <summary>
    /// Interaction logic for DataIntegrityControl.xaml
    /// </summary>
    public partial class DataIntegrityControl
    {
        /// <summary>
        /// Enable means idle. Disable means a check is running and only cancel is allowed.
        /// Canceling locks both buttons until the stop completes.
        /// </summary>
        private enum GuiState
        {
            Enable,
            Disable,
            Canceling
        }

        public DataIntegrityControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true when no check is running or a stop has been started, and false when the
        /// user answers anything but Yes.
        /// </summary>
        public bool CancelIntegrityCheck()
        {
            if (!Model.InProcess)
                return true;

            if (MetroMessage.Question(GuiStrings.DoYouReallyWantToCancelDataIntegrityCheck, System.Windows.Forms.MessageBoxButtons.YesNoCancel) != System.Windows.Forms.DialogResult.Yes)
                return false;

            // Both buttons stay locked while the stop runs, so start cannot be pressed again until
            // the callback restores the Enable state.
            SetGui(GuiState.Canceling);
            notifyControl.ShowInfo("Stopping data integrity...", 0);

            Helper.CallAsync(()=> Model.StopIntegrityCheck(),
                res=>
                {
                    SetGui(GuiState.Enable);
                    notifyControl.ShowInfo("Data Integrity check canceled by user.", 0);
                });

            return true;
        }

        #region Overrides of BaseDataIntegrityControl

        protected override void ControlInitialize()
        {
            //Set Datacontext
            DataContext = Model;

            sourceDatabaseCombobox.ItemsSource = Model.Datasources;
            sourceDatabaseCombobox.DisplayMemberPath = _<DataSource>.GetName(p => p.Name);
            
            // The combobox's SelectedItem is bound by property name to the model's
            // CurrentDatasource, with the model as the explicit source.
            var binding = new Binding(Meta.GetName<DataIntegrityViewModel, DataSource>(Model, p => p.CurrentDatasource)) { Source = Model };
            sourceDatabaseCombobox.SetBinding(Selector.SelectedItemProperty, binding);

            SetGui(GuiState.Enable);
        }

        #endregion

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            CancelIntegrityCheck();
        }

        private async void startButton_Click(object sender, RoutedEventArgs e)
        {
            SetGui(GuiState.Disable);
            notifyControl.ShowProgress(GuiStrings.CheckingDataIntegrityIsATimeConsumingProcess, 0);

            var result = await Model.StartIntegrityCheck();

            // After a cancel this handler leaves the GUI alone, because the stop callback in
            // CancelIntegrityCheck resets it and shows its own message.
            if (!Model.Canceled)
            {
                // A non-empty result text counts as a failure and takes precedence over any tamper
                // count.
                if (!StringHelper.IsNullOrWhiteSpace(result))
                {
                    notifyControl.ShowError(result, 0);
                }
                else if(Model.TamparedEntites.Count>0)
                {
                    notifyControl.ShowError(string.Format(GuiStrings.DataIntegrity_TamperDetected, Model.TamparedEntites.Count), 0);
                }
                else
                {
                    notifyControl.ShowInfo(GuiStrings.DataIntegrity_TamperNotDetected, 0);
                }
                SetGui(GuiState.Enable);
            }
        }

        /// <summary>
        /// Sets GUI
        /// </summary>
        /// <param name="state">State</param>
        private void SetGui(GuiState state)
        {
            switch (state)
            {
                case GuiState.Enable:
                    startButton.IsEnabled = true;
                    cancelButton.IsEnabled = false;
                    progressGrid.Visibility = Visibility.Hidden;
                    break;

                case GuiState.Disable:
                    startButton.IsEnabled = false;
                    cancelButton.IsEnabled = true;
                    progressGrid.Visibility = Visibility.Visible;
                    break;

                case GuiState.Canceling:
                    startButton.IsEnabled = false;
                    cancelButton.IsEnabled = false;
                    progressGrid.Visibility = Visibility.Hidden;
                    break;
            }
        }

        private void refreshDatasourcesButton_Click(object sender, RoutedEventArgs e)
        {
            Model.GetDataSources();
        }
    }
}

/*
 * Binds an alert reports view model as this control's DataContext, loads reports from the database
 * and keeps a grid row selected whenever reports are present. Toolbar handlers switch grouping by
 * instance name on and off and clear stored reports after a yes/no confirmation.
 * InitializeFromModel must run before any handler fires, since they all dereference Model.
 */
using SelsaRen.Comply.Gui.Resources;
using SelsaRen.Comply.Gui.Shared.Helpers;
using SelsaRen.Common.UI.Forms;
using Microsoft.Win32;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Forms;

namespace SelsaRen.Comply.Gui.Alerting.Tabs.Reports
{
    /// <summary>
    /// Interaction logic for TabAlertReports.xaml
    /// </summary>
    public partial class TabAlertReports : System.Windows.Controls.UserControl
    {
        #region ..Properties..
        /// <summary>
        /// Gets or sets alerting model
        /// </summary>
        public AlertReportsViewModel Model { get; set; }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public TabAlertReports()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Initialize from model
        /// </summary>
        /// <param name="reportsModel">Reports model</param>
        public void InitializeFromModel(AlertReportsViewModel reportsModel)
        {
            pictureBoxLoading.Image = Images.progress2;
            Model = reportsModel;
            this.DataContext = Model;

            // The CollectionChanged handler is attached after this call, so it only reacts to
            // collection changes raised afterwards.
            Model.GetAlertReportsFromDatabase();

            Model.AlertReportsView.CollectionChanged += AlertReportsView_CollectionChanged;
            this.pagingControl.InitializeFromModel(reportsModel);
        }

        #region ..UI events..
        private void AlertReportsView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Selects the first row only when reports exist and nothing is selected, so a
            // selection the user already made survives later updates.
            if (Model.HasReports == true && ReportsGrid.GridAlertReports.SelectedItem == null)
            {
                ReportsGrid.GridAlertReports.SelectedIndex = 0;
            }
        }

        private void ButtonGroupByServer_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton button = sender as ToggleButton;
            if (button == null)
            {
                return;
            }
            // Works as a toggle: any group description present means grouping is on and is
            // removed; otherwise a single grouping by ComplyInstanceName is added.
            if (Model.AlertReportsView.GroupDescriptions.Any())
            {
                Model.AlertReportsView.GroupDescriptions.Clear();
            }
            else
            {
                Model.AlertReportsView.GroupDescriptions.Add(new PropertyGroupDescription("ComplyInstanceName"));
            }
            button.IsChecked = !button.IsChecked;
        }

        private void ClearReportsButtonClick(object sender, RoutedEventArgs e)
        {
            var result = MetroMessage.Question(AlertingGuiStrings.AlertReports_ClearingConfirmation, MessageBoxButtons.YesNo);
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                // The database is cleared only after a Yes answer; a false result shows an error
                // dialog owned by the Win32 window for this control, while success shows nothing.
                bool isSuccessfull = Model.ClearAlertReportsFromDatabase();

                if (isSuccessfull == false)
                {
                    MetroMessage.Info(WindowHelper.GetWin32FromControl(this), AlertingGuiStrings.AlertReports_ClearingError);
                }
            }
        }
        #endregion
    }
}

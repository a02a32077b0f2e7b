/*
 * A database picker control that loads its entries lazily. The first time the combo box drops down
 * while it holds exactly one item, it clears that item, shows a marquee progress bar and starts a
 * background worker. When the worker completes, the list passed to SetDatabasesList is added,
 * minus the names in CurrentDatabases, and the first entry is selected before the drop-down is
 * reopened. Selection changes are re-raised as SelectedDatabaseChanged, and hovering the info icon
 * shows a tooltip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.Properties;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    /// <summary>
    /// Represents the custom Specify Fo Database Control.
    /// </summary>
    public partial class SpecifyFoDatabaseControl : XtraUserControl
    {
        private List<string> m_databaseList;
        public event EventHandler SelectedDatabaseChanged;

        private readonly BackgroundWorker m_worker = new BackgroundWorker();
        /// <summary>
        /// Set once the combo has been filled, so later drop-downs never start another load.
        /// </summary>
        private bool m_databasesLoaded;
        /// <summary>
        /// Initializes a new instance of the <see cref="SelsaRen.Common.SourceControl.UI.Controls.SpecifyFoDatabaseControl"/> class.
        /// </summary>
        public SpecifyFoDatabaseControl()
        {
            InitializeComponent();
            SetIcons();
            cmbObjectsLocation.Popup += CmbObjectsLocationPopup;
        }

        //Accessors
        public ImagedComboBoxEdit CmbDatabases => cmbObjectsLocation;
        public string FrameworkTooltip { get; set; }
        /// <summary>
        /// Names left out of the combo; like the database list, it must be set before a load
        /// completes.
        /// </summary>
        public List<string> CurrentDatabases { get; set; }

        //Methods
        public void SetDatabasesList(List<string> databases)
        {
            m_databaseList = databases;
        }

        private void FillDatabasesCombo(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            var collection = new ImageCollection();
            collection.Images.Add(IconsExtensions.Small(Icons.REPOSITORY_SERVER));
            cmbObjectsLocation.Properties.SmallImages = collection;

            foreach (var database in m_databaseList)
            {
                // E.g. a list {A, B, C} with CurrentDatabases {B} adds A and C, each using image
                // index 0, the single server icon added above.
                if (!CurrentDatabases.Contains(database))
                {
                    var item = new ImageComboBoxItem(database, database, 0);
                    cmbObjectsLocation.Properties.Items.Add(item);
                    cmbObjectsLocation.Properties.UseReadOnlyAppearance = false;
                }
            }

            m_databasesLoaded = true;
            cmbObjectsLocation.SelectedIndex = 0;
            prgObjectLocation.Hide();
            // Reopens the drop-down, which was showing the emptied list while loading.
            cmbObjectsLocation.ShowPopup();
        }

        private void PbFrameworkTooltipMouseHover(object sender, EventArgs e)
        {
            var control = sender as Control;
            if (control == null) 
                return;

            string message = string.IsNullOrEmpty(FrameworkTooltip) ? GuiStrings.FO_TOOLTIP_DB : FrameworkTooltip;
            toolTipPathInfo.SetToolTip(control, message);
            toolTipPathInfo.AutoPopDelay = 10000;
        }

        private void CmbObjectsLocationPopup(object sender, EventArgs e)
        {
            // With any item count other than one, the drop-down just shows the current items.
            if (m_databasesLoaded || cmbObjectsLocation.Properties.Items.Count != 1)
            {
                return;
            }

            // A busy worker would throw on a second RunWorkerAsync.
            if (m_worker.IsBusy)
            {
                return;
            }

            m_worker.RunWorkerCompleted += FillDatabasesCombo;
            cmbObjectsLocation.Properties.Items.Clear();
            cmbObjectsLocation.Text = string.Empty;
            prgObjectLocation.Show();
            m_worker.RunWorkerAsync();
        }

        private void CmbObjectsLocationSelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedDatabaseChanged?.Invoke(this, EventArgs.Empty);
        }

        private void SetIcons()
        {
            pbDbTooltip.Image = IconsExtensions.Small(Icons.INFORMATION);
        }
    }
}

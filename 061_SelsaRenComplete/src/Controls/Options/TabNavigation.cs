using System.Windows.Forms;
using SelsaRen.Complete.Types;

namespace SelsaRen.Complete.Controls.Options
{
    /// <summary>
    /// The Tab navigation options page: tab navigation on or off, its log folder, how long closed tabs
    /// are kept, how often open tabs are stored, and how the previous session is restored.
    /// </summary>
    public class TabNavigation : UserControl
    {
        private readonly CheckBox checkEnableTabNavigation = new CheckBox { Text = "Enable tab navigation", AutoSize = true };
        private readonly TextBox txtTabNavigationLogFolder = new TextBox { Width = 300 };
        private readonly NumericUpDown numericRecentTabsPeriod = new NumericUpDown { Maximum = int.MaxValue };
        private readonly NumericUpDown numericTabStoringTimeInterval = new NumericUpDown { Maximum = int.MaxValue };
        private readonly CheckBox chkRecoverSessionAfterCrash = new CheckBox { Text = "Recover the session after a crash", AutoSize = true };
        private readonly CheckBox chkRestoreWorkspaceOnStartup = new CheckBox { Text = "Restore the workspace on startup", AutoSize = true };
        private readonly CheckBox chkSaveBlankQueries = new CheckBox { Text = "Save blank queries", AutoSize = true };
        private readonly RadioButton rdBtnRestorePredefinedTabs = new RadioButton { Text = "Restore predefined tabs", AutoSize = true };
        private readonly RadioButton rdBtnRestoreLastSession = new RadioButton { Text = "Restore the last session", AutoSize = true };

        public TabNavigation()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { checkEnableTabNavigation, new Label { Text = "Log folder", AutoSize = true }, txtTabNavigationLogFolder,
                new Label { Text = "Keep recently closed tabs (days)", AutoSize = true }, numericRecentTabsPeriod,
                new Label { Text = "Store open tabs every (minutes)", AutoSize = true }, numericTabStoringTimeInterval,
                chkRecoverSessionAfterCrash, chkRestoreWorkspaceOnStartup, chkSaveBlankQueries, rdBtnRestorePredefinedTabs, rdBtnRestoreLastSession });
            Controls.Add(panel);
        }

        public void LoadTabNavigation()
        {
            SetOptions(CompleteOptions.Instance);
        }

        public void SaveOptions()
        {
            CompleteOptions options = CompleteOptions.Instance;
            SaveOptions(ref options);
        }

        public void SetOptions(CompleteOptions options)
        {
            checkEnableTabNavigation.Checked = options.EnableTabNavigation;
            txtTabNavigationLogFolder.Text = options.TabNavigationLogFolder;
            numericRecentTabsPeriod.Value = options.RecentlyClosedTabsPeriod;
            numericTabStoringTimeInterval.Value = options.TabsStoringTimeInterval;
            chkRecoverSessionAfterCrash.Checked = options.RecoverPreviousSession;
            chkRestoreWorkspaceOnStartup.Checked = options.RestoreWorkspaceOnStartup;
            chkSaveBlankQueries.Checked = options.SaveBlankQueries;
            rdBtnRestorePredefinedTabs.Checked = options.RestorePredefinedTabs;
            rdBtnRestoreLastSession.Checked = options.RestoreLastSession;
        }

        public void SaveOptions(ref CompleteOptions options)
        {
            options.EnableTabNavigation = checkEnableTabNavigation.Checked;
            options.TabNavigationLogFolder = txtTabNavigationLogFolder.Text;
            options.RecentlyClosedTabsPeriod = (int)numericRecentTabsPeriod.Value;
            options.TabsStoringTimeInterval = (int)numericTabStoringTimeInterval.Value;
            options.RecoverPreviousSession = chkRecoverSessionAfterCrash.Checked;
            options.RestoreWorkspaceOnStartup = chkRestoreWorkspaceOnStartup.Checked;
            options.SaveBlankQueries = chkSaveBlankQueries.Checked;
            options.RestorePredefinedTabs = rdBtnRestorePredefinedTabs.Checked;
            options.RestoreLastSession = rdBtnRestoreLastSession.Checked;
        }
    }
}

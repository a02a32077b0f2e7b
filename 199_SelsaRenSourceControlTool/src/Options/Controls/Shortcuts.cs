using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Text.RegularExpressions;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControlTool.Options.Public;
using SelsaRen.SourceControlTool.Properties;
using SelsaRen.SourceControl.SC.Utility;

namespace SelsaRen.SourceControlTool.Options.Controls
{
    /// <summary>
    /// Represents the dialog
    /// for settings shortcuts.
    /// </summary>
    public partial class Shortcuts : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Keep track of all keyboard shortcuts
        /// </summary>
        private Dictionary<string, string> m_allShortcuts = new Dictionary<string, string>();

        /// <summary>
        /// Use when working with shortcuts and set to true if the action center settings need to be reloaded
        /// </summary>
        internal bool ReloadShortcuts;

        /// <summary>
        /// Use when working with shortcuts, check if the form is loaded
        /// </summary>
        public bool m_load;

        /// <summary>
        /// Used to get all shortcuts from source control
        /// </summary>
        public Func<string, string> ScCallback;

        /// <summary>
        /// Standard Shortcut types in SQL SC.
        /// </summary>
        static readonly List<string> s_commandsList = new List<string>() { "ActionCenter", "ProjectHistory", "ObjectStatus", "StaticData" };

        /// <summary>
        /// Stores all SC options
        /// </summary>
        private SourceControlOptionsPublic m_sourceControlOptionsPublic;

        /// <summary>
        /// Navigation page shortcuts
        /// </summary>
        private DevExpress.XtraBars.Navigation.NavigationPage m_npShortcuts;

        /// <summary>
        /// Used to control shortcut changing
        /// </summary>
        private string m_oldValue = string.Empty;

        /// <summary>
        /// Create default instance of shortcut class
        /// </summary>
        public Shortcuts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Get the shortcuts options from existing settings
        /// </summary>
        /// <param name="sourceControlOptionsPublic">Source control options</param>
        /// <param name="npShortcuts">Navigation page which contains the shortcut controls</param>
        internal void LoadShortcuts(SourceControlOptionsPublic sourceControlOptionsPublic, DevExpress.XtraBars.Navigation.NavigationPage npShortcuts)
        {
            m_sourceControlOptionsPublic = sourceControlOptionsPublic;
            m_npShortcuts = npShortcuts;

            // Each check box is set before its text box, so the Checked values come straight from
            // the stored options and not from any check on the stored text.
            cbActionCenterShort.Checked = sourceControlOptionsPublic.EnabledActionCenterShort;
            cbProjectHistoryShort.Checked = sourceControlOptionsPublic.EnabledHistroyShort;
            cbObjectStatusShort.Checked = sourceControlOptionsPublic.EnabledObjectStatusShort;
            cbStaticDataShort.Checked = sourceControlOptionsPublic.EnabledStaticDataShort;
            txtActionCenterShort.Text = sourceControlOptionsPublic.ActionCenterShortcut;
            txtProjectHistoryShort.Text = sourceControlOptionsPublic.HistoryShortcut;
            txtObjectStatusShort.Text = sourceControlOptionsPublic.ObjectStatusShortcut;
            txtStaticDataShort.Text = sourceControlOptionsPublic.StaticDataShortcut;
        }

        /// <summary>
        /// Save shortcut information for command center
        /// </summary>
        internal void SaveShortcuts()
        {
            m_sourceControlOptionsPublic.EnabledActionCenterShort = cbActionCenterShort.Checked;
            m_sourceControlOptionsPublic.EnabledHistroyShort = cbProjectHistoryShort.Checked;
            m_sourceControlOptionsPublic.EnabledObjectStatusShort = cbObjectStatusShort.Checked;
            m_sourceControlOptionsPublic.EnabledStaticDataShort = cbStaticDataShort.Checked;
            m_sourceControlOptionsPublic.ActionCenterShortcut = txtActionCenterShort.Text;
            m_sourceControlOptionsPublic.HistoryShortcut = txtProjectHistoryShort.Text;
            m_sourceControlOptionsPublic.ObjectStatusShortcut = txtObjectStatusShort.Text;
            m_sourceControlOptionsPublic.StaticDataShortcut = txtStaticDataShort.Text;
        }

        /// <summary>
        /// Handles the validated event for all
        /// text boxes
        /// </summary>
        /// <param name="sender">Object that triggered the event</param>
        /// <param name="e">Event arguments</param>
        private void AllTxtBoxesValidated(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.TextEdit currentSender = sender as DevExpress.XtraEditors.TextEdit;

            if (currentSender == null)
            {
                return;
            }

            // Runs only once the page is loaded and only when the text differs from the value
            // captured on Enter. Leaving a box unchanged neither prompts nor flags a reload.
            if (m_load && currentSender.Text != m_oldValue)
            {
                switch (currentSender.Name)
                {
                    case "txtActionCenterShort":
                        // An empty box or one still holding the saved shortcut skips the check, so
                        // clearing a shortcut never asks for confirmation.
                        if ((currentSender.Text != m_sourceControlOptionsPublic.ActionCenterShortcut) &&
                            txtActionCenterShort.Text.Length > 0)
                        {
                            // CheckExistingShortcut may also rewrite this box, for example by
                            // restoring the old value or clearing it, before the check box gets
                            // the result.
                            cbActionCenterShort.Checked = CheckExistingShortcut(cbActionCenterShort.Checked,
                                txtActionCenterShort);
                        }

                        break;
                    case "txtProjectHistoryShort":
                        if ((currentSender.Text != m_sourceControlOptionsPublic.HistoryShortcut) &&
                            txtProjectHistoryShort.Text.Length > 0)
                        {
                            cbProjectHistoryShort.Checked = CheckExistingShortcut(cbProjectHistoryShort.Checked,
                                txtProjectHistoryShort);
                        }

                        break;
                    case "txtObjectStatusShort":
                        if ((currentSender.Text != m_sourceControlOptionsPublic.ObjectStatusShortcut) &&
                            txtObjectStatusShort.Text.Length > 0)
                        {
                            cbObjectStatusShort.Checked = CheckExistingShortcut(cbObjectStatusShort.Checked,
                                txtObjectStatusShort);
                        }

                        break;
                    case "txtStaticDataShort":
                        if ((currentSender.Text != m_sourceControlOptionsPublic.StaticDataShortcut) &&
                            txtStaticDataShort.Text.Length > 0)
                        {
                            cbStaticDataShort.Checked = CheckExistingShortcut(cbStaticDataShort.Checked,
                                txtStaticDataShort);
                        }

                        break;
                }

                ReloadShortcuts = true;
            }

            // Cleared after each validation so the next Enter captures a fresh value. Until then,
            // checks compare against an empty old value.
            m_oldValue = string.Empty;
        }

        /// <summary>
        /// Expanded the functionality for control event boxes key down
        /// </summary>
        /// <param name="sender">Object that triggered the event</param>
        /// <param name="e">Event arguments</param>
        private void AllTextBoxesKeyDown(object sender, KeyEventArgs e)
        {
            var currentSender = sender as DevExpress.XtraEditors.TextEdit;

            if (currentSender == null)
            {
                return;
            }

            // A plain key with no modifier clears the box, so every stored shortcut starts with a
            // modifier name.
            if (e.Control | e.Shift | e.Alt)
            {
                HotKeyCls hotKey = new HotKeyCls
                {
                    Ctrl = e.Control,
                    Alt = e.Alt,
                    Shift = e.Shift,
                    Key = e.KeyCode
                };

                // The box shows the combination in the text form of HotKeyCls. The checks further
                // down compare against strings such as "Ctrl+C", so they rely on that form.
                currentSender.Text = hotKey.ToString();
            }
            else
            {
                currentSender.Text = string.Empty;
            }
        }

        /// <summary>
        /// Removes the first character of the text
        /// if it does not start with Shift, Ctrl or Alt
        /// </summary>
        /// <param name="sender">Object that triggered the event</param>
        /// <param name="e">Event arguments</param>
        private void AllTextBoxesTextChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.TextEdit currentSender = sender as DevExpress.XtraEditors.TextEdit;

            if (currentSender == null)
            {
                return;
            }

            // Typed characters raise TextChanged on top of the KeyDown rewrite. Any text not
            // starting with a modifier name loses its first character until it does or becomes
            // empty.
            if (!currentSender.Text.StartsWith("Shift")
                && !currentSender.Text.StartsWith("Ctrl")
                && !currentSender.Text.StartsWith("Alt")
                && currentSender.Text.Length > 0)
            {
                currentSender.Text = currentSender.Text.Remove(0, 1);
            }
        }

        /// <summary>
        /// Saves current shortcut
        /// </summary>
        /// <param name="sender">Object that triggered the event</param>
        /// <param name="e">Event arguments</param>
        private void AllTextBoxesEnter(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.TextEdit currentSender = sender as DevExpress.XtraEditors.TextEdit;

            if (currentSender != null)
            {
                m_oldValue = currentSender.Text;
            }
        }

        /// <summary>
        /// Handles the checked changed event for all
        /// check boxes
        /// </summary>
        /// <param name="sender">Object that triggered the event</param>
        /// <param name="e">Event arguments</param>
        private void OnCheckedChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.CheckEdit currentSender = sender as DevExpress.XtraEditors.CheckEdit;

            if (currentSender == null)
            {
                return;
            }

            // Only ticking a box is checked. Unticking is always accepted, but it still marks the
            // shortcuts for reload.
            if (m_load && currentSender.Checked)
            {
                switch (currentSender.Name)
                {
                    case "cbActionCenterShort":
                        // Passing true forces the check. A false result, such as an empty box or a
                        // refused combination, unticks the box again.
                        cbActionCenterShort.Checked = CheckExistingShortcut(true, txtActionCenterShort);
                        break;
                    case "cbProjectHistoryShort":
                        cbProjectHistoryShort.Checked = CheckExistingShortcut(true, txtProjectHistoryShort);
                        break;
                    case "cbObjectStatusShort":
                        cbObjectStatusShort.Checked = CheckExistingShortcut(true, txtObjectStatusShort);
                        break;
                    case "cbStaticDataShort":
                        cbStaticDataShort.Checked = CheckExistingShortcut(true, txtStaticDataShort);
                        break;
                }
            }
            ReloadShortcuts = true;
        }

        /// <summary>
        /// Check if the shortcut exists in the software
        /// </summary>
        /// <param name="check">Indicates if the shortcut is enabled</param>
        /// <param name="editBox">The current editing box</param>
        /// <returns>Indicates if the shortcut stays enabled</returns>
        private bool CheckExistingShortcut(bool check, DevExpress.XtraEditors.TextEdit editBox)
        {
            bool isExisted;

            // The order of the checks matters. The Shift-only and Windows-shortcut tests run first
            // and reject the shortcut before any callback or prompt.
            if (!(CheckShiftKeyShortcut(editBox.Text)))
            {
                return false;
            }

            if (CheckWinShortcutsCheck(editBox))
            {
                return false;
            }

            // The dictionary is rebuilt from the current boxes on every check. This step can also
            // clear boxes whose text ends in a digit.
            m_allShortcuts = LoadTempData();
            if (check && editBox.Text.Length > 0 && m_load)
            {
                bool isStandardShortcutExisted = false;
                // ScCallback must be set before the page is loaded and must return a non-null
                // name. An empty result means no command uses the keys.
                string shortcutName = ScCallback(editBox.Text);

                foreach (string command in s_commandsList)
                {
                    // Only names that contain one of the four standard commands count as a clash.
                    // Other commands bound to the same keys are ignored.
                    if (shortcutName.Contains(command))
                    {
                        isStandardShortcutExisted = true;
                    }
                }

                if ((shortcutName.Length > 0 & isStandardShortcutExisted) || CheckAxScShortcuts(editBox))
                {
                    if (MetroMessageSC.Question(this, StringUtility.Format(Resources.SHORTCUT_EXISTS_WARNING, editBox.Text), MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        // When the user declines and there is no earlier value, the box is emptied
                        // and the shortcut is disabled.
                        if (string.IsNullOrEmpty(m_oldValue))
                        {
                            editBox.Text = string.Empty;
                            return false;
                        }

                        editBox.Text = m_oldValue;
                        isExisted = true;
                    }
                    else
                    {
                        // When the user accepts, the shortcut stays here and every other box
                        // holding the same text is cleared.
                        ChangeDuplicateShortcut(editBox);
                        isExisted = true;
                    }
                }
                else
                {
                    // With no clash, the shortcut stays enabled as requested.
                    isExisted = true;
                }
            }
            else
            {
                isExisted = false;
            }

            return isExisted;
        }

        /// <summary>
        /// Check in the fields for assigning duplicate shortcuts
        /// </summary>
        /// <param name="editBox">Current editing box</param>
        /// <returns>True if another field holds the same shortcut</returns>
        private bool CheckAxScShortcuts(DevExpress.XtraEditors.TextEdit editBox)
        {
            if (!m_allShortcuts.ContainsValue(editBox.Text))
            {
                return false;
            }

            // The keys are text box names, so finding only this box's own name means the value is
            // not a duplicate.
            var duplicateValues = from p in m_allShortcuts where p.Value == editBox.Text select p.Key;
            var dupValues = duplicateValues as IList<string> ?? duplicateValues.ToList();
            return dupValues.Count() > 1 || !dupValues.Contains(editBox.Name);
        }

        /// <summary>
        /// Check for the shortcuts from windows system
        /// copy, paste, cut, select all, undo and redo
        /// </summary>
        /// <param name="editBox">The current editing box</param>
        /// <returns>True if a new shortcut is one of the windows system shortcuts</returns>
        private bool CheckWinShortcutsCheck(DevExpress.XtraEditors.TextEdit editBox)
        {
            if (string.Compare("Ctrl+C", editBox.Text, StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare("Ctrl+X", editBox.Text, StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare("Ctrl+V", editBox.Text, StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare("Ctrl+A", editBox.Text, StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare("Ctrl+Z", editBox.Text, StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare("Ctrl+Y", editBox.Text, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // A reserved combination that the box already held on Enter is let through, so a
                // stored value does not get rejected again.
                if (editBox.Text != m_oldValue)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check if the specified hot key shortcut uses
        /// Shift without Alt or Ctrl
        /// </summary>
        /// <param name="shortcut">Current Shortcut</param>
        /// <returns>False if the current shortcut uses Shift without
        /// Alt or Ctrl else TRUE</returns>
        private bool CheckShiftKeyShortcut(string shortcut)
        {
            // This is a plain substring test. Shift is rejected unless Ctrl or Alt also appears
            // somewhere in the text. An empty string passes.
            if (shortcut.Contains("Shift") && !shortcut.Contains("Alt") && !shortcut.Contains("Ctrl"))
            {
                MetroMessageSC.Warning(Resources.SHORTCUT_WRONG_COMBINATION, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Find the duplicate shortcut and to change it
        /// </summary>
        /// <param name="editBox">Current editing box</param>
        private void ChangeDuplicateShortcut(DevExpress.XtraEditors.TextEdit editBox)
        {
            // The search covers the whole control tree of this page, not only the navigation page,
            // and skips the box being edited by its name.
            foreach (Control ctrl in GetControls(this))
            {
                if ((ctrl as DevExpress.XtraEditors.TextEdit) != null
                    && ctrl.Text == editBox.Text && ctrl.Name != editBox.Name)
                {
                    ctrl.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Load string for temporary dictionary where
        /// all information will be stored
        /// </summary>
        /// <returns>Shortcuts by text box name</returns>
        private Dictionary<string, string> LoadTempData()
        {
            var sData = new Dictionary<string, string>();
            var controls = GetControls(m_npShortcuts);

            // Shortcuts ending with a digit are not allowed.
            Regex rx = new Regex(@"\d$");
            foreach (var txtBox in controls.OfType<DevExpress.XtraEditors.TextEdit>())
            {
                // A digit at the end clears the box, and an empty value is stored in its place.
                // The user is told once for each offending box.
                if (rx.IsMatch(txtBox.Text))
                {
                    txtBox.Text = string.Empty;
                    MetroMessageSC.Info(Resources.ERROR_DIGIT_SHORTCUT);
                }

                // Add throws if two text boxes share a Name. The designer gives each of the four a
                // distinct Name.
                sData.Add(txtBox.Name, txtBox.Text);
            }

            return sData;
        }

        /// <summary>
        /// Generate recursively all controls on this control
        /// </summary>
        /// <param name="form">From where to start generating controls</param>
        /// <returns>All controls in the specified control</returns>
        private static IEnumerable<Control> GetControls(Control form)
        {
            var controlList = new List<Control>();

            foreach (Control childControl in form.Controls)
            {
                // Children are added before their parent, so the list is depth-first with the
                // deepest controls first.
                controlList.AddRange(GetControls(childControl));
                controlList.Add(childControl);
            }

            return controlList;
        }
    }
}

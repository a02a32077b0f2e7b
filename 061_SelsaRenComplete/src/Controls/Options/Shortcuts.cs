using System;
using System.Windows.Forms;
using SelsaRen.Complete.Types;

namespace SelsaRen.Complete.Controls.Options
{
    /// <summary>
    /// The Shortcuts options page: each command's shortcut text and whether it is on. A shortcut is typed
    /// as a key with Ctrl, Shift or Alt; one the host already holds (IsShortcutAvilable) is refused.
    /// </summary>
    public class Shortcuts : UserControl
    {
        private readonly CheckBox chkEnableAutoComplete = new CheckBox { Text = "Enable/disable autocomplete", AutoSize = true };
        private readonly TextBox txtEnableAutoComplete = new TextBox();
        private readonly CheckBox chkEnableAutoRep = new CheckBox { Text = "Enable/disable auto-replacements", AutoSize = true };
        private readonly TextBox txtEnableAutoRep = new TextBox();
        private readonly CheckBox chkRefreshCache = new CheckBox { Text = "Refresh cache", AutoSize = true };
        private readonly TextBox txtRefreshCache = new TextBox();
        private readonly CheckBox chkCodeStructure = new CheckBox { Text = "Code structure", AutoSize = true };
        private readonly TextBox txtCodeStructure = new TextBox();
        private readonly CheckBox chkManageAutoRep = new CheckBox { Text = "Manage auto-replacements", AutoSize = true };
        private readonly TextBox txtManageAutoRep = new TextBox();
        private readonly CheckBox chkManageSnippets = new CheckBox { Text = "Manage snippets", AutoSize = true };
        private readonly TextBox txtManageSnippets = new TextBox();
        private readonly CheckBox chkInsertSnippet = new CheckBox { Text = "Insert snippet", AutoSize = true };
        private readonly TextBox txtInsertSnippet = new TextBox();
        private readonly CheckBox chkCreateSnippet = new CheckBox { Text = "Create snippet", AutoSize = true };
        private readonly TextBox txtCreateSnippet = new TextBox();
        private readonly CheckBox chkExecutedQueries = new CheckBox { Text = "Executed queries", AutoSize = true };
        private readonly TextBox txtExecutedQueries = new TextBox();
        private readonly CheckBox chkTabNavigation = new CheckBox { Text = "Tab navigation", AutoSize = true };
        private readonly TextBox txtTabNavigation = new TextBox();
        private readonly CheckBox chkSearchResultsGrid = new CheckBox { Text = "Search results grid", AutoSize = true };
        private readonly TextBox txtSearchResultsGrid = new TextBox();
        private readonly CheckBox chkGoToObject = new CheckBox { Text = "Go to object", AutoSize = true };
        private readonly TextBox txtGoToObject = new TextBox();
        private readonly CheckBox chkTestMode = new CheckBox { Text = "Test mode", AutoSize = true };
        private readonly TextBox txtTestMode = new TextBox();

        public Shortcuts()
        {
            var panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            Add(panel, chkEnableAutoComplete, txtEnableAutoComplete);
            Add(panel, chkEnableAutoRep, txtEnableAutoRep);
            Add(panel, chkRefreshCache, txtRefreshCache);
            Add(panel, chkCodeStructure, txtCodeStructure);
            Add(panel, chkManageAutoRep, txtManageAutoRep);
            Add(panel, chkManageSnippets, txtManageSnippets);
            Add(panel, chkInsertSnippet, txtInsertSnippet);
            Add(panel, chkCreateSnippet, txtCreateSnippet);
            Add(panel, chkExecutedQueries, txtExecutedQueries);
            Add(panel, chkTabNavigation, txtTabNavigation);
            Add(panel, chkSearchResultsGrid, txtSearchResultsGrid);
            Add(panel, chkGoToObject, txtGoToObject);
            Add(panel, chkTestMode, txtTestMode);
            Controls.Add(panel);
        }

        public Func<string, bool> IsShortcutAvilable { get; set; }

        public Action SetShortcuts { get; set; }

        public IAutocompleteProvider AutocompleteProvider { get; set; }

        /// <summary>
        /// Set when the user changes a shortcut after they were loaded.
        /// </summary>
        public bool ShortcutsChanged { get; private set; }

        public void LoadShortcuts()
        {
            SetOptions(CompleteOptions.Instance);
            ShortcutsChanged = false;
        }

        public void SaveOptions()
        {
            CompleteOptions options = CompleteOptions.Instance;
            SaveOptions(ref options);
        }

        public void SetOptions(CompleteOptions options)
        {
            txtEnableAutoComplete.Text = options.EnableAutoCompleteShortcutText;
            chkEnableAutoComplete.Checked = options.EnableAutoCompleteShortcut;
            txtEnableAutoRep.Text = options.EnableAutoRepShortcutText;
            chkEnableAutoRep.Checked = options.EnableAutoRepShortcut;
            txtRefreshCache.Text = options.RefreshCacheShortcutText;
            chkRefreshCache.Checked = options.RefreshCacheShortcut;
            txtCodeStructure.Text = options.CodeStructureShortcutText;
            chkCodeStructure.Checked = options.CodeStructureShortcut;
            txtManageAutoRep.Text = options.ManageAutoRepShortcutText;
            chkManageAutoRep.Checked = options.ManageAutoRepShortcut;
            txtManageSnippets.Text = options.ManageSnippetsShortcutText;
            chkManageSnippets.Checked = options.ManageSnippetsShortcut;
            txtInsertSnippet.Text = options.InsertSnippetShortcutText;
            chkInsertSnippet.Checked = options.InsertSnippetShortcut;
            txtCreateSnippet.Text = options.CreateSnippetShortcutText;
            chkCreateSnippet.Checked = options.CreateSnippetShortcut;
            txtExecutedQueries.Text = options.ExecutedQueriesShortcutText;
            chkExecutedQueries.Checked = options.ExecutedQueriesShortcut;
            txtTabNavigation.Text = options.TabNavigationShortcutText;
            chkTabNavigation.Checked = options.TabNavigationShortcut;
            txtSearchResultsGrid.Text = options.SearchResultsGridShortcutText;
            chkSearchResultsGrid.Checked = options.SearchResultsGridShortcut;
            txtGoToObject.Text = options.GoToObjectShortcutText;
            chkGoToObject.Checked = options.GoToObjectShortcut;
            txtTestMode.Text = options.TestModeShortcutText;
            chkTestMode.Checked = options.TestModeShortcut;
        }

        public void SaveOptions(ref CompleteOptions options)
        {
            options.EnableAutoCompleteShortcutText = txtEnableAutoComplete.Text;
            options.EnableAutoCompleteShortcut = chkEnableAutoComplete.Checked;
            options.EnableAutoRepShortcutText = txtEnableAutoRep.Text;
            options.EnableAutoRepShortcut = chkEnableAutoRep.Checked;
            options.RefreshCacheShortcutText = txtRefreshCache.Text;
            options.RefreshCacheShortcut = chkRefreshCache.Checked;
            options.CodeStructureShortcutText = txtCodeStructure.Text;
            options.CodeStructureShortcut = chkCodeStructure.Checked;
            options.ManageAutoRepShortcutText = txtManageAutoRep.Text;
            options.ManageAutoRepShortcut = chkManageAutoRep.Checked;
            options.ManageSnippetsShortcutText = txtManageSnippets.Text;
            options.ManageSnippetsShortcut = chkManageSnippets.Checked;
            options.InsertSnippetShortcutText = txtInsertSnippet.Text;
            options.InsertSnippetShortcut = chkInsertSnippet.Checked;
            options.CreateSnippetShortcutText = txtCreateSnippet.Text;
            options.CreateSnippetShortcut = chkCreateSnippet.Checked;
            options.ExecutedQueriesShortcutText = txtExecutedQueries.Text;
            options.ExecutedQueriesShortcut = chkExecutedQueries.Checked;
            options.TabNavigationShortcutText = txtTabNavigation.Text;
            options.TabNavigationShortcut = chkTabNavigation.Checked;
            options.SearchResultsGridShortcutText = txtSearchResultsGrid.Text;
            options.SearchResultsGridShortcut = chkSearchResultsGrid.Checked;
            options.GoToObjectShortcutText = txtGoToObject.Text;
            options.GoToObjectShortcut = chkGoToObject.Checked;
            options.TestModeShortcutText = txtTestMode.Text;
            options.TestModeShortcut = chkTestMode.Checked;
        }

        private void Add(TableLayoutPanel panel, CheckBox check, TextBox text)
        {
            text.Width = 160;
            check.CheckedChanged += (s, e) => ShortcutsChanged = true;
            text.KeyDown += ShortcutKeyDown;
            panel.Controls.Add(check);
            panel.Controls.Add(text);
        }

        /// <summary>
        /// A key with Ctrl, Shift or Alt becomes the box's shortcut, unless the host already holds it;
        /// a plain key clears the box.
        /// </summary>
        private void ShortcutKeyDown(object sender, KeyEventArgs e)
        {
            var text = (TextBox)sender;
            e.SuppressKeyPress = true;
            if (e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Menu)
                return;
            string shortcut = string.Empty;
            if (e.Control || e.Shift || e.Alt)
            {
                shortcut = (e.Control ? "Ctrl+" : "") + (e.Shift ? "Shift+" : "") + (e.Alt ? "Alt+" : "") + e.KeyCode;
                if (IsShortcutAvilable != null && !IsShortcutAvilable(shortcut))
                    return;
            }
            text.Text = shortcut;
            ShortcutsChanged = true;
        }
    }
}

/*
 * Checks a proposed shortcut string against the four shortcuts already in the shared
 * ShortcutsModel and against a fixed list of common Windows editing shortcuts, which the
 * constructor builds.
 */
using System.Collections.Generic;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Options.Models;

namespace SelsaRen.SourceControl.Presentation.Options.ViewModels
{
    public class ShortcutsOptionsViewModel
    {
        private List<string> m_windowsShortcuts;
        public virtual ShortcutsModel Model { get; set; } = NewApplicationOptions.Instance.Shortcuts;

        public ShortcutsOptionsViewModel()
        {
            InitWindowsShortcuts();
        }

        public bool IsDuplicate(string shortcut)
        {
            // Matching is an exact, case-sensitive comparison of the whole string.
            return Model.HistoryShortcut.Equals(shortcut) || 
                   Model.ObjectStatusShortcut.Equals(shortcut) || 
                   Model.ActionCenterShortcut.Equals(shortcut) ||
                   Model.StaticDataShortcut.Equals(shortcut);
        }

        public bool IsWindowsShortcut(string shortcut)
        {
            return m_windowsShortcuts.Contains(shortcut);
        }

        private void InitWindowsShortcuts()
        {
            m_windowsShortcuts = new List<string>
            {
                "Ctrl+C", "Ctrl+V", "Ctrl+Z", "Ctrl+D", "Ctrl+F", "Ctrl+X", "Ctrl+A", "Ctrl+Y", "Ctrl+S", "Ctrl+P"
            };
        }
    }
}

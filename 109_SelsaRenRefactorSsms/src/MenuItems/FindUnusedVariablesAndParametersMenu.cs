/*
 * Menu item for listing variables and parameters that are declared but not used, with an optional
 * keyboard shortcut whose flag and text come through the constructor.
 */
using EnvDTE;
using EnvDTE80;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    /// <summary>
    /// Finds unused  variables and parameters menu items  
    /// </summary>
    public class FindUnusedVariablesAndParametersMenu : AddInMenuItemBase
    {
        /// <summary>
        /// True only when the caller enabled the shortcut; Bindings combines it with a non-empty
        /// m_shortcutText.
        /// </summary>
        private readonly bool m_isShortcut;
        private readonly string m_shortcutText = string.Empty;

        public FindUnusedVariablesAndParametersMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            : base(appObject, addinInstance)
        {
            CustomIcon = Graphics.UnusedVariables_small;
            m_isShortcut = chSK;
            m_shortcutText = sh;
        }

        public override string ShortName
        {
            get { return "UnusedVariablesAndParameters"; }
        }

        public override string ButtonText
        {
            // The ampersand makes U the caption's access key.
            get { return "&Unused variables and parameters"; }
        }

        public override string ToolTip
        {
            get { return "Finds Variables and parameters that are declare nut not used in the script."; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            get
            {
                // When enabled, the text Ctrl+Shift+U yields Global::Ctrl+Shift+U and SQL Query
                // Editor::Ctrl+Shift+U; otherwise null leaves the command with no key binding.
                if (m_isShortcut && m_shortcutText != string.Empty)
                {
                    return new object[] { 
                        "Global::" + m_shortcutText,
                        "SQL Query Editor::" + m_shortcutText
                    };
                }
                return null;
            }
        }

        public override void Exec()
        {
            
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            // Displayed for every hierarchy item, since the argument is not inspected.
            return true;
        }

        public override string MenuName
        {
            get { return "SelsaRen Refactor"; }
        }
    }
}

/*
 * Defines the Project history command on the SelsaRen Toolbar menu, without a separator and
 * visible for every hierarchy item. The constructor records the localized binding scope and the
 * shortcut. Bindings produces a single key binding from them only when the item is flagged as a
 * shortcut and the shortcut text is not empty, and returns null in every other case.
 */
using EnvDTE80;
using EnvDTE;
using SelsaRen.SourceControl.Ssms.MenuItems;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    public class ProjectHistoryMenu:AddInMenuItemBase
    {
        private readonly bool m_isShortcut;
        private readonly string m_shortcutText;
        private readonly string m_globalScope;
        public const string COMMAND = "ProjectHistory";

        internal ProjectHistoryMenu(DTE2 appObject, AddIn addinInstance, string bindingLocalized, bool isShortcut, string shortcut)
            : base(appObject, addinInstance)
        {
            m_isShortcut = isShortcut;
            m_shortcutText = shortcut;
            m_globalScope = bindingLocalized;
            SeparatorMenu = false;
        }
 
        public override string ShortName
        {
            get { return COMMAND; }
        }

        public override string ButtonText
        {
            get { return "Project history"; }
        }

        public override string ToolTip
        {
            get { return "Show Project history"; }
        }

        public override string MenuName
        {
            get { return "SelsaRen Toolbar"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            get
            {
                // Scope and keys are joined with "::" as Visual Studio expects; for example,
                // "Global" and "Ctrl+Alt+H" give "Global::Ctrl+Alt+H".
                if (m_isShortcut && m_shortcutText != string.Empty)
                {
                    return new object[]
                        {
                           string.Format("{0}::{1}", m_globalScope, m_shortcutText)
                        };
                }
                else
                {
                    return null;
                }
            }
        }

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
    }
}

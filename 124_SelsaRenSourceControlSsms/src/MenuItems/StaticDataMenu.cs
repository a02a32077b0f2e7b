/*
 * Defines the Static data command on the SelsaRen Toolbar menu, with no separator and visible for
 * every hierarchy item. The constructor saves the localized binding scope and the shortcut text.
 * Bindings turns these into one key binding only when the item is flagged as a shortcut and the
 * text is non-empty, and otherwise returns null.
 */
using EnvDTE80;
using EnvDTE;
using SelsaRen.SourceControl.Ssms.MenuItems;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    public class StaticDataMenu:AddInMenuItemBase
    {
        private readonly bool m_isShortcut;
        private readonly string m_shortcutText;
        private readonly string m_globalScope;
        public const string COMMAND = "StaticData";

        internal StaticDataMenu(DTE2 appObject, AddIn addinInstance, string bindingLocalized, bool isShortcut, string shortcut)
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
            get { return "Static data"; }
        }

        public override string ToolTip
        {
            get { return "Show Static data"; }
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
                if (m_isShortcut && m_shortcutText != string.Empty)
                {
                    // The trailing comma in the initializer still yields exactly one element, e.g.
                    // "Global::Ctrl+Alt+S" for scope "Global" and keys "Ctrl+Alt+S".
                    return new object[]
                        {
                           string.Format("{0}::{1}", m_globalScope, m_shortcutText), 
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

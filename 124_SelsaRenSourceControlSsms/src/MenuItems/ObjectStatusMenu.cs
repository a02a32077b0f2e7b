/*
 * Defines the Object status command on the SelsaRen Toolbar menu, with no separator and no custom
 * icon set here; it is visible for every hierarchy item. The constructor stores the localized
 * binding scope and the shortcut text. Bindings combines them into one key binding only when the
 * item is marked as a shortcut and the text is non-empty; otherwise it returns null.
 */
using EnvDTE80;
using EnvDTE;
using SelsaRen.SourceControl.Ssms.MenuItems;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    public class ObjectStatusMenu: AddInMenuItemBase
    {
        private readonly bool m_isShortcut;
        private readonly string m_shortcutText;
        private readonly string m_globalScope;
        public const string COMMAND = "ObjectStatus";

        internal ObjectStatusMenu(DTE2 appObject, AddIn addinInstance, string bindingLocalized, bool isShortcut, string shortcut)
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
            get { return "Object status"; }
        }

        public override string ToolTip
        {
            get { return "Show Object status"; }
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
                // Both conditions must hold to bind a key; scope "Global" with shortcut
                // "Ctrl+Alt+O" yields the single entry "Global::Ctrl+Alt+O".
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

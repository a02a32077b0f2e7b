/*
 * Base class for commands on the SQL editor context menu. It fixes the menu name, uses no bitmap
 * and no separator, and shows the command for every hierarchy item. It builds a key binding in the
 * scope::keys form from the localized scope given at construction.
 */
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems.EditorContextMenu
{
    public abstract class AddInEditorContextMenuItemBase : AddInMenuItemBase
    {
        internal const string TOOLBAR_MENU_ID = "SQL Files Editor Context";

        private readonly bool m_isShortcut;
        private readonly string m_shortcutText = string.Empty;
        private readonly string m_globalScope;

        public override string MenuName => MENU_ID;

        public override int Bitmap => 0;

        public override object[] Bindings
        {
            get
            {
                // A binding is returned only when the item is marked as a shortcut and has
                // shortcut text. Otherwise it returns null, which means no key binding.
                if (m_isShortcut && !string.IsNullOrEmpty(m_shortcutText))
                    return new object[] {m_globalScope + "::" + m_shortcutText};

                return null;
            }
        }

        protected AddInEditorContextMenuItemBase(DTE2 appObject, AddIn addinInstance, string bindingLocalized) : base(appObject, addinInstance)
        {
            m_isShortcut = true;
            m_globalScope = bindingLocalized;
            SeparatorMenu = false;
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

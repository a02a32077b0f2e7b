/*
 * Base class for the items on the add-in's own toolbar. It names that toolbar as their menu, uses
 * no bitmap and no separator, and shows every item. Each item's shortcut is read from the options
 * provider at construction and becomes a scope::shortcut binding, or null when no shortcut is set.
 */
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Settings;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems.Toolbar
{
    public abstract class AddInToolbarItemBase : AddInMenuItemBase, IShortcutCommand
    {
        internal const string TOOLBAR_MENU_ID = "SelsaRen Unit Test toolbar";

        private readonly string m_globalScope;

        public override string MenuName => TOOLBAR_MENU_ID;

        public override int Bitmap => 0;

        public override object[] Bindings
        {
            get
            {
                if (!string.IsNullOrEmpty(Shortcut))
                    return new object[] {m_globalScope + "::" + Shortcut};

                return null;
            }
        }

        /// <summary>
        /// In the base constructor, GetType already returns the derived type, so each toolbar item
        /// looks up its shortcut under its own full class name.
        /// </summary>
        public string CommandId => GetType().FullName;

        protected AddInToolbarItemBase(DTE2 appObject, object addinInstance, string bindingLocalized, IOptionsProvider provider) : base(appObject, addinInstance)
        {
            Shortcut = provider.GetShortcutForCommandId(CommandId);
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

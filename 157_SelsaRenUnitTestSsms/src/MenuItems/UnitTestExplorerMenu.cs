/*
 * A menu command that shows the Unit Test explorer. It uses no bitmap and no separator and is
 * visible for every hierarchy item. Like the toolbar items, it reads its shortcut from the options
 * provider under its full class name and exposes it as a scope::shortcut binding.
 */
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Settings;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class UnitTestExplorerMenu : AddInMenuItemBase, IShortcutCommand
    {
        public const string COMMAND = "UnitTestExplorer";
        private readonly string m_globalScope;

        public override string MenuName => MENU_ID;

        public override string ShortName => COMMAND;

        public string CommandId => GetType().FullName;

        public override string ButtonText => "Unit Test explorer";

        public override string ToolTip => "Show Unit Test explorer";

        public override int Bitmap => 0;

        public override object[] Bindings
        {
            get
            {
                // Returns null when no shortcut is configured, which leaves the command without a
                // key binding.
                if (!string.IsNullOrEmpty(Shortcut))
                    return new object[] {m_globalScope + "::" + Shortcut};

                return null;
            }
        }
        
        /// <summary>
        /// Reads the shortcut during construction, so a shortcut changed in the options later is
        /// not picked up by this instance.
        /// </summary>
        public UnitTestExplorerMenu(DTE2 appObject, AddIn addinInstance, string bindingLocalized, IOptionsProvider provider) : base(appObject, addinInstance)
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

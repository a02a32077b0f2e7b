/*
 * Defines the "Unit Test explorer" entry of the add-in menu, the only item among these files that
 * carries a keyboard shortcut. The shortcut is read from an options provider using the class's
 * full type name. Bindings turns it into a single scope::keys string, which the base class applies
 * when it registers the command.
 */
using SelsaRen.UnitTest.Interfaces;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using SelsaRen.UnitTest.Interfaces.Settings;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class UnitTestExplorerMenu : AddInMenuItemBase, IShortcutCommand
    {
        #region Constants

        public const string COMMAND = "UnitTestExplorer";

        #endregion

        #region Fields

        private readonly string m_globalScope;

        #region Class properties

        public override string MenuName
        {
            get
            {
                return MENU_ID;
            }
        }

        public override string ShortName
        {
            get
            {
                return COMMAND;
            }
        }

        /// <summary>
        /// Key used to ask the options provider for this command's shortcut; it is the full type
        /// name, so renaming or moving the class changes it.
        /// </summary>
        public string CommandId
        {
            get
            {
                return GetType().FullName;
            }
        }

        public override string ButtonText
        {
            get
            {
                return "Unit Test explorer";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "Show Unit Test explorer";
            }
        }

        public override int Bitmap
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Combines the localized scope name and the shortcut; for example, scope "Global" and
        /// shortcut "Ctrl+Shift+U" give "Global::Ctrl+Shift+U". With no shortcut it returns null,
        /// and the base class leaves the command's bindings untouched.
        /// </summary>
        public override object[] Bindings
        {
            get
            {
                if (!string.IsNullOrEmpty(Shortcut))
                {
                    return new object[] { m_globalScope + "::" + Shortcut };
                }
                return null;
            }
        }

        #endregion
        #endregion

        #region Constructor

        public UnitTestExplorerMenu(DTE2 appObject, AddIn addinInstance, string bindingLocalized, IOptionsProvider provider):
            base(appObject, addinInstance)
        {
            // CommandId depends only on the runtime type, so it can be used here before the fields
            // are set.
            Shortcut = provider.GetShortcutForCommandId(CommandId);
            m_globalScope = bindingLocalized;
            SeparatorMenu = false;
        }
        #endregion

        #region Public members
        public override void Exec()
        {
        }
        #region Can display command virtual members
        
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
        #endregion
        #endregion
    }
}

using EnvDTE80;

namespace SelsaRen.Search.Ssms.MenuItems
{
    public class SmartRenameMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Public and not readonly, so another class may change this name at runtime, which then
        /// alters ShortName.
        /// </summary>
        public static string COMMAND_NAME = "SmartRename";

        private bool isShortcut = false;
        private string shortcutText = "";

        public SmartRenameMenu(DTE2 appObject, EnvDTE.AddIn addinInstance, bool chSK, string sh)
            : base(appObject, addinInstance)
        {
            isShortcut = chSK;
            shortcutText = sh;
        }

        #region implementation

        #region definition

        /// <summary>
        /// The command name
        /// </summary>
        public override string ShortName
        {
            get { return COMMAND_NAME; }

        }

        /// <summary>
        /// Text string to be displayed in menu item
        /// </summary>
        public override string ButtonText
        {
            get { return "Safe &rename..."; }
        }

        /// <summary>
        /// Tooltip text to be displayed on the menu
        /// </summary>
        public override string ToolTip
        {
            get { return "SmartRename Tooltip TODO"; }
        }

        /// <summary>
        /// Bitmap tomenu item
        /// </summary>
        public override int Bitmap
        {
            get { return 0; }
        }


        /// <summary>
        /// Keyboard shortcut marker for the display command
        /// </summary> 
        public override object[] Bindings
        {
            get
            {

                // A shortcut is bound only when enabled and given text; the same keys are bound
                // both globally and in the query editor.
                if (isShortcut && shortcutText != "")
                {
                    return new object[2] { "Global::" + shortcutText, "SQL Query Editor::" + shortcutText };
                }

                // Null means the command gets no key binding.
                return null;
            }
        }

        #endregion

        /// <summary>
        /// On clieck event for item
        /// </summary>
        public override void Exec()
        {
        }

        /// <summary>
        /// Will the command be displayed for the selected object
        /// </summary>
        /// <param name="item">The currently selected item</param>
        /// <returns>true if the command should be displayed, otherwise false</returns>
        public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
        {
            // Shown for every selected item.
            return true;
        }

        /// <summary>
        /// Defines where should the menu appear. With "SelsaRen Search" we want our own menu
        /// Other options are "Tools" and "Context"
        /// This will display a menu called "SelsaRen Search" with the needed command
        /// </summary>
        public override string MenuName
        {
            get { return "SelsaRen Search"; }
        }

        #endregion
    }
}

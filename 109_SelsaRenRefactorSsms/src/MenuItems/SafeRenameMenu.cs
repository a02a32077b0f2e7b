using System.Diagnostics.CodeAnalysis;
using SelsaRen.Refactor.Properties;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    /// <summary>
    /// Safe Rename menu item: not among this part's menus, taken from the Visual Studio add-in's SmartRenameMenu (107)
    /// under the command name this add-in dispatches and binds (SafeRename).
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveDefaultConstructors")]
    public class SafeRenameMenu : AddInMenuItemBase
    {
        /// <summary>
        /// This is set once in the constructor and, together with shortcutText, decides whether
        /// Bindings returns anything.
        /// </summary>
        private bool isShortcut;
        private string shortcutText = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="appObject">Current VS automation object</param>
        /// <param name="addinInstance">Current addin instance</param>
        /// <param name="isShortcut">If is shortcut</param>
        /// <param name="shortcutText">Shortcut text</param>
        public SafeRenameMenu(DTE2 appObject, AddIn addinInstance, bool isShortcut, string shortcutText)
          : base(appObject, addinInstance)
        {
            // The shortcut text is kept as passed and is not checked here; a null value would make
            // Bindings throw.
            this.isShortcut = isShortcut;
            this.shortcutText = shortcutText;
            CustomIcon = Graphics.SafeRename;
        }

        #region implemented abstract members of AddInMenuItembase
        /// <summary>
        /// Short name for the menu item
        /// </summary>
        public override string ShortName
        {
            // The short name must stay unique among the add-in's items, since it names the
            // command.
            get { return ("SafeRename"); }
        }

        /// <summary>
        /// Button text for the menu item (visible text on main menu items)
        /// </summary>
        public override string ButtonText	//visible text on main menu items
        {
            // The ampersand marks R as the menu access key.
            get { return ("&Safe rename..."); }
        }

        /// <summary>
        /// Tooltip for the menu item
        /// </summary>
        public override string ToolTip
        {
            get { return ("SmartRename Tooltip TODO"); }
        }

        /// <summary>
        /// Index of the bitmap to display. -1 if no bitmap
        /// Command bars set this value at runtime
        /// </summary>
	    public override int Bitmap
        {
            // Zero is returned, so no bitmap index is used; the custom icon stands in for it.
            get { return (0);  }
        }

        /// <summary>
        /// Default keybindar
        /// </summary>
        public override object[] Bindings
        {
            get
            {
                // An empty shortcut text gives no binding even when isShortcut is true. The length
                // check assumes the text is not null.
                if (isShortcut && shortcutText.Length > 0)
                {
                    // The same key is bound both globally and in the SQL Query Editor scope, for
                    // example "Global::Ctrl+R" and "SQL Query Editor::Ctrl+R".
                    return new[] {"Global::" + shortcutText, "SQL Query Editor::" +
                        shortcutText};
                }

                // Null means the command has no default key binding.
                return (null);
            }
        }

        /// <summary>
        /// Executes the menu item
        /// </summary>
        public override void Exec()
        {

        }

        /// <summary>
        /// Called to determin if this add in should be visible in the caller's ui hierarchy
        /// </summary>
        /// <param name="item"></param>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            // The item is shown for every hierarchy item.
            return (true);
        }

        /// <summary>
        /// Name of the containing menu
        /// </summary>
        public override string MenuName
        {
            // This menu name is shared with the other items, so they all appear under one parent
            // menu.
            get { return ("SelsaRen Refactor"); }
        }
        #endregion
    }
}

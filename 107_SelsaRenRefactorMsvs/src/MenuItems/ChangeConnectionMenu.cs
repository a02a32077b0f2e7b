using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.UI;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Refactor.Msvs.MenuItems
{
    /// <summary>
    /// Change connection menu item
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveDefaultConstructors")]
    public class ChangeConnectionMenu : AddInMenuItemBase
    {
        /// <summary>
        /// This is exposed internally so other code can name this command without repeating the
        /// literal; ShortName returns it.
        /// </summary>
        internal const string COMMAND = "ChangeConnection";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="appObject">Current VS automation object</param>
        /// <param name="addinInstance">Current addin instance</param>
        public ChangeConnectionMenu(DTE2 appObject, AddIn addinInstance)
          : base(appObject, addinInstance)
        {
            // The icon comes from the shared image set, and the base class receives it through
            // CustomIcon.
            CustomIcon = SelsaRen.Refactor.Properties.Graphics.ChangeConnection;
        }

        #region implemented abstract members of AddInMenuItembase
        /// <summary>
        /// Short name for the menu item
        /// </summary>
        public override string ShortName
        {
            get { return (COMMAND); }
        }

        /// <summary>
        /// Button text for the menu item (visible text on main menu items)
        /// </summary>
        public override string ButtonText	//visible text on main menu items
        {
            // The trailing ellipsis follows the menu convention for an item that opens a dialog.
            get { return ("Change Connection..."); }
        }

        /// <summary>
        /// Tooltip for the menu item
        /// </summary>
        public override string ToolTip
        {
            // An empty tooltip means no hover text is shown.
            get { return (""); }
        }

        /// <summary>
        /// Index of the bitmap to display. -1 if no bitmap
        /// Command bars set this value at runtime
        /// </summary>
	    public override int Bitmap
        {
            // Zero is returned, so no bitmap index is used; the custom icon stands in for it.
            get { return (0); }
        }

        /// <summary>
        /// Default keybindar
        /// </summary>
        public override object[] Bindings
        {
            get
            {
                // This command never has a default key binding.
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
        /// <returns></returns>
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

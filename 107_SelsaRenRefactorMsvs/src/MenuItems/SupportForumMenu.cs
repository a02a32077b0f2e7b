using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.UI;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Refactor.Msvs.MenuItems
{
    /// <summary>
    /// Support forum menu item
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveDefaultConstructors")]
    public class SupportForumMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="appObject">Current VS automation object</param>
        /// <param name="addinInstance">Current addin instance</param>
        public SupportForumMenu(DTE2 appObject, AddIn addinInstance)
          : base(appObject, addinInstance)
        {
            // The icon comes from the shared image set, and the base class receives it through
            // CustomIcon.
            CustomIcon = SelsaRen.Refactor.Properties.Graphics.support_center_16x16;
        }

        #region implemented abstract members of AddInMenuItembase
        /// <summary>
        /// Short name for the menu item
        /// </summary>
        public override string ShortName
        {
            // The short name must stay unique among the add-in's items, since it names the
            // command.
            get { return ("SupportForum"); }
        }

        /// <summary>
        /// Button text for the menu item (visible text on main menu items)
        /// </summary>
        public override string ButtonText	//visible text on main menu items
        {
            // There is no ampersand in this text, so the item has no access key.
            get { return ("Support Forum"); }
        }

        /// <summary>
        /// Tooltip for the menu item
        /// </summary>
        public override string ToolTip
        {
            get { return ("SupportForum Tooltip TODO!"); }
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
                // This command takes no shortcut parameters, so it never has a default key
                // binding.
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
        /// <param name="item">Core automation object which will return information about a given hierarchical node in the environment, including whether it is selected or expanded, the node state etc.</param>
        /// <returns>Return true if selected item is appropriate for connection</returns>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            // The item is shown whatever is selected, which means no connection check is made
            // here.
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

using System;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Search.Ssms.MenuItems
{
    /// <summary>
    /// Class for the Check for updates menu
    /// </summary>
    public partial class CheckForUpdatesMenu : AddInMenuItemBase
    {
        public CheckForUpdatesMenu(DTE2 appObject, AddIn addInInstance)
            : base(appObject, addInInstance)
        {
            try
            {
                // A failed icon load is logged and leaves the item with no icon instead of
                // stopping the add-in.
                CustomIcon = ResourcesHelper.CheckUpdatesIcon;
            }
            catch (Exception exc)
            {
                LogHelper.LogException("Exception in CheckForUpdatesMenu const", exc);
                CustomIcon = null;
            }
        }

        #region implementation

        #region definition

        /// <summary>
        /// The command name
        /// </summary>
        public override string ShortName
        {
            get { return "CheckForUpdates"; }
        }

        /// <summary>
        /// Text string to be displayed in menu item
        /// </summary>
        public override string ButtonText
        {
            get { return "Check for updates..."; }
        }

        /// <summary>
        /// Tooltip text to be displayed on the menu
        /// </summary>
        public override string ToolTip
        {
            get { return "CheckForUpdates Tooltip TODO!"; }
        }

        /// <summary>
        /// Bitmap to menu item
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
                return null;
            }
        }

        #endregion

        /// <summary>
        /// On click event for item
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
            return true;
        }

        /// <summary>
        /// Defines where should the menu appear
        /// </summary>
        public override string MenuName
        {
            get { return "SelsaRen Search"; }
        }

        #endregion
    }
}

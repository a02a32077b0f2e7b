using System;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Search.Ssms.MenuItems
{
    /// <summary>
    /// Class for SelsaRen Search Help Menu
    /// </summary>
    public class HelpMenu : AddInMenuItemBase
    {
        public HelpMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            try
            {
                // If the icon resource cannot be loaded, the menu still builds without an icon.
                CustomIcon = ResourcesHelper.HelpIcon;
            }
            catch (Exception exc)
            {
                LogHelper.LogException("Exception in HelpMenu const", exc);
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
            get { return "Help"; }

        }

        /// <summary>
        /// Text string to be displayed in menu item
        /// </summary>
        public override string ButtonText
        {
            get { return "Help"; }
        }

        /// <summary>
        /// Tooltip text to be displayed on the menu
        /// </summary>
        public override string ToolTip
        {
            get { return "Help Tooltip TODO!"; }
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

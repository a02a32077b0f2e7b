using System;
using SelsaRen.Common.Scripting;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Common.ExceptionReporter;
using SelsaRen.Search.Msvs.FlowWindow;

namespace SelsaRen.Search.Msvs.MenuItems
{
    /// <summary>
    /// Help menu
    /// </summary>
    public class HelpMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="appObject">DTE2 AppObject</param>
        /// <param name="addinInstance">AddIn addinInstance</param>
        public HelpMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // A missing or failing icon resource is logged and the menu item falls back to having
            // no custom icon, so construction never fails on it.
            try
            {
                CustomIcon = ResourcesHelper.HelpIcon;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in HelpMenu const", ex);
                CustomIcon = null;
            }
        }

        /// <summary>
        /// Command name
        /// </summary>
        internal static string COMMAND_NAME = "Help";

        /// <summary>
        /// Gets ShortName
        /// </summary>
        public override string ShortName
        {
            // ShortName returns the shared COMMAND_NAME, so changing that static value changes the
            // command name this item registers under.
            get { return COMMAND_NAME; }
        }

        /// <summary>
        /// Gets ButtonText
        /// </summary>
        public override string ButtonText
        {
            get { return "Help"; }

        }

        /// <summary>
        /// Gets Tooltip
        /// </summary>
        public override string ToolTip
        {
            get { return "Help Tooltip TODO!"; }
        }

        /// <summary>
        /// Gets Bitmap
        /// </summary>
        public override int Bitmap
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets Bindings
        /// </summary>
        public override object[] Bindings
        {
            // Null means no keyboard shortcut is bound to the Help command.
            get { return null; }
        }

        /// <summary>
        /// Executes the command 
        /// </summary>
        public override void Exec()
        {
            
        }

        /// <summary>
        /// Determines whether the command is displayed for the selected item
        /// </summary>
        /// <param name="item">Selected item</param>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            // Shown for every selected hierarchy item, whatever its type.
            return true;
        }

        /// <summary>
        /// Gets MenuName
        /// </summary>
        public override string MenuName
        {
            // Groups this item under the same menu name used by the search commands.
            get { return "SelsaRen Search"; }
        }
    }
}

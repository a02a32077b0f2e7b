/*
 * Defines the "Database object search..." entry of the add-in's "SelsaRen Search" menu, handing
 * fixed texts and flags to AddInMenuItemBase through overridden properties. The constructor passes
 * the DTE and add-in objects to the base class, then stores the shortcut switch and text, sets the
 * custom icon and asks for a separator before the entry. Only Bindings reads the stored shortcut
 * state, so it must be set before the base class asks for bindings.
 */
using System;
using EnvDTE;
using EnvDTE80;
using System.Windows.Forms;
using SelsaRen.Search.Db;
using SelsaRen.Search.Ssms.Properties;
using SelsaRen.Search.Util;
using SelsaRen.Common.UI.Forms;
using SWI = SqlWorkbench.Interfaces;
using System.Drawing;

namespace SelsaRen.Search.Ssms.MenuItems
{
    /// <summary>
    /// Implements  menu item
    /// </summary>
    public class DatabaseObjectSearchMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Command name
        /// </summary>
        public static string COMMAND_NAME = "DatabaseObjectSearchMenu";
        /// <summary>
        /// Bool flag
        /// </summary>
        private bool isShortcut;
        /// <summary>
        /// Shortcut text
        /// </summary>
        private string shortcutText = "";

        /// <summary>
        /// Constructor
        /// </summary>
        public DatabaseObjectSearchMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            : base(appObject, addinInstance)
        {
            isShortcut = chSK;
            shortcutText = sh;
            try
            {
                // If the resource cannot be read, the failure is logged and CustomIcon is left
                // null, so the entry is still created without a custom icon.
                CustomIcon = ResourcesHelper.ObjectSearchIcon;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in DatabaseObjectSearchMenu const", ex);
                CustomIcon = null;
            }
            SeparatorMenu = true;
        }

        public override string ShortName
        {
            get
            {
                return COMMAND_NAME;
            }
        }
        public override string ButtonText
        {
            get
            {
                // The '&' marks 'o' as the menu access key; it is not shown as part of the text.
                return "Database &object search...";
            }
        }
        public override string ToolTip
        {
            get
            {
                return null;
            }
        }
        public override int Bitmap
        {
            get
            {
                return 0;
            }
        }
        public override object[] Bindings
        {
            get
            {
                // Example: chSK true and sh "Ctrl+Shift+F" give {"Global::Ctrl+Shift+F", "SQL
                // Query Editor::Ctrl+Shift+F"}, one binding per scope; chSK false or an empty text
                // gives null, so no key binding is set.
                if (isShortcut && shortcutText != "")
                    return new object[] { "Global::" + shortcutText, "SQL Query Editor::" + shortcutText };
                return null;
            }
        }

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            // Returns true for any item, so the entry is never hidden by context.
            return true;
        }

        public override string MenuName
        {
            get
            {
                return "SelsaRen Search";
            }
        }
    }
}

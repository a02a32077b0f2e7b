/*
 * Defines the "Database text search..." entry of the "SelsaRen Search" menu, with an icon when one
 * can be loaded and with optional key bindings. The constructor records whether a shortcut was
 * chosen and its key text. The Bindings getter turns these into one binding per scope each time it
 * is read. Exec does nothing, and DisplayCommand shows the entry for every hierarchy item.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System;
using System.Drawing;
using System.Windows.Forms;
using EnvDTE80;
using EnvDTE;
using SelsaRen.Common.ExceptionReporter;
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Search.Ssms.MenuItems
{
    /// <summary>
    ///  Menu item for Database search
    /// </summary>
    public class DatabaseTextSearchMenu : AddInMenuItemBase
    {
        public static string COMMAND_NAME = "DatabaseTextSearchMenu";
        /// <summary>
        /// Set once by the constructor from chSK; together with shortcutText it decides whether
        /// Bindings returns anything.
        /// </summary>
        bool isShortcut = false;
        string shortcutText = "";

        public DatabaseTextSearchMenu(DTE2 appObject, AddIn addinInstance, 
            bool chSK, string sh) 
            : base(appObject, addinInstance)
        {
            isShortcut = chSK;
            shortcutText = sh;
            try
            {
                CustomIcon = ResourcesHelper.TextSearchIcon;
            }
            catch (Exception ex)
            {
                // A failed icon load is logged and leaves the item without a custom icon, instead
                // of failing construction.
                LogHelper.LogException("Exception in DatabaseTextSearchMenu const", ex);
                CustomIcon = null;
            }
        }

        public override string ShortName
        {
            get { return COMMAND_NAME; }
        }

        public override string ButtonText
        {
            get
            {
                return "Database &text search...";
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
                // Both a true flag and non-empty key text are needed. For example, chSK true and
                // sh "Ctrl+Shift+T" yield "Global::Ctrl+Shift+T" and "SQL Query
                // Editor::Ctrl+Shift+T", while an empty sh yields null.
                if (isShortcut && shortcutText != "")
                {
                    object[] bindings = new object[2];
                    bindings[0] = "Global::" + shortcutText;
                    bindings[1] = "SQL Query Editor::" + shortcutText; ;
                    return bindings;
                }
                else
                    return null;
            }
        }

        public override void Exec()
        {
            
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            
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

/*
 * Declares the database text search command of the "SelsaRen Search" menu, with an icon loaded at
 * construction and an optional keyboard shortcut passed in by the caller. Bindings turns that
 * shortcut into scope-qualified binding strings, and the remaining overrides return fixed values.
 */
namespace SelsaRen.Search.Ssms.MenuItems
{
    using System;
    using EnvDTE;
    using EnvDTE80;
    using Microsoft.SqlServer.Management.UI.VSIntegration;
    using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

    public class DatabaseTextSearchMenu : AddInMenuItemBase
    {
        public static string COMMAND_NAME = "DatabaseTextSearchMenu";
        /// <summary>
        /// Set from the constructor's chSK argument, and Bindings uses the shortcut only when this
        /// is true.
        /// </summary>
        bool isShortcut;
        /// <summary>
        /// Set from sh; this key text is appended after each scope prefix in Bindings.
        /// </summary>
        string shortcutText = "";

        public DatabaseTextSearchMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            : base(appObject, addinInstance)
        {
            this.isShortcut = chSK;
            this.shortcutText = sh;

            try
            {
                // A failing icon load is logged and leaves CustomIcon null instead of aborting
                // construction.
                CustomIcon = ResourcesHelper.TextSearchIcon;
            }
            catch (Exception ex)
            {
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
            get { return "Database &text search..."; }
        }

        public override string ToolTip
        {
            get { return null; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            get 
            {
                // With the flag set and sh "Ctrl+Alt+F", this yields "Global::Ctrl+Alt+F" and "SQL
                // Query Editor::Ctrl+Alt+F". An unset flag or empty text gives null, meaning no
                // binding.
                if (isShortcut && shortcutText != "")
                    return new object[] { "Global::" + shortcutText, "SQL Query Editor::" + shortcutText };
                return null;
            }
        }

        public override void Exec()
        {
            return;
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get { return "SelsaRen Search"; }
        }
    }
}

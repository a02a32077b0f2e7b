/*
 * Declares the view dependencies command of the "SelsaRen Search" menu, flagged as a separator
 * menu. An optional shortcut is bound in both the global scope and the SQL Query Editor scope.
 */
namespace SelsaRen.Search.Ssms.MenuItems
{
    using EnvDTE;
    using EnvDTE80;

    public class ViewDependenciesMenu : AddInMenuItemBase
    {
        /// <summary>
        /// This field is public, static and writable, and ShortName returns whatever it holds at
        /// the moment of the call.
        /// </summary>
        public static string COMMAND_NAME = "ViewDependenciesMenu";
        bool isShortcut;
        string shortcutText = "";

        public ViewDependenciesMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            : base (appObject, addinInstance)
        {
            isShortcut = chSK;
            shortcutText = sh;
            // No custom icon is loaded here; only the separator flag is set.
            this.SeparatorMenu = true;
        }

        public override string ShortName
        {
            get { return COMMAND_NAME; }
        }

        public override string ButtonText
        {
            get { return "View dependencies..."; }
        }

        public override string ToolTip
        {
            get { return "ViewDependencies Tooltip TODO"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            get 
            {
                // Both scope-qualified strings are returned only when the flag is true and the
                // text is non-empty. With sh "Ctrl+D", they are "Global::Ctrl+D" and "SQL Query
                // Editor::Ctrl+D"; otherwise null.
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

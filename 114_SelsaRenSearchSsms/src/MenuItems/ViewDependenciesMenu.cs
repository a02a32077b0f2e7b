/*
 * Defines the "View dependencies..." entry of the "SelsaRen Search" menu, placed after a
 * separator, with no custom icon and no access key in its caption. The constructor stores the
 * shortcut flag and key text, and Bindings builds key bindings from them on each read. Exec does
 * nothing, and DisplayCommand shows the entry for every hierarchy item.
 */
using System.Windows.Forms;
using SelsaRen.Common.ExceptionReporter;
using SelsaRen.Common.CommonLib;
using EnvDTE80;
using EnvDTE;

namespace SelsaRen.Search.Ssms.MenuItems
{    
    /// <summary>
    ///  Menu item for viewing dependencies
    /// </summary>
    public class ViewDependenciesMenu : AddInMenuItemBase
    {
        public static string COMMAND_NAME = "ViewDependenciesMenu";
        /// <summary>
        /// Unlike the matching fields in ExtendedPropertyEditorMenu, these are not readonly, but
        /// only the constructor assigns them.
        /// </summary>
        bool isShortcut = false;
        string shortcutText = "";

        public ViewDependenciesMenu(DTE2 appObject, AddIn addinInstance, 
            bool chSK, string sh) 
            : base(appObject, addinInstance)
        {
            isShortcut = chSK;
            shortcutText = sh;

            SeparatorMenu = true;
        }

        public override string ShortName
        {
            get { return COMMAND_NAME; }
        }

        public override string ButtonText
        {
            get
            {
                return "View dependencies...";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "ViewDependencies Tooltip TODO";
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
                // For example, a true flag with key text "Ctrl+D" gives "Global::Ctrl+D" and "SQL
                // Query Editor::Ctrl+D"; otherwise the result is null, meaning no binding.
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

/*
 * Defines the "Edit extended properties..." entry of the "SelsaRen Search" menu, shown after a
 * separator and without a custom icon. The shortcut flag and key text passed to the constructor
 * are kept in readonly fields and turned into key bindings whenever Bindings is read. Exec does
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
    ///  Menu item for editing extended properties
    /// </summary>
    public class ExtendedPropertyEditorMenu : AddInMenuItemBase
    {
        public static string COMMAND_NAME = "ExtendedPropertyEditorMenu";
        /// <summary>
        /// Readonly and fixed at construction, so the bindings this item reports cannot change
        /// afterwards.
        /// </summary>
        private readonly bool m_isShortcut = false;
        private readonly string m_shortcutText = string.Empty;

        public ExtendedPropertyEditorMenu(DTE2 appObject, AddIn addinInstance, 
            bool chSK, string sh) 
            : base(appObject, addinInstance)
        {
            m_isShortcut = chSK;
            m_shortcutText = sh;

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
                return "Edit &extended properties...";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "ExtendedPropertyEditor Tooltip TODO";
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
                // The same key is bound in the Global scope and in the SQL Query Editor scope;
                // with the flag off or with empty key text, no binding is returned.
                if (m_isShortcut && m_shortcutText != "")
                {
                    object[] bindings = new object[2];
                    bindings[0] = "Global::" + m_shortcutText;
                    bindings[1] = "SQL Query Editor::" + m_shortcutText; ;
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

/*
 * Declares the SelsaRen Refactor menu command captioned View, which is described as encapsulating
 * code as a view. The constructor stores the shortcut choice and the icon. The overridden
 * properties report a fixed name, caption, tooltip and menu to the base menu class.
 */
using System.Data.SqlClient;
using SelsaRen.Common.GrammarParser;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using SsmsLibrary;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    public class EncapsulateAsViewMenu : AddInMenuItemBase
    {
        #region Members
        /// <summary>
        /// Both are set once in the constructor and read only by Bindings.
        /// </summary>
        bool m_isShortcut = false;
        string m_shortcutText = string.Empty;
        #endregion

        #region Constructor
        public EncapsulateAsViewMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            :
                base(appObject, addinInstance)
        {
            m_isShortcut = chSK;
            m_shortcutText = sh;
            CustomIcon = global::SelsaRen.Refactor.Properties.Graphics.View;
        }
        #endregion

        public override string ShortName
        {
            get
            {
                return "EncapsulateAsView";
            }
        }

        public override string ButtonText
        {
            get
            {
                return "View";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "Encapsulate code as view";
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
                // Produces the same key in two scopes. For example, sh = "Ctrl+Alt+V" yields
                // Global::Ctrl+Alt+V and SQL Query Editor::Ctrl+Alt+V. A false flag or empty text
                // yields null, and the command gets no binding.
                if (m_isShortcut && m_shortcutText != string.Empty)
                {
                    return new object[] { "Global::" + m_shortcutText, "SQL Query Editor::" + m_shortcutText };
                }

                return null;
            }
        }

        public override void Exec()
        {
        }

        /// <summary>
        /// Returns true for any item, so visibility never depends on the selection.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get
            {
                return "SelsaRen Refactor";
            }
        }
    }
}

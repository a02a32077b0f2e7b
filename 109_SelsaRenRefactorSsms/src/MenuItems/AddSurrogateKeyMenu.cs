/*
 * Defines the SelsaRen Refactor menu command that starts the add-surrogate-key refactoring. The
 * constructor records whether a keyboard shortcut is wanted and what its text is. The overridden
 * properties describe the command to the base menu class, and Exec passes the work to
 * RefactorManager.
 */
using System.Data.SqlClient;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Refactor.ModalForms.SurrogateKey;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using SsmsLibrary;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    public class AddSurrogateKeyMenu : AddInMenuItemBase
    {
        #region Members
        /// <summary>
        /// Set from the constructor's chSK flag. Together with m_shortcutText it decides whether
        /// Bindings returns anything.
        /// </summary>
        bool m_isShortcut = false;
        string m_shortcutText = string.Empty;
        #endregion

        #region Constructor
        public AddSurrogateKeyMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            :
                base(appObject, addinInstance)
        {
            CustomIcon = global::SelsaRen.Refactor.Properties.Graphics.KeyPrimaryAdd_small;
            m_isShortcut = chSK;
            m_shortcutText = sh;
        }
        #endregion

        public override string ShortName
        {
            get
            {
                return "AddSurrogateKey";
            }
        }

        public override string ButtonText
        {
            get
            {
                // The ampersand marks the next letter as the menu access key, so A is underlined
                // in the caption.
                return "&Add surrogate key";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "AddSurrogateKey Tooltip TODO!";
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
                // Bindings use the Scope::keys form. For sh = "Ctrl+Shift+K" the array holds
                // Global::Ctrl+Shift+K and SQL Query Editor::Ctrl+Shift+K. With the flag off or
                // the text empty, the command gets no binding.
                if (m_isShortcut && m_shortcutText != string.Empty)
                {
                    return new object[] { "Global::" + m_shortcutText, "SQL Query Editor::" + m_shortcutText };
                }

                return null;
            }
        }

        public override void Exec()
        {
            RefactorManager.Instance.RefactorSQL(RefactoringType.AddSurrogateKey);
        }

        /// <summary>
        /// Returns true for any hierarchy item, so the selection never hides this command.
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

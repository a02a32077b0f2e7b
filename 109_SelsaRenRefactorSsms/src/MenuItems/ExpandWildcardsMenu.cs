/*
 * Menu item for wildcard expansion that can carry a keyboard shortcut: the flag and key text
 * passed to the constructor decide whether Bindings returns scoped bindings or null.
 */
using EnvDTE;
using EnvDTE80;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    public class ExpandWildcardsMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Stored once in the constructor; Bindings reads these fields on each request.
        /// </summary>
        private readonly bool m_isShortcut;
        private readonly string m_shortcutText = string.Empty;

        public ExpandWildcardsMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            : base(appObject, addinInstance)
        {
            m_isShortcut = chSK;
            m_shortcutText = sh;
            CustomIcon = Graphics.WildCardExpansion_small;
        }

        public override string ShortName
        {
            get { return "WildcardExpansion"; }
        }

        public override string ButtonText
        {
            // The ampersand marks W as the access key of the caption.
            get { return "&Wildcard expansion"; }
        }

        public override string ToolTip
        {
            get { return "Wildcard expansion"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            get
            {
                // Both conditions must hold; an example text Ctrl+K gives the two entries
                // Global::Ctrl+K and SQL Query Editor::Ctrl+K.
                if (m_isShortcut && m_shortcutText != string.Empty)
                {
                    return new object[] { 
                        "Global::" + m_shortcutText,
                        "SQL Query Editor::" + m_shortcutText
                    };
                }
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
            get { return "SelsaRen Refactor"; }
        }
    }
}

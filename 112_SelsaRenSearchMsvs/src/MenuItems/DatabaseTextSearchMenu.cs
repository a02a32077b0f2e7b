using SelsaRen.Common.Scripting;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Common.ExceptionReporter;

namespace SelsaRen.Search.Msvs.MenuItems
{
    /// <summary>
    /// Represents database text search menu item
    /// </summary>
    public class DatabaseTextSearchMenu : AddInMenuItemBase
    {
        /// <summary>
        /// insert is Shortcut key?
        /// </summary>
        private readonly bool m_isShortcut;

        /// <summary>
        /// shortcut text
        /// </summary>
        private readonly string m_shortcutText = "";

        /// <summary>
        /// Text search menu command
        /// </summary>
        public static string COMMAND_NAME = "DatabaseTextSearchMenu";

        /// <summary>
        /// Constructur
        /// </summary>
        /// <param name="appObject">DTE2 AppObject</param>
        /// <param name="addinInstance">AddIn addinInstance</param>
        /// <param name="chSK">Is it shortcut key</param>
        /// <param name="sh">Shortcut text</param>
        public DatabaseTextSearchMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            : base(appObject, addinInstance)
        {
            // Both values are read by Bindings, which binds the shortcut only when it is enabled
            // and not empty.
            m_isShortcut = chSK;
            m_shortcutText = sh;

            // A missing or failing icon resource is logged and the item falls back to having no
            // custom icon.
            try
            {
                CustomIcon = ResourcesHelper.TextSearchIcon;
            }
            catch (System.Exception ex)
            {
                LogHelper.LogException("Exception in DatabaseSearchMenu const", ex);
                CustomIcon = null;
            }
        }

        /// <summary>
        /// Gets ShortName
        /// </summary>
        public override string ShortName
        {
            get { return COMMAND_NAME; }
        }

        /// <summary>
        /// Gets ButtonText
        /// </summary>
        public override string ButtonText
        {
            get { return "Database &text search..."; }
        }

        /// <summary>
        /// Gets Tooltip
        /// </summary>
        public override string ToolTip
        {
            get { return null; }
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
            get
            {
                // With m_isShortcut true but an empty text, no binding is made; a null text still
                // passes this test and is concatenated as empty.
                if (m_isShortcut && m_shortcutText != "")
                {
                    // Binds the same keys in two scopes, so the shortcut works both globally and
                    // inside the SQL query editor; for "Ctrl+Shift+T" this gives
                    // "Global::Ctrl+Shift+T".
                    return new object[] { "Global::" + m_shortcutText, "SQL Query Editor::" + m_shortcutText };
                }
                return null;
            }
        }

        /// <summary>
        /// Executed when item is clicked
        /// </summary>
        public override void Exec()
        {
                        
        }

        /// <summary>
        /// Shown for every selected hierarchy item, whatever its type.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        /// <summary>
        /// Gets MenuName
        /// </summary>
        public override string MenuName
        {
            get { return "SelsaRen Search"; }
        }
    }
}

using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Debug = System.Diagnostics.Debug;
using SelsaRen.Common.UI;

namespace SelsaRen.Refactor.Msvs.MenuItems
{
    /// <summary>
    /// Expand Wildcards menu class
    /// </summary>
    public class ExpandWildcardsMenu : AddInMenuItemBase
    {
        private string shortcutText = string.Empty;
        private bool isShortcut = false;
        
        /// <summary>
        /// Constructor.
        /// Setting the image of the menu.
        /// </summary>
        /// <param name="appObject">Current instance of Visual Studio</param>        
        public ExpandWildcardsMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            : base(appObject, addinInstance)
        {
            // Both values are read only by Bindings. A false flag or empty text means no shortcut
            // is registered.
            isShortcut = chSK;
            shortcutText = sh;
            CustomIcon = SelsaRen.Refactor.Properties.Graphics.WildCardExpansion_small;            
        }


        /// <summary>
        /// Gets the menu short name
        /// </summary>
        public override string ShortName
        {
            get { return "ExpandWildcards"; }
        }

        /// <summary>
        /// Gets the menu text
        /// </summary>
        public override string ButtonText
        {
            // The ampersand marks E as the menu access key.
            get { return "&Expand Wildcards"; }
        }

        /// <summary>
        /// Gets the menu status tool tip text
        /// </summary>
        public override string ToolTip
        {
            get { return "Expand Wildcards"; }
        }

        /// <summary>
        /// Gets the menu icon
        /// </summary>
        public override int Bitmap
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the menu item bindings
        /// </summary>
        public override object[] Bindings
        {
            get
            {
                // The same key chord is bound both globally and in the SQL Query Editor scope. A
                // null shortcut text would throw on Length.
                if (isShortcut && shortcutText.Length != 0)
                    return new object[] { "Global::" + shortcutText, "SQL Query Editor::" + shortcutText };                
                return null;
            }
        }

        /// <summary>
        /// Exec has an empty body, so invoking this item does nothing.
        /// </summary>
        public override void Exec()
        {
            
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get{ return "SelsaRen Refactor"; }
        }
    }
}

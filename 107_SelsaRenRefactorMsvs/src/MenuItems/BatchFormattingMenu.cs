using EnvDTE;
using EnvDTE80;
using Debug = System.Diagnostics.Debug;
using SelsaRen.Common.UI;

namespace SelsaRen.Refactor.Msvs.MenuItems
{
    /// <summary>
    /// Batch Formatting menu class
    /// </summary>
    public class BatchFormattingMenu : AddInMenuItemBase
    {
        private string shortcutText = string.Empty;
        private bool isShortcut = false;

        /// <summary>
        /// Constructor.
        /// Setting image assigned for that menu.
        /// </summary>
        /// <param name="appObject">Current instance Visual Sudio</param>        
        public BatchFormattingMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            : base(appObject, addinInstance)
        {
            // Both values are read only by Bindings. A false flag or empty text means no shortcut
            // is registered.
            isShortcut = chSK;
            shortcutText = sh;
            CustomIcon = SelsaRen.Refactor.Properties.Graphics.Scrtipts_small;            
        }


        /// <summary>
        /// Gets the menu short name
        /// </summary>
        public override string ShortName
        {
            // Names come from resources, so a change to the short name also changes the lookup key
            // built from ProgID and ShortName.
            get { return Properties.GuiStrings.BATCH_FORMATTING_MENU_SHORTNAME; }
        }

        /// <summary>
        /// Gets the menu text
        /// </summary>
        public override string ButtonText
        {
            get { return Properties.GuiStrings.BATCH_FORMATTING_MENU_BUTTON_TEXT; }
        }

        /// <summary>
        /// Gets the menu status tool tip text
        /// </summary>
        public override string ToolTip
        {
            get { return Properties.GuiStrings.BATCH_FORMATTING_MENU_TOOLTIP; }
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
                // The same chord is bound globally and in the SQL Query Editor scope. A null
                // shortcut text would throw on Length.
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
            get { return "SelsaRen Refactor"; }
        }
    }
}

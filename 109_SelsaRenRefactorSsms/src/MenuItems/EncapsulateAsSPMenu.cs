using EnvDTE;
using EnvDTE80;
using Debug = System.Diagnostics.Debug;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{    
    /// <summary>
    /// The encapsulate-as-procedure entry of the Encapsulate As popup: not among this part's menus, taken from the
    /// Visual Studio add-in's copy (107), with this add-in's menu base and a placeholder icon.
    /// </summary>
    public class EncapsulateAsSPMenu : AddInMenuItemBase
    {
        private string shortcutText = string.Empty;
        private bool isShortcut = false;
        
        /// <summary>
        /// Constructor.
        /// Setting the image of the menu.
        /// </summary>
        /// <param name="appObject">Current instance of Visual Studio</param>        
        public EncapsulateAsSPMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            : base(appObject, addinInstance)
        {
            // EncapsulateAsMenu passes in the stored-procedure shortcut settings read from the
            // options. Bindings uses them.
            isShortcut = chSK;
            shortcutText = sh;
            // Different icon will be displayed 
            CustomIcon = Graphics.StoredProcedure;
        }


        /// <summary>
        /// Gets the menu short name
        /// </summary>
        public override string ShortName
        {
            get { return "EncapsulateAsSP"; }
        }

        /// <summary>
        /// Gets the menu text
        /// </summary>
        public override string ButtonText
        {
            get { return "Stored Procedure..."; }
        }

        /// <summary>
        /// Gets the menu status tool tip text
        /// </summary>
        public override string ToolTip
        {
            get { return "Encapsulate As SP - TODO this better"; }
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
                // This binds the same chord globally and in the SQL Query Editor, for example
                // "Global::Ctrl+Shift+Alt+Y". There is no binding when disabled or empty, and null
                // text would throw.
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

using EnvDTE;
using EnvDTE80;
using Debug = System.Diagnostics.Debug;
using SelsaRen.Common.UI;

namespace SelsaRen.Refactor.Msvs.MenuItems
{
    /// <summary>
    /// Encapsulate As Table Inline Function MenuItem
    /// </summary>
    public class EncapsulateAsTableInlineFunctionMenu : AddInMenuItemBase
    {
        private string shortcutText = string.Empty;
        private bool isShortcut = false;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="appObject">Current instance of Visual Studio</param>        
        public EncapsulateAsTableInlineFunctionMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            : base(appObject, addinInstance)
        {
            // EncapsulateAsMenu passes in the table-inline shortcut settings read from the
            // options. Bindings uses them.
            isShortcut = chSK;
            shortcutText = sh;
            // Different icon will be displayed 
            CustomIcon = SelsaRen.Refactor.Properties.Graphics.FunctionTable;
        }


        /// <summary>
        /// Gets the menu short name
        /// </summary>
        public override string ShortName
        {
            get { return "EncapsulateAsTableInlineFunction"; }
        }

        /// <summary>
        /// Gets the menu text
        /// </summary>
        public override string ButtonText
        {
            get { return "Table Inline Function..."; }
        }

        /// <summary>
        /// Gets the menu status tool tip text
        /// </summary>
        public override string ToolTip
        {
            get { return "Encapsulate As Table Inline Function - TODO this better"; }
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
                // This binds "Global::" plus the text and "SQL Query Editor::" plus the text, for
                // example with Ctrl+Shift+Alt+X. There is no binding when disabled or empty, and
                // null text would throw.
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

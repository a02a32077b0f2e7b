/*
 * Adds a "Resources" entry to the "SelsaRen Refactor" menu, with the COMMAND constant as its short
 * name, button text and tooltip. It sets the SeparatorMenu flag and has no key binding or icon
 * bitmap. Its Exec does nothing.
 */
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    /// <summary>
    /// 'Resources' menu item inside 'SelsaRen Refactor' toolbar
    /// </summary>
    public class ResourcesMenu :  AddInMenuItemBase
    {
        #region Constructors

        public ResourcesMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // Of the menu items here, only this one turns on the base class's SeparatorMenu flag.
            this.SeparatorMenu = true;
        }

        #endregion 
        
        #region Properties
        /// <summary>
        /// Public constant, so other code can refer to this command by the same text used for its
        /// name and labels.
        /// </summary>
        public const string COMMAND = "Resources";
        
        public override string ShortName
        {
            get
            {
                return COMMAND;
            }
        }
        
        public override string ButtonText
        {
            get
            {
                return COMMAND;
            }
        }
        
        public override string ToolTip
        {
            get
            {
                return COMMAND;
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
                // Null means the command gets no keyboard shortcut.
                return null;
            }
        }

        public override string MenuName
        {
            get
            {
                return "SelsaRen Refactor";
            }
        }

        #endregion
        
        #region Methods
        
        /// <summary>
        /// Choosing the item runs no action from this class.
        /// </summary>
        public override void Exec()
        {
        }
        
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
        #endregion
    }
}

/*
 * Defines the Activate entry as an AddInMenuItemBase subclass. The constructor hands the host and
 * add-in objects to the base and attaches an embedded resource image as its icon, while the
 * overrides return fixed identifiers, texts and placement for the base to use.
 */
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    /// <summary>
    /// Activate command.
    /// </summary>
    public class ActivateMenu : AddInMenuItemBase    
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ActivateMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // The icon comes from the generated Properties.Resource class, so an image named
            // ACTIVATE must exist in the project resources or this line will not compile.
            this.CustomIcon = Properties.Resource.ACTIVATE;            
        }

        public override string ShortName
        {
            get
            {
                return "Activate";
            }
        }

        public override string ButtonText
        {
            get
            {
                return "Activate";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "Activate Tooltip TODO!";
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
                return null;
            }
        }

        public override void Exec()
        {
        }

        /// <summary>
        /// Ignores its argument and returns true, so the command is offered for every item.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get
            {
                return "SelsaRen Source Control";
            }
        }

        public override bool ShouldPositionAtEnd
        {
            get
            {
                return true;
            }
        }

    }
}

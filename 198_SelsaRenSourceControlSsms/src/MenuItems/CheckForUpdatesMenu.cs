/*
 * Defines the Check for updates entry as an AddInMenuItemBase subclass. The constructor forwards
 * the host and add-in objects and sets a resource icon, and the overrides supply fixed values for
 * the base to read, including a ShortName without spaces that differs from the spaced ButtonText.
 */
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    /// <summary>
    /// Check for updates command.
    /// </summary>
    public class CheckForUpdatesMenu : AddInMenuItemBase    
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CheckForUpdatesMenu(DTE2 appObject, AddIn addInInstance)
            : base(appObject, addInInstance)
        {
            // Written without the this qualifier, but it still sets the inherited CustomIcon
            // member, as the other items do.
            CustomIcon = Properties.Resource.CHECK_UPDATES;            
        }

        public override string ShortName
        {
            get
            {
                return "CheckForUpdates";
            }
        }

        public override string ButtonText
        {
            get
            {
                return "Check for updates";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "CheckForUpdates Tooltip TODO!";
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
        /// Returns true whatever item is passed, null included, so the current selection never
        /// hides this entry.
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

        /// <summary>
        /// Overridden to true here as in the other items, while OptionsMenu keeps the base class
        /// value.
        /// </summary>
        public override bool ShouldPositionAtEnd
        {
            get
            {
                return true;
            }
        }
    }
}

/*
 * Defines the About entry as an AddInMenuItemBase subclass. The constructor passes the host
 * application and add-in objects to the base and sets one flag, and the overridden properties
 * supply the fixed names, texts and placement that the base reads. Unlike the other items in this
 * folder, it sets no CustomIcon.
 */
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    /// <summary>
    /// About command.
    /// </summary>
    public class AboutMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AboutMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // SeparatorMenu is assigned in the constructor rather than overridden, so it is fixed
            // for each instance once construction finishes.
            this.SeparatorMenu = true;            
        }

        public override string ShortName
        {
            get
            {
                return "SourceControlAbout";
            }
        }

        public override string ButtonText
        {
            get
            {
                return "About";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "Shows the About Dialog for SelsaRen Source Control";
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
        /// Returns true for any item, including null, so whether the entry shows never depends on
        /// the selected hierarchy item.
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

/*
 * Defines the Options entry as an AddInMenuItemBase subclass. The constructor forwards the host
 * and add-in objects and sets both a resource icon and the separator flag, and the overrides
 * return fixed values. It is the only item shown without a ShouldPositionAtEnd override, so it
 * gets the base class value.
 */
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using SelsaRen.SourceControl.Ssms;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    /// <summary>
    /// Options command.
    /// </summary>
    public class OptionsMenu : AddInMenuItemBase    
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public OptionsMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // The fully qualified global:: path reaches the same generated Resource class that the
            // other items name by its short form.
            CustomIcon = global::SelsaRen.SourceControl.Ssms.Properties.Resource.OPTIONS;
            this.SeparatorMenu = true;
        }

        public override string ShortName
        {
            get
            {
                return "Options";
            }
        }

        public override string ButtonText
        {
            get
            {
                return "Options";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "Show options for SelsaRen Source Control";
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
        /// Returns true for any item, so the entry is always offered.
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
    }
}

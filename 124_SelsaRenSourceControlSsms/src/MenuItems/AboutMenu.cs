/*
 * Describes the About entry of the SelsaRen Source Control menu for the add-in's menu-item base
 * class. It overrides the caption, tooltip, icon index and menu name, and asks for a separator and
 * for placement at the end. It also reports itself visible for every hierarchy item.
 */
using EnvDTE80;
using EnvDTE;
using SelsaRen.SourceControl.Ssms.MenuItems;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    public class AboutMenu:AddInMenuItemBase
    {
        public const string command = "About";

        public AboutMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            SeparatorMenu = true;
        }
 
        public override string ShortName
        {
            get { return command; }
        }

        public override string ButtonText
        {
            get { return "About..."; }
        }

        public override string ToolTip
        {
            get { return "Shows the About Dialog for SelsaRen Source Control"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            get
            {
                // No key binding here: unlike the toolbar items, About never builds a Scope::Keys
                // binding string.
                return null;
            }
        }

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }


        public override string MenuName
        {
            get { return "SelsaRen Source Control"; }
        }

        public override bool ShouldPositionAtEnd
        {
            get { return true; }
        }
    }
}

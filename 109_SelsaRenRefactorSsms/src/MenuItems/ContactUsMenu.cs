using EnvDTE;
using EnvDTE80;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    /// <summary>
    /// Menu item for contacting the vendor, set apart by a separator line.
    /// </summary>
    /// <summary>
    /// Not among this part's menus: taken from the SSMS search add-in's copy (197) for this add-in's Resources menu.
    /// </summary>
    internal class ContactUsMenu : AddInMenuItemBase
    {
        internal const string COMMAND = "ContactUs";

        internal ContactUsMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {

            CustomIcon = Graphics.contact_us_16x16;
            // Draws a separator line before this entry, splitting it from the items above.
            SeparatorMenu = true;
        }

        public override string ShortName => COMMAND;
        public override string ButtonText => "Contact us";
        public override string ToolTip => "Contact us";
        public override int Bitmap => 0;
        public override object[] Bindings => null;
        public override string MenuName => "SelsaRen Refactor";

        /// <summary>
        /// Placed at the end of the menu with the other resource items.
        /// </summary>
        public override bool ShouldPositionAtEnd => true;

        public override void Exec()
        {
        }

        /// <summary>
        /// Always shown, whatever item is selected.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
    }
}

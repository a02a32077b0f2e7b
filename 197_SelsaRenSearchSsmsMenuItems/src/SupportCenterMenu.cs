/*
 * Describes the "Support center" command of the "SelsaRen Search" menu: the base takes the DTE2
 * and add-in objects, the constructor sets a custom icon, and constant overrides give name,
 * caption, tooltip and end placement.
 */
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Search.Ssms.MenuItems
{
    internal class SupportCenterMenu : AddInMenuItemBase
    {
        internal const string COMMAND = "SupportCenter";

        internal SupportCenterMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {

            CustomIcon = ResourcesHelper.SupportCenterIcon;
        }

        public override string ShortName => COMMAND;
        public override string ButtonText => "Support center";
        public override string ToolTip => "Support center";
        public override int Bitmap => 0;
        public override object[] Bindings => null;
        public override string MenuName => "SelsaRen Search";

        public override bool ShouldPositionAtEnd => true;

        public override void Exec()
        {
        }

        /// <summary>
        /// Returns true for any item passed in, null included, since the item is never inspected.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
    }
}

/*
 * Describes the "Send logs" command of the "SelsaRen Search" menu: the constructor passes the DTE2
 * and add-in objects to the base and sets a custom icon, and constant overrides supply name,
 * caption, tooltip and end placement.
 */
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Search.Ssms.MenuItems
{
    internal class SendLogsMenu : AddInMenuItemBase
    {
        internal const string COMMAND = "SendLogs";

        internal SendLogsMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {

            CustomIcon = ResourcesHelper.SendLogsIcon;
        }

        public override string ShortName => COMMAND;
        public override string ButtonText => "Send logs";
        public override string ToolTip => "Send logs";
        public override int Bitmap => 0;
        public override object[] Bindings => null;
        public override string MenuName => "SelsaRen Search";

        public override void Exec()
        {

        }

        /// <summary>
        /// Gives true for every item, null included, as the item is not read.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override bool ShouldPositionAtEnd => true;
    }
}

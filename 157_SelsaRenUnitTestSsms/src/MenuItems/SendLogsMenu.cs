/*
 * Declares the send-logs entry of the add-in's menu. It takes the DTE and add-in objects from an
 * SsmsCommandTarget and sets its icon, then registers as SendLogs, captioned "Send logs", on
 * MENU_ID with end placement and no separator.
 */
using SelsaRen.UnitTest.UI;
using EnvDTE;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class SendLogsMenu : AddInMenuItemBase
    {
        public const string COMMAND = "SendLogs";

        internal SendLogsMenu(SsmsCommandTarget ssmsCommandTarget) : base(ssmsCommandTarget.DteObject,ssmsCommandTarget.GetAddInObject)
        {
            CustomIcon = ResourceHelper.SendLogs;
        }
        #region Overrides of AddInMenuItemBase

        public override string ShortName => COMMAND;

        public override string ButtonText => "Send logs";

        public override string ToolTip => string.Empty;

        public override int Bitmap => 0;

        public override object[] Bindings => null;

        public override string MenuName => MENU_ID;

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override bool ShouldPositionAtEnd => true;

        #endregion Overrides of AddInMenuItemBase
    }
}

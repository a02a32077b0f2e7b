/*
 * Declares the support center entry of the add-in's menu. Its objects come from an
 * SsmsCommandTarget and its icon is set in the constructor. The overrides register it as
 * SupportCenter, captioned "Support center", on MENU_ID using end placement without a separator.
 */
using SelsaRen.UnitTest.UI;
using EnvDTE;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class SupportCenterMenu : AddInMenuItemBase
    {
        public const string COMMAND = "SupportCenter";

        internal SupportCenterMenu(SsmsCommandTarget ssmsCommandTarget) : base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            CustomIcon = ResourceHelper.SupportCenter;
        }

        #region Overrides of AddInMenuItemBase

        public override string ShortName => COMMAND;

        public override string ButtonText => "Support center";

        public override string ToolTip => "SupportCenter Tooltip TODO!";

        public override int Bitmap => 0;

        public override object[] Bindings => null;

        public override void Exec()
        {
        }

        /// <summary>
        /// The item argument is not read, so the entry is offered for any selection.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName => MENU_ID;

        public override bool ShouldPositionAtEnd => true;

        #endregion Overrides of AddInMenuItemBase
    }
}

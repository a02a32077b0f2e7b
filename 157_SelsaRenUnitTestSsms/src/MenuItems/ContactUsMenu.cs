/*
 * Declares the contact entry of the add-in's menu. It is built from an SsmsCommandTarget, which
 * supplies the DTE and add-in objects, and registers as ContactUs with the caption "Contact us"
 * and no tooltip, on MENU_ID with end placement.
 */
using SelsaRen.UnitTest.UI;
using EnvDTE;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class ContactUsMenu : AddInMenuItemBase
    {
        public const string COMMAND = "ContactUs";

        internal ContactUsMenu(SsmsCommandTarget ssmsCommandTarget):base(ssmsCommandTarget.DteObject,ssmsCommandTarget.GetAddInObject)
        {
            CustomIcon = ResourceHelper.ContuctUs;
            // No separator is drawn above this entry.
            SeparatorMenu = false;
        }

        #region Overrides of AddInMenuItemBase

        public override string ShortName => COMMAND;

        public override string ButtonText => "Contact us";

        public override string ToolTip => string.Empty;

        public override int Bitmap => 0;

        public override object[] Bindings => null;

        public override string MenuName => MENU_ID;

        public override bool ShouldPositionAtEnd => true;

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        #endregion Overrides of AddInMenuItemBase
    }
}

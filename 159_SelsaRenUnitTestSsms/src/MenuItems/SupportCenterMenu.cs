/*
 * Defines the "Support center" entry of the add-in menu. It is created from an SsmsCommandTarget
 * and registers under SupportCenter with an icon and no key bindings. It asks to be placed after
 * the existing items of MENU_ID. SeparatorMenu is left false, so it joins the group of the item
 * before it.
 */
using EnvDTE;
using EnvDTE80;
using SelsaRen.UnitTest.UI;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class SupportCenterMenu : AddInMenuItemBase
    {
        #region Constants

        public const string COMMAND = "SupportCenter";

        #endregion

        #region Constructor

        internal SupportCenterMenu(SsmsCommandTarget ssmsCommandTarget) :
            base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            // The icon must be set before AddCommand runs, because registration reads CustomIcon
            // for the command style and the button picture.
            CustomIcon = ResourceHelper.SupportCenter;
        }

        #endregion

        public override string ShortName
        {
            get
            {
                return COMMAND;
            }
        }

        public override string ButtonText
        {
            get
            {
                return "Support center";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "SupportCenter Tooltip TODO!";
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

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get
            {
                return MENU_ID;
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

/*
 * Defines the "Product page" entry of the add-in menu, created from an SsmsCommandTarget that
 * supplies the environment and add-in objects. It registers under ProductPage with an icon, an
 * empty tooltip and no key bindings, and asks to be placed after the existing items of MENU_ID.
 */
using EnvDTE;
using EnvDTE80;
using SelsaRen.UnitTest.UI;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class ProductPageMenu : AddInMenuItemBase
    {
        #region Constants

        public const string COMMAND = "ProductPage";

        #endregion

        #region Constructor

        internal ProductPageMenu(SsmsCommandTarget ssmsCommandTarget) :
            base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            // No group break, so no separator appears above this button.
            SeparatorMenu = false;
            CustomIcon = ResourceHelper.ProductPage;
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
                // Caption shown on the button. The registered name uses ShortName instead, so
                // changing this text does not change FullName.
                return "Product page";
            }
        }

        public override string ToolTip
        {
            get
            {
                return string.Empty;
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

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
    }
}

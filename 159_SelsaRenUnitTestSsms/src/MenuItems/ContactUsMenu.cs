/*
 * Defines the "Contact us" entry of the add-in menu. It is built from an SsmsCommandTarget, which
 * supplies the environment object and the add-in object. It registers under ContactUs with an
 * icon, an empty tooltip and no key bindings, and is placed at the end of MENU_ID.
 */
using EnvDTE;
using EnvDTE80;
using SelsaRen.UnitTest.UI;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class ContactUsMenu : AddInMenuItemBase
    {
        #region Constants

        public const string COMMAND = "ContactUs";

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor is internal and takes the command target instead of the raw objects,
        /// reading DteObject and GetAddInObject from it.
        /// </summary>
        internal ContactUsMenu(SsmsCommandTarget ssmsCommandTarget) :
            base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            CustomIcon = ResourceHelper.ContuctUs;
            // Leaves BeginGroup unset, so the button sits with the previous item without a
            // separator.
            SeparatorMenu = false;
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
                return "Contact us";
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

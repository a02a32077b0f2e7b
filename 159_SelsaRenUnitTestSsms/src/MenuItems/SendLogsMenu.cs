/*
 * Defines the "Send logs" entry of the add-in menu. It is created from an SsmsCommandTarget and
 * registers under SendLogs with an icon, an empty tooltip and no key bindings. It asks to follow
 * the existing items of MENU_ID; AddCommandWithIndex works out the exact index from the bar's
 * control count.
 */
using EnvDTE;
using EnvDTE80;
using SelsaRen.UnitTest.UI;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class SendLogsMenu : AddInMenuItemBase
    {
        #region Constants

        public const string COMMAND = "SendLogs";

        #endregion

        #region Constructor

        internal SendLogsMenu(SsmsCommandTarget ssmsCommandTarget) :
            base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            // Setting an icon gives the button the icon-and-caption style and a 16x16 picture
            // prepared by the base class.
            CustomIcon = ResourceHelper.SendLogs;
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
                return "Send logs";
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

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        /// <summary>
        /// True selects the at-end branch of AddCommandWithIndex.
        /// </summary>
        public override bool ShouldPositionAtEnd
        {
            get
            {
                return true;
            }
        }
    }
}

using EnvDTE;
using EnvDTE80;
using System.Drawing;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    /// <summary>
    /// Help item in the add-in's own menu, appended at the end.
    /// </summary>
    public class HelpMenu : AddInMenuItemBase
    {
        #region Constructor
        /// <summary>
        /// The custom icon switches registration to picture-and-text style and sets the button
        /// picture.
        /// </summary>
        public HelpMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            CustomIcon = Properties.Resource.HELP;
        }
        #endregion

        #region Implement abstract methods
        /// <summary>
        /// Used both as registration name and button caption, so renaming it changes both.
        /// </summary>
        public const string command = "Help";
        /// <summary>
        /// Gets short Help command name.
        /// </summary>
        public override string ShortName
        {
            get { return command; }
        }

        /// <summary>
        /// Gets button text for Help.
        /// </summary>
        public override string ButtonText
        {
            get
            {
                // Caption is the command name itself.
                return command;
            }
        }

        /// <summary>
        /// Gets tool tip for Help command.
        /// </summary>
        public override string ToolTip
        {
            get { return "Help Tooltip TODO!"; }
        }

        /// <summary>
        /// Gets bitmap
        /// </summary>
        public override int Bitmap
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets bindings for the command. 
        /// </summary>
        public override object[] Bindings
        {
            get { return null; }
        }

        /// <summary>
        /// Executes command itself.
        /// </summary>
        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        /// <summary>
        /// Get command menu name
        /// </summary> 
        public override string MenuName
        {
            get
            {
                return "SelsaRen Source Control";
            }
        }
        #endregion Implement abstract methods

        #region Implement virtual methods
        #endregion Implement virtual methods

        /// <summary>
        /// Check whether Help command should be place at end of sub menu
        /// </summary>
        public override bool ShouldPositionAtEnd
        {
            get
            {
                // True makes AddCommand put this button after the controls already in the menu.
                return true;
            }
        }
    }
}

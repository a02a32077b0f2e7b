using EnvDTE;
using EnvDTE80;
using System.Drawing;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    /// <summary>
    /// Activate item in the add-in's own menu, placed at the end.
    /// </summary>
    public class ActivateMenu : AddInMenuItemBase
    {
        #region Constructor
        /// <summary>
        /// The custom icon makes AddCommand register the command with picture and text and show the
        /// icon on the button.
        /// </summary>
        public ActivateMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            CustomIcon = Properties.Resource.ACTIVATE;
        }
        #endregion

        #region Implement abstract methods
        /// <summary>
        /// Matches the registered command name, so changing it changes the full name built from
        /// ShortName.
        /// </summary>
        public const string command = "Activate";
        /// <summary>
        /// Gets short Activate command name.
        /// </summary>
        public override string ShortName
        {
            get { return command; }
        }

        /// <summary>
        /// Gets button text for Activate.
        /// </summary>
        public override string ButtonText
        {
            get
            {
                return command;
            }
        }

        /// <summary>
        /// Gets tool tip for Activate command.
        /// </summary>
        public override string ToolTip
        {
            get { return "Activate Tooltip TODO!"; }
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
        /// Check whether Activate command should be place at end of sub menu
        /// </summary>
        public override bool ShouldPositionAtEnd
        {
            get
            {
                // True makes AddCommand append this button after the existing menu controls.
                return true;
            }
        }
    }
}

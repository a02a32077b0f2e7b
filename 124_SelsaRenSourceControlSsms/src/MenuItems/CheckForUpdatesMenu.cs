using EnvDTE;
using EnvDTE80;
using System.Drawing;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    /// <summary>
    /// Get-updates item in the add-in's own menu, appended at the end.
    /// </summary>
    public class CheckForUpdatesMenu : AddInMenuItemBase
    {
        #region Constructor
        /// <summary>
        /// The icon makes the command register with picture and text, with the icon shown on the
        /// button.
        /// </summary>
        public CheckForUpdatesMenu(DTE2 appObject, AddIn addInInstance)
            : base(appObject, addInInstance)
        {
            CustomIcon = Properties.Resource.CHECK_UPDATES;
        }
        #endregion

        #region Implement abstract methods
        /// <summary>
        /// Same text as SsmsCommands.CommandCheckUpdate; either both stay in step or the names
        /// differ.
        /// </summary>
        public const string command = "CheckForUpdates";
        /// <summary>
        /// Get short CheckForUpdatesMenu name.
        /// </summary>
        public override string ShortName
        {
            get { return command; }
        }

        /// <summary>
        /// Get button text for CheckForUpdatesMenu.
        /// </summary>
        public override string ButtonText
        {
            get
            {
                // Button text differs from the command name, so the two can change independently.
                return "Get updates...";
            }
        }

        /// <summary>
        /// Get tool tip for CheckForUpdatesMenu command.
        /// </summary>
        public override string ToolTip
        {
            get { return "CheckForUpdates Tooltip TODO!"; }
        }

        /// <summary>
        /// Get bitmap
        /// </summary>
        public override int Bitmap
        {
            get { return 0; }
        }

        /// <summary>
        /// Get bindings for the command. 
        /// </summary>
        public override object[] Bindings
        {
            get { return null; }
        }

        /// <summary>
        /// Executes CheckForUpdates command itself.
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
        /// Check whether CheckForUpdatesMenu should be place at end of sub menu
        /// </summary>
        public override bool ShouldPositionAtEnd
        {
            get
            {
                // True appends this button after the controls already in the menu rather than
                // putting it first.
                return true;
            }
        }
    }
}

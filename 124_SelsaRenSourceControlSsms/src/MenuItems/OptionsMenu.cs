using EnvDTE;
using EnvDTE80;
using System.Drawing;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    public class OptionsMenu : AddInMenuItemBase
    {
        #region Constructor
        public OptionsMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            CustomIcon = Properties.Resource.OPTIONS;
            SeparatorMenu = true;
        }
        #endregion

        #region Implement abstract methods
        public static string command = "Options";
        /// <summary>
        /// Gets short Options command name.
        /// </summary>
        public override string ShortName
        {
            get { return command; }
        }

        /// <summary>
        /// Gets button text for Options.
        /// </summary>
        public override string ButtonText
        {
            get
            {
                return command + "...";
            }
        }

        /// <summary>
        /// Gets tool tip for Options command.
        /// </summary>
        public override string ToolTip
        {
            get
            {
                return "Show options for SelsaRen Source Control";
            }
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
        /// Gets command menu name
        /// </summary> 
        public override string MenuName
        {
            get
            {
                return "SelsaRen Source Control";
            }
        }
        #endregion Implement abstract methods
    }
}

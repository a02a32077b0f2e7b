using EnvDTE;
using System.Drawing;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    public class SupportCenterMenu : AddInMenuItemBase
    {
        #region Constructor
        internal SupportCenterMenu(SsmsCommandTarget ssmsCommandTarget)
            : base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            CustomIcon = ResourceHelper.SupportCenter;
        }
        #endregion

        #region Implement abstract methods
        public const string command = "SupportCenter";
        /// <summary>
        /// Gets short SupportCenter command name.
        /// </summary>
        public override string ShortName
        {
            get { return command; }
        }

        /// <summary>
        /// Gets button text for SupportCenter.
        /// </summary>
        public override string ButtonText
        {
            get
            {
                return "Support center";
            }
        }

        /// <summary>
        /// Gets tool tip for SupportCenter command.
        /// </summary>
        public override string ToolTip
        {
            get { return "SupportCenter Tooltip TODO!"; }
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

        #region Implement virtual methods
        #endregion Implement virtual methods

        /// <summary>
        /// Check whether SupportCenter command should be place at end of sub menu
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

using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControlTool;
using EnvDTE;
using System.Drawing;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    /// <summary>
    /// Send-logs item in the add-in's own menu, appended at the end.
    /// </summary>
    public class SendLogsMenu : AddInMenuItemBase
    {
        #region Constructor
        /// <summary>
        /// IDE and add-in objects come from the command target.
        /// </summary>
        internal SendLogsMenu(SsmsCommandTarget ssmsCommandTarget)
            : base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            CustomIcon = ResourceHelper.SendLogs;
        }
        #endregion

        #region Implement abstract methods
        /// <summary>
        /// Registration name differs from the class name; FullName is built from this value.
        /// </summary>
        public const string command = "SendLog";
        /// <summary>
        /// Gets short SendLogs command name
        /// </summary>
        public override string ShortName
        {
            get { return command; }
        }

        /// <summary>
        /// Gets button text for SendLogs.
        /// </summary>
        public override string ButtonText
        {
            get
            {
                // The caption comes from string resources, not from the command name.
                return GuiStrings.SEND_LOGS;
            }
        }

        /// <summary>
        /// Gets tool tip for SendLogs command.
        /// </summary>
        public override string ToolTip
        {
            // An empty tooltip is passed to the IDE as is.
            get { return string.Empty; }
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
        /// Check whether SendLogs command should be place at end of sub menu
        /// </summary>
        public override bool ShouldPositionAtEnd
        {
            get
            {
                // True appends this button after existing controls instead of inserting it at
                // position 1.
                return true;
            }
        }
    }
}

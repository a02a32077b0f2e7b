/*
 * Source control menu entry for sending logs, with its own icon, appended after the existing popup
 * items.
 */
using EnvDTE;
using System;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    internal class SendLogsMenu : AddInMenuItemBase
    {
        internal const string COMMAND = "SendLogs";

        internal SendLogsMenu(SsmsCommandTarget ssmsCommandTarget) : base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            CustomIcon = SelsaRen.SourceControlTool.ResourceHelper.SendLogs;
        }

        public override string ShortName { get { return COMMAND; } }

        public override string ButtonText { get { return "Send logs"; } }

        public override string ToolTip { get { return string.Empty; } }

        public override Int32 Bitmap { get { return 0; } }

        public override object[] Bindings { get { return null; } }

        /// <summary>
        /// Routes AddCommand to the popup branch; with no separator set, the button is added
        /// without BeginGroup.
        /// </summary>
        public override string MenuName { get { return "SelsaRen Source Control"; } }
        
        public override void Exec() {}
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        /// <summary>
        /// True appends at Count+1, so each item added later lands below the earlier ones.
        /// </summary>
        public override bool ShouldPositionAtEnd { get { return true; } }
    }
}

using SelsaRen.SourceControlTool;
using EnvDTE;
using System.Drawing;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    /// <summary>
    /// Resources item in the add-in's own menu; it starts a new group and has no icon.
    /// </summary>
    internal class ResourcesMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Used both as registration name and caption, so renaming it changes both.
        /// </summary>
        internal const string COMMAND = "Resources";

        internal ResourcesMenu(SsmsCommandTarget ssmsCommandTarget)
            : base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            // Draws a separator above the button when placed in the add-in menu.
            SeparatorMenu = true;
        }

        #region Implement abstract methods

        /// <summary>
        /// Gets short ResourcesMenu command name.
        /// </summary>
        public override string ShortName
        {
            get { return COMMAND; }
        }

        /// <summary>
        /// Gets button text for ResourcesMenu.
        /// </summary>
        public override string ButtonText
        {
            get
            {
                return COMMAND;
            }
        }

        /// <summary>
        /// Gets tool tip for ResourcesMenu command.
        /// </summary>
        public override string ToolTip
        {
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
                // Keeps the base ShouldPositionAtEnd of false, so this button is inserted at
                // position 1, ahead of the others.
                return "SelsaRen Source Control";
            }
        }

        #endregion Implement abstract methods
    }
}

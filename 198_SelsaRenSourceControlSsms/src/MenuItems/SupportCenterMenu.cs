using SelsaRen.SourceControl.Ssms.Core;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    /// <summary>
    /// Menu entry for the support center, placed at the end of the add-in's menu and shown in every
    /// context.
    /// </summary>
    internal class SupportCenterMenu : AddInMenuItemBase
    {
        /// <summary>
        /// ShortName
        /// </summary>
        internal new const string COMMAND = "SupportCenter";

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="ssmsCommandTarget">Specifies commad handler</param>
        internal SupportCenterMenu(SsmsCommandTarget ssmsCommandTarget) :
            base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            // Sets the icon from a resource, so the Bitmap ID of 0 is not used to pick the image.
            CustomIcon = SelsaRen.SourceControlTool.ResourceHelper.SupportCenter;
        }

        /// <summary>
        /// Returns the ShortName
        /// </summary>
        public override string ShortName
        {
            get { return COMMAND; }
        }

        /// <summary>
        /// Returns the ButtonText
        /// </summary>
        public override string ButtonText
        {
            get { return "Support center"; }
        }

        /// <summary>
        /// Returns the ToolBar ToolTip
        /// </summary>
        public override string ToolTip
        {
            get { return "SupportCenter Tooltip TODO!"; }
        }

        /// <summary>
        /// Return the Bitmap ID
        /// </summary>
        public override int Bitmap
        {
            get { return 0; }
        }

        /// <summary>
        /// Return the command bindings
        /// </summary>
        public override object[] Bindings
        {
            // With null bindings, no keyboard shortcut is assigned.
            get { return null; }
        }

        /// <summary>
        /// Execute command
        /// </summary>
        public override void Exec()
        {
        }


        /// <summary>
        /// Always displays the command
        /// </summary>
        /// <param name="item">treeview item</param>
        public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
        {
            // The entry does not depend on the selected tree item, so any item, including null,
            // shows it.
            return (true);
        }

        /// <summary>
        /// Returns menu name
        /// </summary>
        public override string MenuName
        {
            get { return "SelsaRen Source Control"; }
        }

        /// <summary>
        /// Positioned at end
        /// </summary>
        public override bool ShouldPositionAtEnd
        {
            // True places the entry after the other items in the menu.
            get { return true; }
        }
    }
}

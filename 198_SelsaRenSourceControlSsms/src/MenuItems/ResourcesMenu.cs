/*
 * Source control menu entry without a custom icon, placed at the top of the popup with a separator
 * above it.
 */
using EnvDTE;
using System;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    internal class ResourcesMenu : AddInMenuItemBase
    {
        internal const string COMMAND = "Resources";

        /// <summary>
        /// No CustomIcon is set, so AddCommand skips the masked picture and passes the no-icon
        /// style.
        /// </summary>
        internal ResourcesMenu(SsmsCommandTarget ssmsCommandTarget) : base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            SeparatorMenu = true;
        }
        public override string ShortName { get { return COMMAND; } }

        /// <summary>
        /// Resources menu item text.
        /// </summary>
        public override string ButtonText { get { return COMMAND; } }

        public override string ToolTip { get { return string.Empty; } }

        public override Int32 Bitmap { get { return 0; } }

        public override object[] Bindings { get { return null; } }

        /// <summary>
        /// ShouldPositionAtEnd stays false, so the button goes to position 1.
        /// </summary>
        public override string MenuName { get { return "SelsaRen Source Control"; } }

        public override void Exec() {}

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
    }
}

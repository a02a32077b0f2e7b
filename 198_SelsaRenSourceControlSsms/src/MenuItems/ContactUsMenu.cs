/*
 * Source control menu entry with the contact-us icon and text, placed after the existing items
 * with a separator above it.
 */
using EnvDTE;
using System;
using System.Drawing;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    internal class ContactUsMenu : AddInMenuItemBase
    {
        internal const string COMMAND = "ContactUs";

        internal ContactUsMenu(SsmsCommandTarget ssmsCommandTarget) : base (ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            CustomIcon = SelsaRen.SourceControlTool.ResourceHelper.ContuctUs;
            SeparatorMenu = true;
        }

        public override string ShortName { get { return COMMAND; } }

        public override string ButtonText { get { return "Contact us"; } }

        public override string ToolTip { get { return string.Empty; } }

        public override Int32 Bitmap { get { return 0; } }

        /// <summary>
        /// No key binding is assigned.
        /// </summary>
        public override object[] Bindings { get { return null; } }

        /// <summary>
        /// This name sends AddCommand to the popup branch, where ShouldPositionAtEnd appends the
        /// button and SeparatorMenu sets BeginGroup.
        /// </summary>
        public override string MenuName { get { return "SelsaRen Source Control"; } }

        public override bool ShouldPositionAtEnd { get { return true; } }
        
        public override void Exec() {}

        /// <summary>
        /// Shown for every hierarchy item.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
    }
}

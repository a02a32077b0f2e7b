/*
 * Defines the "Support center" entry of the "SelsaRen Search" menu by overriding AddInMenuItemBase
 * properties with constants. The constructor forwards the DTE2 and AddIn objects to the base, then
 * sets the support-center icon but no separator. ShouldPositionAtEnd returns true, and
 * DisplayCommand accepts every hierarchy item.
 */
using System;
using SelsaRen.Search.Msvs.Properties;

namespace SelsaRen.Search.Msvs.MenuItems
{
    /// <summary>
    /// Menu entry for the support center, added at the end of the "SelsaRen Search" menu.
    /// </summary>
    internal class SupportCenterMenu : AddInMenuItemBase
    {
        /// <summary>
        /// ShortName returns this value, while the visible text and tooltip use the spaced "Support
        /// center".
        /// </summary>
        internal const string COMMAND = "SupportCenter";

        internal SupportCenterMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            CustomIcon = ResourcesHelper.SupportCenterIcon;
        }

        public override string ShortName
        {
            get { return COMMAND; }
        }

        public override string ButtonText
        {
            get { return "Support center"; }
        }

        public override string ToolTip
        {
            get { return "Support center"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override Object[] Bindings
        {
            get { return null; }
        }

        /// <summary>
        /// The same menu name literal appears in each entry class, so renaming the menu means
        /// editing all five of them.
        /// </summary>
        public override string MenuName
        {
            get { return "SelsaRen Search"; }
        }

        public override bool ShouldPositionAtEnd
        {
            get { return true; }
        }

        public override void Exec()
        {
        }

        /// <summary>
        /// The argument is unused, and the result is always true.
        /// </summary>
        public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
        {
            return true;
        }
    }
}

/*
 * Defines the "Contact us" entry of the "SelsaRen Search" menu by overriding the menu-item
 * properties of AddInMenuItemBase with fixed values. The constructor passes the host objects to
 * the base, then sets the icon and the separator flag. After that, every property returns a
 * constant, and DisplayCommand accepts any hierarchy item.
 */
using System;
using SelsaRen.Search.Msvs.Properties;

namespace SelsaRen.Search.Msvs.MenuItems
{
    /// <summary>
    /// Menu entry for contacting the company, shown at the end of the "SelsaRen Search" menu.
    /// </summary>
    internal class ContactUsMenu : AddInMenuItemBase
    {
        /// <summary>
        /// ShortName returns this constant, so the short command name and this field are always the
        /// same string.
        /// </summary>
        internal const string COMMAND = "ContactUs";

        internal ContactUsMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            CustomIcon = ResourcesHelper.ContactUsIcon;
            // Asks for a separator on this entry; ResourcesMenu sets the same flag, while the
            // other entries leave it untouched.
            SeparatorMenu = true;
        }

        public override string ShortName
        {
            get { return COMMAND; }
        }

        public override string ButtonText
        {
            get { return "Contact us"; }
        }

        public override string ToolTip
        {
            get { return "Contact us"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override Object[] Bindings
        {
            get { return null; }
        }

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
        /// The item argument is never read, so the result is true whatever node is passed,
        /// including null.
        /// </summary>
        public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
        {
            return true;
        }
    }
}

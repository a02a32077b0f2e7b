/*
 * Defines a public "Resources" entry of the "SelsaRen Search" menu, with AddInMenuItemBase
 * supplying the behaviour behind the overridden properties. Unlike the other entries, it sets no
 * CustomIcon and does not override ShouldPositionAtEnd, so that value comes from the base class.
 * It does set SeparatorMenu.
 */
using System;
using SelsaRen.Search.Msvs.Properties;

namespace SelsaRen.Search.Msvs.MenuItems
{
    public class ResourcesMenu : AddInMenuItemBase
    {
        /// <summary>
        /// One string serves as short name, button text and tooltip, so changing it changes all
        /// three at once.
        /// </summary>
        public const string COMMAND = "Resources";

        public ResourcesMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            SeparatorMenu = true;
        }

        public override string ShortName
        {
            get { return COMMAND; }
        }

        public override string ButtonText
        {
            get { return COMMAND; }
        }

        public override string ToolTip
        {
            get { return COMMAND; }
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

        public override void Exec()
        {
        }

        /// <summary>
        /// Returns true without looking at item, so every node qualifies.
        /// </summary>
        public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
        {
            return true;
        }
    }
}

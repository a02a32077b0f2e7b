/*
 * Defines the "Options..." add-in menu entry that appears under the "SelsaRen Refactor" menu. The
 * constructor passes the DTE2 and AddIn objects to the base class, then sets an icon and a
 * separator flag. The overridden properties return fixed values.
 */
using SelsaRen.Refactor;
using SelsaRen.CodeQueries;
using SelsaRen.Refactor.Ssms;
using SelsaRen.Refactor.Plugins;
using SelsaRen.Refactor.Options;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    /// <summary>
    /// Shortcut options menu
    /// </summary>
    public class ShortcutOptionsMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="appObject">Visual studio </param>
        /// <param name="addinInstance">Visual studio addin</param>
        public ShortcutOptionsMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // CustomIcon and SeparatorMenu are inherited members, assigned here only after the
            // base constructor has run.
            CustomIcon = SelsaRen.Refactor.Properties.Graphics.OPTIONS;
            SeparatorMenu = true;
        }
        public override string ShortName
        {
            // This is a fixed identifier, kept separate from the visible ButtonText.
            get { return  "ShortcutOptions";}
        }

        public override string ButtonText
        {
            get { return "Options..."; }
        }

        public override string ToolTip
        {
            get { return "Show options for SelsaRen Refactor"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            get { return null; }
        }

        public override void Exec()
        {
           
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {


            // The item argument is never inspected, so the command reports itself as displayable
            // for every hierarchy item.
            return true;
        }

        public override string MenuName
        {
            get
            {
                return "SelsaRen Refactor";
            }
        }
      
    }


}

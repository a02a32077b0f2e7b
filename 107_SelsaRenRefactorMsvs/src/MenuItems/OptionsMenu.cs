using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.UI;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Refactor.Msvs.MenuItems
{
        /// <summary>
        /// Options menu item
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveDefaultConstructors")]
        public class OptionsMenu : AddInMenuItemBase
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="appObject">Current VS automation object</param>
            /// <param name="addinInstance">Current addin instance</param>
            public OptionsMenu(DTE2 appObject, AddIn addinInstance)
                : base(appObject, addinInstance)
            {
                // The icon comes from the shared image set, and the base class receives it through
                // CustomIcon.
                CustomIcon = SelsaRen.Refactor.Properties.Graphics.OPTIONS;
                // A separator is drawn before this item in the menu, so it starts a new group.
                SeparatorMenu = true;
            }

            #region implemented abstract members of AddInMenuItembase

            /// <summary>
            /// Short name for the menu item
            /// </summary>
            public override string ShortName
            {
                // The short name must stay unique among the add-in's items, since it names the
                // command.
                get { return ("Options"); }
            }

            /// <summary>
            /// Button text for the menu item (visible text on main menu items)
            /// </summary>
            public override string ButtonText      //visible text on main menu items
            {
                // The visible text does not use the ButtonText resource from GuiStrings, so
                // changes to that resource do not reach this menu.
                get { return ("Formatting Options..."); }
            }

            /// <summary>
            /// Tooltip for the menu item
            /// </summary>
            public override string ToolTip
            {
                get { return ("Show options for SelsaRen Refactor"); }
            }

            /// <summary>
            /// Index of the bitmap to display. -1 if no bitmap
            /// Command bars set this value at runtime
            /// </summary>
            public override int Bitmap
            {
                // Zero is returned, so no bitmap index is used; the custom icon stands in for it.
                get { return (0); }
            }

            /// <summary>
            /// Default keybindar
            /// </summary>
            public override object[] Bindings
            {
                // The options command is never given a default key binding.
                get { return (null); }
            }

            /// <summary>
            /// Executes the menu item
            /// </summary>
            public override void Exec()
            {
            }

            /// <summary>
            /// Called to determin if this add in should be visible in the caller's ui hierarchy
            /// </summary>
            /// <param name="item"></param>
            public override bool DisplayCommand(UIHierarchyItem item)
            {
                // The item is shown for every hierarchy item, whatever is selected.
                return (true);
            }

            /// <summary>
            /// Name of the containing menu
            /// </summary>
            public override string MenuName
            {
                // Every menu item in this add-in returns the same menu name, which groups them
                // under one parent menu.
                get { return ("SelsaRen Refactor"); }
            }
            #endregion
        }

}

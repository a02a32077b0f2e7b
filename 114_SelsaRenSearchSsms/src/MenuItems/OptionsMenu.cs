using System;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Search.Ssms.Properties;

namespace SelsaRen.Search.Ssms.MenuItems
{
    /// <summary>
    /// Show options menu
    /// </summary>
    public class OptionsMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Command name
        /// </summary>
        public static string COMMAND_NAME = "Options";

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionsMenu"/> class.
        /// </summary>
        public OptionsMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            try
            {
                // A failed icon load is only logged. The menu is still created, with a text-only
                // command style and no picture.
                CustomIcon = ResourcesHelper.OptionsIcon;
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Misc.LogHelper.LogException("Exception in SSMS:OptionsMenu const", ex);
                CustomIcon = null;
            }

            // This makes AddCommand set BeginGroup, which draws a separator before this item.
            SeparatorMenu = true;
        }


        #region AddInMenuItemBase Members

        /// <summary>
        /// Gets the void.
        /// </summary>
        /// <value>The void.</value>
        public override string ShortName
        {
            // COMMAND_NAME is a public static field that is not readonly. Changing it changes
            // FullName, which here is "SelsaRen.Search.Ssms.SsmsCommandTarget.Options".
            get { return COMMAND_NAME; }
        }

        /// <summary>
        /// Gets the button text.
        /// </summary>
        /// <value>The button text.</value>
        public override string ButtonText
        {
            get { return "Options..."; }
        }

        /// <summary>
        /// Gets the tool tip.
        /// </summary>
        /// <value>The tool tip.</value>
        public override string ToolTip
        {
            get { return "Show options for SelsaRen Search"; }
        }

        /// <summary>
        /// Gets the bitmap.
        /// </summary>
        /// <value>The bitmap.</value>
        public override int Bitmap
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the bindings.
        /// </summary>
        /// <value>The bindings</value>
        public override object[] Bindings
        {
            // Null bindings make AddCommand skip the shortcut step entirely.
            get { return null; }
        }

        /// <summary>
        /// Executes the specified applicaation object.
        /// </summary>

        public override void Exec()
        {
        }

        /// <summary>
        /// Displays the command
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            // The command is shown for every hierarchy item.
            return true;
        }

        /// <summary>
        /// Name of SelsaRen addin for SSMS
        /// </summary>
        public override string MenuName
        {
            get
            {
                // Only this menu name makes AddCommand place a control. The base default "Item"
                // would register the command without adding it to the menu.
                return "SelsaRen Search";
            }
        }

        #endregion
    }
}

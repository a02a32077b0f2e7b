using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Search.Ssms.MenuItems
{
    /// <summary>
    /// Sub-menu for accessing Help and other information
    /// </summary>
    public class ResourcesMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Constant containing the ResourcesMenu's caption
        /// </summary>
        public const string COMMAND = "Resources";

        /// <summary>
        /// Resources menu constructor
        /// </summary>
        /// <param name="appObject">Reference to DTE2 object</param>
        /// <param name="addinInstance">Add-in instance</param>
        public ResourcesMenu(DTE2 appObject, AddIn addinInstance)
			: base(appObject, addinInstance)
        {
            // Make it appear after a separator line
            SeparatorMenu = true;
        }

        /// <summary>
        /// COMMAND serves as short name, caption and tooltip, so renaming it changes all three at
        /// once.
        /// </summary>
        public override string ShortName => COMMAND;
        public override string ButtonText => COMMAND;
        public override string ToolTip => COMMAND;
        public override int Bitmap => 0;
        public override object[] Bindings => null;
        public override string MenuName => "SelsaRen Search";

        /// <summary>
        /// Left empty, so choosing this entry runs nothing of its own.
        /// </summary>
        public override void Exec()
        {

        }

        /// <summary>
        /// Returning true for any item, null included, keeps the submenu visible whatever is
        /// selected.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
    }
}

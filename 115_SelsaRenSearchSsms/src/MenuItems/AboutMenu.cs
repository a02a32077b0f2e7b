/*
 * Declares the About command of the "SelsaRen Search" menu by overriding AddInMenuItemBase's
 * members with fixed values. The constructor adds nothing of its own and passes both arguments
 * straight to the base.
 */
namespace SelsaRen.Search.Ssms.MenuItems
{
    using EnvDTE;
    using EnvDTE80;

    public class AboutMenu : AddInMenuItemBase
    {
        public AboutMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
        }

        /// <summary>
        /// ShortName returns this static, writable field, so assigning it changes the name reported
        /// by every instance.
        /// </summary>
        internal static string COMMAND_NAME = "SearchAbout";

        public override string ShortName
        {
            get { return COMMAND_NAME; }
        }

        public override string ButtonText
        {
            // The ampersand marks the A as the menu's access key.
            get { return "&About"; }
        }

        public override string ToolTip
        {
            get { return "Shows the About Dialog for SelsaRen Search"; }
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
            return;
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            // The item argument is ignored, so the command is shown for any hierarchy item.
            return true;
        }

        public override string MenuName
        {
            get { return "SelsaRen Search"; }
        }
    }
}

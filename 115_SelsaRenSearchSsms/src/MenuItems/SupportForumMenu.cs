/*
 * Declares the support forum command of the "SelsaRen Search" menu. Every override returns a fixed
 * value, and the constructor only forwards its arguments to AddInMenuItemBase.
 */
namespace SelsaRen.Search.Ssms.MenuItems
{
    using EnvDTE;
    using EnvDTE80;

    public class SupportForumMenu : AddInMenuItemBase
    {
        public SupportForumMenu(DTE2 appObject, AddIn addinInstance)
            : base (appObject, addinInstance)
        {
        }

        public override string ShortName
        {
            get { return "SupportForum"; }
        }

        public override string ButtonText
        {
            get { return "Support forum"; }
        }

        public override string ToolTip
        {
            get { return "SupportForum Tooltip TODO!"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            // No keyboard binding is supplied for this command.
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

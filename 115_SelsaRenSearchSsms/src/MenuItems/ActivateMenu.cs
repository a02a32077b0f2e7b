/*
 * Declares the Activate command of the "SelsaRen Search" menu. The constructor loads its icon and
 * sets the separator flag, and all other overrides return fixed values.
 */
namespace SelsaRen.Search.Ssms.MenuItems
{
    using System;
    using EnvDTE;
    using EnvDTE80;

    public class ActivateMenu : AddInMenuItemBase
    {
        public ActivateMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // If reading the icon resource throws, the exception is logged and CustomIcon falls
            // back to null, so the command is still constructed.
            try
            {
                CustomIcon = ResourcesHelper.ActivateIcon;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in ActivateMenu const", ex);
                CustomIcon = null;
            }

            // This is set after the icon step, so it is applied even when the icon load failed.
            this.SeparatorMenu = true;
        }

        public override string ShortName
        {
            get { return "Activate"; }
        }

        public override string ButtonText
        {
            get { return "Activate"; }
        }

        public override string ToolTip
        {
            get { return "Activate Tooltip TODO!"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            // Returning null supplies no keyboard binding for this command.
            get { return null; }
        }

        public override void Exec()
        {
            return;
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get { return "SelsaRen Search"; }
        }
    }
}

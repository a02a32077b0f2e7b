using System.Diagnostics;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using EnvDTE;
using EnvDTE80;
using Debug = System.Diagnostics.Debug;


namespace SelsaRen.Refactor.Msvs.MenuItems
{
    /// <summary>
    /// This is a plain menu item with no keyboard binding. Bindings is null and Exec does nothing.
    /// </summary>
    public class CheckForUpdatesMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Constructor.
        /// Setting the image of the menu.
        /// </summary>
        /// <param name="appObject">Current instance of Visual Studio</param>
        public CheckForUpdatesMenu(DTE2 appObject, AddIn addInInstance)
            : base(appObject, addInInstance)
        {
            // Only the icon is set here. All other properties are constant overrides.
            CustomIcon = SelsaRen.Refactor.Properties.Graphics.CHECK_UPDATES;                        
        }


        /// <summary>
        /// Gets the menu short name
        /// </summary>
        public override string ShortName
        {
            // ShortName is part of the command's lookup key, together with the add-in's ProgID.
            get { return "CheckForUpdates"; }
        }

        /// <summary>
        /// Gets the menu text
        /// </summary>
        public override string ButtonText
        {
            get { return "Check for Updates..."; }
        }

        /// <summary>
        /// Gets the menu status tool tip text
        /// </summary>
        public override string ToolTip
        {
            get { return "CheckForUpdates Tooltip TODO!"; }
        }

        /// <summary>
        /// Gets the menu icon
        /// </summary>
        public override int Bitmap
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the menu item bindings
        /// </summary>
        public override object[] Bindings
        {
            get { return null; }
        }

        /// <summary>
        /// Exec has an empty body, so invoking this item does nothing.
        /// </summary>
        public override void Exec()
        {
            
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get{ return "SelsaRen Refactor"; }
        }
    }
}

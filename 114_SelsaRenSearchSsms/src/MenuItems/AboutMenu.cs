/*
 * Describes the About command of the "SelsaRen Search" menu through fixed values that the
 * AddInMenuItemBase base class reads: the command name, a caption with an access key, a tooltip,
 * bitmap index 0 and no key bindings. Exec does nothing, and DisplayCommand accepts every
 * hierarchy item, so the entry is offered everywhere.
 */
using System.Windows.Forms;
using SelsaRen.Search;
using SelsaRen.Common.ExceptionReporter;
using SelsaRen.Common.CommonLib;
using EnvDTE80;
using EnvDTE;

namespace SelsaRen.Search.Ssms.MenuItems
{
    /// <summary>
    ///  Menu item for About
    /// </summary>
    public class AboutMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Internal static and not readonly; ShortName returns it, so the command name can be
        /// reached without an instance.
        /// </summary>
        internal static string COMMAND_NAME = "SearchAbout";
       
        public AboutMenu(DTE2 appObject, AddIn addinInstance) 
            : base(appObject, addinInstance)
        {
            
        }

        public override string ShortName
        {
            get { return COMMAND_NAME; }
        }

        public override string ButtonText
        {
            get
            {
                return "&About";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "Shows the About Dialog for SelsaRen Search";
            }
        }

        public override int Bitmap
        {
            get
            {
                return 0;
            }
        }

        public override object[] Bindings
        {
            get
            {
                return null;
            }
        }

        public override void Exec()
        {
            
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {            
            return true;
        }


        public override string MenuName
        {
            get
            {
                return "SelsaRen Search";
            }
        }
    }
}

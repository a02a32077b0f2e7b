/*
 * Defines a menu item named "Activate" in the "SelsaRen Search" menu, drawn with a separator and
 * with a custom icon when one can be loaded. Its properties return fixed values, Exec does
 * nothing, and DisplayCommand shows it for every hierarchy item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

using EnvDTE80;
using EnvDTE;
using Microsoft.VisualStudio.CommandBars;
using SelsaRen.Common.ExceptionReporter;
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Search.Ssms.MenuItems
{
    /// <summary>
    ///  Dummy menu item.
    /// </summary>
    public partial class ActivateMenu : AddInMenuItemBase
    {
        public ActivateMenu(DTE2 appObject, AddIn addinInstance) 
            : base(appObject, addinInstance)
        {
            // Loading the icon is guarded so that a failure is logged and the item is still built,
            // only without a custom icon.
            try
            {
                CustomIcon = ResourcesHelper.ActivateIcon;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in ActivateMenu const", ex);
                CustomIcon = null;
            }
            // Asks the base class to place a separator with this item.
            SeparatorMenu = true;
        }

        public override string ShortName
        {
            get { return "Activate"; }
        }

        public override string ButtonText
        {
            get
            {
                return "Activate";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "Activate Tooltip TODO!";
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
                // This item never registers key bindings, unlike the items that take a shortcut in
                // their constructor.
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
                return
                    "SelsaRen Search";
            }
        }
    }
}

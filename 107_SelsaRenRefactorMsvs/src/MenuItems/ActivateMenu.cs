/*
 * Declares the Activate entry of the add-in menu. The constructor sets its icon and a separator,
 * and the overrides give its short name, caption, tooltip and the SelsaRen Refactor menu group.
 */
using SelsaRen.Common.UI;
using SelsaRen.Refactor;
using SelsaRen.Refactor.OptionsWindow;
using SelsaRen.Refactor.OptionsWindow.ObjectQualification;
using SelsaRen.Refactor.Profile;
using SelsaRen.Refactor.Util;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using System.Windows.Forms;

namespace SelsaRen.Refactor.Msvs.MenuItems
{
	public class ActivateMenu : AddInMenuItemBase
	{
		#region ctor
		public ActivateMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
		{
            CustomIcon = SelsaRen.Refactor.Properties.Graphics.Activate;
            SeparatorMenu = true;
		}
		#endregion

		#region Properties to override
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
            get
            {
                // Null requests no keyboard bindings, unlike the menu items that are built with a
                // shortcut text.
                return null;
            }        
        }
		#endregion

		#region Method's to override
		public override void Exec()
		{
		}

		/// <summary>
		/// Returns true for any item, so this check never hides the entry.
		/// </summary>
		public override bool DisplayCommand(UIHierarchyItem item)
		{
			return true;
		}
		#endregion

		public override string MenuName
		{
			get { return "SelsaRen Refactor"; }
		}
	}
}

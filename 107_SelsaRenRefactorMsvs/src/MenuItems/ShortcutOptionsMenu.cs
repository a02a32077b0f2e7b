/*
 * Declares the Options... entry of the SelsaRen Refactor menu, with the options icon and a
 * separator, through AddInMenuItemBase overrides. It requests no keyboard binding.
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
	public class ShortcutOptionsMenu: AddInMenuItemBase{

		#region ctor
		public ShortcutOptionsMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
		{
            CustomIcon = SelsaRen.Refactor.Properties.Graphics.OPTIONS;
            SeparatorMenu = true;
		}

		#endregion

		#region Properties to override
		public override string ShortName
		{
			get { return "ShortcutOptions"; }
		}

		public override string ButtonText
		{
			get { return "Options..."; }
		}

		public override string ToolTip
		{
			get { return "Show options for SelsaRen Refactor"; }
		}

		public override int Bitmap
		{
			get { return 0; }
		}

        public override object[] Bindings
        {
            get
            {
                // Null means no shortcut keys are bound to this command.
                return null;
            }        
        }

		#endregion

		#region Method's to override
		public override void Exec()
		{
		}

		/// <summary>
		/// Returns true for any hierarchy item, so this check never hides the entry.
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

/*
 * Declares the Help entry of the SelsaRen Refactor add-in menu. Its icon, short name, caption,
 * tooltip and menu group come through AddInMenuItemBase overrides, and it requests no keyboard
 * binding.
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
	public class HelpMenu : AddInMenuItemBase
	{
		#region ctor
		public HelpMenu(DTE2 appObject, AddIn addinInstance)
        : base(appObject, addinInstance)
		{
			CustomIcon = SelsaRen.Refactor.Properties.Graphics.HELP;
		}
		#endregion

		#region Properties to override
		public override string ShortName
		{
			get { return "Help"; }
		}

		public override string ButtonText
		{
			get { return "Help"; }
		}

		public override string ToolTip
		{
			get { return "Help Tooltip TODO!"; }
		}

		public override int Bitmap
		{
            get { return 0; }
		}

        public override object[] Bindings
        {
            get
            {
                return null;
            }        
        }
		#endregion

		#region Method's to override
		public override void Exec()
		{
		}

		/// <summary>
		/// Returns true whatever item is passed, so this check never hides the entry.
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

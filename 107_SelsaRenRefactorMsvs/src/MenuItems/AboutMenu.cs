/*
 * Defines the About entry of the add-in menu as an AddInMenuItemBase subclass. The constructor
 * picks the icon and asks for a separator, and the overridden properties supply the command's
 * short name, caption, tooltip and the menu group it belongs to.
 */
using System;
using SelsaRen.Common.UI;
using SelsaRen.Refactor;
using SelsaRen.Refactor.Msvs.Properties;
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
	public class AboutMenu : AddInMenuItemBase
	{
		#region ctor
		public AboutMenu(DTE2 appObject, AddIn addinInstance)
        : base (appObject, addinInstance)
		{
			// If assigning the icon throws, the exception is logged and the same assignment is
			// made again in the catch block.
			try
			{
				CustomIcon = SelsaRen.Refactor.Properties.Graphics.Refactor;
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Exception in AboutMenu const", ex);
				CustomIcon = SelsaRen.Refactor.Properties.Graphics.Refactor;
			}
			SeparatorMenu = true;
		}
		#endregion

		#region Properties to override
		public override string ShortName
		{
			get { return "RefactorAbout"; }
		}

		public override string ButtonText
		{
			// The ampersand marks A as the menu access key.
			get { return "&About SelsaRen Refactor"; }
		}

		public override string ToolTip
		{
			get { return "Shows the About Dialog for SelsaRen Refactor"; }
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

		#region Methods to override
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

        public override string MenuName
        {
			get { return "SelsaRen Refactor"; }
        }
		#endregion
	}
}

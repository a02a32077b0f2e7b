/*
 * Declares the Qualify Object Names entry of the add-in menu. The constructor takes whether a
 * keyboard shortcut is enabled and its key text, and Bindings turns them into command bindings.
 */
using System;
using SelsaRen.Common.UI;
using SelsaRen.Refactor;
using SelsaRen.Refactor.OptionsWindow;
using SelsaRen.Refactor.OptionsWindow.ObjectQualification;
using SelsaRen.Refactor.Profile;
using SelsaRen.Refactor.Util;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelsaRen.Refactor.Msvs.MenuItems
{
	public class QualifyObjectNameMenu : AddInMenuItemBase
	{
		private bool isShortcut;
		private string shortcutText = String.Empty;

		#region ctor
		public QualifyObjectNameMenu(DTE2 appObject, AddIn addinInstance, bool chSK, string sh)
            : base(appObject, addinInstance)
		{
			isShortcut = chSK;
			shortcutText = sh;
			CustomIcon = SelsaRen.Refactor.Properties.Graphics.QuailfyObjectNames_small;
		}
		#endregion

		#region Properties to override
		public override string ShortName
		{
			get { return "QualifyObjectName"; }
		}

		public override string ButtonText
		{
			// The ampersand marks Q as the menu access key.
			get { return "&Qualify Object Names"; }
		}

		public override string ToolTip
		{
			get { return "Qualify Object Name"; }
		}

		public override int Bitmap
		{
			get { return 0; }
		}

		public override object[] Bindings
		{
			get
			{
				// Bindings exist only when the shortcut is on and the text is non-empty. The keys
				// are bound both globally and in the SQL Query Editor scope, for example
				// "Global::Ctrl+Q" and "SQL Query Editor::Ctrl+Q".
				if (isShortcut && shortcutText.Length != 0)
				{
                    return new object[] { "Global::" + shortcutText, "SQL Query Editor::" + shortcutText };
				}
                else
                    return null;
			}
		}

		#endregion

		#region Method's to override
		public override void Exec()
		{
		}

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

/*
 * Provides the Copy SQL Code As popup, whose children are built at run time.
 * UpdateChildrenCommands first deletes any children from the previous call. It then creates one
 * DynamicCommand per entry in CopySqlCode.Instance.LangSettingList, plus a final options command.
 * Each child is added to the given command bar and recorded in the caller's map under
 * "ProgID.ShortName". The method can be called again whenever the language list changes, because
 * childrenCommands keeps the created commands so they can be deleted next time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Refactor;
using SelsaRen.Refactor.OptionsWindow;
using SelsaRen.Refactor.OptionsWindow.ObjectQualification;
using SelsaRen.Refactor.Profile;
using SelsaRen.Refactor.Util;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using SelsaRen.Common.Formatting.ClientCode;
using SelsaRen.Refactor.ClientCode;
using SelsaRen.Common;

namespace SelsaRen.Refactor.Msvs.MenuItems
{
	public class CopyCodeAsMenu : AddInMenuItemBase
	{
		#region fields
		EnvDTE.AddIn m_addIn;
		/// <summary>
		/// Holds the commands created by the last UpdateChildrenCommands call; each call empties it
		/// and fills it again.
		/// </summary>
		private List<DynamicCommand> childrenCommands = new List<DynamicCommand>();
		#endregion

		#region ctor
		public CopyCodeAsMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
		{
			CustomIcon = SelsaRen.Refactor.Properties.Graphics.RefactorCopyCodeAs;
			PopupMenu = true;
			m_addIn = addinInstance;
		}
		#endregion

		#region Properties to override
		public override string ShortName
		{
			get { return "CopyCode"; }
		}

		public override string ButtonText
		{
			get { return "&Copy SQL Code As"; }
		}

		public override string ToolTip
		{
			get { return "Copy SQL code as client code in predefined language"; }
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

		public override bool DisplayCommand(UIHierarchyItem item)
		{
			return true;
		}

        public override string MenuName
        {
			get { return "SelsaRen Refactor"; }
        }
		#endregion

		public void UpdateChildrenCommands(Dictionary<string, AddInMenuItemBase> menus,
			CommandBar pluginCmdBar)
		{
			// Removed previous commands, if any
			foreach (var cmd in childrenCommands)
			{
				cmd.DeleteCommand();
			}
			childrenCommands.Clear();

			// Add new commands
			DynamicCommand cmdLang;
			// Names each language command by its position: the first language becomes
			// CopyCodeLang_0 and the second CopyCodeLang_1.
			int index = 0;

			foreach (var lang in CopySqlCode.Instance.LangSettingList)
			{
				cmdLang = new DynamicCommand(ApplicationObject, AddInInstance);
				cmdLang.ParentPopup = this;

				cmdLang.InitializeCommand("CopyCodeLang_{0}".Format(index), lang.Name, lang.Name, 0, null);

				childrenCommands.Add(cmdLang);
				index++;
			}

			// Last child is always Options menu item
			DynamicCommand cmdOptions = new DynamicCommand(ApplicationObject, AddInInstance);
			cmdOptions.ParentPopup = this;
			cmdOptions.SeparatorMenu = true;
			cmdOptions.InitializeCommand("CopyCodeTemplates", "Customize Languages...",
				"Customize client code language templates", 0, null);
			cmdOptions.CustomIcon = SelsaRen.Refactor.Properties.Graphics.RefactorCustomizeLanguages;
			childrenCommands.Add(cmdOptions);

			// Reverse the order so they appear in normal order
			childrenCommands.Reverse();

			// Add commands in reverse order - to get proper order in menu
			string progIdCmd = null;
			// Example with languages A and B: the list [A, B, options] becomes [options, B, A],
			// and AddCommand runs in that order.
			foreach (var cmd in childrenCommands)
			{
				cmd.AddCommand(pluginCmdBar);
				// The key is built from the add-in's ProgID and the child's ShortName.
				progIdCmd = "{0}.{1}".Format(m_addIn.ProgID, cmd.ShortName);
				// Existing keys are overwritten, so registered entries from an earlier rebuild are
				// replaced.
				menus[progIdCmd] = cmd;
			}
		}
	}
}

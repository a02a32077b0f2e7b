/*
 * Provides the Format SQL Code popup, whose children are one command per formatting profile plus
 * an options command. UpdateChildrenCommands deletes the children from the previous call and
 * rebuilds them from the profile collection. Only the profile named as ApplicationOptions' active
 * profile receives the keyboard shortcut. Each command is added to the command bar and then
 * registered in the caller's map under "progId.ShortName". The caller passes the progId, shortcut
 * settings and command bar on every call, so the method can run again when profiles or options
 * change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Refactor;
using SelsaRen.Refactor.OptionsWindow;
using SelsaRen.Refactor.OptionsWindow.ObjectQualification;
using SelsaRen.Refactor.Profile;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.OptionsWindow.Formatting;
using SelsaRen.Refactor.Util;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;

namespace SelsaRen.Refactor.Msvs.MenuItems
{
	public class FormatSqlMenu2 : AddInMenuItemBase
	{
		#region fields
		/// <summary>
		/// Holds the commands from the last rebuild, so the next call can delete them before
		/// creating new ones.
		/// </summary>
		private List<DynamicCommand> childrenCommands = new List<DynamicCommand>();
		#endregion
		
		#region ctor
		public FormatSqlMenu2(DTE2 appObject, AddIn addinInstance)
			: base (appObject, addinInstance)
		{
			CustomIcon = SelsaRen.Refactor.Properties.Graphics.RefactorScriptFormat;
			SeparatorMenu = true;
			PopupMenu = true;
		}
		#endregion

		#region Properties to override
		public override string ShortName
		{
			get { return "FormatSql2"; }
		}

		public override string ButtonText
		{
			get { return "&Format SQL Code"; }
		}

		public override string ToolTip
		{
			get { return "Format SQL Code according to options set 2.0"; }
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

		public void UpdateChildrenCommands(Dictionary<string, AddInMenuItemBase> menus, string progId,
			FormattingOptionsProfileCollection collection, bool isShortcut, string shortcutText, CommandBar pluginCmdBar)
		{
			// Removed previous commands, if any
			foreach (var cmd in childrenCommands)
			{
				cmd.DeleteCommand();
			}
			childrenCommands.Clear();

			// Add new commands
			DynamicCommand cmd1;
			int index = 0;

			// If the collection is empty, only the options command is created.
			foreach (var profile in collection)
			{
				cmd1 = new DynamicCommand(ApplicationObject, AddInInstance);
				cmd1.ParentPopup = this;

				// If shortcut is selected, assign it to default profile command
                if (profile.Name == ApplicationOptions.Instance.Public.ActiveProfile && isShortcut != false && shortcutText != String.Empty)
                {
                    // Example: with active profile "Default", the shortcut on and text "Ctrl+K",
                    // the Default command gets "Global::Ctrl+K" and "SQL Query Editor::Ctrl+K",
                    // and every other profile gets null bindings. Each name is FormatProfile_
                    // followed by the profile's position in the collection.
                    cmd1.InitializeCommand("FormatProfile_{0}".Format(index), profile.Name, profile.Name, 0, new object[] { "Global::" + shortcutText, "SQL Query Editor::" + shortcutText });
                }
                else
                {
                    cmd1.InitializeCommand("FormatProfile_{0}".Format(index), profile.Name, profile.Name, 0, null);
                }

				childrenCommands.Add(cmd1);
				index++;
			}

			// Last child is always Options menu item
			DynamicCommand cmdOptions = new DynamicCommand(ApplicationObject, AddInInstance);
			cmdOptions.ParentPopup = this;
			cmdOptions.SeparatorMenu = true;
			cmdOptions.InitializeCommand("Options", "Formatting options", "Customize client code language templates", 0, null);
			cmdOptions.CustomIcon = SelsaRen.Refactor.Properties.Graphics.OPTIONS;
			childrenCommands.Add(cmdOptions);

			// Reverse the order so they appear in normal order
			childrenCommands.Reverse();

			// Add commands in reverse order - to get proper order in menu

			string progIdCmd = null;
			// After the reversal, the options command is added first and the profiles follow from
			// last to first.
			foreach (var cmd in childrenCommands)
			{
				cmd.AddCommand(pluginCmdBar);
				// The key uses the progId argument rather than a stored add-in instance.
				progIdCmd = "{0}.{1}".Format(progId, cmd.ShortName);
				// Keys already in the map are overwritten, so an entry from an earlier rebuild is
				// replaced by the new command object.
				menus[progIdCmd] = cmd;
			}
		}
    }
}

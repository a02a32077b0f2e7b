// Stand-in for the Janus command bars' UICommand (not served on NuGet): a named command.
using System.ComponentModel;

namespace Janus.Windows.UI.CommandBars
{
	public class UICommand : Component
	{
		public UICommand(string key)
		{
			Key = key;
		}

		public string Key { get; set; }

		public string Name { get; set; }

		public string Text { get; set; }

		public CommandType CommandType { get; set; }

		public System.Windows.Forms.Shortcut Shortcut { get; set; }

		public bool IsVisible { get; set; } = true;

		public string ToolTipText { get; set; }
	}

	public enum CommandType
	{
		ButtonCommand,
		ToggleButtonCommand,
		Separator
	}
}

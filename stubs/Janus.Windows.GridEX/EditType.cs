// Stand-in for the Janus GridEX cell edit kinds (not served on NuGet): NoEdit makes the column read-only.
namespace Janus.Windows.GridEX
{
	public enum EditType
	{
		Default,
		NoEdit,
		TextBox,
		CheckBox,
		Combo,
		DropDownList,
		Custom
	}
}

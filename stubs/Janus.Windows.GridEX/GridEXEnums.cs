// Stand-in for Janus GridEX settings (not served on NuGet): tool tips of cells, the Enter key, combo styles.
namespace Janus.Windows.GridEX
{
	public enum CellToolTip
	{
		None,
		TruncatedText,
		UseCellToolTipText
	}

	public enum EnterKeyBehavior
	{
		None,
		NextCell,
		NextRow
	}

	public enum ComboStyle
	{
		Combo,
		DropDownList
	}
}

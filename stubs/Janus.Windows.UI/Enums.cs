// Stand-in for the Janus UI edit controls (not served on NuGet): the appearance settings the formatting option panels set.
namespace Janus.Windows.UI
{
	public enum BorderStyle
	{
		None,
		Flat,
		Sunken,
		Solid
	}

	public enum VisualStyle
	{
		Standard,
		Office2003,
		Office2007,
		Office2010,
		VS2005
	}

	public enum InheritableBoolean
	{
		Default,
		True,
		False
	}
}

namespace Janus.Windows.EditControls
{
	public enum ButtonAppearance
	{
		Regular,
		Flat,
		FlatBorderless
	}

	public enum ComboStyle
	{
		Combo,
		DropDownList
	}
}

/*
 * Three options; All is zero and so the default value.
 */
namespace SelsaRen.Comply.Gui
{
	public enum IncludeExcludeOptions
	{
		All,
		Include,
		Exclude
	}
}

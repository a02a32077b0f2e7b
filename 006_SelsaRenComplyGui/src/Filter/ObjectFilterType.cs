/*
 * Four object filter kinds; Login is zero and so the default.
 */
namespace SelsaRen.Comply.Gui.Filter
{
	public enum ObjectFilterType
	{
		Login,
		Application,
		Database,
		ClientHostName
	}
}

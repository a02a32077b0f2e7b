/*
 * Three instance states; Running is zero and so the default.
 */
namespace SelsaRen.Comply.Gui
{
	public enum GuiInstanceState
	{
		Running,
		Stopped,
		Updating
	}
}

/*
 * Six button kinds; Cancel is zero and so the default.
 */
namespace SelsaRen.Comply.Gui
{
	public enum ContainerButton
	{
		Cancel,
		Ok,
		Close,
		Apply,
		Previous,
		Next
	}
}

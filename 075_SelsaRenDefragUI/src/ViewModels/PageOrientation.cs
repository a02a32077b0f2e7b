/*
 * Portrait or landscape page layout choice held in view-model settings.
 */
namespace SelsaRen.Defrag.UI.ViewModels
{
	public enum PageOrientation
	{
		Portrait,
		Landscape
	}
}

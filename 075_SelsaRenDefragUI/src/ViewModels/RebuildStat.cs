/*
 * The values are fixed explicitly (Online 4, Offline 3), so an int cast gives those numbers, not
 * declaration order.
 */
namespace SelsaRen.Defrag.UI.ViewModels
{
	public enum RebuildStat
	{
		Online = 4,
		Offline = 3
	}
}

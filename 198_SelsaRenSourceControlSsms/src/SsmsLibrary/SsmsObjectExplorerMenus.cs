/*
 * Menu identifiers numbered upward from one, with the last fixed at sixteen.
 */
namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
	#region Enums

	enum SsmsObjectExplorerMenus
	{
		ObjectExplorerToolQuery = 1,
		NewConnection,
		DialogToolBar,
		TreeContextMenu,
		RegisteredServersToolBar = 16
	}
	#endregion
}

// Stand-in for the DevExpress tree list drag options (XtraTreeList, not served by NuGet)
namespace DevExpress.XtraTreeList
{
	public enum DragNodesMode { None, Single, Multiple }

	public class TreeListOptionsDragAndDrop
	{
		public DragNodesMode DragNodesMode { get; set; }
	}
}

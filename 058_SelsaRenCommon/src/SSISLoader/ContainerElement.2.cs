/*
 * Holds the layout of one container element: title, ids, type, size, header height, position,
 * display level and its expanded, visible and disabled flags.
 */
namespace SelsaRen.Common.SsisLoader
{
	public class ContainerElement
	{		
		public string Title { get; set; }
		public string Id { get; set; }
		public string ParentId { get; set; }
		public string ElementType { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public float HeaderHeight { get; set; }
		public float PosX { get; set; }
		public float PosY { get; set; }
		public int DisplayLevel { get; set; }
		public bool IsExpanded { get; set; }
		public bool IsVisible { get; set; }
		public bool IsDisabled { get; set; }
	}
}

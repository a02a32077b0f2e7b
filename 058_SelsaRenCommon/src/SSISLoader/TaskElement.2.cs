/*
 * Plain data holder for a task's title, parent, type, position, size, visibility, disabled flag
 * and display level.
 */
namespace SelsaRen.Common.SsisLoader
{
	public class TaskElement
	{
		public string Title { get; set; }
		public string ParentId { get; set; }
		public string ElementType { get; set; }
		public float PosX { get; set; }
		public float PosY { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public bool IsVisible { get; set; }
		public bool IsDisabled { get; set; } 
		public int DisplayLevel { get; set; }
	}
}

/*
 * Carries the layout and display state of one container: its position, size and header height, its
 * title and element type, nesting level, and its disabled, expanded and visible flags, with a
 * string identifier linking it to a parent.
 */
namespace SelsaRen.Common.SsisLoader
{
    public class ContainerElement
    {
        #region Properties

        public int DisplayLevel { get; set; }

        public string ElementType { get; set; }

        public float HeaderHeight { get; set; }

        public float Height { get; set; }

        public string Id { get; set; }

        public bool IsDisabled { get; set; }

        public bool IsExpanded { get; set; }

        public bool IsVisible { get; set; }

        public string ParentId { get; set; }

        public float PosX { get; set; }

        public float PosY { get; set; }

        public string Title { get; set; }

        public float Width { get; set; }
        #endregion
    }
}

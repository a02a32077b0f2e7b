using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Represents a constraint element.
    /// </summary>
    class PrecedenceConstraintElement
    {
        /// <summary>
        /// Gets or sets the title of constraint. 
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Gets or sets the parent id.
        /// </summary>
        public string ParentId { get; set; }
        /// <summary>
        /// Gets or sets the color of the constraint line.
        /// </summary>
        public string LineColor { get; set; }
        /// <summary>
        /// Gets or sets the contraint direction.
        /// </summary>
        public string LineDirection { get; set; }
        /// <summary>
        /// Gets or sets the x position of constraint start.
        /// </summary>
        public float PosX { get; set; }
        /// <summary>
        /// Gets or sets the y position of constraint start.
        /// </summary>
        public float PosY { get; set; }
        /// <summary>
        /// Gets or sets the x position of title start.
        /// </summary>
        public float StartX { get; set; }
        /// <summary>
        /// Gets or sets the y position of title start.
        /// </summary>
        public float StartY { get; set; }
        /// <summary>
        /// Gets or sets the title width.
        /// </summary>
        public float Width { get; set; }
        /// <summary>
        /// Gets or sets the title height.
        /// </summary>
        public float Height { get; set; }
        /// <summary>
        /// Gets or sets the constraint visibility.
        /// </summary>
        public bool IsVisible { get; set; }
        /// <summary>
        /// Gets or sets the constraint logical and.
        /// </summary>
        public bool LogicalAnd { get; set; }
        /// <summary>
        /// Gets or sets the constraint disabled state.
        /// </summary>
        public bool IsDisabled { get; set; }
        /// <summary>
        /// Gets or sets the display level.
        /// </summary>
        public int DisplayLevel { get; set; }
        /// <summary>
        /// Gets or sets the curves of the constraint line.
        /// </summary>
        public float[] Curves { get; set; }
        /// <summary>
        /// Gets or sets the collection of points that define the constraint line.
        /// </summary>
        public List<float[]> Segment { get; set; }

        /// <summary>
        /// Leaves every property at its default, so Curves and Segment are null until the caller
        /// sets them.
        /// </summary>
        public PrecedenceConstraintElement()
        {
        }
    }
}

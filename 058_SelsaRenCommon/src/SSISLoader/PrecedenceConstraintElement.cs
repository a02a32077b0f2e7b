/*
 * Holds the drawing data for one precedence constraint connector: position, size, curve and
 * segment points, colour, direction, title and flags. It has only auto-properties with no checks,
 * so arrays, lists and strings stay null until they are set.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader
{
    internal class PrecedenceConstraintElement
    {
        #region Public properties

        public float[] Curves { get; set; }

        public int DisplayLevel { get; set; }

        public float Height { get; set; }

        public bool IsDisabled { get; set; }

        public bool IsVisible { get; set; }

        public string LineColor { get; set; }

        public string LineDirection { get; set; }

        public bool LogicalAnd { get; set; }

        public string ParentId { get; set; }

        public float PosX { get; set; }

        public float PosY { get; set; }

        public List<float[]> Segment { get; set; }

        public float StartX { get; set; }

        public float StartY { get; set; }

        public string Title { get; set; }

        public float Width { get; set; }

        #endregion
    }
}

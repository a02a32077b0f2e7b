/*
 * Settings passed to a diagram builder, with presets for execution plans and deadlock graphs.
 * Because this is a struct, each preset read yields a new copy; the deadlock preset leaves
 * rotation, link style and thickness at their zero values.
 */
using SelsaRen.Plan.DataModel.Enums;

namespace SelsaRen.Plan.Interop.Diagram
{
    public struct DiagramBuilderOptions
    {
        public ModeEnum LayoutMode { get; set; }
        /// <summary>
        /// Execution plan builders accept only 0, 90, 180 or 270 here.
        /// </summary>
        public double RotateDegree { get; set; }
        public LinkStyleEnum LinkStyle { get; set; }

        public double Thickness { get; set; }

        public double ArrowHeadLength { get; set; }
        public double ArrowHeadWidth { get; set; }

        public static DiagramBuilderOptions ExecutionPlanDefaults => new DiagramBuilderOptions
        {
            LayoutMode = ModeEnum.Hierarchic,
            Thickness = 1,
            LinkStyle = LinkStyleEnum.Curved,
            ArrowHeadWidth = 3,
            ArrowHeadLength = 5
        };

        public static DiagramBuilderOptions DeadlocksPlanDefaults => new DiagramBuilderOptions
        {
            LayoutMode = ModeEnum.Hierarchic,
            ArrowHeadWidth = 10,
            ArrowHeadLength = 8
        };
    }
}

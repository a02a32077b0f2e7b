/*
 * Collects the layout mode, line thickness, link style, arrow head size and rotation for a diagram
 * builder, with two presets that each build a new struct value on every read.
 */
using SelsaRen.QueryExecutionPlan.DataModel.Enums;

namespace SelsaRen.QueryExecutionPlan.Interop.Diagram
{
	public struct DiagramBuilderOptions
	{
		public ModeEnum LayoutMode { get; set; }

		public double Thickness { get; set; }

		public LinkStyleEnum LinkStyle { get; set; }

		public double ArrowHeadWidth { get; set; }

		public double ArrowHeadLength { get; set; }

		public double RotateDegree { get; set; }

		public static DiagramBuilderOptions ExecutionPlanDefaults
		{
			get
			{
				return new DiagramBuilderOptions()
				{
					LayoutMode = ModeEnum.Regular,
					Thickness = 1,
					LinkStyle = LinkStyleEnum.Plumb,
					ArrowHeadWidth = 3,
					ArrowHeadLength = 5
				};
			}
		}

		/// <summary>
		/// Thickness, LinkStyle and RotateDegree keep their default values here, so thickness is 0
		/// unless the caller sets it.
		/// </summary>
		public static DiagramBuilderOptions DeadlocksPlanDefaults
		{
			get
			{
				return new DiagramBuilderOptions()
				{
					LayoutMode = ModeEnum.Regular,
					ArrowHeadWidth = 10,
					ArrowHeadLength = 8
				};
			}
		}
	}
}
